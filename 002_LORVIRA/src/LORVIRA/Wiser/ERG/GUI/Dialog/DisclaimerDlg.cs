/*
 * Shows a disclaimer in a multiline, vertically scrolling text box that is filled from the form's
 * embedded resources. The dialog uses the text-only title style and the caption "Disclaimer".
 * Hiding and restoring the parent comes from the base class; this class only adds the text box.
 */
using System.Windows.Forms;
using LORVIRA.Wiser.GUI.Util;
using System.Drawing;
using LORVIRA.Wiser.GUI.Dialogs;
using OpenNETCF.Drawing;
using OpenNETCF.Windows.Forms;

namespace LORVIRA.Wiser.ERG.GUI.Dialog
{
    public class DisclaimerDlg : WiserDialog
    {
        public DisclaimerDlg(Form parent) : base(parent, FormTitle.Styles.TEXT_ONLY)
        {

            // Runs after the base constructor's own setup, placing the text box at y 22 under the
            // drawn title so that it fills the remaining 272 of the 294-pixel client height.
            InitializeComponent();
        }

        public override string Title
        {
            get
            {
                // Drawn by the base Paint handler, not shown as a control.
                return "Disclaimer";
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisclaimerDlg));
            this.txtDisclaimer = new OpenNETCF.Windows.Forms.TextBox2();
            this.SuspendLayout();
            // 
            // txtDisclaimer
            // 
            this.txtDisclaimer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDisclaimer.BackColor = System.Drawing.Color.White;
            this.txtDisclaimer.CharacterCasing = OpenNETCF.Windows.Forms.CharacterCasing.Normal;
            this.txtDisclaimer.Location = new System.Drawing.Point(0, 22);
            this.txtDisclaimer.Multiline = true;
            this.txtDisclaimer.Name = "txtDisclaimer";
            this.txtDisclaimer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisclaimer.Size = new System.Drawing.Size(240, 272);
            this.txtDisclaimer.TabIndex = 0;
            this.txtDisclaimer.TabStop = false;
            this.txtDisclaimer.Text = resources.GetString("txtDisclaimer.Text");
            // 
            // DisclaimerDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.txtDisclaimer);
            this.Name = "DisclaimerDlg";
            this.ResumeLayout(false);

        }

        private OpenNETCF.Windows.Forms.TextBox2 txtDisclaimer;

        #endregion
    }
}
