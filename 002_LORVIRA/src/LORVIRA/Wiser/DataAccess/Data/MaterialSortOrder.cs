namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Determines by which method search results are sorted.
    /// </summary>
    public enum MaterialSortOrder
    {
        /// <summary>
        /// Sort alphabetically
        /// </summary>
        NAME,
        /// <summary>
        /// Sorts by UN/NA number
        /// </summary>
        UN_NUMBER,
        /// <summary>
        /// Sorts by Guide Number
        /// </summary>
        GUIDE_NUMBER
    }
}
