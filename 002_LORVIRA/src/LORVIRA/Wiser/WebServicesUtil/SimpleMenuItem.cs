/*
 * Recursive menu tree node with a name, menu and category IDs, a data flag and child items.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.WebServicesUtil
{
    [XmlType(Namespace = "http://wiser.lorvira.telleren.gov/webservices")]
    public class SimpleMenuItem
    {
        public string Name;
        public int MenuItemID;
        public int ElementCategoryID;
        public bool HasData;
        /// <summary>
        /// Null entries in the array are not written out as nil elements.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public SimpleMenuItem[] Children;
    }
}
