/*
 * Stores named string preferences in an XML file kept by XmlStore. Each preference is a PREFERENCE
 * element with Name and Value attributes, and all of them sit under a PREFERENCES element. When
 * the file has none, the constructor creates that element, writes nine defaults and saves.
 * AddPreference and SavePreference change only the in-memory document and do not call Save. Reads
 * go through GetValue, which scans every PREFERENCE element, and the typed getters fall back to a
 * caller's default when a value is missing or unreadable.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

/// <summary>
/// Keeps the user's preferences in an XML file.
/// </summary>
public class XmlPreferences : XmlStore
{
    #region Constants
    /// <summary>
    /// GetValue and SavePreference read attributes by position, so Name must stay first and Value
    /// second, the order in which AddValue sets them.
    /// </summary>
    private static string PREFERENCES_TAG = "PREFERENCES";
    private static string PREFERENCE_TAG = "PREFERENCE";
    private static string PREFERENCE_NAME = "Name";
    private static string PREFERENCE_VALUE = "Value";

    public static string ALL_SEARCH_VAL_SELECT = "AllSearchValSelect";
    public static bool ALL_SEARCH_VAL_SELECT_DEFAULT = false;
    public static string CONFIRM_SUBS_REMOVAL = "ConfirmSubstanceRemoval";
    public static bool CONFIRM_SUBS_REMOVAL_DEFAULT = true;
    /// <summary>
    /// No default is written for this key, so reading it gives null until it is saved.
    /// </summary>
    public static string AUTO_UPDATE_ON_STARTUP = "AutoUpdateOnStartup";
    public static string MAP_INITIAL_ADDRESS = "InitialMapAddress";
    public static string MAP_INITIAL_ADDRESS_DEFAULT = "U.S.A.";
    public static string MAP_OVERLAY_FILL_COLOR = "MapFillColor";
    public static string MAP_OVERLAY_FILL_COLOR_DEFAULT = "gold";
    public static string MAP_OVERLAY_LINE_COLOR = "MapLineColor";
    public static string MAP_OVERLAY_LINE_COLOR_DEFAULT = "red";
    public static string MAP_OVERLAY_FILL_TRANSPARENCY = "FillTransparency";
    public static string MAP_OVERLAY_FILL_TRANSPARENCY_DEFAULT = "0.3";
    public static string MAP_OVERLAY_LINE_TRANSPARENCY = "LineTransparency";
    public static string MAP_OVERLAY_LINE_TRANSPARENCY_DEFAULT = "0.5";
    public static string MAP_OVERLAY_DISPLAY_UNITS = "MapDisplayUnits";
    public static string MAP_OVERLAY_DISPLAY_UNITS_METRICS = "Metric";
    public static string MAP_OVERLAY_DISPLAY_UNITS_US = "US";
    /// <summary>
    /// Fixed once when the class is initialized: US units only when the current culture name is
    /// exactly "en-US", metric for every other culture.
    /// </summary>
    public static string MAP_OVERLAY_DISPLAY_UNITS_DEFAULT =
        CultureInfo.CurrentCulture.Name.Equals("en-US") ? MAP_OVERLAY_DISPLAY_UNITS_US : MAP_OVERLAY_DISPLAY_UNITS_METRICS;
    public static string MAP_HIDE_UNITS_LABEL = "MapHideUnitsLabel";
    public static bool MAP_HIDE_UNITS_LABEL_DEFAULT = false;
    #endregion

    #region Constructors
    /// <summary>
    /// Opens the preferences file and fills in the default preferences if it holds none yet.
    /// </summary>
    public XmlPreferences(string fileName, string rootNode)
        : base(fileName, rootNode)
    {
        // Any existing PREFERENCES element stops the defaults from being written again, even if
        // some keys are absent.
        XmlNodeList prefsNodes = xmlDoc.GetElementsByTagName(PREFERENCES_TAG);
        if (prefsNodes.Count == 0)
        {
            XmlNodeList rootNodes = xmlDoc.GetElementsByTagName(rootNode);
            XmlNode prefsNode = xmlDoc.CreateElement(PREFERENCES_TAG);
            // The root element named by rootNode must already exist in the document; the new
            // element goes under the first match.
            rootNodes[0].AppendChild(prefsNode);

            // One Preference object is reused for all nine defaults, which works because AddValue
            // copies its Name and Value into attributes at once.
            Preference pref = new Preference();
            pref.Name = CONFIRM_SUBS_REMOVAL;
            pref.Value = CONFIRM_SUBS_REMOVAL_DEFAULT ? bool.TrueString : bool.FalseString;
            this.AddPreference(pref);

            pref.Name = ALL_SEARCH_VAL_SELECT;
            pref.Value = ALL_SEARCH_VAL_SELECT_DEFAULT ? bool.TrueString : bool.FalseString;
            this.AddPreference(pref);

            pref.Name = MAP_INITIAL_ADDRESS;
            pref.Value = MAP_INITIAL_ADDRESS_DEFAULT;
            this.AddPreference(pref);

            pref.Name = MAP_OVERLAY_FILL_COLOR;
            pref.Value = MAP_OVERLAY_FILL_COLOR_DEFAULT;
            this.AddPreference(pref);

            pref.Name = MAP_OVERLAY_LINE_COLOR;
            pref.Value = MAP_OVERLAY_LINE_COLOR_DEFAULT;
            this.AddPreference(pref);

            pref.Name = MAP_OVERLAY_FILL_TRANSPARENCY;
            pref.Value = MAP_OVERLAY_FILL_TRANSPARENCY_DEFAULT;
            this.AddPreference(pref);

            pref.Name = MAP_OVERLAY_LINE_TRANSPARENCY;
            pref.Value = MAP_OVERLAY_LINE_TRANSPARENCY_DEFAULT;
            this.AddPreference(pref);

            pref.Name = MAP_OVERLAY_DISPLAY_UNITS;
            pref.Value = MAP_OVERLAY_DISPLAY_UNITS_DEFAULT;
            this.AddPreference(pref);

            pref.Name = MAP_HIDE_UNITS_LABEL;
            pref.Value = MAP_HIDE_UNITS_LABEL_DEFAULT ? bool.TrueString : bool.FalseString;
            this.AddPreference(pref);

            // Only this first-time fill writes the file.
            base.Save();
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Returns the value of the named preference, or null if there is none.
    /// </summary>
    public string GetPreference(string name)
    {
        // GetValue yields null when no element carries this name.
        Preference pref = (Preference)GetValue(name);
        if (pref == null)
        {
            return null;
        }
        return pref.Value;
    }

    /// <summary>
    /// Returns the value of the named preference, or the given default if there is none.
    /// </summary>
    public string GetPreferenceOrDefault(string name, string defaultValue)
    {
        string value = this.GetPreference(name);
        if (value == null)
        {
            return defaultValue;
        }
        return value;
    }

    /// <summary>
    /// Returns the named preference as a boolean, or the given default if it can't be read.
    /// </summary>
    public bool GetBoolPreference(string name, bool defaultValue)
    {
        // bool.Parse accepts "True" or "False" in any letter case with surrounding white space;
        // null or any other text returns the default. Stored values come from bool.TrueString and
        // bool.FalseString.
        string value = this.GetPreference(name);
        try
        {
            return bool.Parse(value);
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Returns all stored preferences.
    /// </summary>
    public ArrayList GetAllPreferences()
    {
        return GetValues();
    }

    public void AddPreference(Preference pref)
    {
        AddValue(pref);
    }

    /// <summary>
    /// Updates the value of an existing preference, or adds it if it is not stored yet.
    /// </summary>
    public void SavePreference(Preference pref)
    {
        bool found = false;
        // Updates the first element whose Name matches, in memory only.
        foreach (XmlNode node in xmlDoc.GetElementsByTagName(PREFERENCE_TAG))
        {
            if (pref.Name.Equals(node.Attributes.Item(0).Value))
            {
                node.Attributes.Item(1).Value = pref.Value;
                found = true;
                break;
            }
        }
        if (!found)
        {
            // A name not stored yet becomes a new element at the end of PREFERENCES.
            this.AddPreference(pref);
        }
    }
    #endregion

    #region Protected Methods
    protected override void AddValue(object node)
    {
        // Appends to the first PREFERENCES element, which the constructor makes sure exists.
        XmlNodeList prefsNodes = xmlDoc.GetElementsByTagName(PREFERENCES_TAG);
        XmlElement prefElement = xmlDoc.CreateElement(PREFERENCE_TAG);
        prefElement.SetAttribute(PREFERENCE_NAME, ((Preference)node).Name);
        prefElement.SetAttribute(PREFERENCE_VALUE, ((Preference)node).Value);
        prefsNodes[0].AppendChild(prefElement);
    }

    protected override object GetValue(string key)
    {
        Preference pref = null;
        foreach (XmlNode node in xmlDoc.GetElementsByTagName(PREFERENCE_TAG))
        {
            // The scan does not stop at a match, so with duplicate names the last matching element
            // wins, while SavePreference updates the first.
            if (key.Equals(node.Attributes.Item(0).Value))
            {
                pref = new Preference();
                pref.Name = node.Attributes.Item(0).Value;
                pref.Value = node.Attributes.Item(1).Value;
            }
        }
        return pref;
    }

    protected override ArrayList GetValues()
    {
        ArrayList values = new ArrayList();
        foreach (XmlNode node in xmlDoc.GetElementsByTagName(PREFERENCE_TAG))
        {
            // Looks each name up again, so two elements with one name both yield the last one's
            // value.
            values.Add(GetValue(node.Attributes.Item(0).Value));
        }
        return values;
    }

    protected override void DeleteValue(string key)
    {
    }
    #endregion
}
