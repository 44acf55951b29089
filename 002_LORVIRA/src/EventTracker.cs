/*
 * Appends timestamped user-interface events to a text log and maps event IDs to readable labels.
 * The static constructor fills a label table and a list of IDs that should not raise
 * notifications. It runs before any member is used. Each instance picks a size limit and moves an
 * oversized log aside to a .old copy. It then keeps one StreamWriter open for appending. Log
 * writes each event as time, ID, label and optional detail, and flushes after every line.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using LORVIRA.Wiser.Logic;

public class EventTracker
{
	/// <summary>
	/// Base name for both the live log (.txt) and the rotated copy (.old). Both are placed in
	/// AppPaths2.FullPath.
	/// </summary>
	const string FILE_NAME_ROOT = "wiser_tracking";

	// max file length in K
	const int DEFAULT_MAX_FILE_LENGTH_KB = 512;
	/// <summary>
	/// Smaller default, chosen when the platform reports WinCE.
	/// </summary>
	const int DEFAULT_CF_MAX_FILE_LENGTH_KB = 64;
	/// <summary>
	/// Keyed by EventTrackerID. GetEventLabel returns null for any ID not added here, because a
	/// Hashtable indexer yields null for a missing key.
	/// </summary>
	static Hashtable eventLabels;
	/// <summary>
	/// IDs for which ShouldNotNotify answers true. ArrayList.Contains compares by Equals, so boxed
	/// enum values of the same ID match.
	/// </summary>
	static ArrayList noNotify;

	/// <summary>
	/// Opened once in the constructor and shared by every Log call on this instance.
	/// </summary>
	StreamWriter sw;

	static EventTracker()
	{
		#region Event Labels
		eventLabels = new Hashtable();

		eventLabels.Add(EventTrackerID.STARTUP, "Startup");
		eventLabels.Add(EventTrackerID.HELP, "Help");
		eventLabels.Add(EventTrackerID.PROFILE, "Profile change");
		eventLabels.Add(EventTrackerID.ACTIVE_VIEW, "Change view");
		eventLabels.Add(EventTrackerID.PRINT, "Print");
		eventLabels.Add(EventTrackerID.PREF_CONFIRM_REMOVALS, "Changed preference - confirm removals");
		eventLabels.Add(EventTrackerID.PREF_GOTO_SEARCH_VALUES, "Changed preference - show selected search values");
		eventLabels.Add(EventTrackerID.PREF_ONLINE_LOOKUP, "Changed preference - show on-line lookup");
		eventLabels.Add(EventTrackerID.PREF_AUTO_UPDATE_ON_STARTUP, "Changed preference - automatically check for updates on startup");
		eventLabels.Add(EventTrackerID.PREF_MAP_ADDRESS, "Changed preference - map address changed");
		eventLabels.Add(EventTrackerID.PREF_MAP_FILL_COLOR, "Changed preference - map fill color changed");
		eventLabels.Add(EventTrackerID.PREF_MAP_LINE_COLOR, "Changed preference - map border line color changed");
		eventLabels.Add(EventTrackerID.PREF_MAP_FILL_TRANSPARENCY, "Changed preference - map fill color transparency changed");
		eventLabels.Add(EventTrackerID.PREF_MAP_LINE_TRANSPARENCY, "Changed preference - map border line color transparency changed");
		eventLabels.Add(EventTrackerID.VIEWDOC, "View Document");
		eventLabels.Add(EventTrackerID.ABOUT, "View About");
		eventLabels.Add(EventTrackerID.SUBSTANCE_FILTER, "Filter substance list");
		eventLabels.Add(EventTrackerID.SEARCHBY, "Substance list sort");
		eventLabels.Add(EventTrackerID.WISERWEBSITE, "View WISER Web Site");
		eventLabels.Add(EventTrackerID.SUBSTANCE_SELECT, "Substance selected");
		eventLabels.Add(EventTrackerID.SUBSTANCE_DATA, "Substance data select");
		eventLabels.Add(EventTrackerID.ONLINE_LOOKUP, "On-line lookup");
		eventLabels.Add(EventTrackerID.RESULTS_GROUP, "Group results list");
		eventLabels.Add(EventTrackerID.RESULTS_SORT, "Sort results list");
		eventLabels.Add(EventTrackerID.SHOW_REMOVED_RESULTS, "Show-removed-substances changed");
		eventLabels.Add(EventTrackerID.SEARCH_TAB, "Help-Identify Tab select");
		eventLabels.Add(EventTrackerID.NEW_SEARCH, "New Search");
		eventLabels.Add(EventTrackerID.PREVIOUS_SEARCH, "Previous Search selected");
		eventLabels.Add(EventTrackerID.SEARCH_SUBJECT, "Search category selected");
		eventLabels.Add(EventTrackerID.SEARCH_VALUE, "Search value selected");
		eventLabels.Add(EventTrackerID.REMOVE_RESULT, "Remove from results");
		eventLabels.Add(EventTrackerID.REINSERT_RESULT, "Reinsert in results");
		eventLabels.Add(EventTrackerID.ISL_SORT, "Sort ISL list");
		eventLabels.Add(EventTrackerID.RESTORE_STATE, "Load state from incident report");

		#endregion

		noNotify = new ArrayList();
		noNotify.Add(EventTrackerID.HELP);
		noNotify.Add(EventTrackerID.PRINT);
		noNotify.Add(EventTrackerID.PREF_CONFIRM_REMOVALS);
		noNotify.Add(EventTrackerID.PREF_ONLINE_LOOKUP);
		noNotify.Add(EventTrackerID.VIEWDOC);
		noNotify.Add(EventTrackerID.ABOUT);
		noNotify.Add(EventTrackerID.WISERWEBSITE);
		noNotify.Add(EventTrackerID.ONLINE_LOOKUP);
	}

	public EventTracker() : this(0)
	{
	}

	/// <summary>
	/// Instantiate a new event tracker
	/// </summary>
	/// <param name="maxFileLengthKb">
	/// <para>max length in K of the output tracking file</para>
	/// <para>  0 or less = default</para>
	/// </param>
	public EventTracker(int maxFileLengthKb)
	{
		// Zero or a negative value picks a platform default: 64 KB on WinCE, 512 KB elsewhere.
		if (maxFileLengthKb <= 0)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				maxFileLengthKb = DEFAULT_CF_MAX_FILE_LENGTH_KB;
			}
			else
			{
				maxFileLengthKb = DEFAULT_MAX_FILE_LENGTH_KB;
			}
		}
		
		String dir = AppPaths2.FullPath;
		String fileName = Path.Combine(dir, FILE_NAME_ROOT + ".txt");
		FileInfo fi = new FileInfo(fileName);

		// if current file is too long, save the file
		if (fi.Exists && fi.Length > (maxFileLengthKb * 1024))
		{
			// The limit is compared in bytes after multiplying by 1024, so 512 gives 524288. A
			// larger file is copied over any earlier .old and then removed, so only one older
			// generation is kept.
			fi.CopyTo(Path.Combine(dir, FILE_NAME_ROOT + ".old"), true);
			fi.Delete();
		}

		// AppendText creates the file if it is missing, as it is right after the delete above.
		// Otherwise it writes after the existing content.
		sw = fi.AppendText();
	}

	public void Log(EventTrackerID eventId)
	{
		Log(eventId, null);
	}

	public void Log(EventTrackerID eventId, String detail)
	{
		// A null detail is treated as empty, and a non-empty one gets a ": " prefix. So Log(id,
		// "x") ends the line with "label: x", while Log(id) ends it with the label alone.
		if (detail == null)
		{
			detail = "";
		}

		if (detail.Length > 0)
		{
			detail = ": " + detail;
		}

		// The ID field is the enum's ToString text. The label comes from eventLabels and is blank
		// in the output when the ID has no entry.
		sw.WriteLine("{0} | {1} | {2}{3}", DateTime.Now.ToString(), eventId, GetEventLabel(eventId), detail);
		// Flushing after every line writes each entry to the file at once instead of holding it in
		// the writer's buffer.
		sw.Flush();
    }

	public static String GetEventLabel(EventTrackerID eventId)
	{
		return (String)eventLabels[eventId];
	}

	public static bool ShouldNotNotify(EventTrackerID eventId)
	{
		return noNotify.Contains(eventId);
	}
}
