/*
 * Shows one numbered guide page: the page body is rendered as HTML in the embedded browser, and
 * the hazard header goes into the orange text box above it. Pages come from the base class's
 * GuidePageList. A page's list index is its number minus the first page's number, so the list must
 * be sorted and have no gaps. SetGuidePage and the spinner's ValueChanged handler both end in
 * UpdateGuidePage, which calls itself again when the spinner and the stored page disagree. Once
 * HideSpinnerControl has run, a static label shows the number instead of the spinner.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using OpenNETCF.Windows.Forms;

using LORVIRA.Wiser.Logic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.DAO;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{	
	public class GuidePageDisplayControl : ErgBaseControl
	{	
		/// <summary>
		/// Set in Initialize from the first and last list entries; both stay 0 in design mode or
		/// when GuidePageList is null.
		/// </summary>
		private int GUIDE_NUMBER_MINIMUM;
		private int GUIDE_NUMBER_MAXIMUM;
		/// <summary>
		/// Flipped on every focus of the header box; true means the vertical scroll bar is
		/// currently shown.
		/// </summary>
		private bool showHazardHeaderScrollBar = false;
		private ErgGuidePage ergGuidePage;
		
		private System.ComponentModel.IContainer components;
		
		private OpenNETCF.Windows.Forms.WebBrowser2 guidePageWebBrwsr;
		private System.Windows.Forms.Label lblGuide;
		private System.Windows.Forms.NumericUpDown upDwnGuideSpinner;
		private System.Windows.Forms.Label lblGuideNumber;
		private OpenNETCF.Windows.Forms.TextBox2 txtBxCategoryHdr;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.guidePageWebBrwsr = new OpenNETCF.Windows.Forms.WebBrowser2();
			this.lblGuide = new System.Windows.Forms.Label();
			this.upDwnGuideSpinner = new System.Windows.Forms.NumericUpDown();
			this.lblGuideNumber = new System.Windows.Forms.Label();
			this.txtBxCategoryHdr = new OpenNETCF.Windows.Forms.TextBox2();
			this.SuspendLayout();
			// 
			// guidePageWebBrwsr
			// 
			this.guidePageWebBrwsr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.guidePageWebBrwsr.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.guidePageWebBrwsr.EnableClearType = false;
			this.guidePageWebBrwsr.EnableContextMenu = false;
			this.guidePageWebBrwsr.EnableScripting = true;
			this.guidePageWebBrwsr.EnableShrink = true;
			this.guidePageWebBrwsr.Location = new System.Drawing.Point(2, 45);
			this.guidePageWebBrwsr.Name = "guidePageWebBrwsr";
			this.guidePageWebBrwsr.ProtocolPrefix = "wiser";
			this.guidePageWebBrwsr.Size = new System.Drawing.Size(235, 220);
			this.guidePageWebBrwsr.TabIndex = 1;
			this.guidePageWebBrwsr.Url = null;
			// 
			// lblGuide
			// 
			this.lblGuide.BackColor = System.Drawing.Color.Orange;
			this.lblGuide.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lblGuide.Location = new System.Drawing.Point(0, 0);
			this.lblGuide.Name = "lblGuide";
			this.lblGuide.Size = new System.Drawing.Size(67, 20);
			this.lblGuide.Text = "GUIDE";
			// 
			// upDwnGuideSpinner
			// 
			this.upDwnGuideSpinner.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.upDwnGuideSpinner.Location = new System.Drawing.Point(2, 19);
			this.upDwnGuideSpinner.Maximum = new Decimal(new int[] {
																	   172,
																	   0,
																	   0,
																	   0});
			this.upDwnGuideSpinner.Minimum = new Decimal(new int[] {
																	   111,
																	   0,
																	   0,
																	   0});
			this.upDwnGuideSpinner.Name = "upDwnGuideSpinner";
			this.upDwnGuideSpinner.ReadOnly = true;
			this.upDwnGuideSpinner.Size = new System.Drawing.Size(56, 22);
			this.upDwnGuideSpinner.TabIndex = 13;
			this.upDwnGuideSpinner.TabStop = false;
			this.upDwnGuideSpinner.Value = new Decimal(new int[] {
																	 147,
																	 0,
																	 0,
																	 0});
			this.upDwnGuideSpinner.ValueChanged += new System.EventHandler(this.upDwnGuideSpinner_ValueChanged);
			// 
			// lblGuideNumber
			// 
			this.lblGuideNumber.Enabled = false;
			this.lblGuideNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lblGuideNumber.Location = new System.Drawing.Point(0, 20);
			this.lblGuideNumber.Name = "lblGuideNumber";
			this.lblGuideNumber.Size = new System.Drawing.Size(58, 22);
			this.lblGuideNumber.Text = "---";
			// 
			// txtBxCategoryHdr
			// 
			this.txtBxCategoryHdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtBxCategoryHdr.BackColor = System.Drawing.Color.Orange;
			this.txtBxCategoryHdr.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtBxCategoryHdr.CharacterCasing = OpenNETCF.Windows.Forms.CharacterCasing.Upper;
			this.txtBxCategoryHdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.txtBxCategoryHdr.Location = new System.Drawing.Point(64, 1);
			this.txtBxCategoryHdr.Multiline = true;
			this.txtBxCategoryHdr.Name = "txtBxCategoryHdr";
			this.txtBxCategoryHdr.Size = new System.Drawing.Size(173, 40);
			this.txtBxCategoryHdr.TabIndex = 19;
			this.txtBxCategoryHdr.Text = "SUBSTANCES - SPONTANEOUSLY COMBUSTIBLE - TOXIC and/or CORROSIVE (Air-Reactive)";
			this.txtBxCategoryHdr.GotFocus += new System.EventHandler(this.txtBxCategoryHdr_GotFocus_1);
			// 
			// GuidePageDisplayControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Orange;
			this.Controls.Add(this.upDwnGuideSpinner);
			this.Controls.Add(this.txtBxCategoryHdr);
			this.Controls.Add(this.guidePageWebBrwsr);
			this.Controls.Add(this.lblGuideNumber);
			this.Controls.Add(this.lblGuide);
			this.Name = "GuidePageDisplayControl";			
			this.ResumeLayout(false);

		}	
		
		#endregion

		public GuidePageDisplayControl()
		{
			InitializeComponent();

			if (!LORVIRA.Wiser.GUI.Util.DeviceInfo.IsDesignMode())
			{
				Initialize();
			}
		}

		
		/// <summary>
		/// Narrows the spinner's range to the page numbers actually present; assumes the list is
		/// non-empty and sorted ascending.
		/// </summary>
		private void Initialize()
		{
			if (GuidePageList != null)
			{
				GUIDE_NUMBER_MINIMUM = GuidePageList[0].GuidePageNumber;
				GUIDE_NUMBER_MAXIMUM = GuidePageList[GuidePageList.Count - 1].GuidePageNumber;

				upDwnGuideSpinner.Minimum = GUIDE_NUMBER_MINIMUM;
				upDwnGuideSpinner.Maximum = GUIDE_NUMBER_MAXIMUM;
			}
		}

		public override string ViewReferenceDocument
		{
			get 
			{
				return "p3-5_Contents.html";
			}
		}
		
		public ErgGuidePage SetGuidePage
		{
			set
			{
				txtBxCategoryHdr.ScrollBars = ScrollBars.None;	
				showHazardHeaderScrollBar = false;
				ergGuidePage = value;
				
				if (upDwnGuideSpinner.Enabled == true)
				{
					// Assigning an equal Value would not raise ValueChanged, so the page is
					// redrawn directly; otherwise setting Value fires the handler, which looks the
					// page up and redraws it.
					if (upDwnGuideSpinner.Value == value.GuidePageNumber)
					{
						UpdateGuidePage();
					}
					else
					{
						upDwnGuideSpinner.Value = value.GuidePageNumber;
					}
				}
				else
				{
					UpdateGuidePage();
				}
			}

		}

		public override bool InputPanelEnabledChanged
		{
			set
			{
				if (value == true)
					upDwnGuideSpinner.Focus();
			}
		}

		/// <summary>
		/// After this, SetGuidePage always redraws directly, and UpdateGuidePage writes the number
		/// into the label.
		/// </summary>
		public void HideSpinnerControl()
		{
			lblGuideNumber.BringToFront();
			lblGuideNumber.Enabled = true;
			upDwnGuideSpinner.SendToBack();
			upDwnGuideSpinner.Enabled = false;
		}

		private void UpdateGuidePage()
		{
			Cursor.Current = Cursors.WaitCursor;

			ErgGuidePage guidePage = ergGuidePage;
			
			if (!LORVIRA.Wiser.GUI.Util.DeviceInfo.IsDesignMode())
			{
				if (lblGuideNumber.Enabled == true)
				{
					// For example, a page numbered 128 that may polymerize shows "128P".
					lblGuideNumber.Text = guidePage.GuidePageNumber + (guidePage.MayPolymerize ? "P" : "");
				}

				guidePageWebBrwsr.SetDocumentSnippet(ErgLogic.FormatErgGuidePage(guidePage), null);
				txtBxCategoryHdr.Text = guidePage.HazardHeader;
			}

			// Example: the minimum is 111 and the spinner shows 147 while the stored page is 150;
			// the stored page becomes GuidePageList[36] and the method runs again, stopping once
			// the two agree.
			if (upDwnGuideSpinner.Enabled == true && upDwnGuideSpinner.Value != guidePage.GuidePageNumber )
			{
				ergGuidePage = GuidePageList[(int)upDwnGuideSpinner.Value - GUIDE_NUMBER_MINIMUM];
				UpdateGuidePage();
			}

			Cursor.Current = Cursors.Default;

		}

		private void upDwnGuideSpinner_ValueChanged(object sender, EventArgs e)
		{	
			ergGuidePage = GuidePageList[(int)upDwnGuideSpinner.Value - GUIDE_NUMBER_MINIMUM];
			UpdateGuidePage();
		}

		/// <summary>
		/// Each tap flips the header between a scroll bar and none, then moves focus to the browser
		/// so that the next tap raises GotFocus again.
		/// </summary>
		private void txtBxCategoryHdr_GotFocus_1(object sender, EventArgs e)
		{
			if(!showHazardHeaderScrollBar)
			{
				txtBxCategoryHdr.ScrollBars = ScrollBars.Vertical;
			}
			else
			{
				txtBxCategoryHdr.ScrollBars = ScrollBars.None;
			}
			showHazardHeaderScrollBar = !showHazardHeaderScrollBar;
			guidePageWebBrwsr.Focus();
		}
	}
}
