/*
 * Defines three enumerations for the logic layer: event tracker ids, ERG image kinds with fixed
 * numeric values, and reference topic tags.
 */
namespace LORVIRA.Wiser.Logic
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering one
    /// renumbers every later member.
    /// </summary>
    public enum EventTrackerID
    { 
        /// <summary>
        /// The startup
        /// </summary>
        STARTUP,
        /// <summary>
        /// The help
        /// </summary>
        HELP,
        /// <summary>
        /// The profile
        /// </summary>
        PROFILE,
        /// <summary>
        /// The active view
        /// </summary>
        ACTIVE_VIEW,
        /// <summary>
        /// The print
        /// </summary>
        PRINT,
        PREF_CONFIRM_REMOVALS,
        PREF_GOTO_SEARCH_VALUES,
        PREF_ONLINE_LOOKUP,
        PREF_AUTO_UPDATE_ON_STARTUP,
        PREF_MAP_ADDRESS,
        PREF_MAP_FILL_COLOR,
        PREF_MAP_LINE_COLOR,
        PREF_MAP_FILL_TRANSPARENCY,
        PREF_MAP_LINE_TRANSPARENCY,
        PREF_MAP_DISPLAY_UNITS,
        PREF_MAP_HIDE_UNITS_LABEL,
        VIEWDOC,
        /// <summary>
        /// The about
        /// </summary>
        ABOUT,
        WISERWEBSITE,
        SUBSTANCE_FILTER,
        SEARCHBY,
        SUBSTANCE_SELECT,
        SUBSTANCE_DATA,
        ONLINE_LOOKUP,
        RESULTS_GROUP,
        RESULTS_SORT,
        SHOW_REMOVED_RESULTS,
        SEARCH_TAB,
        NEW_SEARCH,
        PREVIOUS_SEARCH,
        SEARCH_SUBJECT,
        SEARCH_VALUE,
        REMOVE_RESULT,
        REINSERT_RESULT,
        ISL_SORT,
        RESTORE_STATE
    };

    /// <summary>
    /// Values start at 1 and no member is 0, so default(ErgImageEnums) matches no named member.
    /// </summary>
    public enum ErgImageEnums { 
        PLACARD = 1, 
        RAIL= 2, 
        ROAD= 3 
    };
    /// <summary>
    /// There are no explicit values, so ERG is 0 and MAP is 3.
    /// </summary>
    public enum ReferenceTopicTypeTag { 
        ERG, 
        RAD, 
        BIO, 
        MAP 
    }
}
