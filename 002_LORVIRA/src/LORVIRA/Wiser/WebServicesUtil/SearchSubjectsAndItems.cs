/*
 * Carries one search subject ID with its array of search items, serialized in the web service XML
 * namespace.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class SearchSubjectsAndItems
    {
        //SearchSubject with items included
        public int searchSubjectID;
        public SearchItem[] items;
    }
}
