/*
 * Drives the material search and display views: searching by ID, name and guide number, the
 * no-match row, a picked material's guide page and protective distances, and a toxic-gas link that
 * opens another material. Each search sets the search box text and then pumps messages long enough
 * for the program's timers to run the search before the list is read.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LORVIRA.Wiser.GuiCore.ERG.Controls;
using Xunit;

public class MaterialTests
{
	/// <summary>The text of one column of every listed row.</summary>
	private static string[] Column(ListView list, int column)
	{
		List<string> texts = new List<string>();
		foreach (ListViewItem item in list.Items)
		{
			// A row with no subitem at this column falls back to its item text, so every row still
			// gives exactly one entry.
			texts.Add(item.SubItems.Count > column ? item.SubItems[column].Text : item.Text);
		}
		return texts.ToArray();
	}

	private static void Search(ErgControl erg, string text)
	{
		ErgApp.Find<TextBox>(erg, "txtSearch").Text = text;
		// Pumping for 1.5 seconds outlasts the one-second timers, so the list already shows the
		// results for the new text when it is read.
		ErgApp.Pump(1500);
	}

	private static void Home(MainForm main)
	{
		ErgApp.Find(main.Menu.MenuItems[1], "Home").PerformClick();
		ErgApp.Pump(300);
	}

	/// <summary>Picks the row as the digit key of its row number does.</summary>
	private static void Pick(ErgControl erg, int row)
	{
		Control search = ErgApp.Find<Control>(erg, "guidelineSearchControl1");
		// The row number becomes its digit character, row 1 giving '1', which the search control's
		// private key handler receives as a key press.
		ErgApp.Invoke(search, "PressKeyStrokeSearchText", search, new KeyPressEventArgs((char)('0' + row)));
		ErgApp.Pump(500);
	}

	[Fact]
	public void SearchListsMaterialsByIdNameAndGuideNumber()
	{
		string[] byId = null, byName = null, byGuide = null;

		ErgApp.Run((main, erg) =>
		{
			ListView list = ErgApp.Find<ListView>(erg, "lstViewGuidelines");
			ErgApp.Find<Button>(erg, "mIdButton").PerformClick();
			ErgApp.Pump(300);
			Search(erg, "10");
			byId = Column(list, 1);

			Home(main);
			ErgApp.Find<Button>(erg, "mMaterialButton").PerformClick();
			ErgApp.Pump(300);
			Search(erg, "hydrogen");
			byName = Column(list, 1);

			// Changing the search mode also needs a pump before typing; the expected guide list
			// keeps a repeated 125, so repeats are not merged.
			ErgApp.Find<ComboBox>(erg, "cbSearchBy").SelectedItem = "Guide Number";
			ErgApp.Pump(1500);
			Search(erg, "12");
			byGuide = Column(list, 1);
			main.DialogResult = DialogResult.OK;
		});

		Assert.Equal(new[] { "1017", "1050", "1053", "1079", "1090", "1093" }, byId);
		Assert.Equal(new[] { "Hydrogen chloride, anhydrous", "Hydrogen sulfide" }, byName);
		Assert.Equal(new[] { "124", "125", "125", "127" }, byGuide);
	}

	[Fact]
	public void EntryThatMatchesNothingShowsTheNoMatchRowWhichOpensNothing()
	{
		string[] rows = null;
		Control after = null;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.Find<Button>(erg, "mIdButton").PerformClick();
			ErgApp.Pump(300);
			Search(erg, "10");
			// A matching search comes first, so the no-match text must replace real rows, and
			// picking row 1 of it must leave the search view in place.
			Search(erg, "9999");
			rows = Column(ErgApp.Find<ListView>(erg, "lstViewGuidelines"), 0);
			Pick(erg, 1);
			after = erg.CurrentControl;
			main.DialogResult = DialogResult.OK;
		});

		Assert.Equal(new[] { "No substances match your criteria" }, rows);
		Assert.IsType<MaterialSearchControl>(after);
	}

	[Fact]
	public void PickedMaterialShowsItsGuidePageAndDistancesWithToxicGases()
	{
		Control shown = null;
		string guide = null, distances = null, softKey = null;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.OpenMaterial(erg, "1836");
			shown = erg.CurrentControl;
			guide = ErgApp.Html(ErgApp.Find<Control>(shown, "guidePageWebBrwsr"));
			// The first soft key switches the material view from its guide page to its distances
			// page, after which it reads Guide Page for switching back.
			main.Menu.MenuItems[0].PerformClick();
			ErgApp.Pump(300);
			softKey = main.Menu.MenuItems[0].Text;
			distances = ErgApp.Html(ErgApp.Find<Control>(shown, "webProtectiveDistance"));
			main.DialogResult = DialogResult.OK;
		});

		Assert.IsType<MaterialDisplayControl>(shown);
		Assert.Contains("GUIDE 137", guide);
		Assert.Equal("Guide Page", softKey);
		Assert.Contains("wiser://ViewMaterial?materialId=2", distances);
		Assert.Contains("wiser://ViewMaterial?materialId=4", distances);
		Assert.Contains("Initial Isolation and Protective Action Distances", distances);
	}

	[Fact]
	public void ToxicGasLinkOpensThatGasMaterial()
	{
		HazardMaterial shown = null;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.OpenMaterial(erg, "1836");
			ErgApp.Follow(ErgApp.Find<Control>(erg.CurrentControl, "webProtectiveDistance"), "wiser://ViewMaterial?materialId=4");
			shown = ((MaterialDisplayControl)erg.CurrentControl).GetErgLogic();
			main.DialogResult = DialogResult.OK;
		});

		Assert.Equal("Sulfur dioxide", shown.GetName());
	}
}
