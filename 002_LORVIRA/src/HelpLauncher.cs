using System;
using System.Diagnostics;
using LORVIRA.Wiser.Logic;
using OpenNETCF.Windows.Forms;
using Control = System.Windows.Forms.Control;

/// <summary>
/// HelpLauncher class
/// Launches the PegHelp application for the help pages and records each help event
/// with the event tracker, when one has been set.
/// </summary>
public class HelpLauncher {
	/// <summary>
	/// PegHelp and shfind are started by name, so they must be found on the device path.
	/// </summary>
	const string HELP_EXE = "peghelp.exe";
	/// <summary>
	/// Uses URL_PATH, which is a const and so already set before this static field is built, giving
	/// "\\windows\\wiser.htm".
	/// </summary>
	private static string url_ = URL_PATH + "wiser.htm";
	private const string URL_PATH = "\\windows\\";
	private static EventTracker eventTracker_;

	/// <summary>
	/// This constructor is declared private because we don't need to have a HelpLauncher object.
	/// All the methods in HelpLauncher are public and static so that any of the objects could use its functionality.
	/// </summary>
	/// 
	private HelpLauncher() { }
	/// <summary>
	/// Replaces only the file name. The "\\windows\\" folder is always kept.
	/// </summary>
	public static string HelpUrlBase { set { url_ = URL_PATH + value; } }
	#region Event Tracker

	/// <summary>
	///Sets up the Help Event Tracker
	/// </summary>
	/// 
	public static EventTracker EventTrackerSetter {
		set {
			eventTracker_ = value;
		}
	}
	#endregion


	#region Basic Help Event

	/// <summary>
	/// HelpEvent - where we make a system call to launch the PegHelp application with the Contents help page.
	/// </summary>
	/// <param name="c">Control object that the help event is triggered from</param>
	/// 
	public static void ShowMainContents(Control c) {
		Process.Start(HELP_EXE, url_ + "#Main_Contents");

		// add to the event tracker if it is there
		if (eventTracker_ != null)
			eventTracker_.Log(EventTrackerID.HELP, "Main Contents");
	}

	#endregion

	#region Help Event with Action Parameter
	/// <summary>
	/// HelpEvent - where we make a system call to launch the PegHelp application
	/// </summary>
	/// <param name="c">Control object that the help event is triggered from</param>
	/// <param name="action">HelpNavigator object that indicates wheter the user wants the Find page or the Contents page or the specific page relate to the current screen.</param>
	/// 
	public static void ShowHelp(Control c, HelpNavigator action) {
		string eventTrackinginfo = "";

		switch (action) {
			case HelpNavigator.Find:
				Process.Start("shfind.exe", "");
				eventTrackinginfo = "Find";

				break;
			case HelpNavigator.TableOfContents:
				Process.Start(HELP_EXE, url_ + "#Main_Contents");
				eventTrackinginfo = "Main Contents";

				break;
			case HelpNavigator.Topic:
				Process.Start(HELP_EXE, url_);
				eventTrackinginfo = "General";

				break;
		}

		// add to the event tracker if it is there
		if (eventTracker_ != null)
			eventTracker_.Log(EventTrackerID.HELP, eventTrackinginfo);
	}
	#endregion

	#region Help Event with keyword Parameter
	/// <summary>
	/// HelpEvent - where we make a system call to launch the PegHelp application with a specific help page.
	/// </summary>
	/// <param name="c">Control object that the help event is triggered from</param>
	/// <param name="keyword">String object that indicates which help page to display.</param>
	/// 
	public static void ShowTopic(Control c, string keyword) {
		Process.Start(HELP_EXE, url_ + "#" + keyword);

		// add to the event tracker
		if (eventTracker_ != null)
			eventTracker_.Log(EventTrackerID.HELP, "Topic: " + keyword);
	}
	#endregion

	#region Help Event with action and keyword Parameter
	/// <summary>
	/// HelpEvent - where we make a system call to launch the PegHelp application with either the Contents Help page or a specific help page.
	/// </summary>
	/// <param name="c">Control object that the help event is triggered from</param>
	/// <param name="action">HelpNavigator object that indicates wheter the user wants the Find page or the Contents page</param>
	/// <param name="keyword">String object that indicates which help page to display.</param>
	/// 
	public static void ShowHelpTopic(Control c, HelpNavigator action, string keyword) {
		string eventTrackinginfo = "";

		switch (action) {
			case HelpNavigator.Find:
				Process.Start("shfind.exe", "");
				eventTrackinginfo = "Find";

				break;
			case HelpNavigator.TableOfContents:
				Process.Start(HELP_EXE, url_ + "#Main_Contents");
				eventTrackinginfo = "Main Contents";

				break;
			case HelpNavigator.Topic:
				Process.Start(HELP_EXE, url_ + "#" + keyword);
				eventTrackinginfo = "Topic: " + keyword;

				break;
		}

		// add to the event tracker if it is there
		if (eventTracker_ != null)
			eventTracker_.Log(EventTrackerID.HELP, eventTrackinginfo);
	}
	#endregion
}
