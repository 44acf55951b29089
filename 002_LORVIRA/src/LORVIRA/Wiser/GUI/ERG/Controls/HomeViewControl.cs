/*
 * Builds the guidebook home screen and turns each button press into a navigation request. Every
 * click handler passes a fixed NavigationViewEnums value to linkClicked_Helper. The helper wraps
 * that value in NavEventArgs and hands it to the inherited OnNavigationEvent, so this control
 * picks the destination but does not perform the navigation. The constructor builds the layout
 * once through InitializeComponent, and ViewReferenceDocument names the help page for this view.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.GUI.Controls;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{
    public class HomeViewControl : ErgBaseControl
    {
        public HomeViewControl()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Fixed help page for this view; it never depends on the control's state.
        /// </summary>
        public override String ViewReferenceDocument
        {
            get
            {
                return "p1_HowToUse.html";
            }
        }
        /// <summary>
        /// Write-only switch for the Reference Pages button, so the owner can disable that one
        /// route while every other button stays active.
        /// </summary>
        public bool ReferenceButtonEnabled
        {
            set
            {
                mRefButton.Enabled = value;
            }
        }
        #endregion

        #region Helper Function

        /// <summary>
        /// Single funnel for all seven buttons; a new destination needs only one more handler that
        /// calls this with its enum value.
        /// </summary>
        private void linkClicked_Helper(NavigationViewEnums link)
        {
            OnNavigationEvent(new NavEventArgs(link));
        }

        #endregion

        #region Events

        private void mIdButton_Click(object sender, EventArgs e)
        {
            linkClicked_Helper(NavigationViewEnums.GUIDE_LINE_SEARCH_UNNA);
        }

        private void mMaterialButton_Click(object sender, EventArgs e)
        {
            linkClicked_Helper(NavigationViewEnums.GUIDE_LINE_SEARCH_MATERIAL);
        }

        private void mPlacardButton_Click(object sender, EventArgs e)
        {
            linkClicked_Helper(NavigationViewEnums.PLACARD);
        }

        private void mRailCarButton_Click(object sender, EventArgs e)
        {
            linkClicked_Helper(NavigationViewEnums.RAIL);
        }

        private void mTrailerButton_Click(object sender, EventArgs e)
        {
            linkClicked_Helper(NavigationViewEnums.ROAD);
        }

        private void mGuideButton_Click(object sender, EventArgs e)
        {
            linkClicked_Helper(NavigationViewEnums.GUIDE_PAGE_LIST);
        }

        private void mRefButton_Click(object sender, EventArgs e)
        {
            linkClicked_Helper(NavigationViewEnums.REFERENCE_TOPICS);
        }
        #endregion

        #region Design

        /// <summary>
        /// The cover picture spans x 85 to 229 (85 + 144), and the caption labels at x 150 to 166
        /// sit inside it. All of them are anchored Top and Right, so they move together when the
        /// width changes. Every button has TabStop set to false, so tabbing never reaches them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HomeViewControl));
            this.mRefButton = new OpenNETCF.Windows.Forms.Button2();
            this.lblBrowse = new System.Windows.Forms.Label();
            this.mGuideButton = new OpenNETCF.Windows.Forms.Button2();
            this.mTrailerButton = new OpenNETCF.Windows.Forms.Button2();
            this.mRailCarButton = new OpenNETCF.Windows.Forms.Button2();
            this.mPlacardButton = new OpenNETCF.Windows.Forms.Button2();
            this.mMaterialButton = new OpenNETCF.Windows.Forms.Button2();
            this.mIdButton = new OpenNETCF.Windows.Forms.Button2();
            this.picBoxErgCover = new OpenNETCF.Windows.Forms.PictureBox2();
            this.trspLblForFirst = new TransparentLabel();
            this.trspLblResponders = new TransparentLabel();
            this.trspLblDuringInitial = new TransparentLabel();
            this.trspLblGoodsHazmat = new TransparentLabel();
            this.trspLblPhaseOf = new TransparentLabel();
            this.trspLblDangerous = new TransparentLabel();
            this.trspLblIncidents = new TransparentLabel();
            this.trspLblSearchFor = new TransparentLabel();
            this.trspLblGuidelineBy = new TransparentLabel();
            this.SuspendLayout();
            // 
            // mRefButton
            // 
            this.mRefButton.BackColor = System.Drawing.Color.White;
            this.mRefButton.Image = ((System.Drawing.Image)(resources.GetObject("mRefButton.Image")));
            this.mRefButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.mRefButton.Location = new System.Drawing.Point(16, 241);
            this.mRefButton.Name = "mRefButton";
            this.mRefButton.Size = new System.Drawing.Size(126, 20);
            this.mRefButton.TabIndex = 8;
            this.mRefButton.TabStop = false;
            this.mRefButton.Text = "Reference Pages";
            this.mRefButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.mRefButton.Click += new System.EventHandler(this.mRefButton_Click);
            // 
            // lblBrowse
            // 
            this.lblBrowse.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblBrowse.Location = new System.Drawing.Point(5, 201);
            this.lblBrowse.Name = "lblBrowse";
            this.lblBrowse.Size = new System.Drawing.Size(100, 20);
            this.lblBrowse.Text = "Browse";
            // 
            // mGuideButton
            // 
            this.mGuideButton.BackColor = System.Drawing.Color.White;
            this.mGuideButton.Image = ((System.Drawing.Image)(resources.GetObject("mGuideButton.Image")));
            this.mGuideButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.mGuideButton.Location = new System.Drawing.Point(16, 219);
            this.mGuideButton.Name = "mGuideButton";
            this.mGuideButton.Size = new System.Drawing.Size(126, 20);
            this.mGuideButton.TabIndex = 7;
            this.mGuideButton.TabStop = false;
            this.mGuideButton.Text = "Guide Pages";
            this.mGuideButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.mGuideButton.Click += new System.EventHandler(this.mGuideButton_Click);
            // 
            // mTrailerButton
            // 
            this.mTrailerButton.BackColor = System.Drawing.Color.White;
            this.mTrailerButton.Image = ((System.Drawing.Image)(resources.GetObject("mTrailerButton.Image")));
            this.mTrailerButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.mTrailerButton.Location = new System.Drawing.Point(16, 176);
            this.mTrailerButton.Name = "mTrailerButton";
            this.mTrailerButton.Size = new System.Drawing.Size(126, 20);
            this.mTrailerButton.TabIndex = 6;
            this.mTrailerButton.TabStop = false;
            this.mTrailerButton.Text = "Road Trailer";
            this.mTrailerButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.mTrailerButton.Click += new System.EventHandler(this.mTrailerButton_Click);
            // 
            // mRailCarButton
            // 
            this.mRailCarButton.BackColor = System.Drawing.Color.White;
            this.mRailCarButton.Image = ((System.Drawing.Image)(resources.GetObject("mRailCarButton.Image")));
            this.mRailCarButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.mRailCarButton.Location = new System.Drawing.Point(16, 154);
            this.mRailCarButton.Name = "mRailCarButton";
            this.mRailCarButton.Size = new System.Drawing.Size(126, 20);
            this.mRailCarButton.TabIndex = 5;
            this.mRailCarButton.TabStop = false;
            this.mRailCarButton.Text = "Rail Car";
            this.mRailCarButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.mRailCarButton.Click += new System.EventHandler(this.mRailCarButton_Click);
            // 
            // mPlacardButton
            // 
            this.mPlacardButton.BackColor = System.Drawing.Color.White;
            this.mPlacardButton.Image = ((System.Drawing.Image)(resources.GetObject("mPlacardButton.Image")));
            this.mPlacardButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.mPlacardButton.Location = new System.Drawing.Point(16, 132);
            this.mPlacardButton.Name = "mPlacardButton";
            this.mPlacardButton.Size = new System.Drawing.Size(126, 20);
            this.mPlacardButton.TabIndex = 4;
            this.mPlacardButton.TabStop = false;
            this.mPlacardButton.Text = "Placard";
            this.mPlacardButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.mPlacardButton.Click += new System.EventHandler(this.mPlacardButton_Click);
            // 
            // mMaterialButton
            // 
            this.mMaterialButton.BackColor = System.Drawing.Color.White;
            this.mMaterialButton.Image = ((System.Drawing.Image)(resources.GetObject("mMaterialButton.Image")));
            this.mMaterialButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.mMaterialButton.Location = new System.Drawing.Point(16, 110);
            this.mMaterialButton.Name = "mMaterialButton";
            this.mMaterialButton.Size = new System.Drawing.Size(126, 20);
            this.mMaterialButton.TabIndex = 3;
            this.mMaterialButton.TabStop = false;
            this.mMaterialButton.Text = "Material Name";
            this.mMaterialButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.mMaterialButton.Click += new System.EventHandler(this.mMaterialButton_Click);
            // 
            // mIdButton
            // 
            this.mIdButton.BackColor = System.Drawing.Color.White;
            this.mIdButton.Image = ((System.Drawing.Image)(resources.GetObject("mIdButton.Image")));
            this.mIdButton.ImageAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleRight;
            this.mIdButton.Location = new System.Drawing.Point(16, 88);
            this.mIdButton.Name = "mIdButton";
            this.mIdButton.Size = new System.Drawing.Size(126, 20);
            this.mIdButton.TabIndex = 2;
            this.mIdButton.TabStop = false;
            this.mIdButton.Text = "ID Number";
            this.mIdButton.TextAlign = OpenNETCF.Drawing.ContentAlignment2.MiddleLeft;
            this.mIdButton.Click += new System.EventHandler(this.mIdButton_Click);
            // 
            // picBoxErgCover
            // 
            this.picBoxErgCover.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBoxErgCover.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(182)))), ((int)(((byte)(53)))));
            this.picBoxErgCover.Image = ((System.Drawing.Image)(resources.GetObject("picBoxErgCover.Image")));
            this.picBoxErgCover.Location = new System.Drawing.Point(85, 0);
            this.picBoxErgCover.Name = "picBoxErgCover";
            this.picBoxErgCover.Size = new System.Drawing.Size(144, 198);
            // 
            // trspLblForFirst
            // 
            this.trspLblForFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trspLblForFirst.Font = new System.Drawing.Font("Arial Narrow", 7F, System.Drawing.FontStyle.Regular);
            this.trspLblForFirst.Location = new System.Drawing.Point(164, 149);
            this.trspLblForFirst.Name = "trspLblForFirst";
            this.trspLblForFirst.Size = new System.Drawing.Size(72, 13);
            this.trspLblForFirst.TabIndex = 21;
            this.trspLblForFirst.TabStop = false;
            this.trspLblForFirst.Text = "FOR FIRST";
            // 
            // trspLblResponders
            // 
            this.trspLblResponders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trspLblResponders.Font = new System.Drawing.Font("Arial Narrow", 7F, System.Drawing.FontStyle.Regular);
            this.trspLblResponders.Location = new System.Drawing.Point(156, 160);
            this.trspLblResponders.Name = "trspLblResponders";
            this.trspLblResponders.Size = new System.Drawing.Size(80, 13);
            this.trspLblResponders.TabIndex = 20;
            this.trspLblResponders.TabStop = false;
            this.trspLblResponders.Text = "RESPONDERS";
            // 
            // trspLblDuringInitial
            // 
            this.trspLblDuringInitial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trspLblDuringInitial.Font = new System.Drawing.Font("Arial Narrow", 7F, System.Drawing.FontStyle.Regular);
            this.trspLblDuringInitial.Location = new System.Drawing.Point(151, 171);
            this.trspLblDuringInitial.Name = "trspLblDuringInitial";
            this.trspLblDuringInitial.Size = new System.Drawing.Size(80, 13);
            this.trspLblDuringInitial.TabIndex = 38;
            this.trspLblDuringInitial.TabStop = false;
            this.trspLblDuringInitial.Text = "DURING INITIAL";
            // 
            // trspLblGoodsHazmat
            // 
            this.trspLblGoodsHazmat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trspLblGoodsHazmat.Font = new System.Drawing.Font("Arial Narrow", 7F, System.Drawing.FontStyle.Regular);
            this.trspLblGoodsHazmat.Location = new System.Drawing.Point(150, 204);
            this.trspLblGoodsHazmat.Name = "trspLblGoodsHazmat";
            this.trspLblGoodsHazmat.Size = new System.Drawing.Size(79, 13);
            this.trspLblGoodsHazmat.TabIndex = 39;
            this.trspLblGoodsHazmat.TabStop = false;
            this.trspLblGoodsHazmat.Text = "GOODS/HAZMAT";
            // 
            // trspLblPhaseOf
            // 
            this.trspLblPhaseOf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trspLblPhaseOf.Font = new System.Drawing.Font("Arial Narrow", 7F, System.Drawing.FontStyle.Regular);
            this.trspLblPhaseOf.Location = new System.Drawing.Point(166, 182);
            this.trspLblPhaseOf.Name = "trspLblPhaseOf";
            this.trspLblPhaseOf.Size = new System.Drawing.Size(72, 13);
            this.trspLblPhaseOf.TabIndex = 40;
            this.trspLblPhaseOf.TabStop = false;
            this.trspLblPhaseOf.Text = "PHASE OF";
            // 
            // trspLblDangerous
            // 
            this.trspLblDangerous.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trspLblDangerous.Font = new System.Drawing.Font("Arial Narrow", 7F, System.Drawing.FontStyle.Regular);
            this.trspLblDangerous.Location = new System.Drawing.Point(159, 193);
            this.trspLblDangerous.Name = "trspLblDangerous";
            this.trspLblDangerous.Size = new System.Drawing.Size(70, 13);
            this.trspLblDangerous.TabIndex = 41;
            this.trspLblDangerous.TabStop = false;
            this.trspLblDangerous.Text = "DANGEROUS";
            // 
            // trspLblIncidents
            // 
            this.trspLblIncidents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trspLblIncidents.Font = new System.Drawing.Font("Arial Narrow", 7F, System.Drawing.FontStyle.Regular);
            this.trspLblIncidents.Location = new System.Drawing.Point(164, 215);
            this.trspLblIncidents.Name = "trspLblIncidents";
            this.trspLblIncidents.Size = new System.Drawing.Size(55, 13);
            this.trspLblIncidents.TabIndex = 45;
            this.trspLblIncidents.TabStop = false;
            this.trspLblIncidents.Text = "INCIDENTS";
            // 
            // trspLblSearchFor
            // 
            this.trspLblSearchFor.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.trspLblSearchFor.Location = new System.Drawing.Point(5, 51);
            this.trspLblSearchFor.Name = "trspLblSearchFor";
            this.trspLblSearchFor.Size = new System.Drawing.Size(90, 14);
            this.trspLblSearchFor.TabIndex = 0;
            this.trspLblSearchFor.TabStop = false;
            this.trspLblSearchFor.Text = "Search for";
            // 
            // trspLblGuidelineBy
            // 
            this.trspLblGuidelineBy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.trspLblGuidelineBy.Location = new System.Drawing.Point(5, 68);
            this.trspLblGuidelineBy.Name = "trspLblGuidelineBy";
            this.trspLblGuidelineBy.Size = new System.Drawing.Size(90, 16);
            this.trspLblGuidelineBy.TabIndex = 1;
            this.trspLblGuidelineBy.Text = "Guidelines By";
            // 
            // HomeViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(182)))), ((int)(((byte)(53)))));
            this.Controls.Add(this.trspLblGuidelineBy);
            this.Controls.Add(this.trspLblSearchFor);
            this.Controls.Add(this.trspLblIncidents);
            this.Controls.Add(this.trspLblDangerous);
            this.Controls.Add(this.trspLblPhaseOf);
            this.Controls.Add(this.trspLblResponders);
            this.Controls.Add(this.trspLblGoodsHazmat);
            this.Controls.Add(this.trspLblForFirst);
            this.Controls.Add(this.trspLblDuringInitial);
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
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Releases the designer container only when disposing from code and when it exists, then
        /// always calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer container, checked for null before disposal.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private OpenNETCF.Windows.Forms.Button2 mRefButton;
        private System.Windows.Forms.Label lblBrowse;
        private OpenNETCF.Windows.Forms.Button2 mGuideButton;
        private OpenNETCF.Windows.Forms.Button2 mTrailerButton;
        private OpenNETCF.Windows.Forms.Button2 mRailCarButton;
        private OpenNETCF.Windows.Forms.Button2 mPlacardButton;
        private OpenNETCF.Windows.Forms.Button2 mMaterialButton;
        private OpenNETCF.Windows.Forms.Button2 mIdButton;
        private OpenNETCF.Windows.Forms.PictureBox2 picBoxErgCover;
        private TransparentLabel trspLblForFirst;
        private TransparentLabel trspLblResponders;
        private TransparentLabel trspLblDuringInitial;
        private TransparentLabel trspLblGoodsHazmat;
        private TransparentLabel trspLblPhaseOf;
        private TransparentLabel trspLblDangerous;
        private TransparentLabel trspLblIncidents;
        private TransparentLabel trspLblSearchFor;
        private TransparentLabel trspLblGuidelineBy;
        #endregion
    }
}
