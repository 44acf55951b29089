/*
 * Sort orders and search kinds used by the web services. XmlType places both enums in the
 * service's XML namespace when they are serialized by name.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public enum SubstanceSortOrder
    {
        Name,
        CAS_RN,
        STCC,
        UN_NA
    }

    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public enum SearchType
    {
        PROPERTY,
        SYMPTOM,
        NFPA
    }
}
