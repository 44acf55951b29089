/*
 * Data holder pairing a substance ID with a search value ID. Both are plain ints that default to
 * zero until set, and the class has no behavior beyond get and set.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Summary description for SearchIndex.
    /// </summary>
    public class SearchIndex
    {
        private int substanceID;

        private int searchValueID;

        public SearchIndex()
        {
        }

        /// <value>
        /// Property to set or get the substanceID
        /// </value>
        public int SubstanceID
        {
            get { return this.substanceID; }
            set { this.substanceID = value; }
        }

        /// <value>
        /// Property to set or get the searchvalueID
        /// </value>
        public int SearchValueID
        {
            get { return this.searchValueID; }
            set { this.searchValueID = value; }
        }
    }
}
