/*
 * Shows one HazardMaterial: its UN number, its name in a ScrollingLabel, icons for its hazard
 * flags, and either its guide page or its protective distances, switched by one menu item.
 * SetErgMaterial stores the material and fills the child controls through SetMaterialInfoForEdit.
 * HistoricalState reads and restores that material except on phone devices. Links chosen in the
 * protective distance view come back through OnProtectionControlMaterialSelected and are passed on
 * to this control's own navigation handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LORVIRA.Wiser.DataAccess.Data;
using MenuItem = System.Windows.Forms.MenuItem;
using LORVIRA.Wiser.GuiCore.ERG.Controls;

public class MaterialDisplayControl : ErgBaseControl
{
    public override string ViewReferenceDocument
    {
        get { return "MaterialGuidelinesNote.html"; }
    }

    public override object HistoricalState
    {
        // On a phone the getter returns an empty string and the setter ignores its value;
        // elsewhere the state is the current material.
        get {   if ( !AppState.IsPhone() )  return GetErgLogic(); else return "";    }
        set
        {
            if ( !AppState.IsPhone() )
            {
                // value must be a HazardMaterial, or the cast throws InvalidCastException.
                SetErgMaterial((HazardMaterial)value);
                guidePageSearchControl1.Enabled = true;
            }                
        }
    }
                    
    public void SetErgMaterial(HazardMaterial material)
    {
        ergMaterial = material;
        SetMaterialInfoForEdit();
    }

    /// <summary>
    /// Hides the base GetErgLogic with new. Calls through an ErgBaseControl reference still return
    /// the shared SummaryFormatter, while HistoricalState here gets the material.
    /// </summary>
    public new HazardMaterial GetErgLogic()
    {
        return ergMaterial;
    }

    private HazardMaterial ergMaterial = null;
                    
    private void SetMaterialInfoForEdit()
    {
        Cursor.Current = Cursors.WaitCursor;

        // A null material or a guide page number of -1 leaves the child controls unchanged; only
        // the cursor is reset.
        if ( (ergMaterial != null) && (ergMaterial.GetGuidePage().GuidePageNumber != -1) )
        {
            guidePageSearchControl1.SetGuidePage(ergMaterial.GetGuidePage());
            protectiveDistanceDisplayControl1.SetErgMaterial(ergMaterial);
            
            string unNumberText = NO_UN_NUMBER_TEXT;
            // A UN number of -1 is shown as NO_UN_NUMBER_TEXT.
            if ( ergMaterial.GetUnNumber() != -1)
                unNumberText = ergMaterial.GetUnNumber().ToString();
            lblUnNumber.Text = unNumberText;

            lblMaterialName.Text = ergMaterial.GetName();

            panelProtectImages.Visible = (ergMaterial.IsTih() || ergMaterial.IsChemWeapon() || ergMaterial.IsWaterReactive());

            if ( panelProtectImages.Visible )
            {
                imgWaterReactive.Visible = ergMaterial.IsWaterReactive();
                imgChemicalWeapon.Visible = ergMaterial.IsChemWeapon();
                // The TIH icon is shown for chemical weapons too, so a chemical weapon always
                // shows two icons.
                imgTih.Visible = (ergMaterial.IsTih() || ergMaterial.IsChemWeapon());

                List<PictureBox> images = new List<PictureBox>();
                if ( imgTih.Visible )
	                images.Add( imgTih );
                if ( imgChemicalWeapon.Visible )
	                images.Add( imgChemicalWeapon );
                if ( imgWaterReactive.Visible )
	                images.Add( imgWaterReactive );

                // Visible icons are packed left to right in the order TIH, chemical weapon, water
                // reactive, 4 px apart, and the panel is sized to fit. With the designer widths of
                // 31 and 17, the lefts are 4 and 39, and the panel width is 60.
                int labelLeft = 4;
                foreach ( PictureBox label in images )
                {
	                label.Left = labelLeft;
	                labelLeft += label.Width + 4;
                }
                panelProtectImages.Width = labelLeft;
            }

            // Each newly set material starts on the guide page view, matching the menu item text.
            protectiveDistanceDisplayControl1.Hide();
            guidePageSearchControl1.Show();
            miProtectiveDistances.Text = "Prot. Distances";
        }
        Cursor.Current = Cursors.Default;
    }

	public override MenuItem LeftMenu
	{
		get 
		{ 
			// ergMaterial must be set before this is read. The toggle menu is offered only when
			// the material has protective distances.
			if ( ergMaterial.GetErgDistances().Count > 0 )
				return miProtectiveDistances;
                        
			return base.LeftMenu; 
		}
	}
    
    public override void ControlLoaded()
    {
        base.ControlLoaded();

		// A name too long to fit takes focus first, so its arrow keys can scroll it.
		if ( lblMaterialName.IsScrolling )
			lblMaterialName.Focus();
		else
			guidePageSearchControl1.Focus();
    }

    private void DrawSeparator( Object o, PaintEventArgs e )
    {
        using ( Pen blackLine = new Pen( Color.Black ) )
        {
            // Draws a black line one pixel above the protective distance control, across the full
            // width.
            e.Graphics.DrawLine( blackLine, new Point(0,protectiveDistanceDisplayControl1.Top-1), new Point(this.Width, protectiveDistanceDisplayControl1.Top-1 ) );
        }
    }

    private void ViewProtectiveDistancesMenuHandler( Object sender, EventArgs e )
    {
        // Both views share one position, so one is shown and the other hidden. The menu text names
        // the view the next click will show.
        if ( guidePageSearchControl1.Visible )
        {
            protectiveDistanceDisplayControl1.Show();
            guidePageSearchControl1.Hide();
            miProtectiveDistances.Text = "Guide Page";
            if ( lblMaterialName.IsScrolling )
                lblMaterialName.Focus();
            else
                protectiveDistanceDisplayControl1.Focus();
        }
        else
        {
            protectiveDistanceDisplayControl1.Hide();
            guidePageSearchControl1.Show();
            miProtectiveDistances.Text = "Prot. Distances";
			if ( lblMaterialName.IsScrolling )
				lblMaterialName.Focus();
			else
				guidePageSearchControl1.Focus();
        }
    }

    private void OnLblMaterialNameKeyPress( object sender, KeyPressEventArgs e)
    {
        if ( e.KeyChar == (char)Keys.Escape )
        {
            // Walks up the parent chain to the nearest ErgControl and calls its HandleBack. If
            // none is found, the key is left unhandled.
            for ( Control current = this.Parent; current != null; current = current.Parent )
            {
                if ( current is ErgControl )
                {
                    ((ErgControl)current).HandleBack();
                    e.Handled = true;
                    break;
                }
            }
        }
    }

    private void OnProtectionControlMaterialSelected(object sender, EventArgs e)
    {
        // e must be a NavigationEventArgs. Its link and material are raised again in new
        // arguments, with this control as the sender.
        OnNavigationEvent( new NavigationEventArgs(((NavigationEventArgs)e).Link, ((NavigationEventArgs)e).ErgMaterial) );
    }

	#region member variables
	private const String NO_UN_NUMBER_TEXT = "  ----";

	private MenuItem miProtectiveDistances;
	private System.ComponentModel.IContainer components;
	private Label lblIdNo;
	private Label lblUnNumber;
	private Label label1;
	private Panel panelProtectImages;
	private PictureBox imgWaterReactive;
	private PictureBox imgTih;
	private PictureBox imgChemicalWeapon;
	private GuidePageDisplayControl guidePageSearchControl1;
	private ProtectiveDistanceDisplayControl protectiveDistanceDisplayControl1;
	private ScrollingLabel lblMaterialName;
	#endregion

	#region Designer generated code
	public MaterialDisplayControl()
	{
		InitializeComponent();

        miProtectiveDistances = new MenuItem();
        miProtectiveDistances.Text = "Prot. Distances";
        miProtectiveDistances.Click += new EventHandler(ViewProtectiveDistancesMenuHandler);

        // Replaces the designer's DarkSeaGreen background of the icon panel.
        panelProtectImages.BackColor = ColorPalette.GREEN;
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialDisplayControl));
		this.lblIdNo = new System.Windows.Forms.Label();
		this.lblUnNumber = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.panelProtectImages = new System.Windows.Forms.Panel();
		this.imgWaterReactive = new System.Windows.Forms.PictureBox();
		this.imgTih = new System.Windows.Forms.PictureBox();
		this.imgChemicalWeapon = new System.Windows.Forms.PictureBox();
		this.guidePageSearchControl1 = new GuidePageDisplayControl();
		this.protectiveDistanceDisplayControl1 = new ProtectiveDistanceDisplayControl();
		this.lblMaterialName = new ScrollingLabel();
		this.panelProtectImages.SuspendLayout();
		this.SuspendLayout();
		// 
		// lblIdNo
		// 
		this.lblIdNo.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Bold);
		this.lblIdNo.ForeColor = System.Drawing.SystemColors.ActiveCaption;
		this.lblIdNo.Location = new System.Drawing.Point(0, 0);
		this.lblIdNo.Name = "lblIdNo";
		this.lblIdNo.Size = new System.Drawing.Size(45, 15);
		this.lblIdNo.Text = "ID No:";
		// 
		// lblUnNumber
		// 
		this.lblUnNumber.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Bold);
		this.lblUnNumber.ForeColor = System.Drawing.SystemColors.ActiveCaption;
		this.lblUnNumber.Location = new System.Drawing.Point(44, 0);
		this.lblUnNumber.Name = "lblUnNumber";
		this.lblUnNumber.Size = new System.Drawing.Size(42, 15);
		this.lblUnNumber.Text = "1001";
		// 
		// label1
		// 
		this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.label1.Location = new System.Drawing.Point(44, 0);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(42, 14);
		this.label1.Text = "1001";
		// 
		// panelProtectImages
		// 
		this.panelProtectImages.BackColor = System.Drawing.Color.DarkSeaGreen;
		this.panelProtectImages.Controls.Add(this.imgWaterReactive);
		this.panelProtectImages.Controls.Add(this.imgTih);
		this.panelProtectImages.Controls.Add(this.imgChemicalWeapon);
		this.panelProtectImages.Location = new System.Drawing.Point(153, 0);
		this.panelProtectImages.Name = "panelProtectImages";
		this.panelProtectImages.Size = new System.Drawing.Size(82, 19);
		// 
		// imgWaterReactive
		// 
		this.imgWaterReactive.BackColor = System.Drawing.Color.DarkSeaGreen;
		this.imgWaterReactive.Image = ((System.Drawing.Image)(resources.GetObject("imgWaterReactive.Image")));
		this.imgWaterReactive.Location = new System.Drawing.Point(56, 3);
		this.imgWaterReactive.Name = "imgWaterReactive";
		this.imgWaterReactive.Size = new System.Drawing.Size(23, 15);
		this.imgWaterReactive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		// 
		// imgTih
		// 
		this.imgTih.BackColor = System.Drawing.Color.DarkSeaGreen;
		this.imgTih.Image = ((System.Drawing.Image)(resources.GetObject("imgTih.Image")));
		this.imgTih.Location = new System.Drawing.Point(3, 3);
		this.imgTih.Name = "imgTih";
		this.imgTih.Size = new System.Drawing.Size(31, 15);
		this.imgTih.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		// 
		// imgChemicalWeapon
		// 
		this.imgChemicalWeapon.BackColor = System.Drawing.Color.DarkSeaGreen;
		this.imgChemicalWeapon.Image = ((System.Drawing.Image)(resources.GetObject("imgChemicalWeapon.Image")));
		this.imgChemicalWeapon.Location = new System.Drawing.Point(37, 2);
		this.imgChemicalWeapon.Name = "imgChemicalWeapon";
		this.imgChemicalWeapon.Size = new System.Drawing.Size(17, 17);
		this.imgChemicalWeapon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		// 
		// guidePageSearchControl1
		// 
		this.guidePageSearchControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.guidePageSearchControl1.Location = new System.Drawing.Point(0, 40);
		this.guidePageSearchControl1.Name = "guidePageSearchControl1";
		this.guidePageSearchControl1.SetOrientationAware(false);
		this.guidePageSearchControl1.Size = new System.Drawing.Size(237, 226);
		this.guidePageSearchControl1.TabIndex = 1;
		// 
		// protectiveDistanceDisplayControl1
		// 
		this.protectiveDistanceDisplayControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.protectiveDistanceDisplayControl1.Location = new System.Drawing.Point(0, 40);
		this.protectiveDistanceDisplayControl1.Name = "protectiveDistanceDisplayControl1";
		this.protectiveDistanceDisplayControl1.Size = new System.Drawing.Size(240, 226);
		this.protectiveDistanceDisplayControl1.TabIndex = 5;
		this.protectiveDistanceDisplayControl1.AddNavigationHandler(new System.EventHandler(this.OnProtectionControlMaterialSelected));
		// 
		// lblMaterialName
		// 
		this.lblMaterialName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.lblMaterialName.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Bold);
		this.lblMaterialName.ForeColor = System.Drawing.SystemColors.ActiveCaption;
		this.lblMaterialName.Location = new System.Drawing.Point(0, 20);
		this.lblMaterialName.Name = "lblMaterialName";
		this.lblMaterialName.Size = new System.Drawing.Size(240, 18);
		this.lblMaterialName.TabIndex = 0;
		this.lblMaterialName.Text = "Acetylene, Ethylene and Propylene in mixture, refrigerated liquid containing at l" +
			"east 71.5% Ethylene with not more than 22.5% Acetylene and not more than 6% Prop" +
			"ylene.";
		this.lblMaterialName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnLblMaterialNameKeyPress);
		// 
		// MaterialDisplayControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Window;
		this.Controls.Add(this.lblMaterialName);
		this.Controls.Add(this.protectiveDistanceDisplayControl1);
		this.Controls.Add(this.guidePageSearchControl1);
		this.Controls.Add(this.panelProtectImages);
		this.Controls.Add(this.lblUnNumber);
		this.Controls.Add(this.lblIdNo);
		this.Name = "MaterialDisplayControl";
		this.Size = new System.Drawing.Size(240, 266);
		this.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawSeparator);
		this.panelProtectImages.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	#endregion
}
