using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using OpenNETCF.Windows.Forms;

public class DisclaimerDialog : System.Windows.Forms.Form
{
  private System.ComponentModel.IContainer components;
  private OpenNETCF.Windows.Forms.TextBox2 txtDisclaimer;
  private System.Windows.Forms.MainMenu mainMenu1;
  private System.Windows.Forms.MenuItem menuItem1;

  #region Constructors
  public DisclaimerDialog()
  {
    InitializeComponent();
    // Focus starts on the text box; Backspace there moves it to the form.
    txtDisclaimer.Focus();
  }
  #endregion

  #region Component setup

  protected override void Dispose(bool disposing)
  {
    // components is never assigned in this form, so the check leaves only the base dispose to run.
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// The disclaimer text comes from the form's resources under txtDisclaimer.Text; KeyPreview lets
  /// the form see keys before the text box.
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisclaimerDialog));
    this.txtDisclaimer = new OpenNETCF.Windows.Forms.TextBox2();
    this.mainMenu1 = new System.Windows.Forms.MainMenu();
    this.menuItem1 = new System.Windows.Forms.MenuItem();
    this.SuspendLayout();
    // 
    // txtDisclaimer
    // 
    this.txtDisclaimer.BackColor = System.Drawing.Color.White;
    this.txtDisclaimer.CharacterCasing = OpenNETCF.Windows.Forms.CharacterCasing.Normal;
    this.txtDisclaimer.Dock = System.Windows.Forms.DockStyle.Fill;
    this.txtDisclaimer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.txtDisclaimer.ForeColor = System.Drawing.SystemColors.WindowText;
    this.txtDisclaimer.Location = new System.Drawing.Point(0, 0);
    this.txtDisclaimer.Multiline = true;
    this.txtDisclaimer.Name = "txtDisclaimer";
    this.txtDisclaimer.ScrollBars = System.Windows.Forms.ScrollBars.Both;
    this.txtDisclaimer.Size = new System.Drawing.Size(240, 266);
    this.txtDisclaimer.TabIndex = 0;
    this.txtDisclaimer.TabStop = false;
    this.txtDisclaimer.Text = resources.GetString("txtDisclaimer.Text");
    this.txtDisclaimer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisclaimer_KeyDown);
    this.txtDisclaimer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDisclaimer_KeyPress);
    // 
    // mainMenu1
    // 
    this.mainMenu1.MenuItems.Add(this.menuItem1);
    // 
    // menuItem1
    // 
    this.menuItem1.Text = "OK";
    this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
    // 
    // DisclaimerDialog
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.ClientSize = new System.Drawing.Size(240, 266);
    this.Controls.Add(this.txtDisclaimer);
    this.KeyPreview = true;
    this.Menu = this.mainMenu1;
    this.Name = "DisclaimerDlg";
    this.Text = "ERG - Disclaimer";
    this.ResumeLayout(false);
  }

  #endregion

  #region Handlers

  /// <summary>
  /// This method prevents the OK and Back buttons from stepping on the text box
  /// we use for our content area.  When the text box is populated, some buttons
  /// lose their F-key functionality.  By putting focus back on the form (F-key
  /// intercepting window), we can expect this to work reliably.
  /// </summary>
  private void txtDisclaimer_KeyPress(object sender, KeyPressEventArgs e)
  {
    if (e.KeyChar == '\b')
      this.Focus();
  }

  /// <summary>
  /// This will prevent the return key from doing anything in the text box.
  /// </summary>
  private void txtDisclaimer_KeyDown(object sender, KeyEventArgs e)
  {
    if (e.KeyCode == System.Windows.Forms.Keys.Return)
      e.Handled = true;
  }

  /// <summary>
  /// This handler closes the dialog.
  /// </summary>
  private void menuItem1_Click(object sender, EventArgs e)
  {
    this.Close();
  }
  #endregion
}
