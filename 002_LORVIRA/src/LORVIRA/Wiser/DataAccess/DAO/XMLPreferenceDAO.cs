/*
 * Stores boolean user preferences as PREFERENCE elements under one PREFERENCES element of the XML
 * document held by the XmlDAO base. Each element has a Name attribute and a Value attribute of
 * "true" or "false". The constructor creates that container with two defaults the first time, and
 * reads and writes then scan all PREFERENCE elements by name. Attributes are read by position, so
 * every element must keep the Name-then-Value order that AddValue writes.
 */
using System;
using System.Collections;
using System.Xml;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    public class XMLPreferenceDAO : XmlDAO
    {
        private static string PREFERENCES_TAG = "PREFERENCES";
        private static string PREFERENCE_TAG = "PREFERENCE";
        private static string PREFERENCE_NAME = "Name";
        private static string PREFERENCE_VALUE = "Value";

        private static string TRUE = "true";
        private static string FALSE = "false";

        public static string ALL_SEARCH_VAL_SELECT = "AllSearchValSelect";
        public static string CONFIRM_SUBS_REMOVAL = "ConfirmSubstanceRemoval";
  
        /// <summary>
        /// Intitialize resource file with default preference values
        /// </summary>
        public XMLPreferenceDAO(string fileName, string rootNode)
            : base(fileName, rootNode)
        {
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName(PREFERENCES_TAG);
            // Runs only when no PREFERENCES element exists, so a file that already has one keeps
            // its values and gains no defaults.
            if (nodeList.Count == 0)
            {
                XmlNodeList root = xmlDoc.GetElementsByTagName(rootNode);
                XmlNode prefsNode = xmlDoc.CreateElement(PREFERENCES_TAG);
                root[0].AppendChild(prefsNode);

                Preference p = new Preference();
                p.PreferenceName = CONFIRM_SUBS_REMOVAL;
                p.PreferenceValue = true;
                AddPreference(p);

                // Reusing the same object works because AddValue copies its fields into attributes
                // straight away; the value is still true from before.
                p.PreferenceName = ALL_SEARCH_VAL_SELECT;
                AddPreference(p);

                Save();
            }
        }

        public bool GetPreference(string name)
        {
            return ((Preference)GetValue(name)).PreferenceValue;
        }

        public ArrayList GetAllPreferences()
        {
            return GetValues();
        }

        public void AddPreference(Preference preference)
        {
            AddValue(preference);
        }
        
        public void SetPreference(Preference preference)
        {
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName(PREFERENCE_TAG);
            foreach (XmlNode node in nodeList)
            {
                // Matches on the first attribute and stops at the first hit. An unknown name
                // changes nothing, and only the in-memory document changes because Save is not
                // called here.
                if (preference.PreferenceName.Equals(node.Attributes.Item(0).Value))
                {
                    if (preference.PreferenceValue == true)
                    {
                        node.Attributes.Item(1).Value = TRUE;
                    }
                    else
                    {
                        node.Attributes.Item(1).Value = FALSE;
                    }
                    break;
                }
            }                         
        }

        protected override void AddValue(object node)
        {            
            XmlNodeList prefsList = xmlDoc.GetElementsByTagName(PREFERENCES_TAG);
            XmlElement prefNode = xmlDoc.CreateElement(PREFERENCE_TAG);
            prefNode.SetAttribute(PREFERENCE_NAME, ((Preference)node).PreferenceName);
            if (((Preference)node).PreferenceValue == true)
            {
                prefNode.SetAttribute(PREFERENCE_VALUE, TRUE);
            }
            else
            {
                prefNode.SetAttribute(PREFERENCE_VALUE, FALSE);
            }
            // Appends under the first PREFERENCES element; if the name already exists, a second
            // element is added.
            prefsList[0].AppendChild(prefNode);
        }

        protected override object GetValue(string key)
        {
            Preference p = null;
            XmlNodeList prefList = xmlDoc.GetElementsByTagName(PREFERENCE_TAG);
            foreach (XmlNode node in prefList)
            {
                // There is no break, so with duplicate names the last match wins; when no element
                // matches, p stays null and null is returned.
                if (key.Equals(node.Attributes.Item(0).Value))
                {
                    p = new Preference();
                    p.PreferenceName = node.Attributes.Item(0).Value;
                    // The comparison is case-sensitive: any text other than exactly "true", such
                    // as "True", reads as false.
                    if (node.Attributes.Item(1).Value.Equals(TRUE))
                    {
                        p.PreferenceValue = true;
                    }
                    else
                    {
                        p.PreferenceValue = false;
                    }
                }
            }

            return p;     
        }

        protected override ArrayList GetValues()
        {
            ArrayList prefs = new ArrayList();
            XmlNodeList prefList = xmlDoc.GetElementsByTagName(PREFERENCE_TAG);
            foreach (XmlNode node in prefList)
            {
                // Looks each element up again by its own name, so duplicate names all report the
                // value of the last duplicate.
                prefs.Add(GetValue(node.Attributes.Item(0).Value));
            }

            return prefs;
        }

        protected override void DeleteValue(string key)
        {
            
        }
    }
}
