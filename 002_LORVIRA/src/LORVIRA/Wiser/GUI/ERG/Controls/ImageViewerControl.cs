/*
 * Shows the placard, rail car or road trailer pictures chosen by SetDisplayType and lets the user
 * step through them, zoom in, and open the linked guide page. SetDisplayType points the shared
 * ErgImagesList at one picture set, then refills the combo box, and the combo box's selection
 * drives everything else. Selecting an entry decodes that image's bytes once and hands the same
 * bitmap to two views: a small stretched picture box and a full-size scrolling viewer that is
 * shown only while zoomed. On VGA devices the zoom button and viewer stay hidden, so View Guide is
 * the only centred button.
 */
namespace LORVIRA.Wiser.GUI.ERG.Controls
{
    using LORVIRA.Wiser.GUI.Util;
    using LORVIRA.Wiser.Logic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using LORVIRA.Wiser.DataAccess.Data;

    public class ImageViewerControl : ErgBaseControl
    {
        #region Private Fields

        /// <summary>
        /// Chooses which reference page ViewReferenceDocument returns; it is set only through
        /// SetDisplayType.
        /// </summary>
        private ErgImageEnums currentDisplayType;
        /// <summary>
        /// Combo box position i always refers to Images[i] of this list, because UpdateComboBox
        /// fills the combo in list order.
        /// </summary>
        private ErgImagesList ergImageList = new ErgImagesList();
        /// <summary>
        /// Half the designer gap between View Guide and Zoom, kept so CenterButtons can place the
        /// two buttons symmetrically; on VGA it stays 0 and is never used.
        /// </summary>
        private int mButtonSpacing;
        private IContainer components = null;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ComboBox cmbImages;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Button cmdViewGuide;
        private OpenNETCF.Windows.Forms.Button2 btnRightArrow;
        private OpenNETCF.Windows.Forms.Button2 btnLeftArrow;
        private OpenNETCF.Windows.Forms.ImageViewer imageViewer;
        private System.Windows.Forms.Button cmdZoom;
        private System.Windows.Forms.Button cmdNext;
        private System.Windows.Forms.Button cmdPrevious;
        #endregion /* Private fields */

        #region Constructors

        public ImageViewerControl()
        {
            InitializeComponent();
            if (DeviceInfo.IsVga())
            {
                this.cmdZoom.Visible = false;
                this.imageViewer.Visible = false;  
            }
            else
            {
                // Measured before any resize moves the buttons; for example, a 2-pixel gap gives a
                // spacing of 1.
                mButtonSpacing = (cmdZoom.Left - cmdViewGuide.Right)/2;
            }
        }
		#endregion /* Constructors */

        public override string ViewReferenceDocument
        {
            get
            {
                switch (currentDisplayType)
                {
                    case ErgImageEnums.PLACARD: return "p15_PlacardsIntro.html";
                    case ErgImageEnums.RAIL: return "p18_RailCarCaution.html";
                    case ErgImageEnums.ROAD: return "p19_RoadTrailerCaution.html";
                    // Any value other than the three picture sets fails here rather than returning
                    // a page name.
                    default: throw new System.Exception("INVALID ERG IMAGE VIEWER TYPE");
                }
            }
        }

        #region Public Methods

        public void SetDisplayType(ErgImageEnums displayType)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Zoom is cleared before the picture set changes so the full-size viewer never shows
            // an image from the previous set.
            UnZoom();
            currentDisplayType = displayType;
            CenterButtons();
            ergImageList.ErgImageType = displayType;
            lblTitle.Text = ergImageList.Title;
            // Setting the first entry raises SelectedIndexChanged, which loads the first picture;
            // the set needs at least one image, or setting index 0 throws.
            UpdateComboBox();
            Cursor.Current = Cursors.Default;
        }

		#endregion /* Public methods */

        #region Private Methods

        private void CenterButtons()
        {
            if (DeviceInfo.IsVga())
            {
                cmdViewGuide.Left = (Width - cmdViewGuide.Width) / 2;
            }
            else
            {
                int halfWidth = Width / 2;
                // With Width 240, spacing 1 and a button width of 70, View Guide goes to 49 and
                // Zoom to 121, one pixel on each side of centre.
                cmdViewGuide.Left = halfWidth - (mButtonSpacing + cmdViewGuide.Width);
                cmdZoom.Left = halfWidth + mButtonSpacing; 
            }
        }

        private void UpdateComboBox()
        {
            cmbImages.Items.Clear();

            foreach (ErgImage ergImage in ergImageList.Images)
            {
                cmbImages.Items.Add(ergImage.Title);
            }

            cmbImages.SelectedIndex = 0;
        }

        private void ViewGuidePage()
        {
            ErgGuidePage ergGuidePage = ergImageList.Images[cmbImages.SelectedIndex].GuidePage;
            // Page numbers of 0 or less mean no guide is linked, which matches how the selection
            // handler disables the button.
            if (ergGuidePage.GuidePageNumber > 0)
            {
                OnNavigationEvent(new NavEventArgs(NavigationViewEnums.GUIDE_PAGE, ergGuidePage));
            }
        }

