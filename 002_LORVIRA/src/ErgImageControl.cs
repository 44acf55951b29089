using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic;
using LORVIRA.Wiser.Properties;

/// <summary>
/// Lets the user pick an emergency response image from a drop-down and view it with zoom; rapid
/// selection changes are debounced by a timer before the image is decoded.
/// </summary>
public class ErgImageControl : LocalizedUserControl
{
    /// <summary>
    /// Text of the first drop-down entry when a "no selection" entry is offered; it always sits at
    /// index 0.
    /// </summary>
    private const String NO_SEL_ITEM = "None";

    #region Designer

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Timer tmrUpdateImage;
    private ZoomableImageViewer mImageViewer;
    private System.Windows.Forms.ComboBox cmbImages;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErgImageControl));
        this.tmrUpdateImage = new System.Windows.Forms.Timer();
        this.mImageViewer = new ZoomableImageViewer();
        this.cmbImages = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        // 
        // tmrUpdateImage
        // 
        this.tmrUpdateImage.Interval = 750;
        this.tmrUpdateImage.Tick += new System.EventHandler(this.tmrUpdateImage_Tick);
        // 
        // mImageViewer
        // 
        resources.ApplyResources(this.mImageViewer, "mImageViewer");
        this.mImageViewer.BackColor = System.Drawing.SystemColors.Window;
        this.mImageViewer.Name = "mImageViewer";
        this.mImageViewer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mImageViewer_KeyDown);
        // 
        // cmbImages
        // 
        resources.ApplyResources(this.cmbImages, "cmbImages");
        this.cmbImages.Name = "cmbImages";
        this.cmbImages.LostFocus += new System.EventHandler(this.cmbImages_LostFocus);
        this.cmbImages.SelectedIndexChanged += new System.EventHandler(this.cmbImages_SelectedIndexChanged);
        // 
        // ErgImageControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.Controls.Add(this.cmbImages);
        this.Controls.Add(this.mImageViewer);
        resources.ApplyResources(this, "$this");
        this.Name = "ErgImageControl";
        this.SetOrientationAware(true);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.ErgImageControl_Paint);
        this.ResumeLayout(false);
    }
    #endregion

    private ErgImageCollection mErgImageList = new ErgImageCollection();
    private bool mIncludeNoSelection;
    private bool mIsActive;
    private bool mIsZoomedIn;
    private EventHandler ZoomToggled;
    private EventHandler ImageSelected;

    #region Constructors

    public ErgImageControl()
    {
        this.InitializeComponent();

        mImageViewer.SetPreviousControl(cmbImages);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Changing the flag rebuilds the drop-down only once the control is active; before that,
    /// LoadImages or a later rebuild picks it up.
    /// </summary>
    public void SetIncludeNoSelection(bool value)
    {
        if (value != mIncludeNoSelection)
        {
            mIncludeNoSelection = value;
            if (mIsActive)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                this.PopulateErgImageComboBox();
                this.FitImageToViewer();

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Returns whether the image list offers a "no selection" entry.
    /// </summary>
    public new bool IsOrientationAware()
    {
        return mIncludeNoSelection;
    }

    /// <summary>
    /// Returns whether the displayed image is zoomed in.
    /// </summary>
    public new bool ApplyCultureOnFirstLoad()
    {
        return mIsZoomedIn;
    }

    /// <summary>
    /// Returns the type of images currently listed.
    /// </summary>
    /// <returns>Current Erg Image type.</returns>
    public ErgImageEnums GetImageListType()
    {
        return mErgImageList.ErgImageTypeValue;
    }

    /// <summary>
    /// Returns the selected erg image.  If no selection has been made a null value will be returned.
    /// </summary>
    /// <returns>null if no image is selected, otherwise a valid erg image object.</returns>
    public ErgImage GetSelectedImage()
    {
        ErgImage image = null;
        // With the "no selection" entry present, combo indexes are one higher than image list
        // indexes, so index 0 means no image.
        if (cmbImages.SelectedIndex < 0 || (mIncludeNoSelection && cmbImages.SelectedIndex == 0))
        {
            image = null;
        }
        else
        {
            image = mErgImageList.ErgImages[
                (mIncludeNoSelection ? (cmbImages.SelectedIndex - 1) : cmbImages.SelectedIndex)];
        }

        return image;
    }

    /// <summary>
    /// Selects the entry for an image; null selects "None" only when that entry exists, otherwise
    /// nothing changes.
    /// </summary>
    public void SelectImage(ErgImage img)
    {
        // If the erg image is null and we support no selection using null erg image list drop down to no selection
        if (img == null && mIncludeNoSelection)
        {
            cmbImages.SelectedIndex = 0;
            return;
        }

        // Scroll through the erg image list to see which item has this image.
        if (img != null)
        {
            int i = 0;
            foreach (ErgImage currImg in mErgImageList.ErgImages)
            {
                // The loop keeps going after a match, so if several images are equal the last one
                // wins; no match leaves the selection as it was.
                if (currImg.Equals(img))
                {
                    cmbImages.SelectedIndex = (mIncludeNoSelection) ? (i + 1) : i;
                }
                ++i;
            }
        }
    }

    /// <summary>
    /// Hands a visual control to the image viewer as its next control.
    /// </summary>
    /// <param name="newCont">The control to be handed to the viewer.</param>
    public void AddViewerControl(Control newCont)
    {
        mImageViewer.SetNextControl(newCont);
    }

    /// <summary>
    /// Returns the image viewer's next control.
    /// </summary>
    /// <returns>The viewer's next control.</returns>
    public Control GetViewerControl()
    {
        return mImageViewer.GetNextControl();
    }

    /// <summary>
    /// Populates the erg image combo box with the specified type of images.
    /// </summary>
    /// <param name="imgCat">The image category to display</param>
    /// <param name="forceUpdate">Passed on to the image list as its force update flag.</param>
    public void LoadImages(ErgImageEnums imgCat, bool forceUpdate)
    {
        // Asking again for the type already listed does nothing, so the force update flag is
        // ignored in that case.
        if (mErgImageList.ErgImageTypeValue.Equals(imgCat))
        {
            return;
        }

        mErgImageList.ErgImageTypeValue = imgCat;
        mErgImageList.ForceUpdate = forceUpdate;
        this.PopulateErgImageComboBox();
        this.FitImageToViewer();
    }

    public void Activate()
    {
        // Make sure the viewable area is sized properly.
        this.FitImageToViewer();

        // Set after fitting so that SetIncludeNoSelection only rebuilds once the control has been
        // activated.
        mIsActive = true;
    }

    /// <summary>
    /// Toggles the current zoom level on the displayed image.
    /// </summary>
    public void ToggleZoom()
    {
        // Zoom does nothing while "None" is selected.
        if (this.GetSelectedImage() == null)
        {
            return;
        }
        else if (mIsZoomedIn)
        {
            this.FitImageToViewer();
        }
        else
        {
            mImageViewer.SetSizeMode(ZoomableImageViewer.ViewerSizeMode.FullRes);
            mImageViewer.Focus();
        }
        // The flag flips only after the viewer has been switched, so subscribers see the new
        // state.
        mIsZoomedIn = !mIsZoomedIn;

        this.OnZoomToggled();
    }

    #endregion

    #region Private Methods

    #region Event Signalers

    public void AddZoomToggledHandler(EventHandler value)
    {
        ZoomToggled += value;
    }

    public void RemoveZoomToggledHandler(EventHandler value)
    {
        ZoomToggled -= value;
    }

    public void AddImageSelectedHandler(EventHandler value)
    {
        ImageSelected += value;
    }

    public void RemoveImageSelectedHandler(EventHandler value)
    {
        ImageSelected -= value;
    }

    protected void OnZoomToggled()
    {
        if (ZoomToggled != null)
        {
            ZoomToggled(this, new EventArgs());
        }
    }

    protected void OnImageSelected()
    {
        if (ImageSelected != null)
        {
            ImageSelected(this, new EventArgs());
        }
    }

    #endregion

    /// <summary>
    /// Adds all erg images to the combo box using the short title
    /// </summary>
    private void PopulateErgImageComboBox()
    {
        // Rebuilding the items does not pick a selection; callers select an entry afterwards.
        cmbImages.Items.Clear();

        if (mIncludeNoSelection)
        {
            cmbImages.Items.Add(NO_SEL_ITEM);
        }
        foreach (ErgImage img in mErgImageList.ErgImages)
        {
            cmbImages.Items.Add(img.ShortTitle);
        }
    }

    private void SelectErgImage()
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        ErgImage image = this.GetSelectedImage();
        Bitmap currImg = null;

        if (image == null)
        {
            currImg = Resources.GetNoImageSelected();
        }
        else
        {
            // Decodes the stored image bytes; this is the expensive step the update timer delays.
            currImg = new Bitmap(new MemoryStream(image.Image));              
        }

        mImageViewer.SetImage(currImg);
        this.FitImageToViewer();
        // A newly selected image is always shown fitted, so zoom is reset to match.
        mIsZoomedIn = false;
        this.OnImageSelected();

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    private void FitImageToViewer()
    {
        mImageViewer.SetSizeMode(ZoomableImageViewer.ViewerSizeMode.Fit);          
    }

    #endregion

    #region Event Handlers
    private void cmbImages_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The first image is shown at once; after that, changes restart a 750 ms timer so
        // scrolling through the list only decodes the entry the user stops on.
        if (mImageViewer.GetImage() == null)
        {
            SelectErgImage();
        }
        else
        {
            RestartImageUpdateTimer();
        }
    }

    private void ErgImageControl_Paint(object sender, PaintEventArgs e)
    {
        // Add a frame for the combo box so that it looks like it belongs to the image viewer.
        using (Pen p = new Pen(Color.LightGray))
        using (Graphics g = cmbImages.Parent.CreateGraphics())
        {
            g.DrawRectangle(p, 
                cmbImages.Left - 1, cmbImages.Top - 1, cmbImages.Width+1, cmbImages.Height+1);
        }
    }

    private void cmbImages_LostFocus(object sender, EventArgs e)
    {
        // If focus leaves while an update is pending, the pending image is shown right away
        // instead of waiting for the tick.
        if (tmrUpdateImage.Enabled)
        {
            StopImageUpdateTimer();
            SelectErgImage();
        }
    }

    private void mImageViewer_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            this.ToggleZoom();
            e.Handled = true;
        }            
    }

    /// <summary>
    /// Disabling then enabling restarts the interval, so each new selection pushes the update back
    /// by another 750 ms.
    /// </summary>
    private void RestartImageUpdateTimer()
    {
        tmrUpdateImage.Enabled = false;
        tmrUpdateImage.Enabled = true;
    }

    private void StopImageUpdateTimer()
    {
        tmrUpdateImage.Enabled = false;
    }

    private void tmrUpdateImage_Tick(object sender, EventArgs e)
    {
        // Stopped first so each pause in selection produces a single update.
        StopImageUpdateTimer();
        SelectErgImage();
    }

    #endregion
}
