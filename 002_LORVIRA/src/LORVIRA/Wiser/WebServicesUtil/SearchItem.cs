/*
 * XML-serializable search value record: its own ID and name, the subject it belongs to, a parent
 * value ID, a display order and a count.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class SearchItem
    {
        public int searchValueID;

        public string searchValueName;

        public int searchSubjectID;

        public string searchSubjectName;

        public int parentSearchValueID;

        public int displayOrder;

        public int count;
    }
}
