using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The soft-key menus of the ERG control in the form's menu bar.
/// </summary>
public partial class MainForm
{
	/// <summary>
	/// Called by each view once it is loaded: the form's menu becomes the control's soft keys.
	/// </summary>
	public void RefreshMenu()
	{
		mainMenu1.MenuItems.Clear();
		foreach (MenuItem mi in ergControl1.ToolMenuItems)
		{
			mainMenu1.MenuItems.Add(mi);
		}
	}

	/// <summary>
	/// Exit ERG and the home view's Done close the form; nothing is left to save.
	/// </summary>
	private void MainForm_Closing(object sender, CancelEventArgs e)
	{
	}
}
