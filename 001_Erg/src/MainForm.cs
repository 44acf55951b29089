/*
 * Main window that hosts the ERG control and ties its lifetime to the splash form. The splash form
 * constructs it, passes itself in through SetSplashForm and shows it modally. On load the hosted
 * control is told it has loaded. On close the control is disposed and the splash form is closed.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

/// <summary>
/// ERG application main form
/// </summary>
public partial class MainForm : System.Windows.Forms.Form, IMenuRefreshable
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.MainMenu mainMenu1;

	private LORVIRA.Wiser.GuiCore.ERG.Controls.ErgControl ergControl1;

	//
	// Global variables declared in the MainForm class
	//
	SplashForm splashForm_ = null;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
		this.mainMenu1 = new System.Windows.Forms.MainMenu();
		this.ergControl1 = new LORVIRA.Wiser.GuiCore.ERG.Controls.ErgControl();
		this.SuspendLayout();
		// 
		// ergControl1
		// 
		resources.ApplyResources(this.ergControl1, "ergControl1");
		this.ergControl1.Name = "ergControl1";
		this.ergControl1.IsErgApp = true;
		// 
		// MainForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		resources.ApplyResources(this, "$this");
		this.Controls.Add(this.ergControl1);
		this.Menu = this.mainMenu1;
		this.Name = "MainForm";
		this.Load += new System.EventHandler(this.MainForm_Load);
		this.Closed += new System.EventHandler(this.MainForm_Closed);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
		this.ResumeLayout(false);
	}

	//This variable will be utilized to restrict the user from closing the form unintentionally 
	private bool firstCancelEvent = true;

	/// <summary>
	/// The screen size is recorded from the current scale dimensions before InitializeComponent
	/// creates the ERG control.
	/// </summary>
	public MainForm()
	{
		//
		// Required for Windows Form Designer support
		//
		AppState.SetScreenSize(CurrentAutoScaleDimensions);

		this.InitializeComponent();
	}

	public void SetSplashForm(SplashForm splashForm)
	{
		splashForm_ = splashForm;
	}

	private void MainForm_Closed(object sender, EventArgs e)
	{
		ergControl1.Dispose();

		// splashForm_ must have been set through SetSplashForm before this form closes; otherwise
		// this call fails on null.
		splashForm_.Close();
	}

	private void btnMenuExit_Click(object sender, System.EventArgs e)
	{
		System.Windows.Forms.DialogResult r = MessageBox.Show("Do you want to exit?", this.Text, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);

		// Only Yes closes the form; No leaves it open.
		if (r == System.Windows.Forms.DialogResult.Yes)
		{
			this.Close();
		}
	}

	/// <summary>
	/// Walks the control tree depth first and returns true at the first enabled InputControl,
	/// whether that is p_controlParent itself or any descendant. The children of a disabled
	/// InputControl are still searched.
	/// </summary>
	private bool StillHasPendingSave(Control p_controlParent)
	{
		if (p_controlParent is InputControl)
			if (p_controlParent.Enabled)
				return true;

		foreach (Control item in p_controlParent.Controls)
			if (StillHasPendingSave(item))
				return true;

		return false;
	}

	private void MainForm_Load(object sender, System.EventArgs e)
	{
		this.ergControl1.ControlLoaded();
	}
}
