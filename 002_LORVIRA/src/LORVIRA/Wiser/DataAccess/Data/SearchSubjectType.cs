namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Defines the SearchSubjectType for search_subject
    /// </summary>
    public enum SearchSubjectType
    {
        /// <summary>
        /// Property
        /// </summary>
        PROPERTY = 1,
        /// <summary>
        /// Symptom
        /// </summary>
        SYMPTOM = 2,
        /// <summary>
        /// NFPA
        /// </summary>
        NFPA = 3,
        /// <summary>
        /// Substance Category
        /// </summary>
        SUBSTANCE_CATEGORY = 4,
        /// <summary>
        /// ERG Image
        /// </summary>
        ERG_IMAGE = 5
    }
}