        private void cmbImages_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UnZoom();
            ErgImage image = ergImageList.Images[cmbImages.SelectedIndex];

            cmdViewGuide.Enabled = image.GuidePage.GuidePageNumber > 0;

            // The one bitmap is shared by the zoom viewer and the picture box.
            System.Drawing.Image previousImage = pictureBox.Image;
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(new System.IO.MemoryStream(image.Image));
            this.imageViewer.Image = bitmap;

            pictureBox.Size = bitmap.Size;
            //if this is not a Windows VGA Device 
            if (!DeviceInfo.IsVga())
            {
                // The picture box uses StretchImage, so halving its size shrinks the picture; a
                // 200x180 bitmap shows as 100x90.
                pictureBox.Height = pictureBox.Height / 2;
                pictureBox.Width = pictureBox.Width / 2; 
            }

            RepositionPictureBox();

            pictureBox.Image = bitmap;
            if (previousImage != null)
            {
                previousImage.Dispose();
            }
        }

        private void RepositionPictureBox()
        {
            // Centres the picture vertically in the band between the combo box and the buttons;
            // with the combo bottom at 43, the button top at 252 and a height of 90, Top = 43 +
            // (209 - 90) / 2 = 102.
            pictureBox.Top = cmbImages.Bottom + ((cmdViewGuide.Top - cmbImages.Bottom) - pictureBox.Height) / 2;
            pictureBox.Left = (Width - pictureBox.Width) / 2;
        }

        private void cmdViewGuide_Click(object sender, System.EventArgs e)
        {
            ViewGuidePage();
        }

        private void cmdNext_Click(object sender, System.EventArgs e)
        {
            UnZoom();
            int idx = cmbImages.SelectedIndex;
            // Wraps from the last entry back to the first; changing SelectedIndex reloads the
            // picture through the selection handler.
            if (++idx == cmbImages.Items.Count)
            {
                cmbImages.SelectedIndex = 0;
            }
            else
            {
                cmbImages.SelectedIndex++;
            }
        }

        private void cmdPrevious_Click(object sender, System.EventArgs e)
        {
            UnZoom();
            int idx = cmbImages.SelectedIndex;
            // Wraps from the first entry to the last.
            if (idx == 0)
            {
                cmbImages.SelectedIndex = cmbImages.Items.Count-1;
            }
            else
            {
                cmbImages.SelectedIndex--;
            }
        }

        private void UnZoom()
        {
            if (this.imageViewer.Visible)
            {
                imageViewer.Visible = false;
                cmdZoom.Text = "Zoom";
            }
        }

        private void cmdZoom_Click(object sender, System.EventArgs e)
        {
            // The viewer sits at the same place as the picture box and was added to Controls
            // earlier, so it covers the box while visible.
            imageViewer.Visible = !imageViewer.Visible;
            cmdZoom.Text = imageViewer.Visible ? "Unzoom" : "Zoom";
        }

        #endregion

        private void ImageViewerControl_Resize(object sender, System.EventArgs e)
        {
            // Before the first picture is loaded there is no size to centre, so only the buttons
            // move.
            if (pictureBox.Image != null)
            {
                RepositionPictureBox();
            }
            CenterButtons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Code

        /// <summary>
        /// Controls added first are drawn in front, which is why imageViewer hides pictureBox; the
        /// arrow buttons start hidden and call the same Next and Previous handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ImageViewerControl));
            this.lblTitle = new System.Windows.Forms.Label();
            this.cmbImages = new System.Windows.Forms.ComboBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.cmdViewGuide = new System.Windows.Forms.Button();
            this.btnRightArrow = new OpenNETCF.Windows.Forms.Button2();
            this.btnLeftArrow = new OpenNETCF.Windows.Forms.Button2();
            this.imageViewer = new OpenNETCF.Windows.Forms.ImageViewer();
            this.cmdZoom = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdPrevious = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(224, 21);
            this.lblTitle.Text = "Placard vs. Rail car vs. Road Trailer";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // cmbImages
            //
			this.cmbImages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbImages.Location = new System.Drawing.Point(0, 21);
            this.cmbImages.Name = "cmbImages";
            this.cmbImages.Size = new System.Drawing.Size(240, 22);
            this.cmbImages.TabIndex = 0;
            this.cmbImages.SelectedIndexChanged += new System.EventHandler(this.cmbImages_SelectedIndexChanged);
            //
            // pictureBox
            //
            this.pictureBox.Location = new System.Drawing.Point(0, 45);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(240, 206);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            //
            // cmdViewGuide
            //
            this.cmdViewGuide.BackColor = System.Drawing.SystemColors.Window;
            this.cmdViewGuide.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.cmdViewGuide.Location = new System.Drawing.Point(49, 252);
            this.cmdViewGuide.Name = "cmdViewGuide";
            this.cmdViewGuide.Size = new System.Drawing.Size(70, 16);
            this.cmdViewGuide.TabIndex = 2;
            this.cmdViewGuide.Text = "View Guide";
            this.cmdViewGuide.Click += new System.EventHandler(this.cmdViewGuide_Click);
            //
            // btnRightArrow
            //
            this.btnRightArrow.ActiveBackColor = System.Drawing.Color.Gray;
            this.btnRightArrow.ActiveBorderColor = System.Drawing.SystemColors.Window;
            this.btnRightArrow.BackColor = System.Drawing.SystemColors.Window;
            this.btnRightArrow.BorderColor = System.Drawing.SystemColors.Window;
            this.btnRightArrow.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.btnRightArrow.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.btnRightArrow.DisabledBorderColor = System.Drawing.SystemColors.Window;
            this.btnRightArrow.DisabledForeColor = System.Drawing.SystemColors.Window;
            this.btnRightArrow.Image = (System.Drawing.Image)(resources.GetObject("btnRightArrow.Image"));
            this.btnRightArrow.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.btnRightArrow.Location = new System.Drawing.Point(221, 249);
            this.btnRightArrow.Name = "btnRightArrow";
            this.btnRightArrow.Size = new System.Drawing.Size(19, 19);
            this.btnRightArrow.TabIndex = 30;
            this.btnRightArrow.Visible = false;
            this.btnRightArrow.Click += new System.EventHandler(this.cmdNext_Click);
            //
            // btnLeftArrow
            //
            this.btnLeftArrow.ActiveBackColor = System.Drawing.Color.Gray;
            this.btnLeftArrow.ActiveBorderColor = System.Drawing.SystemColors.Window;
            this.btnLeftArrow.BackColor = System.Drawing.SystemColors.Window;
            this.btnLeftArrow.BorderColor = System.Drawing.SystemColors.Window;
            this.btnLeftArrow.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.btnLeftArrow.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.btnLeftArrow.DisabledBorderColor = System.Drawing.SystemColors.Window;
            this.btnLeftArrow.Image = (System.Drawing.Image)(resources.GetObject("btnLeftArrow.Image"));
            this.btnLeftArrow.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.btnLeftArrow.Location = new System.Drawing.Point(-1, 252);
            this.btnLeftArrow.Name = "btnLeftArrow";
            this.btnLeftArrow.Size = new System.Drawing.Size(16, 16);
            this.btnLeftArrow.TabIndex = 31;
            this.btnLeftArrow.Visible = false;
            this.btnLeftArrow.Click += new System.EventHandler(this.cmdPrevious_Click);
            //
            // imageViewer
            //
			this.imageViewer.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.imageViewer.AutoScroll = true;
            this.imageViewer.Center = false;
            this.imageViewer.Image = null;
            this.imageViewer.Location = new System.Drawing.Point(0, 45);
            this.imageViewer.Name = "imageViewer";
            this.imageViewer.Size = new System.Drawing.Size(240, 206);
            this.imageViewer.TabIndex = 5;
            this.imageViewer.Visible = false;
            //
            // cmdZoom
            //
			this.cmdZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZoom.BackColor = System.Drawing.SystemColors.Window;
            this.cmdZoom.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.cmdZoom.Location = new System.Drawing.Point(121, 252);
            this.cmdZoom.Name = "cmdZoom";
            this.cmdZoom.Size = new System.Drawing.Size(70, 16);
            this.cmdZoom.TabIndex = 3;
            this.cmdZoom.Text = "Zoom";
            this.cmdZoom.Click += new System.EventHandler(this.cmdZoom_Click);
            //
            // cmdNext
            //
			this.cmdNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdNext.BackColor = System.Drawing.SystemColors.Window;
            this.cmdNext.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.cmdNext.Location = new System.Drawing.Point(193, 252);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(47, 16);
            this.cmdNext.TabIndex = 4;
            this.cmdNext.Text = "Next >";
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            //
            // cmdPrevious
            //
            this.cmdPrevious.BackColor = System.Drawing.SystemColors.Window;
            this.cmdPrevious.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.cmdPrevious.Location = new System.Drawing.Point(0, 252);
            this.cmdPrevious.Name = "cmdPrevious";
            this.cmdPrevious.Size = new System.Drawing.Size(47, 16);
            this.cmdPrevious.TabIndex = 1;
            this.cmdPrevious.Text = "< Prev";
            this.cmdPrevious.Click += new System.EventHandler(this.cmdPrevious_Click);
            //
            // ImageViewerControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cmdPrevious);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdZoom);
            this.Controls.Add(this.imageViewer);
            this.Controls.Add(this.cmdViewGuide);
            this.Controls.Add(this.cmbImages);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnRightArrow);
            this.Controls.Add(this.btnLeftArrow);
            this.Controls.Add(this.pictureBox);
            this.Name = "ImageViewerControl";
            this.Resize += new System.EventHandler(this.ImageViewerControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
