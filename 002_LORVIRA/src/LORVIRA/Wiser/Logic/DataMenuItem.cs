using System.Collections;
using System.Xml.Serialization;

namespace LORVIRA.Wiser.Logic
{
    /// <summary>
    /// Menu item that carries its child items in memory.
    /// </summary>
    public class DataMenuItem : LORVIRA.Wiser.DataAccess.Data.MenuItem
    {
        private ArrayList children;
        /// <summary>
        /// True by default, so a new item counts as having data until it is marked otherwise.
        /// </summary>
        private bool hasData = true;

        public DataMenuItem()
        {
        }

        public DataMenuItem(LORVIRA.Wiser.DataAccess.Data.MenuItem item)
            : base(item)
        {
        }

        /// <summary>
        /// Determines whether this menu item has any useful data. Data such as the child list,
        /// or the reference to an arbitrary content
        /// </summary>
        public bool HasData
        {
            get { return hasData; }
            set { hasData = value; }
        }

        /// <summary>
        /// Gets or sets the list of children
        /// </summary>
        [XmlIgnore]
        public ArrayList Children
        {
            get { return children; }
            set { children = value; }
        }

        /// <summary>
        /// Creates the child list on first use, so Children stays null for items that never get a
        /// child.
        /// </summary>
        public void AddChild(DataMenuItem child)
        {
            if (children == null)
            {
                children = new ArrayList();
            }
            children.Add(child);
        }
    }
}
