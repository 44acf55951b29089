/*
 * Home screen with seven image buttons, each of which raises a navigation event for one view.
 * Keypad digits 1–7 pressed on any focused button trigger the matching button's click, so keys and
 * taps take the same path. A Done menu item, exposed as LeftMenu, sets the host form's
 * DialogResult to OK.
 */
using System.Windows.Forms;

using LORVIRA.Wiser.DataAccess.Data;
using MenuItem = System.Windows.Forms.MenuItem;

using OpenNETCF.Drawing;
using OpenNETCF.Windows.Forms;

namespace LORVIRA.Wiser.GuiCore.ERG.Controls
{
    public class HomeViewControl : ErgBaseControl
    {
        /// <summary>
        /// Digits read in button_KeyPress. Each value selects one button, and any other digit does
        /// nothing.
        /// </summary>
        private const int ID_NUMBER = 1;
        private const int MATERIAL_NUMBER = 2;
        private const int PLACARD_NUMBER = 3;
        private const int RAILCAR_NUMBER = 4;
        private const int TRAILER_NUMBER = 5;
        private const int GUIDE_NUMBER = 6;
        private const int REFERENCE_NUMBER = 7;

        private MenuItem miDone;
        private System.ComponentModel.IContainer components;
        private Button2 mRefButton;
        private Label lblBrowse;
        private Button2 mGuideButton;
        private Button2 mTrailerButton;
        private Button2 mRailCarButton;
        private Button2 mPlacardButton;
        private Button2 mMaterialButton;
        private Button2 mIdButton;
        private PictureBox picBoxErgCover;
        private PaintOnceControl trspLblSearchFor;
        private PaintOnceControl trspLblGuidelineBy;


        public HomeViewControl()
            : base()
        {
            InitializeComponent();

            // Built here rather than in InitializeComponent. LeftMenu hands out this same instance
            // every time.
            miDone = new MenuItem();
            miDone.Text = "Done";
            miDone.Click += new System.EventHandler(OnDoneEventHandler);

            // Set after InitializeComponent, so it overrides any back color that ApplyResources
            // loaded for the control.
            BackColor = ColorPalette.ORANGE;
        }

        public override string ViewReferenceDocument
        {
            get
            {
                return "p1_HowToUse.html";
            }
        }

        public override MenuItem LeftMenu
        {
            get
            {
                return miDone;
            }
        }

        /// <summary>
        /// Write-only, so the owner can disable the reference button from outside.
        /// </summary>
        public bool ReferenceButtonEnabled
        {
            set
            {
                mRefButton.Enabled = value;
            }
        }



        public override void ControlLoaded()
        {
            base.ControlLoaded();
            // Gives a button focus at once so keypad presses reach button_KeyPress. All seven
            // buttons share that handler.
            mIdButton.Focus();
        }


        /// <summary>
        /// Wraps the view enum in NavigationEventArgs and passes it to the base class's
        /// OnNavigationEvent. Every click handler below uses this.
        /// </summary>
        private void SendNavigationEvent(NavigationViewEnums navigationEventType)
        {
            OnNavigationEvent(new NavigationEventArgs(navigationEventType));
        }

        #region EventHandlers

        private void idButton_Click(object sender, System.EventArgs e)
        {
            SendNavigationEvent(NavigationViewEnums.GUIDE_LINE_SEARCH_UNNA);
        }

        private void materialButton_Click(object sender, System.EventArgs e)
        {
            SendNavigationEvent(NavigationViewEnums.GUIDE_LINE_SEARCH_MATERIAL);
        }

        private void placardButton_Click(object sender, System.EventArgs e)
        {
            SendNavigationEvent(NavigationViewEnums.PLACARD);
        }

        private void railCarButton_Click(object sender, System.EventArgs e)
        {
            SendNavigationEvent(NavigationViewEnums.RAIL);
        }

        private void trailerButton_Click(object sender, System.EventArgs e)
        {
            SendNavigationEvent(NavigationViewEnums.ROAD);
        }

        private void guideButton_Click(object sender, System.EventArgs e)
        {
            SendNavigationEvent(NavigationViewEnums.GUIDE_PAGE_LIST);
        }

        private void refButton_Click(object sender, System.EventArgs e)
        {
            SendNavigationEvent(NavigationViewEnums.REFERENCE_TOPICS);
        }

