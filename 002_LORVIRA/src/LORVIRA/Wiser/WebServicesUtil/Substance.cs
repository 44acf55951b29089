/*
 * Identifies a substance by ID, prefix, name and CAS number, with a flag for whether it shows in
 * results.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class Substance
    {
        public int SubstanceID;
        public string Prefix;
        public string Name;
        public string CASNumber;
        public bool ShowInResults;
    }
}
