/*
 * Stores saved searches, the selected user profile and two yes/no preferences in one XML file
 * under a USER_DATA root node. The constructor settles the file path and carries over data from an
 * older file name. After that, each method builds its own XML DAO over that path for one
 * operation. Methods that change data call Save before they return, and nothing is kept between
 * calls except the path.
 */
using System.IO;
using System.Collections; 
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Common.Util;


namespace LORVIRA.Wiser.DataAccess.Util
{
    public class UserData
    {
        private const string ROOT_NODE = "USER_DATA";
        private const string USER_DATA_FILE = "WiserUserData.xml";
        private const string USER_DATA_FILE_OLD = "userdata.xml";
        /// <summary>
        /// Full path of the XML file that every DAO opens; set once by the constructor.
        /// </summary>
        private string userDataFilePath;

        /// <summary>
        /// Uses the application directory.
        /// </summary>
        public UserData() : this(null)
        {
        }

        /// <summary>
        /// Migration runs only when the new file is missing and the old file exists. The old file
        /// is always looked for in the application directory. With no path, it is renamed to the
        /// new name. With a path, it is copied into that directory and the original is renamed with
        /// an .old suffix, so the copy happens only once.
        /// </summary>
        public UserData(string path)
        {
            string oldpath = AppPaths.ResolveAppRelativePath(USER_DATA_FILE_OLD);

            if(path == null)
            {
                userDataFilePath = AppPaths.ResolveAppRelativePath(USER_DATA_FILE);
				if(!File.Exists(userDataFilePath)&&File.Exists(oldpath))
				{    File.Move(oldpath, userDataFilePath);     }

            }
            else
            {
                userDataFilePath = Path.Combine(path, USER_DATA_FILE);
                if(!File.Exists(userDataFilePath) && File.Exists(oldpath))
                {
                    File.Copy(oldpath, userDataFilePath);   

                    // Rename old file 
                    File.Move(oldpath, oldpath + ".old");   
                }
            }
        }

        public void AddSearch(SavedSearch savedSearch)
        {
            XMLSearchDAO dao = new XMLSearchDAO(userDataFilePath, ROOT_NODE);
            dao.AddSearch(savedSearch);
            dao.Save();
        }

        public SavedSearch GetSearch( string searchName)
        {
            XMLSearchDAO dao = new XMLSearchDAO(userDataFilePath, ROOT_NODE);
            return dao.GetSearchItem(searchName);
        }

        public ArrayList GetAllSearches()
        {
            XMLSearchDAO dao = new XMLSearchDAO(userDataFilePath, ROOT_NODE);
            return dao.GetAllSearchItems();
        }

        public void DeleteSearch(string searchName)
        {
            XMLSearchDAO dao = new XMLSearchDAO(userDataFilePath, ROOT_NODE);
            dao.DeleteSearchItem(searchName);
            dao.Save();
        }

        public void RenameSearch(string oldName, string newName)
        {
            XMLSearchDAO dao = new XMLSearchDAO(userDataFilePath, ROOT_NODE);
            dao.RenameSearch(oldName, newName);
            dao.Save();
        }

        public Profile GetUserType()
        {
            XMLProfileDAO dao
                = new XMLProfileDAO(userDataFilePath, ROOT_NODE);

            return dao.GetUserType();
        }

        public void SetUserType(string type)
        {
            XMLProfileDAO dao
                = new XMLProfileDAO(userDataFilePath, ROOT_NODE);

            dao.SetUserType(type);
            dao.Save();
        }
        public bool GetAllSearchValSelectPreference()
        {
            XMLPreferenceDAO dao
                = new XMLPreferenceDAO(userDataFilePath, ROOT_NODE);
            // Reads the preference under its DAO key; the setter below writes under the same key,
            // so the pair stays in step.
            return(dao.GetPreference(XMLPreferenceDAO.ALL_SEARCH_VAL_SELECT));
        }
		public void SetAllSearchValSelectPreference(bool val)
		{XMLPreferenceDAO dao
			 = new XMLPreferenceDAO(userDataFilePath, ROOT_NODE);
			// SetPreference takes the name and the value together as one Preference object.
			Preference pref=new Preference();
			pref.PreferenceName = XMLPreferenceDAO.ALL_SEARCH_VAL_SELECT;
			pref.PreferenceValue=val;
			dao.SetPreference(pref);
			dao.Save();

		}

        public bool GetConfirmSubstanceRemovalPreference()
        {
            XMLPreferenceDAO dao
                = new XMLPreferenceDAO(userDataFilePath, ROOT_NODE);
            return (dao.GetPreference(XMLPreferenceDAO.CONFIRM_SUBS_REMOVAL));           
        }

        public void SetConfirmSubstanceRemovalPreference(bool val)
        {XMLPreferenceDAO dao
             = new XMLPreferenceDAO(userDataFilePath, ROOT_NODE);
            Preference pref=new Preference();
            pref.PreferenceName = XMLPreferenceDAO.CONFIRM_SUBS_REMOVAL;
            pref.PreferenceValue=val;
            dao.SetPreference(pref);
            dao.Save();

        }

    }
}
