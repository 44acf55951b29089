using System.Windows.Forms;

/// <summary>
/// A view that holds input not yet saved while it is enabled (see MainForm.StillHasPendingSave).
/// </summary>
public class InputControl : UserControl
{
}
