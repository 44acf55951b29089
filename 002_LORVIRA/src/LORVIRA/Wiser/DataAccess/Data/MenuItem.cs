/*
 * Describes a menu entry by name, short name and id, plus a parent id and an element category id
 * that may be absent. The two optional ids are held as boxed objects so that null can mean absent.
 * The copy constructor copies every field into a new instance.
 */
using System;
using System.Xml.Serialization;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class MenuItem
    {
        private String name = null;
        private String shortName = null;
        private int menuItemID;
        /// <summary>
        /// Stays null until set. Reading ParentMenuItemID while it is null throws, because unboxing
        /// null to int fails, so call ParentMenuItemIdIsNull first.
        /// </summary>
        private Object parentMenuItemID = null;
        private Object elementCategoryID = null;

        public MenuItem()
        {
        }

        public MenuItem(MenuItem item)
        {
            name = item.name;
            shortName = item.shortName;
            this.MenuItemID = item.MenuItemID;
            parentMenuItemID = item.parentMenuItemID;
            elementCategoryID = item.elementCategoryID;
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

        public int MenuItemID
        {
            get { return menuItemID; }
            set { menuItemID = value; }
        }

        [XmlIgnore]
        public int ParentMenuItemID
        {
            get { return (int)parentMenuItemID; }
            set { parentMenuItemID = value; }
        }

        public bool ParentMenuItemIdIsNull()
        {
            return parentMenuItemID == null;
        }

        /// <summary>
        /// Follows the same rule as ParentMenuItemID: check ElementCategoryIdIsNull before reading.
        /// </summary>
        public int ElementCategoryID
        {
            get { return (int)elementCategoryID; }
            set { elementCategoryID = value; }
        }

        public bool ElementCategoryIdIsNull()
        {
            return elementCategoryID == null;
        }
    }
}
