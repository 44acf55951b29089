/*
 * Keeps the user's selected profile in an XML document as a PROFILE element holding one USERTYPE
 * element, whose first attribute names the user. The list of known profiles is loaded once through
 * ProfileDao into a static field that every instance shares. The constructor creates the two
 * elements when they are missing and saves the file. Lookups match the stored user name against
 * that list. When nothing matches, they fall back to the first profile and write its user into the
 * document.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml;

using LORVIRA.Wiser.DataAccess.Data;

public class ProfileXmlStore : XmlStore {
    static string PROFILE_TAG = "PROFILE";
    static string USERTYPE_TAG = "USERTYPE";
    static string USER = "User";
    /// <summary>
    /// Static, so it is filled by the first instance only and reused by all later ones; index 0
    /// serves as the default profile.
    /// </summary>
    static ArrayList profiles;

    public ProfileXmlStore( string fileName, string rootNode ) : base(fileName, rootNode) {
        XmlNodeList nodes = xmlDoc.GetElementsByTagName(PROFILE_TAG);
        
        // Must run before the default user below is read from profiles[0].
        if ( profiles == null ) {
            ProfileDao dao = new ProfileDao();
            profiles = dao.GetProfiles();
        }

        
        if ( nodes.Count == 0 ) {
            XmlNodeList rootNodeList = xmlDoc.GetElementsByTagName(rootNode);						
            XmlNode typeNode = xmlDoc.CreateElement(PROFILE_TAG);				
            rootNodeList[0].AppendChild(typeNode);				
            
            XmlElement userNode = xmlDoc.CreateElement(USERTYPE_TAG);
            userNode.SetAttribute(USER, ((Profile)profiles[0]).User );
            // GetElementsByTagName returns a live list, so after the append above, nodes[0] is the
            // new PROFILE element even though the list was empty before.
            nodes[0].AppendChild(userNode);
            
            base.Save();
        }
    }

    /// <summary>
    /// Returns the selected profile.
    /// </summary>
    public Profile GetActiveProfile() {
        return (Profile)GetValue(null);
    }

    /// <summary>
    /// Overwrites the first attribute of the first USERTYPE element in memory; nothing is saved
    /// here.
    /// </summary>
    public void UpdateStoredUser(string profile) {
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName(USERTYPE_TAG); 
        nodeList[0].Attributes.Item(0).Value = profile;
    }

    protected override void AddValue(object node) {
        ; // Not implemented - don't need to add profiles
    }

    /// <summary>
    /// The key is ignored; the answer always comes from the first PROFILE element's first child.
    /// </summary>
    protected override object GetValue(string key) {
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName(PROFILE_TAG); 
        string user = nodeList[0].FirstChild.Attributes.Item(0).Value;
        
        foreach ( Profile profile in profiles ) {
            if ( profile.User.Equals(user) ) {
                return profile;
            }
        }
        // No stored user matched, for example after the profile list changed, so the first profile
        // becomes the stored user.
        Profile defaultProfile = (Profile)profiles[0];
        this.UpdateStoredUser(defaultProfile.User);
        return defaultProfile;
    }

    /// <summary>
    /// Holds at most one element, the active profile.
    /// </summary>
    protected override ArrayList GetValues() {
        ArrayList profs = new ArrayList();
        profs.Add(this.GetValue(null));
        return profs;
    }

    protected override void DeleteValue(string key) {
        ; // Not implemented - don't need to delete profiles
    }
}
