namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Determines the method by which the search is performed. Note that not all
    /// criterion will be available for both text and image searches
    /// </summary>
    public enum SearchCriteria
    {
        /// <summary>
        /// Search for occurance of search term anywhere in string
        /// </summary>
        CONTAINS,
        /// <summary>
        /// Search for a substance whose name is exactly the text entered
        /// </summary>
        MATCHES,
        /// <summary>
        /// Search for substances whose names begin with search term
        /// </summary>
        STARTS_WITH
    }
}
