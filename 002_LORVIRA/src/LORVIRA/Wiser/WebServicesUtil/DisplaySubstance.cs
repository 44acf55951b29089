/*
 * Pairs a display ID with a substance ID, a name and an identifier string, serialized in the
 * service XML namespace.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class DisplaySubstance
    {
        public int DisplayID;

        public int SubstanceID;

        public string Name;

        public string Identifier;
    }
}
