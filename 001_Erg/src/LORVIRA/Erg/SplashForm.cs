/*
 * Shows a cover image and a loading label while the main window is built, then hands control to
 * it. Two UI timers start enabled. The 1 ms work timer fires once to construct MainForm and set
 * workDone. The 500 ms show timer polls that flag, then passes the splash to MainForm, shows that
 * form and hides itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORVIRA.Wiser.GUI.Util;


using LORVIRA.Wiser.GUI.Controls;


namespace LORVIRA.Erg
{
	/// <summary>
	/// Summary description for SplashForm.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only after MainForm is built, and read by the show timer's tick.
		/// </summary>
		private bool workDone = false;
		private LORVIRA.Wiser.GUI.Controls.TransparentLabel lblLoading;
		private OpenNETCF.Windows.Forms.PictureBox2 picBoxErgCover;
		object theApp;

		/// <summary>
		///     Initializes a new instance of SplashForm.
		/// </summary>
		public SplashForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
			this.ShowAppTimer = new System.Windows.Forms.Timer();
			this.DoWorkTimer = new System.Windows.Forms.Timer();
			this.picBoxErgCover = new OpenNETCF.Windows.Forms.PictureBox2();
			this.lblLoading = new LORVIRA.Wiser.GUI.Controls.TransparentLabel();
			this.SuspendLayout();
			// 
			// ShowAppTimer
			// 
			this.ShowAppTimer.Enabled = true;
			this.ShowAppTimer.Interval = 500;
			this.ShowAppTimer.Tick += new EventHandler(HandleTick_ShowApp);
			// 
			// DoWorkTimer
			// 
			this.DoWorkTimer.Enabled = true;
			this.DoWorkTimer.Interval = 1;
			this.DoWorkTimer.Tick += new EventHandler(HandleTick_DoWork);
			// 
			// picBoxErgCover
			// 
			this.picBoxErgCover.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.picBoxErgCover.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(182)), ((System.Byte)(53)));
			this.picBoxErgCover.Image = ((System.Drawing.Image)(resources.GetObject("picBoxErgCover.Image")));
			this.picBoxErgCover.Location = new System.Drawing.Point(0, 0);
			this.picBoxErgCover.Name = "picBoxErgCover";
			this.picBoxErgCover.Size = new System.Drawing.Size(240, 294);
			this.picBoxErgCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// lblLoading
			// 
			this.lblLoading.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblLoading.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lblLoading.Location = new System.Drawing.Point(15, 210);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(110, 26);
			this.lblLoading.TabIndex = 4;
			this.lblLoading.Text = "Loading  . . .";
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(182)), ((System.Byte)(53)));
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.lblLoading);
			this.Controls.Add(this.picBoxErgCover);
			this.Name = "SplashForm";
			this.Text = "ERG 2004";
			this.Load += new System.EventHandler(this.SplashForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void HandleTick_DoWork(object sender, System.EventArgs e)
		{
			// Disabled first so that the slow construction below runs only once.
			DoWorkTimer.Enabled = false;

			object DoWorkDummy = DoWorkDummyProp;

			// I'm done working, so my Tick event will be handled next
			//	time around, where the form can be shown.
			workDone = true;

		}

		private object DoWorkDummyProp
		{
			get
			{
				// This runs on the UI thread, so the show timer cannot tick until construction
				// finishes.
				theApp = new MainForm();
				return null;
			}
		}

		private void HandleTick_ShowApp(object sender, System.EventArgs e)
		{
			if( true == workDone )
			{
				// I'm done showing myself, so disable my timer
				ShowAppTimer.Enabled = false;
				object ShowAppDummy = ShowAppDummyProp;
			}
		}

		private object ShowAppDummyProp
		{
			get
			{
				MainForm mainForm = (MainForm) theApp;
				mainForm.SplashForm = this;
				mainForm.Show();
				// Hidden rather than closed, so the application's run form keeps the message loop
				// alive until MainForm closes it.
				this.Visible = false;
				return null;
			}
		}

		private void SplashForm_Load(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
		}

		private System.Windows.Forms.Timer ShowAppTimer;
		private System.Windows.Forms.Timer DoWorkTimer;
	}
}
