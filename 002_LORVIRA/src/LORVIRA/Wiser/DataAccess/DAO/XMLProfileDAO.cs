/*
 * Stores the chosen user type in an XML file as a PROFILE element holding one USERTYPE element,
 * whose User attribute names a profile. The known profiles are loaded once per process from
 * ProfileDAO into a static list that all instances share. When the PROFILE pair is missing, the
 * constructor adds it, set to the first profile, and saves. GetUserType maps the stored name back
 * to a Profile, falling back to the first profile.
 */
using System;
using System.Collections;
using System.Xml;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;
namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class XMLProfileDAO : XmlDAO
    {
        private static ArrayList profiles;
        private static string PROFILE_TAG = "PROFILE";
        private static string USERTYPE_TAG = "USERTYPE";
        private static string USER = "User";

        public XMLProfileDAO(string fileName, string rootNode) : base(fileName, rootNode)
        {
            XmlNodeList nList = xmlDoc.GetElementsByTagName(PROFILE_TAG);
            // Loaded only on first construction; later instances reuse the same list even for a
            // different file.
            if (profiles == null)
            {
                ProfileDAO profileDAO = new ProfileDAO();
                profiles = profileDAO.GetProfiles();
            }
            //if Profile tag is missing then add tags for profile
            if (nList.Count == 0)
            {
                XmlNodeList rootNList = xmlDoc.GetElementsByTagName(rootNode);
                XmlNode node = xmlDoc.CreateElement(PROFILE_TAG);
                rootNList[0].AppendChild(node);
                XmlElement child = xmlDoc.CreateElement(USERTYPE_TAG);
                child.SetAttribute(USER, ((Profile)profiles[0]).User);
                // Relies on nList being the live list from GetElementsByTagName, which now
                // contains the PROFILE node appended above.
                nList[0].AppendChild(child);
                Save();
            }
        }

        public Profile GetUserType()
        {
            return (Profile) GetValue(null);
        }
		
        public void SetUserType(string type)
        {
            XmlNodeList nList =  xmlDoc.GetElementsByTagName(USERTYPE_TAG);
            // Overwrites the first attribute of the first USERTYPE element; the change stays in
            // memory until Save is called.
            nList[0].Attributes.Item(0).Value = type ;
        }
        
        protected override void AddValue(Object node)
        {
        }
		
        protected override object GetValue(string key)
        {
            string user;
            XmlNodeList nList =  xmlDoc.GetElementsByTagName(PROFILE_TAG);
            // Reads the first attribute of the first child of the first PROFILE element; the match
            // below is an exact, case-sensitive string comparison.
            user = nList[0].FirstChild.Attributes.Item(0).Value ;
            foreach( Profile item in profiles )
            {
                if( item.User.Equals( user ) )
                    return item;
            }

            //no match was found, return the first item and set it as default.
            Profile p = (Profile)profiles[ 0 ];
            // Records the default in memory only; it is not saved here.
            SetUserType( p.User );
            return p;        
        }
		
        protected override System.Collections.ArrayList GetValues()
        {
            ArrayList array = new ArrayList();
            array.Add( GetValue( null ) );
            return array;
        }
		
        protected override void DeleteValue(string key)
        {
        }
    }
}
