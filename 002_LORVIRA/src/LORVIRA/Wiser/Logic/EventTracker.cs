/*
 * Appends timestamped usage events to tracking.txt in a directory the caller gives. When the file
 * is already over a size limit at construction, it is first rolled over to tracking.old. Static
 * tables, built once, map each EventTrackerID to a readable label and list the IDs whose
 * notification should be suppressed. Other code asks InhibitNotification about an ID before
 * raising alerts. Each AddEvent writes one line and flushes, so the file stays current while the
 * writer remains open for the tracker's lifetime.
 */
using System;
using System.Collections;
using System.IO;


namespace LORVIRA.Wiser.Logic
{
	/// <summary>
	/// This class is used to track the events that occur when the WISER program is used, writing them
	/// to a local tracking file.
	/// </summary>
	public class EventTracker
	{		
		/// <summary>
		/// Names both the live file, tracking.txt, and the rollover copy, tracking.old.
		/// </summary>
		private const string FILE_NAME_ROOT = "tracking";
		/// <summary>
		/// At the default of 512, the threshold is 512 * 1024 = 524,288 bytes.
		/// </summary>
		private const int DEFAULT_MAX_FILE_LENGTH_KB = 512;

		/// <summary>
		/// Opened in append mode by the constructor and used by every AddEvent call.
		/// </summary>
		private StreamWriter sw;


		// Various text "labels" to use in the tracking file.
		static private Hashtable eventLabels;
		/// <summary>
		/// Holds the IDs for which InhibitNotification returns true.
		/// </summary>
		static private ArrayList noNotify;
		
		/// <summary>
		/// Hashtable.Add throws on a duplicate key, so each ID must appear only once; an ID left
		/// out gets a null label.
		/// </summary>
		static EventTracker()
		{
			eventLabels = new Hashtable();

			eventLabels.Add( EventTrackerID.STARTUP, "Startup");
			eventLabels.Add( EventTrackerID.HELP,"Help");
			eventLabels.Add( EventTrackerID.PROFILE, "Profile change");
			eventLabels.Add( EventTrackerID.ACTIVE_VIEW, "Change view");
			eventLabels.Add( EventTrackerID.PRINT, "Print");
			eventLabels.Add( EventTrackerID.PREF_CONFIRM_REMOVALS, "Changed preference - confirm removals");
			eventLabels.Add( EventTrackerID.PREF_GOTO_SEARCH_VALUES, "Changed preference - show selected search values");
			eventLabels.Add( EventTrackerID.PREF_ONLINE_LOOKUP, "Changed preference - show on-line lookup");
			eventLabels.Add( EventTrackerID.VIEWDOC, "View Document");
			eventLabels.Add( EventTrackerID.ABOUT, "View About");
			eventLabels.Add( EventTrackerID.SEARCHBY, "Substance list sort");
			eventLabels.Add( EventTrackerID.WISERWEBSITE, "View WISER Web Site");
			eventLabels.Add( EventTrackerID.SUBSTANCE_SELECT, "Substance selected");
			eventLabels.Add( EventTrackerID.SUBSTANCE_DATA, "Substance data select");
			eventLabels.Add( EventTrackerID.ONLINE_LOOKUP, "On-line lookup");
			eventLabels.Add( EventTrackerID.RESULTS_GROUP, "Group results list");
			eventLabels.Add( EventTrackerID.RESULTS_SORT, "Sort results list");
			eventLabels.Add( EventTrackerID.SHOW_REMOVED_RESULTS, "Show-removed-substances changed");
			eventLabels.Add( EventTrackerID.SEARCH_TAB, "Help-Identify Tab select");
			eventLabels.Add( EventTrackerID.NEW_SEARCH, "New Search");
			eventLabels.Add( EventTrackerID.PREVIOUS_SEARCH, "Previous Search selected");
			eventLabels.Add( EventTrackerID.SEARCH_SUBJECT, "Search category selected");
			eventLabels.Add( EventTrackerID.SEARCH_VALUE, "Search value selected");
			eventLabels.Add( EventTrackerID.REMOVE_RESULT, "Remove from results");
			eventLabels.Add( EventTrackerID.REINSERT_RESULT, "Reinsert in results");
			eventLabels.Add( EventTrackerID.ISL_SORT, "Sort ISL list");
			eventLabels.Add( EventTrackerID.RESTORE_STATE, "Load state from incident report");

			// The events in this list should not trigger any notification alert bubbling upward.
			noNotify = new ArrayList();
			noNotify.Add( EventTrackerID.HELP );
			noNotify.Add( EventTrackerID.PRINT );
			noNotify.Add( EventTrackerID.PREF_CONFIRM_REMOVALS );
			noNotify.Add( EventTrackerID.PREF_ONLINE_LOOKUP );
			noNotify.Add( EventTrackerID.VIEWDOC );
			noNotify.Add( EventTrackerID.ABOUT );
			noNotify.Add( EventTrackerID.WISERWEBSITE );
			noNotify.Add( EventTrackerID.ONLINE_LOOKUP );
		}
		
		
		/// <summary>
		/// Sets up an instance of the EventTracker class.
		/// </summary>
		/// <param name="path">The path to the directory where the tracking file will be stored.</param>
		public EventTracker(string path) : this(path, DEFAULT_MAX_FILE_LENGTH_KB)
		{
		}


