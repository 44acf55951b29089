/*
 * Dialog hosting a single ReferenceContentControl that fills its client area. Callers reach the
 * hosted control through ReferenceControl, and the parent form goes to the WiserDialog base
 * constructor.
 */
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

using LORVIRA.Wiser.GUI.Images;
using LORVIRA.Wiser.GUI.Controls;
using LORVIRA.Wiser.GUI.Util;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.Logic;

namespace LORVIRA.Wiser.GUI.Dialogs
{
	public class ReferenceContentDialog : LORVIRA.Wiser.GUI.WiserDialog
	{		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;

		private LORVIRA.Wiser.GUI.Controls.ReferenceContentControl referenceContentControl1;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (inputPanel1 != null)
				{
					inputPanel1.Dispose();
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
            this.referenceContentControl1 = new ReferenceContentControl();
            this.inputPanel1 = new InputPanel();
            this.SuspendLayout();
            // 
            // referenceContentControl1
            // 
            this.referenceContentControl1.BackColor = System.Drawing.SystemColors.Window;
            this.referenceContentControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.referenceContentControl1.Location = new System.Drawing.Point(0, 0);
            this.referenceContentControl1.Name = "referenceContentControl1";
            this.referenceContentControl1.Size = new System.Drawing.Size(240, 294);
            this.referenceContentControl1.TabIndex = 0;
            // 
            // ReferenceContentDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.referenceContentControl1);
            this.MinimizeBox = false;
            this.Name = "ReferenceContentDialog";
            this.ResumeLayout(false);

		}		
		#endregion

		/// <summary>
		/// Builds the controls after the base dialog is set up with its parent, so ReferenceControl
		/// is ready once construction ends.
		/// </summary>
		public ReferenceContentDialog( System.Windows.Forms.Form parent ) : base( parent )
		{
			InitializeComponent();
		}
		
		public LORVIRA.Wiser.GUI.Controls.ReferenceContentControl ReferenceControl
		{
			get 
			{
				// Returns the same instance every time, so changes made through it stay with this
				// dialog.
				return referenceContentControl1;
			}
		}

	}
}
