/*
 * Drives the image views: each image button must fill the title and the image list, and a chosen
 * placard must show fitted, gain scroll bars when zoomed in, lose them when zoomed out, and lead
 * to its guide page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class ImageTests
{
	/// <summary>
	/// Reads the viewer's private scroll bar fields by reflection; either bar being visible counts
	/// as scroll bars shown, so false means the image fits the view.
	/// </summary>
	private static bool ScrollBarsShown(Control viewer)
	{
		System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		return ((Control)viewer.GetType().GetField("vScrollBar", field).GetValue(viewer)).Visible
			|| ((Control)viewer.GetType().GetField("hScrollBar", field).GetValue(viewer)).Visible;
	}

	[Fact]
	public void EachImageButtonListsTheImagesOfItsTypeWithTheTitle()
	{
		List<string> shown = new List<string>();

		ErgApp.Run((main, erg) =>
		{
			foreach (string button in new[] { "mPlacardButton", "mRailCarButton", "mTrailerButton" })
			{
				ErgApp.Find<Button>(erg, button).PerformClick();
				ErgApp.Pump(300);
				string line = ErgApp.Find<Label>(erg, "lblTitle").Text + ":";
				foreach (object item in ErgApp.Find<ComboBox>(erg, "cmbImages").Items)
				{
					line += " " + item;
				}
				shown.Add(line);
				// Home in the second soft-key menu returns to the home view, so the next image
				// button can be clicked from there.
				ErgApp.Find(main.Menu.MenuItems[1], "Home").PerformClick();
				ErgApp.Pump(300);
			}
			main.DialogResult = DialogResult.OK;
		});

		Assert.Equal(new[] {
			"Placards: Poison Gas Flammable Liq. Corrosive",
			"Rail Car Identification Chart: Pressure Tank Box Car",
			"Road Trailer Identification Chart: Corrosive Tank Dry Van" }, shown);
	}

	[Fact]
	public void ChosenImageIsShownFittedZoomsAndViewsItsGuide()
	{
		Image first = null, second = null;
		// Each flag starts at the opposite of its expected outcome, so a step that never runs
		// leaves its assert failing instead of passing by default.
		bool fitted = true, zoomed = false, fittedAgain = true;
		Control guideView = null;
		string guide = null;

		ErgApp.Run((main, erg) =>
		{
			ErgApp.Find<Button>(erg, "mPlacardButton").PerformClick();
			ErgApp.Pump(300);
			Control viewer = ErgApp.Find<Control>(erg, "imageViewer");
			first = ((OpenNETCF.Windows.Forms.ImageViewer)viewer).Image;
			ErgApp.Find<ComboBox>(erg, "cmbImages").SelectedIndex = 1;
			ErgApp.Pump(300);
			second = ((OpenNETCF.Windows.Forms.ImageViewer)viewer).Image;
			fitted = ScrollBarsShown(viewer);
			ErgApp.Find(main.Menu.MenuItems[1], "Zoom In").PerformClick();
			ErgApp.Pump(200);
			zoomed = ScrollBarsShown(viewer);
			ErgApp.Find(main.Menu.MenuItems[1], "Zoom Out").PerformClick();
			ErgApp.Pump(200);
			fittedAgain = ScrollBarsShown(viewer);
			// The first soft key on the image view opens the guide page of the shown image; for
			// the second placard that must be guide 127.
			main.Menu.MenuItems[0].PerformClick();
			ErgApp.Pump(300);
			guideView = erg.CurrentControl;
			guide = ErgApp.Html(ErgApp.Find<Control>(guideView, "guidePageWebBrwsr"));
			main.DialogResult = DialogResult.OK;
		});

		Assert.NotNull(second);
		Assert.NotSame(first, second);
		Assert.False(fitted);
		Assert.True(zoomed);
		Assert.False(fittedAgain);
		Assert.IsType<GuidePageDisplayControl>(guideView);
		Assert.Contains("GUIDE 127", guide);
	}
}
