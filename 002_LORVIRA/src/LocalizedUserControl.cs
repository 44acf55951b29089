using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// A Global Control that helps to unify the look and sound of the WISER windows controls.
/// </summary>
public class LocalizedUserControl : UserControl {

  # region Constructors (1) 

  /// <summary>
  /// Creates a new UserControl.
  /// </summary>
  public LocalizedUserControl() {
    // This call is required by the Windows Form Designer.
    InitializeComponent();
  }

  # endregion Constructors 

  # region Properties (1) 

  /// <summary>
  /// Flag used to tell the control whether it should be offset
  /// based on the display orientation or not.
  /// </summary>
  public bool IsOrientationAware {
    [System.Diagnostics.DebuggerNonUserCode]
    get {
      return orientationAware;
    }
    [System.Diagnostics.DebuggerNonUserCode]
    set {
      orientationAware = value;
    }
  }

  public void SetOrientationAware(bool value) {
    orientationAware = value;
  }

  # endregion Properties 

  # region Methods (9) 

  // Public Methods (2) 

  /// <summary>
  /// Called to refresh the localization of the control based
  /// on the current orientation.
  /// </summary>
  public void ApplyCultureOnFirstLoad() {
    // Localization runs at most once per instance: firstLoad is cleared only after resources are
    // applied, so later calls do nothing. In simulator mode, or when IsOrientationAware is false,
    // nothing is applied and firstLoad stays true, so a later call can still apply it once the
    // flag is set.
    if (!AppState.IsDesignMode() && firstLoad && orientationAware) {
      if (AppState.GetOrientation() == AppState.OrientationType.Landscape) {
        // Landscape and portrait layouts are stored as separate culture resource sets, so the
        // culture name chosen here selects which layout's resources are loaded.
        Culture = new CultureInfo("en-ZW", true);
      }
      else {
        Culture = new CultureInfo("en-US", true);
      }
      // The resource manager is keyed by GetType(), so a derived control loads its own resources,
      // not those of this base class.
      resources = new System.ComponentModel.ComponentResourceManager(GetType());

      // Resources are looked up by each control's Name, so a child whose name has no entry in the
      // resources is left unchanged.
      ApplyResourcesRecursive(resources, Culture, this);
      firstLoad = false;
    }

  }

  // Protected Methods (3) 

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Applies the localized resources.
  /// </summary>
  /// <param name="rm">
  /// The new resource manager.
  /// </param>
  /// <param name="ci">
  /// The new culture info.
  /// </param>
  /// <param name="control">
  /// The new control.
  /// </param>
  /// <param name="rm">
  /// A <see cref="ComponentResourceManager"/> System.ComponentModel.ComponentResourceManager
  /// </param>
  /// <param name="ci">
  /// A <see cref="CultureInfo"/> System.Globalization.CultureInfo
  /// </param>
  /// <param name="control">
  /// A <see cref="Control"/> System.Windows.Forms.Control
  /// </param>
  protected void ApplyResourcesRecursive(ComponentResourceManager rm, CultureInfo ci, Control control) {
    // Applies the parent before its children, depth first. Every control in the tree is visited,
    // nested containers included.
    rm.ApplyResources(control, control.Name, ci);
    foreach (Control c in control.Controls) {
      ApplyResourcesRecursive(rm, ci, c);
    }
  }

  // Private Methods (4) 

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  [System.Diagnostics.DebuggerNonUserCode]
  private void InitializeComponent() {
    this.components = new System.ComponentModel.Container();

    this.AutoScaleMode = AutoScaleMode.Dpi;
  }

  # endregion Methods 

  #region Fields (3)

  protected CultureInfo Culture;

  protected ComponentResourceManager resources;

  private IContainer components;

  private bool orientationAware;

  private bool firstLoad = true;

  #endregion Fields
}
