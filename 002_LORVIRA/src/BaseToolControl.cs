/*
 * Base user control for tools that gives default answers for the tool members (blank titles, no
 * menu items, back not handled) for subclasses to override. Its Initialize applies the localized
 * resources. On each paint it draws a light gray frame around every unfocused TextBox or ComboBox
 * placed directly on it. It also hooks focus events, so the frame turns white while the control
 * has focus and gray again when focus leaves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class BaseToolControl : LocalizedUserControl, IMenuTool, ITool {
  private IContainer components;

  public virtual string Title {
    get { return string.Empty; }
  }

  /// <summary>
  /// Records which child controls already have the focus handlers attached; only the keys matter,
  /// and the values are always null.
  /// </summary>
  private Dictionary<Control, object> mGrayFocusCache = new Dictionary<Control, object>();

  public BaseToolControl() {
    InitializeComponent();
  }

  #region ITool Members

  public virtual string ToolTitle {
    get { return string.Empty; }
  }

  public virtual UserControl ToolControl {
    get { return this; }
  }


  public virtual MenuItem[] ToolMenuItems {
    get { return null; }
  }

  public virtual void Initialize(string arg) {
    ApplyCultureOnFirstLoad();
  }

  public virtual bool HandleBack() {
    return false;
  }

  #endregion

  #region SessionChange Members

  public virtual void ControlLoaded() {
    Cursor.Current = Cursors.Default;
  }


  #endregion

  private void ReferenceViewerTool_Paint(object sender, PaintEventArgs e) {
    Pen GrayPen;

    foreach (Control EachControl in this.Controls) {
      if (EachControl is TextBox || EachControl is ComboBox) {
        if (!EachControl.Focused) {
          using (GrayPen = new Pen(Color.LightGray))
          using (Graphics ParentGraphics = EachControl.Parent.CreateGraphics()) {
            // The rectangle starts one pixel above and left of the control and is one pixel wider
            // and taller, so for Left 10 and Width 100 it spans x 9 to 110, just outside the
            // control's own pixels.
            ParentGraphics.DrawRectangle(GrayPen, EachControl.Left - 1, EachControl.Top - 1, EachControl.Width + 1, EachControl.Height + 1);
          }
        }
        // Paint runs many times, so this check keeps the handlers from being attached more than
        // once per control.
        if (!mGrayFocusCache.ContainsKey(EachControl)) {
          EachControl.GotFocus += new EventHandler(GrayControl_GotFocus);
          EachControl.LostFocus += new EventHandler(GrayControl_LostFocus);
          mGrayFocusCache.Add(EachControl, null);
        }
      }
    }
  }

  private void GrayControl_GotFocus(object sender, EventArgs e) {
    Control EachControl = (Control)sender;
    using (Pen WhitePen = new Pen(Color.White))
    using (Graphics ParentGraphics = EachControl.Parent.CreateGraphics()) {
      ParentGraphics.DrawRectangle(WhitePen, EachControl.Left - 1, EachControl.Top - 1, EachControl.Width + 1, EachControl.Height + 1);
    }
  }

  private void GrayControl_LostFocus(object sender, EventArgs e) {
    Control EachControl = (Control)sender;
    using (Pen GrayPen = new Pen(Color.LightGray))
    using (Graphics ParentGraphics = EachControl.Parent.CreateGraphics()) {
      ParentGraphics.DrawRectangle(GrayPen, EachControl.Left - 1, EachControl.Top - 1, EachControl.Width + 1, EachControl.Height + 1);
    }
  }

  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent() {
    this.SuspendLayout();
    // 
    // SimpleToolControl
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Name = "SimpleToolControl";
    this.Size = new System.Drawing.Size(240, 266);
    this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReferenceViewerTool_Paint);
    this.ResumeLayout(false);
  }
}
