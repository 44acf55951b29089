/*
 * Shows ERG images of one type (placard, rail or road) in an image viewer, with a combo box to
 * pick the image. SetDisplayType frees the current image, sets the collection's type and fills the
 * combo. Selecting an entry decodes the image bytes into a bitmap and zooms out until the whole
 * image fits. The left menu opens the guide page linked to the image, the right menu toggles zoom,
 * and ViewReferenceDocument names the help page for the current type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LORVIRA.Wiser.DataAccess.Data;
using MenuItem = System.Windows.Forms.MenuItem;
using LORVIRA.Wiser.Logic;

namespace LORVIRA.Wiser.GuiCore.ERG.Controls
{
	/// <summary>
	/// Summary description for ImageViewerControl.
	/// </summary>
	public class ImageViewerControl : ErgBaseControl
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ComboBox cmbImages;
		private OpenNETCF.Windows.Forms.ImageViewer imageViewer;
		/// <summary>
		/// Reads the private scroll bar fields of the OpenNETCF ImageViewer through reflection on
		/// every access. The best-fit loop and the key handling both depend on these bars'
		/// visibility and values.
		/// </summary>
		protected VScrollBar vScrollBar { get { return ((VScrollBar)typeof(OpenNETCF.Windows.Forms.ImageViewer).GetField("vScrollBar", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(imageViewer)); } }
		protected HScrollBar hScrollBar { get { return ((HScrollBar)typeof(OpenNETCF.Windows.Forms.ImageViewer).GetField("hScrollBar", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(imageViewer)); } }
		private LORVIRA.Wiser.Logic.ErgImageEnums currentDisplayType;

		private ErgImageCollection ergImageList = new ErgImageCollection();

		/// <summary>
		/// Record whether the vertical scroll bar was at its top or bottom when it was last
		/// checked. An Up or Down key press at that recorded edge moves focus back to the combo.
		/// </summary>
		private bool atTop;
		private bool atBottom;

		


		private System.Windows.Forms.MenuItem miViewGuide;
		private System.Windows.Forms.MenuItem[] rightMenuItems;
		private System.Windows.Forms.MenuItem miZoom;
		private System.Windows.Forms.Timer tmrUpdateImage;
		private System.ComponentModel.IContainer components;

		#region Constructors
		
		public ImageViewerControl()
		{
			InitializeComponent();


			miViewGuide = new MenuItem();
			miViewGuide.Text = "View Guide";
			miViewGuide.Click += new EventHandler(viewGuide_Click);


			miZoom = new MenuItem();
			miZoom.Text = "Zoom In";
			miZoom.Click += new EventHandler(miZoom_Click);

			rightMenuItems = new MenuItem[1];
			rightMenuItems[0] = miZoom;
			
		}
		#endregion

		public override MenuItem LeftMenu
		{
			get
			{
				return miViewGuide;
			}
		}

		public override MenuItem[] RightMenuItems
		{
			get
			{
				return rightMenuItems;
			}
		}

		public override string ViewReferenceDocument
		{
			get
			{
				switch (currentDisplayType)
				{
					case ErgImageEnums.PLACARD:
						return "p15_PlacardsIntro.html";
					case ErgImageEnums.RAIL:
						return "p18_RailCarCaution.html";
					case ErgImageEnums.ROAD:
						return "p19_RoadTrailerCaution.html";
					default:
						// A display type other than these three throws.
						throw new Exception("INVALID ERG IMAGE VIEWER TYPE");

				}


			}
		}
		public void SetDisplayType(ErgImageEnums displayType)
		{
			Cursor.Current = Cursors.WaitCursor;
			// The viewer is cleared and the old image disposed first, so the combo's selection
			// change shows the new image directly instead of going through the timer.
			System.Drawing.Image previousImage = imageViewer.Image;
			imageViewer.Image = null;
			if (previousImage != null) previousImage.Dispose();

			currentDisplayType = displayType;

			ergImageList.ErgImageTypeValue = displayType;
			FillCombo();
			Cursor.Current = Cursors.Default;
		}

		private void FillCombo()
		{
			cmbImages.Items.Clear();

			ErgImage[] images;


			images = ergImageList.ErgImages.ToArray();

			foreach (ErgImage eimg in images)
			{
				cmbImages.Items.Add(eimg.ShortTitle);
			}
			// The combo index maps directly into ergImageList.ErgImages, so the items must be
			// added in the collection's order. Selecting the first entry raises
			// SelectedIndexChanged, which shows that image.
			cmbImages.SelectedIndex = 0;

		}


		private void viewGuide()
		{
			ErgGuidePage page = ergImageList.ErgImages[cmbImages.SelectedIndex].GuidePage;
			// A guide page number of zero or below means there is no linked guide, so nothing is
			// navigated, and displayImage disables the menu item.
			if (page.GuidePageNumber > 0)
			{
				OnNavigationEvent(new NavigationEventArgs(NavigationViewEnums.GUIDE_PAGE,page));
			}
		}


		#region private methods

		private void displayImage()
		{
	

			ErgImage eImage = ergImageList.ErgImages[cmbImages.SelectedIndex];
			

			//check the guide page
			miViewGuide.Enabled = (eImage.GuidePage.GuidePageNumber > 0);

			System.Drawing.Bitmap bm=new Bitmap(new MemoryStream(eImage.Image));

			System.Drawing.Image oldImage = imageViewer.Image;
			imageViewer.Image = bm;
			if (oldImage != null) oldImage.Dispose();


			SetImageBestFit();
			miZoom.Text = "Zoom In";
		}

		
		private void SetImageBestFit()
		{
			SuspendLayout();

			// Zooms out one step at a time until neither scroll bar is shown, which means the
			// whole image fits. The callers reset the zoom menu text.
			while (vScrollBar.Visible || hScrollBar.Visible)
			{
				imageViewer.ZoomOut();
			}
			imageViewer.Center = true;
			ResumeLayout();
		}
		#endregion
		#region overrides

		public override void ControlLoaded()
		{
			base.ControlLoaded ();
			SetImageBestFit();

			lblTitle.Text = ergImageList.DescriptiveText;
			cmbImages.Focus();
		}

		#endregion





		#region eventhandlers

		private void cmbImages_SelectedIndexChanged(object sender, EventArgs e)
		{
			// While an image is shown, the change is handled on the next timer tick. With no image
			// shown, the selected image is displayed at once.
			if (imageViewer.Image != null)
				startTimer();
			else
				displayImage();
		}

		private void viewGuide_Click(object sender, EventArgs e)
		{
			viewGuide();
		}

		private void miZoom_Click(object sender, EventArgs e)
		{
			ZoomImage();
		}


		#region tab stop  issues
		/// <summary>
		/// Attached to the viewer's KeyDown. Return toggles zoom, and Up or Down at the recorded
		/// edge returns focus to the combo. The bar counts as at the bottom once Value +
		/// LargeChange reaches Maximum, for example 80 + 20 &gt;= 100.
		/// </summary>
		private void cmbImages_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				ZoomImage();
				e.Handled = true;

				atTop = (vScrollBar.Value == vScrollBar.Minimum);
				atBottom = (vScrollBar.Value + vScrollBar.LargeChange >= vScrollBar.Maximum);
			}
			
			if (e.KeyCode == Keys.Up)
			{
				if (atTop) cmbImages.Focus();
				atTop = (vScrollBar.Value == vScrollBar.Minimum);
				atBottom = (vScrollBar.Value + vScrollBar.LargeChange >= vScrollBar.Maximum);


			}

			if (e.KeyCode == Keys.Down)
			{
				if (atBottom) cmbImages.Focus();
				atTop = (vScrollBar.Value == vScrollBar.Minimum);
				atBottom = (vScrollBar.Value + vScrollBar.LargeChange >= vScrollBar.Maximum);
			}

		}

		private void cmbImages_GotFocus(object sender, EventArgs e)
		{
			imageViewer.BorderStyle = BorderStyle.None;
		}

		private void cmbImages_LostFocus(object sender, EventArgs e)
		{
			imageViewer.BorderStyle = BorderStyle.FixedSingle;
			atTop = (vScrollBar.Value == vScrollBar.Minimum);
			atBottom = (vScrollBar.Value + vScrollBar.LargeChange >= vScrollBar.Maximum);
		}
		#endregion
		#endregion

		private void ZoomImage()
		{
			// The menu text holds the zoom state: "Zoom Out" means the image is currently zoomed
			// in.
			if (miZoom.Text == "Zoom Out")
			{
				SetImageBestFit();
				miZoom.Text = "Zoom In";
			}
			else
			{
				imageViewer.Zoom(1);
				imageViewer.Center = false;
				imageViewer.Focus();
				miZoom.Text = "Zoom Out";
			}
		}

		private void tmrUpdateImage_Tick(object sender, EventArgs e)
		{
			stopTimer();
			displayImage();
		}



		private void startTimer()
		{
			// Disabling the timer before enabling it restarts the interval, so repeated selection
			// changes lead to one display after the last change.
			tmrUpdateImage.Enabled = false;
			tmrUpdateImage.Enabled = true;
		}

		private void stopTimer()
		{
			tmrUpdateImage.Enabled = false;
		}


		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The bitmap being displayed is owned by this control and is disposed with it.
				if (imageViewer != null && imageViewer.Image != null)
				{
					imageViewer.Image.Dispose();
				}
				if(components != null)
				{
					components.Dispose();

				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerControl));
			this.lblTitle = new System.Windows.Forms.Label();
			this.cmbImages = new System.Windows.Forms.ComboBox();
			this.imageViewer = new OpenNETCF.Windows.Forms.ImageViewer();
			this.tmrUpdateImage = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblTitle.Name = "lblTitle";
			// 
			// cmbImages
			// 
			resources.ApplyResources(this.cmbImages, "cmbImages");
			this.cmbImages.Name = "cmbImages";
			this.cmbImages.SelectedIndexChanged += new System.EventHandler(this.cmbImages_SelectedIndexChanged);
			this.cmbImages.LostFocus += new System.EventHandler(this.cmbImages_LostFocus);
			this.cmbImages.GotFocus += new System.EventHandler(this.cmbImages_GotFocus);
			// 
			// imageViewer
			// 
			this.imageViewer.BackColor = System.Drawing.SystemColors.Control;
			this.imageViewer.Center = false;
			resources.ApplyResources(this.imageViewer, "imageViewer");
			this.imageViewer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.imageViewer.Image = null;
			this.imageViewer.Name = "imageViewer";
			this.imageViewer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbImages_KeyDown);
			// 
			// tmrUpdateImage
			// 
			this.tmrUpdateImage.Interval = 1;
			this.tmrUpdateImage.Tick += new System.EventHandler(this.tmrUpdateImage_Tick);
			// 
			// ImageViewerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.cmbImages);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.imageViewer);
			this.Name = "ImageViewerControl";
			this.SetOrientationAware(true);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
