using System.Collections;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic.Util;
using System.Windows.Forms;

/// <summary>
/// Summary description for GuidePageDisplayControl.
/// </summary>
public class GuidePageDisplayControl : ErgBaseControl
{
    /// <summary>
    /// Internal constructor for the Guide Page
    /// </summary>
    public GuidePageDisplayControl()
    {
        // Load controls
        this.InitializeComponent();
    }

	/// <summary>
	/// Override ControlLoaded - to set focus when control is loaded.
	/// </summary>
	public override void ControlLoaded()
    {
        // Need to call the base
        base.ControlLoaded();

        // Need to set focus to the web brower. If we don't do this when the user first enters the view
        // the browser will not be responsive
		guidePageWebBrwsr.Focus();
    }

    /// <summary>
    /// Gets the full path to the view reference document.
    /// </summary>
    public override string ViewReferenceDocument
    {
        get
        {
            // This returns a bare file name, not a path.
            return "p3-5_Contents.html";
        }
    }


	/// <summary>
	/// Sets the guide page - this will trigger populating the view
	/// </summary>
    public void SetGuidePage(ErgGuidePage guidePage)
	{
		// The page is stored first because LoadData reads the field.
		this.ergGuidePage = guidePage;
		LoadData();
	}

	/// <summary>
	/// Used to populate the view
	/// </summary>
	private void LoadData()
    {
        // Changed to indicate a web page is loading
        Cursor.Current = Cursors.WaitCursor;

		// When offline or in error, the browser keeps its previous content, but the cursor is
		// still reset.
		if (!AppState.CheckIfOfflineOrError())
        {
            List<ErgGuidePage> ergGuidePages = new List<ErgGuidePage>();
            // The formatter takes a list, so the single page is wrapped in one.
            ergGuidePages.Add(ergGuidePage);
			guidePageWebBrwsr.DocumentText(GuidePageDataFormatter.FormatAllGuidePageInBrowser(new ArrayList(ergGuidePages), false, null), null);
				                    
        }

        // Changed to indicate the web page is done loading
        Cursor.Current = Cursors.Default;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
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
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.guidePageWebBrwsr = new HtmlBrowser();
        this.SuspendLayout();
        // 
        // guidePageWebBrwsr
        // 
        this.guidePageWebBrwsr.BackColor = System.Drawing.SystemColors.Control;
        this.guidePageWebBrwsr.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.guidePageWebBrwsr.Dock = System.Windows.Forms.DockStyle.Fill;
        this.guidePageWebBrwsr.EnableBackButton = false;
        this.guidePageWebBrwsr.EnableDebugging = false;
        this.guidePageWebBrwsr.EnableForwardButton = true;
        this.guidePageWebBrwsr.ShowAddressField = true;
        this.guidePageWebBrwsr.ForeColor = System.Drawing.SystemColors.ControlText;
        this.guidePageWebBrwsr.Location = new System.Drawing.Point(0, 0);
        this.guidePageWebBrwsr.Name = "guidePageWebBrwsr";
        this.guidePageWebBrwsr.Scheme = "wiser";
        this.guidePageWebBrwsr.Size = new System.Drawing.Size(240, 266);
        this.guidePageWebBrwsr.TabIndex = 0;
        this.guidePageWebBrwsr.Url = null;
        // 
        // GuidePageDisplayControl
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.Controls.Add(this.guidePageWebBrwsr);
        this.Name = "GuidePageDisplayControl";
        this.Size = new System.Drawing.Size(240, 266);
        this.ResumeLayout(false);

    }
    #endregion

    #region member-data
    private System.ComponentModel.IContainer components;
	private HtmlBrowser guidePageWebBrwsr;
	private ErgGuidePage ergGuidePage;
	#endregion
}
