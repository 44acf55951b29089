/*
 * XML-serializable named group of substances, stored as an untyped object array, with its search
 * value ID and a flag for showing it in results.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class SubstanceGroup
    {
        public string Name;
        public int SearchValueID;
        public object[] Substances;
        public bool ShowInResults;
    }
}
