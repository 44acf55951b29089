/*
 * Describes one entry of a tool menu tree: its id, display names, icon and linked tool id. Items
 * are built with their data; children and top-level items come from one DAO instance that all
 * items share, and every read of Children queries it again.
 */
using LORVIRA.Wiser.DataAccess.DAO;
using System.Xml.Serialization;
using System.Collections;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class ToolItem
    {
        /// <summary>
        /// Marks an item that has no tool attached.
        /// </summary>
        public static int NO_TOOL = -1;
        private static ToolItemDao sDao = new ToolItemDao();
        
        private string mName;
        private string mPpcName;
        private byte[] mIcon;
        private ToolItem mParent;
        private int mId = -1;
        private int mToolId = NO_TOOL;

        public ToolItem(int id, string name, string ppcName,
            byte[] icon, int toolId)
        {
            mId = id;
            mName = name;
            mPpcName = ppcName;
            mIcon = icon;
            mToolId = toolId;
        }

        public int Id
        {
            get { return mId; }
        }

        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// Falls back to Name when no separate PPC name was given.
        /// </summary>
        public string PpcName
        {
            get 
            {
                if (mPpcName == null)
                {
                    return Name;
                }
                return mPpcName;
            }
        }

        /// <summary>
        /// Left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public byte[] Icon
        {
            get { return mIcon; }
        }

        public int ToolId
        {
            get { return mToolId; }
        }

        /// <summary>
        /// Not set by the constructor; stays null until assigned.
        /// </summary>
        public ToolItem Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        public ArrayList Children
        {
            get { return sDao.FindChildren(this); }
        }

        public static ArrayList RetrieveTopLevelItems()
        {
            return sDao.RetrieveTopLevelItems();
        }
    }
}