        private void button_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Pressing '3' gives 3 (PLACARD_NUMBER), which clicks mPlacardButton and raises
                // PLACARD through placardButton_Click. A key that ToInt rejects with
                // FormatException is caught below and ignored.
                int number = PhoneKeyMapper.GetInstance().ToInt(e.KeyChar);
                switch (number)
                {
                    case ID_NUMBER:
                        mIdButton.PerformClick();
                        break;
                    case MATERIAL_NUMBER:
                        mMaterialButton.PerformClick();
                        break;
                    case PLACARD_NUMBER:
                        mPlacardButton.PerformClick();
                        break;
                    case RAILCAR_NUMBER:
                        mRailCarButton.PerformClick();
                        break;
                    case TRAILER_NUMBER:
                        mTrailerButton.PerformClick();
                        break;
                    case GUIDE_NUMBER:
                        mGuideButton.PerformClick();
                        break;
                    case REFERENCE_NUMBER:
                        mRefButton.PerformClick();
                        break;

                }
            }
            catch (System.FormatException)
            { }
        }

        /// <summary>
        /// Assumes the control sits on a Form. Setting DialogResult closes a form shown with
        /// ShowDialog.
        /// </summary>
        private void OnDoneEventHandler(object sender, System.EventArgs e)
        {
            ((Form)this.TopLevelControl).DialogResult = DialogResult.OK;
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The child controls are released
            // through base.Dispose.
            if (disposing)
            {
                if (components  != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(HomeViewControl));
            this.mRefButton = new OpenNETCF.Windows.Forms.Button2();
            this.lblBrowse = new System.Windows.Forms.Label();
            this.mGuideButton = new OpenNETCF.Windows.Forms.Button2();
            this.mTrailerButton = new OpenNETCF.Windows.Forms.Button2();
            this.mRailCarButton = new OpenNETCF.Windows.Forms.Button2();
            this.mPlacardButton = new OpenNETCF.Windows.Forms.Button2();
            this.mMaterialButton = new OpenNETCF.Windows.Forms.Button2();
            this.mIdButton = new OpenNETCF.Windows.Forms.Button2();
            this.picBoxErgCover = new System.Windows.Forms.PictureBox();
            this.trspLblSearchFor = new PaintOnceControl();
            this.trspLblGuidelineBy = new PaintOnceControl();
            this.SuspendLayout();
            // 
            // mRefButton
            // 
            resources.ApplyResources(this.mRefButton, "mRefButton");
            this.mRefButton.BackColor = System.Drawing.Color.White;
            this.mRefButton.BackgroundImage = null;
            this.mRefButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mRefButton.Image = ((System.Drawing.Image)(resources.GetObject("mRefButton.Image")));
            this.mRefButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.TopCenter;
            this.mRefButton.Name = "mRefButton";
            this.mRefButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.BottomCenter;
            this.mRefButton.Click += new System.EventHandler(this.refButton_Click);
            this.mRefButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button_KeyPress);
            // 
            // lblBrowse
            // 
            resources.ApplyResources(this.lblBrowse, "lblBrowse");
            this.lblBrowse.Name = "lblBrowse";
            // 
            // mGuideButton
            // 
            resources.ApplyResources(this.mGuideButton, "mGuideButton");
            this.mGuideButton.BackColor = System.Drawing.Color.White;
            this.mGuideButton.BackgroundImage = null;
            this.mGuideButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mGuideButton.Image = ((System.Drawing.Image)(resources.GetObject("mGuideButton.Image")));
            this.mGuideButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.TopCenter;
            this.mGuideButton.Name = "mGuideButton";
            this.mGuideButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.BottomCenter;
            this.mGuideButton.Click += new System.EventHandler(this.guideButton_Click);
            this.mGuideButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button_KeyPress);
            // 
            // mTrailerButton
            // 
            resources.ApplyResources(this.mTrailerButton, "mTrailerButton");
            this.mTrailerButton.BackColor = System.Drawing.Color.White;
            this.mTrailerButton.BackgroundImage = null;
            this.mTrailerButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mTrailerButton.Image = ((System.Drawing.Image)(resources.GetObject("mTrailerButton.Image")));
            this.mTrailerButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.TopCenter;
            this.mTrailerButton.Name = "mTrailerButton";
            this.mTrailerButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.BottomCenter;
            this.mTrailerButton.Click += new System.EventHandler(this.trailerButton_Click);
            this.mTrailerButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button_KeyPress);
            // 
            // mRailCarButton
            // 
            resources.ApplyResources(this.mRailCarButton, "mRailCarButton");
            this.mRailCarButton.BackColor = System.Drawing.Color.White;
            this.mRailCarButton.BackgroundImage = null;
            this.mRailCarButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mRailCarButton.Image = ((System.Drawing.Image)(resources.GetObject("mRailCarButton.Image")));
            this.mRailCarButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.TopCenter;
            this.mRailCarButton.Name = "mRailCarButton";
            this.mRailCarButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.BottomCenter;
            this.mRailCarButton.Click += new System.EventHandler(this.railCarButton_Click);
            this.mRailCarButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button_KeyPress);
            // 
            // mPlacardButton
            // 
            resources.ApplyResources(this.mPlacardButton, "mPlacardButton");
            this.mPlacardButton.BackColor = System.Drawing.Color.White;
            this.mPlacardButton.BackgroundImage = null;
            this.mPlacardButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mPlacardButton.Image = ((System.Drawing.Image)(resources.GetObject("mPlacardButton.Image")));
            this.mPlacardButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.TopCenter;
            this.mPlacardButton.Name = "mPlacardButton";
            this.mPlacardButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.BottomCenter;
            this.mPlacardButton.Click += new System.EventHandler(this.placardButton_Click);
            this.mPlacardButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button_KeyPress);
            // 
            // mMaterialButton
            // 
            resources.ApplyResources(this.mMaterialButton, "mMaterialButton");
            this.mMaterialButton.BackColor = System.Drawing.Color.White;
            this.mMaterialButton.BackgroundImage = null;
            this.mMaterialButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mMaterialButton.Image = ((System.Drawing.Image)(resources.GetObject("mMaterialButton.Image")));
            this.mMaterialButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.TopCenter;
            this.mMaterialButton.Name = "mMaterialButton";
            this.mMaterialButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.BottomCenter;
            this.mMaterialButton.Click += new System.EventHandler(this.materialButton_Click);
            this.mMaterialButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button_KeyPress);
            // 
            // mIdButton
            // 
            resources.ApplyResources(this.mIdButton, "mIdButton");
            this.mIdButton.BackColor = System.Drawing.Color.White;
            this.mIdButton.BackgroundImage = null;
            this.mIdButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mIdButton.Image = ((System.Drawing.Image)(resources.GetObject("mIdButton.Image")));
            this.mIdButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.TopCenter;
            this.mIdButton.Name = "mIdButton";
            this.mIdButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.BottomCenter;
            this.mIdButton.Click += new System.EventHandler(this.idButton_Click);
            this.mIdButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button_KeyPress);
            // 
            // picBoxErgCover
            // 
            resources.ApplyResources(this.picBoxErgCover, "picBoxErgCover");
            this.picBoxErgCover.BackColor = System.Drawing.Color.FromArgb(253, 175, 51);
            this.picBoxErgCover.Name = "picBoxErgCover";
            // 
            // trspLblSearchFor
            // 
            resources.ApplyResources(this.trspLblSearchFor, "trspLblSearchFor");
            this.trspLblSearchFor.Name = "trspLblSearchFor";
            this.trspLblSearchFor.TabStop = false;
            // 
            // trspLblGuidelineBy
            // 
            resources.ApplyResources(this.trspLblGuidelineBy, "trspLblGuidelineBy");
            this.trspLblGuidelineBy.Name = "trspLblGuidelineBy";
            this.trspLblGuidelineBy.TabStop = false;
            // 
            // HomeViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.trspLblGuidelineBy);
            this.Controls.Add(this.trspLblSearchFor);
            this.Controls.Add(this.mRefButton);
            this.Controls.Add(this.mGuideButton);
            this.Controls.Add(this.mTrailerButton);
            this.Controls.Add(this.mRailCarButton);
            this.Controls.Add(this.mPlacardButton);
            this.Controls.Add(this.mMaterialButton);
            this.Controls.Add(this.lblBrowse);
            this.Controls.Add(this.mIdButton);
            this.Controls.Add(this.picBoxErgCover);
            this.Name = "HomeViewControl";
            this.SetOrientationAware(true);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
