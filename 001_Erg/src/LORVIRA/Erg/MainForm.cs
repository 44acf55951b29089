/*
 * Hosts the guidebook control across the whole window and merges the control's toolbar and menus
 * into the form. The constructor records the screen scaling, builds the designer layout and
 * registers an application-wide filter that opens the help file's contents when the Help key is
 * pressed. It then appends a separator and an Exit item to the first control menu, and Exit asks
 * for confirmation. The splash form that created this window must be passed in through SplashForm,
 * because closing this window closes that hidden splash and so ends the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORVIRA.Wiser.GUI.Util;
using LORVIRA.Wiser.GUI.ERG.Controls;
using OpenNETCF.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using OpenNETCF.Win32;

namespace LORVIRA.Erg
{
	#region MainForm Definition
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private LORVIRA.Wiser.GUI.ERG.Controls.ErgControl ergControl1;
		/// <summary>
		/// The hidden splash form, closed when this form closes, so it must be set before then.
		/// </summary>
		private SplashForm splashForm_;

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.ergControl1 = new LORVIRA.Wiser.GUI.ERG.Controls.ErgControl();
			this.SuspendLayout();
			// 
			// ergControl1
			// 
			this.ergControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ergControl1.Location = new System.Drawing.Point(0, 0);
			this.ergControl1.Name = "ergControl1";
			this.ergControl1.Size = new System.Drawing.Size(240, 268);
			this.ergControl1.TabIndex = 0;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.ergControl1);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Text = "ERG 2004";
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		#region MainForm Constructor
		/// <summary>
		///     Initializes a new instance of MainForm.
		/// </summary>
		public MainForm()
		{
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			// Recorded before InitializeComponent creates the guidebook control.
			DeviceInfo.SetDimensions( this.CurrentAutoScaleDimensions );

			InitializeComponent();

			// pocket help support
			PdaHelp.FileName = "ERG.htm";
			Application2.AddMessageFilter( new HelpFilter() );

			// Builds the menus and toolbar that are read below.
			ergControl1.InitializeToolbarMenu();

			// Add MenuItems to Form's Menu:
			foreach ( MenuItem menuItem in ergControl1.ToolMenuItems )
			{
				this.Menu.MenuItems.Add( menuItem );
			}

			// Add ToolBarMenu to Form.Control:
			this.Controls.Add( ergControl1.ToolToolBar );

			// Add "spacer" and "Exit" menuitems to File Menu:
			mitemSeperator_ = new System.Windows.Forms.MenuItem();
			mitemSeperator_.Text = "-";

			mitemExit_ = new System.Windows.Forms.MenuItem();
			mitemExit_.Text = "Exit";
			mitemExit_.Click += new System.EventHandler(this.mitemExit_Click);

			// Assumes there is at least one menu item; the first one receives the separator and
			// Exit.
			MenuItem mitem = ergControl1.ToolMenuItems[ 0 ];
			mitem.MenuItems.Add( mitemSeperator_ );
			mitem.MenuItems.Add( mitemExit_ );
		}
		#endregion

		public SplashForm SplashForm
		{
			set
			{
				splashForm_ = value;
			}
		}

		private class HelpFilter : OpenNETCF.Windows.Forms.IMessageFilter
		{
			public bool PreFilterMessage( ref Microsoft.WindowsCE.Forms.Message m)
			{
				WM winmsg = (WM) m.Msg;
				// Returns false in every case, so the Help message still reaches its normal
				// handler.
				if( WM.HELP == winmsg )  // Help Key
				{
					PdaHelp.ShowHelp(null, OpenNETCF.Windows.Forms.HelpNavigator.TableOfContents );
				}
				return false;
			}
		}
		private void MainForm_Closed(object sender, System.EventArgs e)
		{
			// Closing the form passed to Application2.Run ends the message loop and the
			// application.
			splashForm_.Close();
		}

		private void mitemExit_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show( "Do you want to exit?", 
											this.Text, 
											MessageBoxButtons.YesNo, 
											MessageBoxIcon.Question, 
											MessageBoxDefaultButton.Button1);
			// Any answer other than Yes leaves the form open.
			if ( DialogResult.Yes == dr )
			{
				this.Close();
			}
		}

		private MenuItem mitemSeperator_;
		private MenuItem mitemExit_;
	}
	#endregion
}
