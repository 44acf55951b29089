/*
 * Starts the program, reads the home view and its soft-key menus, then ends the program through
 * Exit ERG instead of setting DialogResult, so the run fails with a timeout unless that item ends
 * the program.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LORVIRA.Wiser.GuiCore.ERG.Controls;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsHomeViewWithItsMenusAndExitEndsTheProgram()
	{
		Control current = null;
		string left = null;
		List<string> menu = new List<string>();
		List<string> help = new List<string>();

		ErgApp.Run((main, erg) =>
		{
			current = erg.CurrentControl;
			left = main.Menu.MenuItems[0].Text;
			MenuItem right = main.Menu.MenuItems[1];
			foreach (MenuItem mi in right.MenuItems)
			{
				menu.Add(mi.Text);
			}
			foreach (MenuItem mi in ErgApp.Find(right, "Help").MenuItems)
			{
				help.Add(mi.Text);
			}
			// The "-" entries in the expected list are separators, which appear as menu items with
			// that text.
			ErgApp.Find(right, "Exit ERG").PerformClick();
		});

		Assert.IsType<HomeViewControl>(current);
		Assert.Equal("Done", left);
		Assert.Equal(new[] { "Home", "Reference", "-", "Help", "-", "Exit ERG" }, menu);
		Assert.Equal(new[] { "Help", "Disclaimer", "About" }, help);
	}
}
