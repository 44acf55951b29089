namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Determines by which method search results are sorted.
    /// </summary>
    public enum SubstanceSortOrder
    {
        /// <summary>
        /// Sort alphabetically
        /// </summary>
        Name,
        /// <summary>
        /// Sorts by CAS numbers
        /// </summary>
        CAS_RN,
        /// <summary>
        /// Sorts by STCC
        /// </summary>
        STCC,
        /// <summary>
        /// Sorts by UN/NA number
        /// </summary>
        UN_NA
    }


}
