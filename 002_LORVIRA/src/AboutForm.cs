/*
 * Shows an about dialog with two images, descriptive text and a link label, then replaces the
 * version label's designer text with the entry assembly's Major.Minor.Build. Its single OK menu
 * item closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LORVIRA.Wiser.GuiCore.ERG;

using OpenNETCF.Reflection;

public class AboutForm : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblDescription;
    private System.Windows.Forms.LinkLabel linkLblDotUrl;
    private System.Windows.Forms.Label lblUrl;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.Label lblAppVersion;
    private System.Windows.Forms.PictureBox pictureBox1;
    private MainMenu mainMenu1;
    private MenuItem menuItem1;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
        	components.Dispose();
        }
        base.Dispose(disposing);
    }
    
	/// <summary>
	/// Creates and lays out every control. The constructor writes to lblAppVersion, so it must run
	/// this first.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = 
			new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));

        this.lblDescription = new System.Windows.Forms.Label();
        this.linkLblDotUrl = new System.Windows.Forms.LinkLabel();
        this.lblUrl = new System.Windows.Forms.Label();
        this.pictureBox2 = new System.Windows.Forms.PictureBox();
        this.lblAppVersion = new System.Windows.Forms.Label();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.mainMenu1 = new System.Windows.Forms.MainMenu();
        this.menuItem1 = new System.Windows.Forms.MenuItem();
        this.SuspendLayout();
        // 
        // lblDescription
        // 
        this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left |
                                     System.Windows.Forms.AnchorStyles.Right;
        this.lblDescription.Font = new System.Drawing.Font("Segoe Condensed", 6F, System.Drawing.FontStyle.Regular);
        this.lblDescription.Location = new System.Drawing.Point(0, 166);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Size = new System.Drawing.Size(237, 43);
        this.lblDescription.Text = "ERG 2008 Mobile is distributed by the Fabrikam Transport Agency. Development was provided by the Contoso Health Institute.";
        // 
        // linkLblDotUrl
        // 
        this.linkLblDotUrl.Anchor = System.Windows.Forms.AnchorStyles.Bottom |
                                     System.Windows.Forms.AnchorStyles.Left |
                                     System.Windows.Forms.AnchorStyles.Right;
        this.linkLblDotUrl.Font = new System.Drawing.Font("Segoe Condensed", 6F, System.Drawing.FontStyle.Regular);
        this.linkLblDotUrl.Location = new System.Drawing.Point(0, 247);
        this.linkLblDotUrl.Name = "linkLblDotUrl";
        this.linkLblDotUrl.Size = new System.Drawing.Size(240, 16);
        this.linkLblDotUrl.TabIndex = 18;
        this.linkLblDotUrl.Text = "http://www.fabrikam.example/hazmat/library/erg";
        // 
        // lblUrl
        // 
        this.lblUrl.Anchor = System.Windows.Forms.AnchorStyles.Bottom |
                             System.Windows.Forms.AnchorStyles.Left | 
                             System.Windows.Forms.AnchorStyles.Right;
        this.lblUrl.Font = new System.Drawing.Font("Segoe Condensed", 6F, System.Drawing.FontStyle.Regular);
        this.lblUrl.Location = new System.Drawing.Point(0, 234);
        this.lblUrl.Name = "lblUrl";
        this.lblUrl.Size = new System.Drawing.Size(237, 17);
        this.lblUrl.Text = "For downloads and additional information:";
        // 
        // pictureBox2
        // 
        this.pictureBox2.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox2.Image")));
        this.pictureBox2.Location = new System.Drawing.Point(16, 3);
        this.pictureBox2.Name = "pictureBox2";
        this.pictureBox2.Size = new System.Drawing.Size(75, 75);
        this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        // 
        // lblAppVersion
        // 
        this.lblAppVersion.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
        this.lblAppVersion.Location = new System.Drawing.Point(3, 95);
        this.lblAppVersion.Name = "lblAppVersion";
        this.lblAppVersion.Size = new System.Drawing.Size(101, 25);
        this.lblAppVersion.Text = "Version 2.0.5";
        this.lblAppVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // pictureBox1
        // 
        this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
        this.pictureBox1.Location = new System.Drawing.Point(107, 0);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(133, 160);
        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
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
        // AboutDlg
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.FromArgb(253, 175, 51);
        this.ClientSize = new System.Drawing.Size(240, 266);
        this.Controls.Add(this.linkLblDotUrl);
        this.Controls.Add(this.pictureBox2);
        this.Controls.Add(this.lblAppVersion);
        this.Controls.Add(this.lblUrl);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.pictureBox1);
        this.Menu = this.mainMenu1;
        this.Name = "AboutDlg";
        this.Text = "About ERG 2008 Mobile";
        this.ResumeLayout(false);
    }

    public AboutForm()
	{
        Cursor.Current = Cursors.WaitCursor;
        InitializeComponent();
        
        Version version = Assembly2.GetEntryAssembly().GetName().Version;
        this.lblAppVersion.Text = "Version " + version.Major + '.' + version.Minor + '.' + version.Build;
        
        Cursor.Current = Cursors.Default;
    }

    private void menuItem1_Click(object sender, EventArgs e)
    {
        // The only menu item, so this is how the dialog is dismissed.
        this.Close();
    }

}
