using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The soft-key menus of the ERG control in the form's menu bar, and its Back key.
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
	/// Back (the Escape key) goes to the control first: a view steps back inside itself or the
	/// control returns to the previous view.
	/// </summary>
	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		if (keyData == Keys.Escape && ergControl1.HandleBack())
		{
			return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	/// <summary>
	/// Exit ERG and the home view's Done close the form; nothing is left to save.
	/// </summary>
	private void MainForm_Closing(object sender, CancelEventArgs e)
	{
	}
}
