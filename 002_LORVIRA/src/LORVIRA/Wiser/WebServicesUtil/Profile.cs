/*
 * XML-serializable record that pairs a user string with an integer profile ID.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class Profile
    {
        public string User;
        public int ProfileID;
    }
}
