/*
 * Splash screen that builds the main form from inside its own message loop and then shows it.
 * DoWorkTimer fires once, constructs MainForm and sets workDone. ShowAppTimer checks every 500 ms
 * and, once workDone is set, stops and runs the main form modally. When that dialog returns, the
 * splash form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

public class SplashForm : Form
{
	bool workDone = false;
	object theApp = null;

	private System.Windows.Forms.Timer ShowAppTimer;
	private System.Windows.Forms.Timer DoWorkTimer;
	private PaintOnceControl lblLoading;

	private OpenNETCF.Windows.Forms.PictureBox2 picBoxErgCover;

	public SplashForm()
	{
		AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

		AppState.SetScreenSize(CurrentAutoScaleDimensions);

		//
		// SplashForm
		//
		InitializeComponent();
		this.BackColor = ColorPalette.ORANGE;

		// Picks the splash image that matches the screen size recorded just above.
		if (AppState.IsVga())
		{
			this.picBoxErgCover.Image = LORVIRA.Erg.Properties.Resources.SplashVga;
		}
		else
		{
			this.picBoxErgCover.Image = LORVIRA.Erg.Properties.Resources.ergSplashStandard;
		}
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.ShowAppTimer = new System.Windows.Forms.Timer();
		this.DoWorkTimer = new System.Windows.Forms.Timer();
		this.picBoxErgCover = new OpenNETCF.Windows.Forms.PictureBox2();
		this.lblLoading = new PaintOnceControl();
		this.SuspendLayout();
		// 
		// ShowAppTimer
		// 
		this.ShowAppTimer.Enabled = true;
		this.ShowAppTimer.Interval = 500;
		this.ShowAppTimer.Tick += new System.EventHandler(this.ShowAppTimer_Tick);
		// 
		// DoWorkTimer
		// 
		this.DoWorkTimer.Enabled = true;
		this.DoWorkTimer.Interval = 1;
		this.DoWorkTimer.Tick += new System.EventHandler(this.DoWorkTimer_Tick);
		// 
		// picBoxErgCover
		// 
		this.picBoxErgCover.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.picBoxErgCover.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(175)))), ((int)(((byte)(51)))));
		this.picBoxErgCover.ForeColor = System.Drawing.SystemColors.ControlText;
		this.picBoxErgCover.Location = new System.Drawing.Point(0, 0);
		this.picBoxErgCover.Name = "picBoxErgCover";
		this.picBoxErgCover.Size = new System.Drawing.Size(240, 293);
		this.picBoxErgCover.TabIndex = 5;
		this.picBoxErgCover.TabStop = false;

		// 
		// lblLoading
		// 
		this.lblLoading.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.lblLoading.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
		this.lblLoading.Location = new System.Drawing.Point(15, 209);
		this.lblLoading.Name = "lblLoading";
		this.lblLoading.Size = new System.Drawing.Size(110, 30);
		this.lblLoading.TabIndex = 4;
		this.lblLoading.Text = "Loading  . . .";
		// 
		// SplashForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ClientSize = new System.Drawing.Size(240, 293);
		this.Controls.Add(this.lblLoading);
		this.Controls.Add(this.picBoxErgCover);
		this.Name = "SplashForm";
		this.Text = "ERG 2008 Mobile";
		this.Load += new System.EventHandler(this.SplashForm_Load);
		this.ResumeLayout(false);
	}

	private void DoWorkTimer_Tick(object sender, EventArgs e)
	{
		// Disabled first so the work runs on only one tick, even if constructing MainForm takes
		// longer than the 1 ms interval.
		DoWorkTimer.Enabled = false;
		DoWork();
		workDone = true;
	}

	private void ShowAppTimer_Tick(object sender, EventArgs e)
	{
		// Until MainForm has been built, each 500 ms tick returns without doing anything.
		if (!workDone)
		{
			return;
		}

		ShowAppTimer.Enabled = false;
		ShowApp();
	}

	private void SplashForm_Load(object sender,EventArgs e)
	{
		System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

		return;
	}

	private void DoWork()
	{
		theApp = new MainForm();
	}

	private void ShowApp()
	{
		MainForm app = (MainForm)theApp;
		app.SetSplashForm(this);
		// Blocks here until the main form closes.
		app.ShowDialog();

		// Closing ends the loop started in Program. MainForm_Closed closes this form too, but
		// while the main form is still modal that close may not be taken.
		this.Close();
	}
}
