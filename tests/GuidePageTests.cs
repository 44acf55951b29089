/*
 * Drives the guide-page view through ErgApp.Run: one test pages through the whole guide list and
 * collects every page number, the other picks a page with a digit key and reads the HTML the view
 * then shows.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

public class GuidePageTests
{
	[Fact]
	public void GuideListShowsEveryPagePageByPage()
	{
		List<string> pages = new List<string>();
		int screens = 0;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.Find<Button>(erg, "mGuideButton").PerformClick();
			ErgApp.Pump(300);
			Control selection = ErgApp.Find<Control>(erg, "guidePageSelectionControl1");
			ListView list = ErgApp.Find<ListView>(erg, "lvGuidePages");
			// Entry rows carry a Tag; while more screens follow, the last row has none, and Return
			// on that row loads the next screen. The cap of five screens keeps a list that never
			// ends from hanging the test.
			while (screens < 5)
			{
				screens++;
				ListViewItem last = list.Items[list.Items.Count - 1];
				foreach (ListViewItem item in list.Items)
				{
					if (item.Tag != null)
					{
						// The page number is the first three characters of the second column, e.g.
						// "124".
						pages.Add(item.SubItems[1].Text.Substring(0, 3));
					}
				}
				if (last.Tag != null)
				{
					break;
				}
				last.Selected = true;
				ErgApp.Invoke(selection, "this_KeyDown", list, new KeyEventArgs(Keys.Return));
				ErgApp.Pump(200);
			}
			main.DialogResult = DialogResult.OK;
		});

		Assert.True(screens > 1);
		Assert.Equal(new[] { "117", "118", "119", "120", "121", "122", "123", "124", "125", "126", "127", "128", "129", "130", "131", "137", "153", "172" }, pages);
	}

	[Fact]
	public void PickedGuidePageShowsItsSentencesStyledByCode()
	{
		Control shown = null;
		string html = null;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.Find<Button>(erg, "mGuideButton").PerformClick();
			ErgApp.Pump(300);
			Control selection = ErgApp.Find<Control>(erg, "guidePageSelectionControl1");
			ErgApp.Invoke(selection, "this_KeyPress", selection, new KeyPressEventArgs('8'));
			ErgApp.Pump(300);
			shown = erg.CurrentControl;
			html = ErgApp.Html(ErgApp.Find<Control>(shown, "guidePageWebBrwsr"));
			main.DialogResult = DialogResult.OK;
		});

		Assert.IsType<GuidePageDisplayControl>(shown);
		Assert.Contains("<div class=\"five\">", html);
		Assert.Contains("GUIDE 124", html);
		Assert.Contains("<span class=\"two\">GASES - TOXIC - OXIDIZING</span>", html);
		Assert.Contains("<div class=\"three\">POTENTIAL HAZARDS</div>", html);
	}
}
