/*
 * Base form for dialogs that stand in for a parent form while they are shown. The main constructor
 * requires a parent, copies its caption, and wires Activated to hide the parent and Closed to show
 * it again. Subclasses supply a title through the Title property, which the Paint handler draws in
 * the style chosen at construction. DisplayDisposableModalDialog runs a dialog modally and then
 * disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORVIRA.Wiser.GUI.Util;

namespace LORVIRA.Wiser.GUI.Dialogs
{
    public class WiserDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Skips InitializeComponent and leaves the parent null, so no paint, hide or show handlers
        /// are attached.
        /// </summary>
        public WiserDialog()
        {
        }

        /// <summary>
        /// Defaults to the TEXT_AND_HR title style.
        /// </summary>
        public WiserDialog(Form parent)
            : this(parent, FormTitle.Styles.TEXT_AND_HR)
        {
        }

        private const String NULL_ARG_ERR = "A proper parent form must be supplied to a WiserDialog.";

        private System.Windows.Forms.Form m_parentForm;
        private LORVIRA.Wiser.GUI.Util.FormTitle.Styles m_titleStyle;

        public WiserDialog(Form parent, FormTitle.Styles titleStyle)
        {
            this.m_titleStyle = titleStyle;
            // Checked before InitializeComponent, so a null parent throws before any handlers are
            // attached.
            if (parent == null)
            {
                throw new System.ArgumentNullException("parent", NULL_ARG_ERR);
            }

            this.InitializeComponent();
            m_parentForm = (Form)parent;
            // The caption is copied once; later changes to the parent's text are not followed.
            Text = m_parentForm.Text;
        }

        public static void DisplayDisposableModalDialog(WiserDialog dlg)
        {
            // ShowDialog blocks until the dialog closes, so Dispose runs only after the Closed
            // handler has made the parent visible again.
            dlg.ShowDialog();
            dlg.Dispose();
        }
        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			base.Dispose( disposing );
        }

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.MinimizeBox = false;
            this.Name = "WiserDialog";
			this.Paint += new PaintEventHandler(WiserDialog_Paint);
			this.Closed +=new EventHandler(WiserDialog_Closed);
			this.Activated +=new EventHandler(WiserDialog_Activated);
			this.ResumeLayout(false);
		}
		#endregion
        #endregion

        /// <summary>
        /// The base returns null; subclasses override it to supply the text that the Paint handler
        /// draws.
        /// </summary>
        public virtual string Title
        {
            get { return null; }
        }

        protected virtual string GetHelpTopic()
        {
            return null;
        }

        // Derived classes can override this method to facilitate displaying the title in an alternative manner or location
        protected virtual void WiserDialog_Paint(Object sender, PaintEventArgs e)
        {
            // Draws across the full form width in the style given to the constructor.
            FormTitle.Draw(Title, this.Font, e.Graphics, Width, m_titleStyle);
        }

        private void WiserDialog_Closed(Object sender, EventArgs e)
        {
            if (m_parentForm != null)
            {
                m_parentForm.Visible = true;
            }
        }

        private void WiserDialog_Activated(Object sender, EventArgs e)
        {
            if (m_parentForm != null)
            {
                // Runs on every activation, not just the first, so the parent stays hidden
                // whenever the dialog regains focus.
                m_parentForm.Visible = false;
            }
        }
    }
}
