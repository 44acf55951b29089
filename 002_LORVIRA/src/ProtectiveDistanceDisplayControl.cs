using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LORVIRA.Wiser.DataAccess.Data;

public class ProtectiveDistanceDisplayControl : UserControl
{
	public ProtectiveDistanceDisplayControl()
	{
		InitializeComponent();
	}

    /// <summary> Used to set the material info in the ui that
    ///           contains the protective distance info </summary>
    public void SetErgMaterial(HazardMaterial material)
    {
        ergMaterial = material;
		SetProtectiveDistanceInfoForDisplay();
	}

    /// <summary> Used to retrieve the material 
    ///           contained in this control. </summary>
	public HazardMaterial GetErgMaterial()
	{
		return ergMaterial;
	}

    private HazardMaterial ergMaterial;

    /// <summary> Build some html from material protection 
    ///           distances and display in html control</summary>
    private void SetProtectiveDistanceInfoForDisplay()
    {
        // ergMaterial must not be null here. With no distances the HTML is cleared.
        if ( ergMaterial.GetErgDistances().Count > 0 )
        {
            // The second argument to FormatSummaryDetailed is passed as true.
            webProtectiveDistance.SetHtml(new SummaryFormatter().FormatSummaryDetailed(ergMaterial.GetErgDistances(), true), TIIPAD_STYLE);
        }
        else
        {
            webProtectiveDistance.SetHtml(string.Empty, TIIPAD_STYLE);
        }
    }

	#region member variables

    ///<summary> NavigationEvent is raised when a user clicks on a link to a material </summary>
	private EventHandler NavigationEvent;

    private const string TIIPAD_STYLE = "ergTiipad";

	private System.ComponentModel.IContainer components;

	private HtmlBrowser webProtectiveDistance;

	#endregion

    public void AddNavigationHandler(EventHandler eventHandler)
    {
        NavigationEvent += eventHandler;
    }

    public void RemoveNavigationHandler(EventHandler eventHandler)
    {
        NavigationEvent -= eventHandler;
    }

    protected virtual void OnNavigationEvent(NavigationEventArgs navigationEvent)
    {
        if ( NavigationEvent != null )
        {
            NavigationEvent(this, navigationEvent);
        }
    }

	#region Designer generated Code

	/// <summary> Clean up any resources being used.</summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>Required method for Designer support - do not modify the contents of this method.</summary>
	private void InitializeComponent()
	{
		this.webProtectiveDistance = new HtmlBrowser();
		this.SuspendLayout();
		// 
		// webProtectiveDistance
		// 
		this.webProtectiveDistance.BackColor = System.Drawing.SystemColors.Control;
		this.webProtectiveDistance.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.webProtectiveDistance.Dock = System.Windows.Forms.DockStyle.Fill;
		this.webProtectiveDistance.IsAllowClick = false;
		this.webProtectiveDistance.IsAllowSearch = false;
		this.webProtectiveDistance.IsDesignMode = true;
		this.webProtectiveDistance.IsEnableSelect = true;
		this.webProtectiveDistance.ForeColor = System.Drawing.SystemColors.ControlText;
		this.webProtectiveDistance.Location = new System.Drawing.Point(0, 0);
		this.webProtectiveDistance.Name = "webProtectiveDistance";
		this.webProtectiveDistance.OpenNativeApp = "wiser";
		this.webProtectiveDistance.Size = new System.Drawing.Size(240, 266);
		this.webProtectiveDistance.TabIndex = 0;
		this.webProtectiveDistance.Text = "webProtectiveDistances";
		this.webProtectiveDistance.ViewReferenceDocument = null;
		this.webProtectiveDistance.OpenLinkHandler += new ActionEventHandler(this.OnOpenWiserLink);
		// 
		// ProtectiveDistanceDisplayControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Controls.Add(this.webProtectiveDistance);
		this.Name = "ProtectiveDistanceDisplayControl";
		this.Size = new System.Drawing.Size(240, 266);
		this.ResumeLayout(false);
	}

	#endregion
    
    /// <summary>
    /// Wiser native app was executed, get parameters and open applicable screen view
    /// </summary>
    private void OnOpenWiserLink(object sender, WiserUrlEventArgs e)
    {
        if ( e.Protocol == "wiser" && e.Name == "ViewMaterial" )
        {
            HazardMaterial material = ErgMaterialDao.GetMaterialById(int.Parse(e.Arguments["materialId"]));
            // Always asks for the guideline view of the linked material.
            OnNavigationEvent( new NavigationEventArgs(NavigationViewEnums.GUIDE_LINE, material) );
        }
    }
}
