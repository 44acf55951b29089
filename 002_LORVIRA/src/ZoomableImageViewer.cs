/*
 * A scrollable control that shows one image in a PictureBox, stretched to the size RecalcImageDim
 * sets. In Fit mode the image is scaled down to fit inside the control, keeping its aspect ratio,
 * and centered. In FullRes mode it is shown at its own size from the top-left corner, and
 * AutoScroll supplies scrollbars. Arrow keys scroll by 10 pixels, and when a vertical step cannot
 * scroll any further, focus moves to the previous or next control set by the caller. A border is
 * shown while the control has focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class ZoomableImageViewer : System.Windows.Forms.UserControl
{
    #region Variable Declaratins
    /// <summary>
    /// Subtracted from both the width and the height, so a fitted image is at most Width-3 by
    /// Height-3.
    /// </summary>
    private const int MAGIC_FIT_BUFFER = 3;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox mPicBox;
    public enum ViewerSizeMode { Fit, FullRes };
    private ViewerSizeMode mSizeMode = ViewerSizeMode.Fit;
    private System.Windows.Forms.Control mNextControl;
    private System.Windows.Forms.Control mPreviousControl;
    #endregion

    protected override void Dispose(bool disposing)	{
        if( disposing ) {
            if(components != null) {
                components.Dispose();
            }
        }
        
        base.Dispose( disposing );
    }

    public ZoomableImageViewer()	{
        this.InitializeComponent();
    }

    private void InitializeComponent() {
        this.mPicBox = new System.Windows.Forms.PictureBox();
        this.SuspendLayout();
        // 
        // mPicBox
        // 
        this.mPicBox.Location = new System.Drawing.Point(0, 0);
        this.mPicBox.Name = "mPicBox";
        this.mPicBox.Size = new System.Drawing.Size(146, 166);
        this.mPicBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

        this.GotFocus += new System.EventHandler(this.ZoomableImageViewer_GotFocus);
        this.LostFocus += new System.EventHandler(this.ZoomableImageViewer_LostFocus);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ZoomableImageViewer_KeyDown);
        // 
        // ZoomableImageViewer
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.Controls.Add(this.mPicBox);
        this.Name = "ZoomableImageViewer";
        this.Size = new System.Drawing.Size(170, 193);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// A null image clears the picture and skips recalculating the size.
    /// </summary>
    public void SetImage(Image bitmap)
    {
        this.mPicBox.Image = bitmap;
        if (this.mPicBox.Image != null)
            RecalcImageDim();
    }

    public Image GetImage() {
        return this.mPicBox.Image;
    }

    public void SetSizeMode(ViewerSizeMode sizeMode)
    {
        // Without an image the requested mode is not stored, so a later SetImage still uses the
        // old mode.
        if (mPicBox.Image == null)
            return;

        if (sizeMode == mSizeMode)
            return;

        mSizeMode = sizeMode;
        RecalcImageDim();
    }

    public ViewerSizeMode GetSizeMode()
    {
        return mSizeMode;
    }

    public void SetPreviousControl(Control ctrl)
    {
        this.mPreviousControl = ctrl;
    }

    public Control GetPreviousControl()
    {
        return mPreviousControl;
    }

    public void SetNextControl(Control ctrl)
    {
        this.mNextControl = ctrl;
    }

    public Control GetNextControl()
    {
        return mNextControl;
    }
  
    private void RecalcImageDim()
    {
        SuspendLayout();

        switch (mSizeMode)
        {
            case ViewerSizeMode.Fit:
                mPicBox.Size = CalcImageDim();
                // Centering example: a control 170 wide with a picture 100 wide gives Left = 85 -
                // 50 = 35.
                mPicBox.Left = (int)(((float)this.Width / 2f) - (float)mPicBox.Width / 2f);
                mPicBox.Top = (int)(((float)this.Height / 2f) - (float)mPicBox.Height / 2f);
                break;
            case ViewerSizeMode.FullRes:
                mPicBox.Size = mPicBox.Image.Size;
                mPicBox.Left = 0;
                mPicBox.Top = 0;
                break;
        }

        ResumeLayout();
    }

    // Called in Mode.FIT - calculates the correct image size with proper aspect ratio
    private Size CalcImageDim() { 
        // Fit example: a 170x193 control leaves 167x190. A 334x200 image is too wide, so it
        // becomes 167 wide and 167/334*200 = 100 high. 100 fits within 190, so the result is
        // 167x100. Images that already fit are never enlarged.
        int availableWidth = this.Width - MAGIC_FIT_BUFFER;
        int availableHeight = this.Height - MAGIC_FIT_BUFFER;
        int tempWidth = mPicBox.Image.Width;
        int tempHeight = mPicBox.Image.Height;

        if (tempWidth > availableWidth) {
            tempWidth = availableWidth;
            tempHeight = (int)((float)availableWidth / (float)mPicBox.Image.Width * mPicBox.Image.Height);
        }
        if (tempHeight > availableHeight) {
            tempHeight = availableHeight;
            tempWidth = (int) (((float)availableHeight / (float)mPicBox.Image.Height) * mPicBox.Image.Width);
        }

        return new Size(tempWidth, tempHeight);
    }

    private void ZoomableImageViewer_GotFocus(object sender, EventArgs e)
    {
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    }

    private void ZoomableImageViewer_LostFocus(object sender, EventArgs e)
    {
        this.BorderStyle = System.Windows.Forms.BorderStyle.None;
    }
   
    private void ZoomableImageViewer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        Point pos;
        Point start = this.AutoScrollPosition;

        // emulates scrolling
        pos = new Point(-start.X, -this.AutoScrollPosition.Y); 

        if (e.KeyCode == Keys.Up)
        {
            pos.Y -= 10;
        }
        else if (e.KeyCode == Keys.Down)
        {
            pos.Y += 10;
        }
        else if (e.KeyCode == Keys.Left)
        {
            pos.X -= 10;
        }
        else if (e.KeyCode == Keys.Right)
        {
            pos.X += 10;
        }

        this.AutoScrollPosition = pos;
        // Setting the position clamps it to the scroll range. If the Y value differs after
        // clamping, the view was already at its top or bottom edge. For example, Up at the top
        // asks for -10, gets 0, and moves focus to the previous control. Only the vertical axis is
        // checked.
        if (Math.Abs(this.AutoScrollPosition.Y) != Math.Abs(pos.Y))
        {
            if (e.KeyCode == Keys.Up && GetPreviousControl() != null)
            {
                GetPreviousControl().Focus();
            } 
            else if (e.KeyCode == Keys.Down && GetNextControl() != null)
            {
                GetNextControl().Focus();
            } 
        }
    }
}
