/*
 * Shows up to three link labels, each with a gas's formula as text and the HazardMaterial itself
 * in its Tag. ShowGases hides all three links first, then fills and shows one link per gas.
 * Clicking a link raises the control's own navigation event with a NavigationEventArgs holding
 * GUIDE_LINE and the material from that link's Tag. Listeners subscribe and unsubscribe through
 * AddNavigationListener and RemoveNavigationListener.
 */
using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Control listing the toxic gases produced when a material is spilled in water
/// </summary>
public class ToxicGasesControl : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Constructor of the toxic gases control
    /// </summary>
    public ToxicGasesControl()
    {
        // Load 
        this.InitializeComponent();
    }

    /// <summary>
    /// Shows a link for each of the given gases (up to three)
    /// </summary>
    /// <param name="toxGasses"></param>
    public void ShowGases(List<HazardMaterial> toxGasses)
    {
        //Make all the gas links invisible until
        //the data tells us otherwise
        turnOffGasLinks();
   
        
        // A count of 0, or of 4 or more, matches no case, so every link stays hidden from the call
        // above.
        switch (toxGasses.Count)
        {
            case 3:
                {
                    lnkLblGasesProd3.Visible = true;
                    lnkLblGasesProd3.Text = toxGasses[2].GetFormula();
                    // The click handler for this link casts the Tag back to HazardMaterial, so the
                    // Tag must hold the gas itself and not its formula.
                    lnkLblGasesProd3.Tag = toxGasses[2];
                    // The cases fall through downward. With 3 gases this fills link 3, then links
                    // 2 and 1. With 2 gases it starts at case 2 and fills only links 2 and 1.
                    goto case 2;                         
                }
            case 2:
                {
                    lnkLblGasesProd2.Visible = true;
                    lnkLblGasesProd2.Text = toxGasses[1].GetFormula();
                    lnkLblGasesProd2.Tag = toxGasses[1];
                    goto case 1;                        
                }
            case 1:
                {
                    lnkLblGasesProd1.Visible = true;
                    lnkLblGasesProd1.Text = toxGasses[0].GetFormula();
                    lnkLblGasesProd1.Tag = toxGasses[0];
                    break;
                }

        }
    }

    /// <summary>
    /// Hides all the gas links
    /// </summary>
    private void turnOffGasLinks()
    {
        lnkLblGasesProd1.Visible = false;
        lnkLblGasesProd2.Visible = false;
        lnkLblGasesProd3.Visible = false;
    }

    /// <summary>
    /// This control has its own nav event in the event it is lifted 
    /// out of the view and put elsewhere, thus removing the need
    /// to know about view-level events.
    /// </summary>
    private System.EventHandler NavigationEvent;

    /// <summary>
    /// Synchronized locks on this instance, so adding and removing listeners on different threads
    /// happen one at a time.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddNavigationListener(System.EventHandler handler)
    {
        NavigationEvent += handler;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveNavigationListener(System.EventHandler handler)
    {
        NavigationEvent -= handler;
    }

     /// <summary>
     /// The delegate is a plain EventHandler, so listeners get the NavigationEventArgs typed as
     /// EventArgs and must cast it to read the view and material.
     /// </summary>
     protected virtual void OnNavigationEvent(NavigationEventArgs e)
        {
            // With no listeners attached the delegate is null and nothing is raised.
            if (NavigationEvent != null)
                NavigationEvent(this, e);
        }

    private void lnkLblGasesProd1_Click(object sender, System.EventArgs e)
    {
        // Sends the gas that ShowGases stored on link 1, so the target matches the formula the
        // user clicked.
        this.OnNavigationEvent(new NavigationEventArgs(NavigationViewEnums.GUIDE_LINE, (HazardMaterial) lnkLblGasesProd1.Tag));
    }

    private void lnkLblGasesProd2_Click(object sender, System.EventArgs e)
    {
        this.OnNavigationEvent(new NavigationEventArgs(NavigationViewEnums.GUIDE_LINE, (HazardMaterial)lnkLblGasesProd2.Tag));
    }

    private void lnkLblGasesProd3_Click(object sender, System.EventArgs e)
    {
        this.OnNavigationEvent(new NavigationEventArgs(NavigationViewEnums.GUIDE_LINE, (HazardMaterial)lnkLblGasesProd3.Tag));
    }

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

    #region Component Designer generated code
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
        this.lblToxicGasesProduced.Font = new System.Drawing.Font("Segoe Condensed", 7F, System.Drawing.FontStyle.Bold);
        this.lblToxicGasesProduced.Location = new System.Drawing.Point(0, 0);
        this.lblToxicGasesProduced.Name = "lblToxicGasesProduced";
        this.lblToxicGasesProduced.Size = new System.Drawing.Size(144, 31);
        this.lblToxicGasesProduced.Text = "Toxic Gas(es) Produced When Spilled In Water:";
        // 
        // lnkLblGasesProd1
        // 
        this.lnkLblGasesProd1.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
        this.lnkLblGasesProd1.Location = new System.Drawing.Point(150, 4);
        this.lnkLblGasesProd1.Name = "lnkLblGasesProd1";
        this.lnkLblGasesProd1.Size = new System.Drawing.Size(26, 20);
        this.lnkLblGasesProd1.TabIndex = 1;
        this.lnkLblGasesProd1.Text = "HF";
        this.lnkLblGasesProd1.Click += new System.EventHandler(this.lnkLblGasesProd1_Click);
        // 
        // lnkLblGasesProd2
        // 
        this.lnkLblGasesProd2.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
        this.lnkLblGasesProd2.Location = new System.Drawing.Point(174, 4);
        this.lnkLblGasesProd2.Name = "lnkLblGasesProd2";
        this.lnkLblGasesProd2.Size = new System.Drawing.Size(32, 20);
        this.lnkLblGasesProd2.TabIndex = 2;
        this.lnkLblGasesProd2.Text = "BR2";
        this.lnkLblGasesProd2.Click += new System.EventHandler(this.lnkLblGasesProd2_Click);
        // 
        // lnkLblGasesProd3
        // 
        this.lnkLblGasesProd3.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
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
        this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.Controls.Add(this.lnkLblGasesProd3);
        this.Controls.Add(this.lnkLblGasesProd2);
        this.Controls.Add(this.lnkLblGasesProd1);
        this.Controls.Add(this.lblToxicGasesProduced);
        this.Name = "ToxicGasesControl";
        this.Size = new System.Drawing.Size(240, 31);
        this.ResumeLayout(false);
    }
    #endregion

    #region member-data

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblToxicGasesProduced;
    private System.Windows.Forms.LinkLabel lnkLblGasesProd1;
    private System.Windows.Forms.LinkLabel lnkLblGasesProd2;
    private System.Windows.Forms.LinkLabel lnkLblGasesProd3;

     #endregion
}
