/*
 * Drives the reference, help, about and disclaimer dialogs and the Back key. Dialogs are opened
 * through ErgApp.Dialog, which waits for the modal form, runs the inspection inside it and closes
 * the form if it is still visible; pages are read as the HTML of the dialog's browser, and links
 * are followed by navigating to their href.
 */
using System.Windows.Forms;
using LORVIRA.Wiser.GuiCore.ERG.Controls;
using Xunit;

public class ReferenceTests
{
	private static MenuItem Menu(MainForm main, string text)
	{
		// Items are looked up by text in the second soft-key menu; a text that is not there gives
		// null, and clicking it then throws.
		return ErgApp.Find(main.Menu.MenuItems[1], text);
	}

	private static MenuItem Help(MainForm main, string text)
	{
		return ErgApp.Find(Menu(main, "Help"), text);
	}

	private static string Page(Form dialog)
	{
		return ErgApp.Html(ErgApp.Find<Control>(dialog, "webBrowser"));
	}

	/// <summary>The href of the page's link with this text.</summary>
	private static string Href(string page, string text)
	{
		// The link text goes into the pattern unescaped, so it must hold no regex metacharacters;
		// "Contents" and "Placards" hold none.
		return System.Text.RegularExpressions.Regex.Match(page, "href=\"([^\"]*)\"[^>]*>" + text + "</a>").Groups[1].Value;
	}

	[Fact]
	public void ReferenceButtonOpensTheTopicsFollowsADocumentsLinkAndClosingReturnsToTheView()
	{
		string title = null, page = null, placards = null, back = null;
		bool backExpanded = false;
		Control after = null;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.Dialog(() => ErgApp.Find<Button>(erg, "mRefButton").PerformClick(), dialog =>
			{
				title = dialog.Text;
				page = Page(dialog);
				Control browser = ErgApp.Find<Control>(dialog, "webBrowser");
				ErgApp.Follow(browser, Href(page, "Contents"));
				ErgApp.Follow(browser, Href(Page(dialog), "Placards"));
				placards = Page(dialog);
				// Back in the dialog's second menu must return to the contents page and leave the
				// browser's content expanded.
				ErgApp.Find(dialog.Menu.MenuItems[1], "Back").PerformClick();
				back = Page(dialog);
				backExpanded = ((HtmlBrowser)browser).ExpandContent;
				// The dialog's first soft key closes it, after which the main view must still be
				// the home view.
				dialog.Menu.MenuItems[0].PerformClick();
			});
			after = erg.CurrentControl;
			main.DialogResult = DialogResult.OK;
		});

		Assert.Equal("ERG Reference", title);
		Assert.Contains("Table of Contents", page);
		Assert.Contains("How to Use this Guidebook", page);
		Assert.Contains("Database Version 2008.1)", page);
		Assert.Contains("Use a placard only when the ID number is unknown.", placards);
		Assert.Contains("<h3>Contents</h3>", back);
		Assert.True(backExpanded);
		Assert.IsType<HomeViewControl>(after);
	}

	[Fact]
	public void MenuReferenceOpensTheDocumentTheViewNamesWithItsImages()
	{
		string material = null, placards = null;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.Find<Button>(erg, "mPlacardButton").PerformClick();
			ErgApp.Pump(300);
			// Reference opened from a view shows that view's document: the placards one here, the
			// material list topic after a material is opened.
			ErgApp.Dialog(() => Menu(main, "Reference").PerformClick(), dialog => placards = Page(dialog));
			ErgApp.Find(main.Menu.MenuItems[1], "Home").PerformClick();
			ErgApp.OpenMaterial(erg, "1017");
			ErgApp.Dialog(() => Menu(main, "Reference").PerformClick(), dialog => material = Page(dialog));
			main.DialogResult = DialogResult.OK;
		});

		Assert.Contains("About the material list", material);
		string image = "file://" + System.IO.Path.Combine(AppPaths.ApplicationDirectory, "images", "placard_sample.png");
		Assert.Contains("src=\"" + image + "\"", placards);
		Assert.True(System.IO.File.Exists(image.Substring("file://".Length)));
	}

	[Fact]
	public void HelpAboutAndDisclaimerShowTheirContent()
	{
		string helpTitle = null, help = null, version = null, disclaimer = null;
		bool disclaimerClosed = false;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.Dialog(() => Help(main, "Help").PerformClick(), dialog =>
			{
				helpTitle = dialog.Text;
				help = ErgApp.Html(dialog.Controls[0]);
			});
			ErgApp.Dialog(() => Help(main, "About").PerformClick(), dialog => version = ErgApp.Find<Label>(dialog, "lblAppVersion").Text);
			ErgApp.Dialog(() => Help(main, "Disclaimer").PerformClick(), dialog =>
			{
				disclaimer = ErgApp.Find<TextBox>(dialog, "txtDisclaimer").Text;
				// The disclaimer's first soft key must close it by itself; the pump lets that
				// happen before Visible is read.
				dialog.Menu.MenuItems[0].PerformClick();
				ErgApp.Pump(200);
				disclaimerClosed = !dialog.Visible;
			});
			main.DialogResult = DialogResult.OK;
		});

		System.Version entry = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
		Assert.Equal("ERG Help", helpTitle);
		Assert.Contains("ERG 2008 Mobile Help", help);
		// The label must read Major.Minor.Build of the entry assembly, with the revision left out.
		Assert.Equal("Version " + entry.Major + "." + entry.Minor + "." + entry.Build, version);
		Assert.Contains("first responders", disclaimer);
		Assert.True(disclaimerClosed);
	}

	/// <summary>Back (Escape) as the form receives it.</summary>
	[Fact]
	public void BackRestoresEachViewAndHomeClearsTheHistory()
	{
		string firstBack = null, secondBackSearch = null;
		Control secondBack = null;
		bool backAfterHome = true;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.OpenMaterial(erg, "1836");
			ErgApp.Follow(ErgApp.Find<Control>(erg.CurrentControl, "webProtectiveDistance"), "wiser://ViewMaterial?materialId=4");

			// ProcessCmdKey gets an empty Message and Escape, as the form receives the back key;
			// the pump gives the restored view time to load.
			ErgApp.Invoke(main, "ProcessCmdKey", new Message(), Keys.Escape);
			ErgApp.Pump(800);
			firstBack = ((MaterialDisplayControl)erg.CurrentControl).GetErgLogic().GetName();
			ErgApp.Invoke(main, "ProcessCmdKey", new Message(), Keys.Escape);
			ErgApp.Pump(800);
			secondBack = erg.CurrentControl;
			secondBackSearch = ErgApp.Find<ListView>(erg, "lstViewGuidelines").Items[0].SubItems[1].Text;

			Menu(main, "Home").PerformClick();
			ErgApp.Pump(300);
			// HandleBack must return false once Home has cleared the history.
			backAfterHome = erg.HandleBack();
			main.DialogResult = DialogResult.OK;
		});

		Assert.Equal("Thionyl chloride", firstBack);
		Assert.IsType<MaterialSearchControl>(secondBack);
		Assert.Equal("1836", secondBackSearch);
		Assert.False(backAfterHome);
	}
}
