/*
 * Holds one named group of substances, the search value ID it belongs to, and whether it appears
 * in results.
 */
using System.Collections;

namespace LORVIRA.Wiser.Logic
{
    public class SubstanceGroup
    {
        private string name;
        private int searchValueID;
        /// <summary>
        /// Groups are shown unless a caller turns this off. The list starts empty and the setter
        /// may replace it.
        /// </summary>
        private bool showInResults = true;
        private ArrayList substances = new ArrayList();


        public SubstanceGroup ()
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int SearchValueID
        {
            get { return searchValueID; }
            set { searchValueID = value; }
        }

        public ArrayList Substances
        {
            get { return substances; }
            set { substances = value; }
        }

        public bool ShowInResults
        {
            get { return showInResults; }
            set { showInResults = value; }
        }
    }
}
