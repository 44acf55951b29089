/*
 * Shows up to three toxic gas formulas as links beside a caption. SetToxicGases hides all three
 * links, then fills and shows one link per list entry, storing each ErgMaterial in that link's
 * Tag. Clicking a link raises NavigationEvent with NavEventArgs that ask for the guideline view of
 * the material stored there. Link texts set in InitializeComponent are replaced whenever
 * SetToxicGases fills that link.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{
   public class ToxicGasesControl: System.Windows.Forms.UserControl
    {
        #region Windows Forms Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.lblToxicGasesProduced = new System.Windows.Forms.Label();
			this.lnkLblGasesProd1 = new System.Windows.Forms.LinkLabel();
			this.lnkLblGasesProd2 = new System.Windows.Forms.LinkLabel();
			this.lnkLblGasesProd3 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lblToxicGasesProduced
			// 
			this.lblToxicGasesProduced.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblToxicGasesProduced.Location = new System.Drawing.Point(0, 0);
			this.lblToxicGasesProduced.Name = "lblToxicGasesProduced";
			this.lblToxicGasesProduced.Size = new System.Drawing.Size(144, 25);
			this.lblToxicGasesProduced.Text = "Toxic Gas(es) Produced When Spilled In Water:";
			// 
			// lnkLblGasesProd1
			// 
			this.lnkLblGasesProd1.Location = new System.Drawing.Point(150, 4);
			this.lnkLblGasesProd1.Name = "lnkLblGasesProd1";
			this.lnkLblGasesProd1.Size = new System.Drawing.Size(26, 20);
			this.lnkLblGasesProd1.TabIndex = 1;
			this.lnkLblGasesProd1.Text = "HF";
			this.lnkLblGasesProd1.Click += new System.EventHandler(this.lnkLblGasesProd1_Click);
			// 
			// lnkLblGasesProd2
			// 
			this.lnkLblGasesProd2.Location = new System.Drawing.Point(174, 4);
			this.lnkLblGasesProd2.Name = "lnkLblGasesProd2";
			this.lnkLblGasesProd2.Size = new System.Drawing.Size(32, 20);
			this.lnkLblGasesProd2.TabIndex = 2;
			this.lnkLblGasesProd2.Text = "BR2";
			this.lnkLblGasesProd2.Click += new System.EventHandler(this.lnkLblGasesProd2_Click);
			// 
			// lnkLblGasesProd3
			// 
			this.lnkLblGasesProd3.Location = new System.Drawing.Point(202, 4);
			this.lnkLblGasesProd3.Name = "lnkLblGasesProd3";
			this.lnkLblGasesProd3.Size = new System.Drawing.Size(38, 20);
			this.lnkLblGasesProd3.TabIndex = 3;
			this.lnkLblGasesProd3.Text = "NH3";
			this.lnkLblGasesProd3.Visible = false;
			this.lnkLblGasesProd3.Click += new System.EventHandler(this.lnkLblGasesProd3_Click);
			// 
			// ToxicGasesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.lnkLblGasesProd3);
			this.Controls.Add(this.lnkLblGasesProd2);
			this.Controls.Add(this.lnkLblGasesProd1);
			this.Controls.Add(this.lblToxicGasesProduced);
			this.Name = "ToxicGasesControl";
			this.Size = new System.Drawing.Size(240, 25);
			this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblToxicGasesProduced;
        private System.Windows.Forms.LinkLabel lnkLblGasesProd1;
        private System.Windows.Forms.LinkLabel lnkLblGasesProd2;
        private System.Windows.Forms.LinkLabel lnkLblGasesProd3;
        
        #endregion

        #region Method Implementation

        public ToxicGasesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list must not be null. A count of 0, or more than 3, matches no case and leaves all
        /// links hidden. With two materials, case 2 fills link 2 from index 1, then falls to case 1
        /// for index 0, and link 3 stays hidden.
        /// </summary>
        public void SetToxicGases(List<LORVIRA.Wiser.DataAccess.Data.ErgMaterial> toxicGases)
        {
            // Hiding every link first means a shorter list after a longer one drops the extra
            // links; hidden links keep their old text and Tag.
            ResetLinkLabels();
            switch (toxicGases.Count)
            {
                case 3:
                    lnkLblGasesProd3.Visible = true;
                    lnkLblGasesProd3.Text = toxicGases[2].Formula;
                    lnkLblGasesProd3.Tag = toxicGases[2];
                    // goto case gives fall-through, so a count of n fills links n down to 1.
                    goto case 2;
                case 2:
                    lnkLblGasesProd2.Visible = true;
                    lnkLblGasesProd2.Text = toxicGases[1].Formula;
                    lnkLblGasesProd2.Tag = toxicGases[1];
                    goto case 1;
                case 1:
                    lnkLblGasesProd1.Visible = true;
                    lnkLblGasesProd1.Text = toxicGases[0].Formula;
                    lnkLblGasesProd1.Tag = toxicGases[0];
                    break;

            }
        }

        private void ResetLinkLabels()
        {
            lnkLblGasesProd1.Visible = false;
            lnkLblGasesProd2.Visible = false;
            lnkLblGasesProd3.Visible = false;
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised with NavEventArgs as the EventArgs, so subscribers must cast the args to read the
        /// view and the material.
        /// </summary>
        public event EventHandler NavigationEvent;

        protected virtual void OnNavigationEvent(NavEventArgs e)
        {
            // With no subscribers a link click does nothing.
            if (NavigationEvent != null)
                NavigationEvent(this, e);
        }

        private void lnkLblGasesProd1_Click(object sender, EventArgs e)
        {
            // Casts the ErgMaterial that SetToxicGases stored in this link's Tag and requests its
            // guideline view.
            OnNavigationEvent(new NavEventArgs(NavigationViewEnums.GUIDE_LINE, (ErgMaterial)lnkLblGasesProd1.Tag));
        }

        private void lnkLblGasesProd2_Click(object sender, EventArgs e)
        {
            OnNavigationEvent(new NavEventArgs(NavigationViewEnums.GUIDE_LINE, (ErgMaterial)lnkLblGasesProd2.Tag));
        }

        private void lnkLblGasesProd3_Click(object sender, EventArgs e)
        {
            OnNavigationEvent(new NavEventArgs(NavigationViewEnums.GUIDE_LINE, (ErgMaterial)lnkLblGasesProd3.Tag));
        }
        #endregion
    }
}
