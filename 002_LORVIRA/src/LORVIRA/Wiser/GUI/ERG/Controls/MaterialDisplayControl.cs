/*
 * Shows one hazardous material: its UN number, name, hazard icons and guide page, plus an optional
 * protective-distances tab. Assigning ErgMaterial, either directly or through HistoricalState,
 * drives everything: SetMaterialDisplay fills the header, lays out the icon strip and adds or
 * removes the second tab. ResizeWebBrowser shares the m_gasControlVisible flag to keep the
 * distance browser and the toxic gas list sharing one page without overlap. Clicks on the icons
 * and navigation from the gas list are routed back out through the base control's tab selection
 * and navigation event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{

    public class MaterialDisplayControl : ErgBaseControl
    {
        /// <summary>
        /// Shown in place of the UN number when the material has none, which the data marks as -1.
        /// </summary>
        private const string NO_UN_NUMBER_TEXT = "  ----";

        private bool m_materialScrollBarVisible;
        private LORVIRA.Wiser.DataAccess.Data.ErgMaterial m_ergMaterial;
        private IContainer components;
        private Label lblIdNo;
        private TabControl tabCntrlMaterialGuideline;
        private TabPage tabPageGuidePage;
        private GuidePageDisplayControl guidePageSearchControl1;
        private TabPage tabPageTiipad;
        private ToxicGasesControl toxicGasesControl1;
        private OpenNETCF.Windows.Forms.TextBox2 txtBx2MaterialName;
        private Label lblUnNumber;
        private OpenNETCF.Windows.Forms.WebBrowser2 webBrwrProtectiveDistance;
        private Label label1;
        private Panel panel1;
        private PictureBox imgWaterReactive;
        private PictureBox imgTih;
        private PictureBox imgChemicalWeapon;
        /// <summary>
        /// Starts true because the designer lays out the gas list as visible below a shortened
        /// browser.
        /// </summary>
        private bool m_gasControlVisible = true;

        public MaterialDisplayControl()
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
			// Hide spinning wheel
			guidePageSearchControl1.HideSpinnerControl();
        }



        public override string ViewReferenceDocument
        {
            get { return "MaterialGuidelinesNote.html"; }
        }

        public override object HistoricalState
        {
            get { return ErgMaterial; }
            set 
            { 
                ErgMaterial = (LORVIRA.Wiser.DataAccess.Data.ErgMaterial)value; 
                // Runs after the ErgMaterial setter, so a restored screen opens on the guide page
                // even when SetMaterialDisplay was skipped for the same material.
                tabCntrlMaterialGuideline.SelectedIndex = 0;
            }
        }
		
        public LORVIRA.Wiser.DataAccess.Data.ErgMaterial ErgMaterial
        {
            get { return m_ergMaterial; }
            set
             {
                this.txtBx2MaterialName.ScrollBars = ScrollBars.None;   // Added - for the case where the bottom arrow causes flickering when moving towards the next material guideline.

                // The display is rebuilt only on first assignment or when MaterialId differs;
                // reassigning the same material returns early.
                if (m_ergMaterial == null)
                    m_ergMaterial = value;
                else if (m_ergMaterial != null && m_ergMaterial.MaterialId != value.MaterialId)
                    m_ergMaterial = value;
                else
                    return;

                SetMaterialDisplay();
            }

        }

        private void SetMaterialDisplay()
        {

            Cursor.Current = Cursors.WaitCursor;
            // A guide page number of -1 skips all display updates, but the cursor is still reset
            // below.
            if (m_ergMaterial != null && m_ergMaterial.GuidePage.GuidePageNumber != -1)
            {
                guidePageSearchControl1.SetGuidePage = m_ergMaterial.GuidePage;

                string unNumberText = NO_UN_NUMBER_TEXT;
                if (m_ergMaterial.UnNumber != -1)
                    unNumberText = m_ergMaterial.UnNumber.ToString();
                this.lblUnNumber.Text = unNumberText;
                this.txtBx2MaterialName.Text = m_ergMaterial.Name;

				this.panel1.Visible = m_ergMaterial.IsTih || m_ergMaterial.IsChemWeapon || m_ergMaterial.IsWaterReactive;

				if (panel1.Visible)
				{
					this.imgWaterReactive.Visible = m_ergMaterial.IsWaterReactive;
					this.imgChemicalWeapon.Visible = m_ergMaterial.IsChemWeapon;
					// The TIH icon is also shown for chemical weapons, so a chemical weapon always
					// shows at least two icons.
					this.imgTih.Visible = m_ergMaterial.IsTih || m_ergMaterial.IsChemWeapon;

					List<PictureBox> pbs = new List<PictureBox>();

					if (imgTih.Visible)
						pbs.Add(imgTih);
					if (imgChemicalWeapon.Visible)
						pbs.Add(imgChemicalWeapon);
					if (imgWaterReactive.Visible)
						pbs.Add(imgWaterReactive);


					// Visible icons are packed left to right in the order TIH, chemical weapon,
					// water reactive, regardless of their designer positions. For TIH (31 wide)
					// plus chemical weapon (17 wide), they land at 4 and 39, and the panel width
					// becomes 60.
					int left = 4;
					foreach (PictureBox pb in pbs)
					{
						pb.Left = left;
						left += pb.Width + 4;  //add the width of the picture and 4 px spacing
					}
					panel1.Width = left; //set the panel width based on how many icons we have
				}

				List<LORVIRA.Wiser.DataAccess.Data.ErgDistance> distances = m_ergMaterial.Distances;

                // The second tab exists only while there are distances. A count of 1 means an
                // earlier material had none and removed it.
                if (distances.Count > 0)
                {
                    // Lazy tab loading
                    if (tabCntrlMaterialGuideline.TabPages.Count == 1)
                        tabCntrlMaterialGuideline.TabPages.Insert(1, this.tabPageTiipad);

                    webBrwrProtectiveDistance.DocumentText = ErgLogic.FormatDistanceData(distances);

                    // check if any of the distances' gas list has a gas
                    bool found = false;
                    foreach (LORVIRA.Wiser.DataAccess.Data.ErgDistance ergDistance in distances)
                    {
                        // Each distance's gas list is passed to the control in turn, and found
                        // records whether any of them was non-empty.
                        toxicGasesControl1.SetToxicGases(ergDistance.TihGases);
                        if(!found)
                            found = (ergDistance.TihGases.Count > 0);
                    }
                    ResizeWebBrowser(found);

                }
                else if (tabCntrlMaterialGuideline.TabPages.Count > 1)
                    tabCntrlMaterialGuideline.TabPages.RemoveAt(1);

                tabCntrlMaterialGuideline.SelectedIndex = 0;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Height is moved between the browser and the gas list only when visibility actually
        /// changes, so repeated calls never shrink or grow it twice. For example, hiding the gas
        /// list grows the browser from 184 to 209.
        /// </summary>
        private void ResizeWebBrowser(bool gasExists)
        {

            if (gasExists && !m_gasControlVisible)
            {
                webBrwrProtectiveDistance.Height -= toxicGasesControl1.Height;
                toxicGasesControl1.Visible = true;
            }
            else if (!gasExists && m_gasControlVisible)
            {

                webBrwrProtectiveDistance.Height += toxicGasesControl1.Height;
                toxicGasesControl1.Visible = false;
            }
            m_gasControlVisible = gasExists;

        }

        /// <summary>
        /// Draws a separator one pixel above the tab control, spanning the full width.
        /// </summary>
        private void MaterialGuidelineControl_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Black))
            {
                e.Graphics.DrawLine(
                    pen,
                    0,
                    tabCntrlMaterialGuideline.Top - 1,
                    Width,
                    tabCntrlMaterialGuideline.Top - 1);
            }
        }

        // Fix for scrollbar Height problem
        private void txtBx2MaterialName_GotFocus(object sender, EventArgs e)
        {
            
            // Each focus toggles the scroll bar, then moves focus away so the next tap raises
            // GotFocus again.
            if (!m_materialScrollBarVisible)
            {
                this.txtBx2MaterialName.ScrollBars = ScrollBars.Vertical;
            }
            else
            {
                this.txtBx2MaterialName.ScrollBars = ScrollBars.None;
            }
            m_materialScrollBarVisible = !m_materialScrollBarVisible;
            this.tabCntrlMaterialGuideline.Focus();

        }

       
        /// <summary>
        /// Re-raises the gas list's navigation with the same link and material. The cast expects
        /// the sender to pass NavEventArgs.
        /// </summary>
        private void toxicGasesControl1_NavigationEvent(object sender, EventArgs e)
        {
            OnNavigationEvent(new NavEventArgs(((NavEventArgs)e).Link, ((NavEventArgs)e).ErgMaterial));
        }

        #region Config 3.0
        private void Image_Click(object sender, EventArgs e)
        {
            // Icons and their panel all route here to jump to the protective distances tab.
            this.tabCntrlMaterialGuideline.SelectedIndex = this.tabCntrlMaterialGuideline.TabPages.IndexOf(this.tabPageTiipad);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Both tabs start in the tab control, and the gas list is anchored to the bottom beneath
        /// the browser that fills the rest of the page.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MaterialDisplayControl));
            this.lblIdNo = new Label();
            this.tabCntrlMaterialGuideline = new TabControl();
            this.tabPageGuidePage = new TabPage();
            this.guidePageSearchControl1 = new GuidePageDisplayControl();
            this.tabPageTiipad = new TabPage();
            this.webBrwrProtectiveDistance = new OpenNETCF.Windows.Forms.WebBrowser2();
            this.toxicGasesControl1 = new ToxicGasesControl();
            this.txtBx2MaterialName = new OpenNETCF.Windows.Forms.TextBox2();
            this.lblUnNumber = new Label();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.imgWaterReactive = new PictureBox();
            this.imgTih = new PictureBox();
            this.imgChemicalWeapon = new PictureBox();
            this.tabCntrlMaterialGuideline.SuspendLayout();
            this.tabPageGuidePage.SuspendLayout();
            this.tabPageTiipad.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIdNo
            // 
            this.lblIdNo.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblIdNo.ForeColor = SystemColors.ActiveCaption;
            this.lblIdNo.Location = new Point(0, 0);
            this.lblIdNo.Name = "lblIdNo";
            this.lblIdNo.Size = new Size(45, 14);
            this.lblIdNo.Text = "ID No:";
            // 
            // tabCntrlMaterialGuideline
            // 
            this.tabCntrlMaterialGuideline.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabCntrlMaterialGuideline.Controls.Add(this.tabPageGuidePage);
            this.tabCntrlMaterialGuideline.Controls.Add(this.tabPageTiipad);
            this.tabCntrlMaterialGuideline.Dock = DockStyle.None;
            this.tabCntrlMaterialGuideline.Location = new Point(0, 33);
            this.tabCntrlMaterialGuideline.Name = "tabCntrlMaterialGuideline";
            this.tabCntrlMaterialGuideline.SelectedIndex = 0;
            this.tabCntrlMaterialGuideline.Size = new Size(240, 236);
            this.tabCntrlMaterialGuideline.TabIndex = 3;
            // 
            // tabPageGuidePage
            // 
            this.tabPageGuidePage.Controls.Add(this.guidePageSearchControl1);
            this.tabPageGuidePage.Location = new Point(0, 0);
            this.tabPageGuidePage.Name = "tabPageGuidePage";
            this.tabPageGuidePage.Size = new Size(240, 213);
            this.tabPageGuidePage.Text = "Guide Page";
            // 
            // guidePageSearchControl1
            // 
            this.guidePageSearchControl1.BackColor = Color.Orange;
            this.guidePageSearchControl1.Dock = DockStyle.Fill;
            this.guidePageSearchControl1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
            this.guidePageSearchControl1.HistoricalState = null;
            this.guidePageSearchControl1.Location = new Point(0, 0);
            this.guidePageSearchControl1.Name = "guidePageSearchControl1";
            this.guidePageSearchControl1.Size = new Size(240, 213);
            this.guidePageSearchControl1.TabIndex = 0;
            // 
            // tabPageTiipad
            // 
            this.tabPageTiipad.BackColor = Color.Green;
            this.tabPageTiipad.Controls.Add(this.webBrwrProtectiveDistance);
            this.tabPageTiipad.Controls.Add(this.toxicGasesControl1);
            this.tabPageTiipad.Location = new Point(0, 0);
            this.tabPageTiipad.Name = "tabPageTiipad";
            this.tabPageTiipad.Size = new Size(240, 213);
            this.tabPageTiipad.Text = "Protective Distances";
            // 
            // webBrwrProtectiveDistance
            // 
            this.webBrwrProtectiveDistance.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrwrProtectiveDistance.BorderStyle = BorderStyle.None;
            this.webBrwrProtectiveDistance.EnableClearType = false;
            this.webBrwrProtectiveDistance.EnableContextMenu = false;
            this.webBrwrProtectiveDistance.EnableScripting = true;
            this.webBrwrProtectiveDistance.EnableShrink = true;
            this.webBrwrProtectiveDistance.Location = new Point(3, 3);
            this.webBrwrProtectiveDistance.Name = "webBrwrProtectiveDistance";
            this.webBrwrProtectiveDistance.ProtocolPrefix = "wiser";
            this.webBrwrProtectiveDistance.Size = new Size(234, 184);
            this.webBrwrProtectiveDistance.TabIndex = 2;
            this.webBrwrProtectiveDistance.Url = "";
            // 
            // toxicGasesControl1
            // 
            this.toxicGasesControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.toxicGasesControl1.BackColor = SystemColors.Window;
            this.toxicGasesControl1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
            this.toxicGasesControl1.Location = new Point(3, 188);
            this.toxicGasesControl1.Name = "toxicGasesControl1";
            this.toxicGasesControl1.Size = new Size(234, 25);
            this.toxicGasesControl1.TabIndex = 1;
            this.toxicGasesControl1.NavigationEvent += new EventHandler(this.toxicGasesControl1_NavigationEvent);
            // 
            // txtBx2MaterialName
            // 
            this.txtBx2MaterialName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBx2MaterialName.BorderStyle = BorderStyle.None;
            this.txtBx2MaterialName.CharacterCasing = OpenNETCF.Windows.Forms.CharacterCasing.Normal;
            this.txtBx2MaterialName.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.txtBx2MaterialName.ForeColor = SystemColors.ActiveCaption;
            this.txtBx2MaterialName.Location = new Point(89, 0);
            this.txtBx2MaterialName.Multiline = true;
            this.txtBx2MaterialName.Name = "txtBx2MaterialName";
            this.txtBx2MaterialName.Size = new Size(148, 30);
            this.txtBx2MaterialName.TabIndex = 15;
            this.txtBx2MaterialName.Text = "Acetylene, Ethylene and Propylene in mixture, refrigerated liquid containing at least 71.5% Ethylene with not more than 22.5% Acetylene and not more than 6% Propylene.";
            this.txtBx2MaterialName.GotFocus += new EventHandler(this.txtBx2MaterialName_GotFocus);
            // 
            // lblUnNumber
            // 
            this.lblUnNumber.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblUnNumber.ForeColor = SystemColors.ActiveCaption;
            this.lblUnNumber.Location = new Point(44, 0);
            this.lblUnNumber.Name = "lblUnNumber";
            this.lblUnNumber.Size = new Size(42, 14);
            this.lblUnNumber.Text = "1001";
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label1.Location = new Point(44, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(42, 14);
            this.label1.Text = "1001";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Green;
            this.panel1.Controls.Add(this.imgWaterReactive);
            this.panel1.Controls.Add(this.imgTih);
            this.panel1.Controls.Add(this.imgChemicalWeapon);
            this.panel1.Location = new Point(1, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(82, 19);
            this.panel1.Click += new EventHandler(this.Image_Click);
            // 
            // imgWaterReactive
            // 
            this.imgWaterReactive.Image = (Image)resources.GetObject("imgWaterReactive.Image");
            this.imgWaterReactive.Location = new Point(56, 2);
            this.imgWaterReactive.Name = "imgWaterReactive";
            this.imgWaterReactive.Size = new Size(23, 15);
            this.imgWaterReactive.SizeMode = PictureBoxSizeMode.StretchImage;
            this.imgWaterReactive.Click += new EventHandler(this.Image_Click);
            // 
            // imgTih
            // 
            this.imgTih.Image = (Image)resources.GetObject("imgTih.Image");
            this.imgTih.Location = new Point(3, 2);
            this.imgTih.Name = "imgTih";
            this.imgTih.Size = new Size(31, 15);
            this.imgTih.SizeMode = PictureBoxSizeMode.StretchImage;
            this.imgTih.Click += new EventHandler(this.Image_Click);
            // 
            // imgChemicalWeapon
            // 
            this.imgChemicalWeapon.Image = (Image)resources.GetObject("imgChemicalWeapon.Image");
            this.imgChemicalWeapon.Location = new Point(37, 1);
            this.imgChemicalWeapon.Name = "imgChemicalWeapon";
            this.imgChemicalWeapon.Size = new Size(17, 17);
            this.imgChemicalWeapon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.imgChemicalWeapon.Click += new EventHandler(this.Image_Click);
            // 
            // MaterialDisplayControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblUnNumber);
            this.Controls.Add(this.lblIdNo);
            this.Controls.Add(this.txtBx2MaterialName);
            this.Controls.Add(this.tabCntrlMaterialGuideline);
            this.Name = "MaterialDisplayControl";
            this.Paint += new PaintEventHandler(this.MaterialGuidelineControl_Paint);
            this.tabCntrlMaterialGuideline.ResumeLayout(false);
            this.tabPageGuidePage.ResumeLayout(false);
            this.tabPageTiipad.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