		/// <summary>
		/// Sets up an instance of the EventTracker class.
		/// </summary>
		/// <param name="path">The path to the directory where the tracking file will be stored.</param>
		/// <param name="maxFileLengthKb">Maximum file size in Kb for the tracking file. When this size is exceeded,
		/// the old tracking file will be renamed and a new one started.</param>
		public EventTracker(string path, int maxFileLengthKb)
		{
			string filePath = Path.Combine(path, FILE_NAME_ROOT + ".txt");
			FileInfo file = new FileInfo(filePath);

			// If latest file exceeds max length, back it up and start a new one.
			if (file.Exists && file.Length > maxFileLengthKb * 1024)
			{
				// The size is checked only here, so the file can grow past the limit during a
				// session. The copy overwrites any earlier .old file, so only one backup is kept.
				// With the default limit, a 600,000-byte file is moved aside and a fresh one is
				// started.
				file.CopyTo( Path.Combine(path, FILE_NAME_ROOT + ".old"), true );
				file.Delete();
			}

			// Open the file as text, appending to the end.
			sw = file.AppendText();
		}

		
		/// <summary>
		/// Add an event to the tracking output.
		/// </summary>
		/// <param name="eventId">A numeric ID for the event that corresponds to an entry in the Hashtable.</param>
		/// <remarks>If the data set contains a label, it will be written to the tracking file. The label is
		/// not saved anywhere - it is just a convenient association of the event and a human-readable note for the
		/// tracking file.</remarks>
		public void AddEvent(EventTrackerID eventId)
		{
			AddEvent( eventId, null );
		}

		
		/// <summary>
		/// Add an event to the tracking output, with optional extra details.
		/// </summary>
		/// <param name="eventId">A numeric ID for the event that corresponds to an entry in the Hashtable.</param>
		/// <param name="details">An optional string giving additional event specific data.</param>
		/// <remarks>If the data set contains a label, it will be written to the tracking file. The label is
		/// not saved anywhere - it is just a convenient association of the event and a human-readable note for the
		/// tracking file.</remarks>
		public void AddEvent(EventTrackerID eventId, string details)
		{
			// Null becomes empty so the fourth format slot prints nothing; non-empty details get a
			// ": " prefix, giving for example "... | HELP | Help: Main Contents".
			if( details == null )
				details = "";

			if( details.Length > 0 )
				details = ": " + details;

			sw.WriteLine( "{0} | {1} | {2}{3}", 
								System.DateTime.Now.ToString(),
								eventId, 
								GetEventLabel(eventId), 
								details );
			// Flushes after each line so the event reaches the file at once, without waiting for
			// the writer to close.
			sw.Flush();
		}
		

		/// <summary>
		/// A convenient way to get the human readable text maintained by the tracker for specific events.
		/// </summary>
		/// <param name="eventId">A numeric identifier for the event.</param>
		/// <returns>If there is an entry in the tracker for the event, the human readable string. Otherwise
		/// null is returned.</returns>
		public static string GetEventLabel( EventTrackerID eventId )
		{
			// The Hashtable indexer returns null for a missing key, so an unlabeled ID is written
			// with an empty label.
			return (string)eventLabels[ eventId ];
		}

		public static bool InhibitNotification( EventTrackerID eventId )
		{
			// ArrayList.Contains compares with Equals, so boxed enum values match by value.
			return noNotify.Contains( eventId );
		}
	}
}
