/*
 * Describes a search subject by its SearchType, numeric ID, full text value and short value,
 * serialized in the service namespace.
 */
using System;
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class SearchSubject
    {
        public SearchType Type;
        
        public int SearchSubjectID;

        public string SearchSubjectValue;

        public string ShortValue;
    }
}
