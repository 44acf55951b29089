/*
 * Holds a substance count together with arrays of search value IDs, substance IDs and hidden
 * substance IDs for XML serialization.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class SearchData
    {
        public int numSubstances;

        public int[] searchValueIDs;

        public int[] substanceIDs;


        public int[] hiddenSubstances;
    }
}
