/*
 * Names the views and controls that navigation can target, from reference and ERG screens to
 * guideline searches and the toolbar back button.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    public enum NavigationViewEnums
    {
        REFERENCE,
        ERG_HOME,
        REFERENCE_TOPICS,
        GUIDE_PAGE,
        GUIDE_PAGE_LIST,
        ROAD,
        RAIL,
        PLACARD,
        GUIDE_LINE,
        GUIDE_LINE_SEARCH_UNNA,
        GUIDE_LINE_SEARCH_MATERIAL,
        GUIDE_LINE_SEARCH_GUIDE,
        TIIPAD_WATER_REACTIVE,
        TOOLBAR_BACK_BUTTON
    }
}
