/*
 * Reads key/value pairs once, when the class is first used, from an XML file next to the
 * application, and serves them by key. Each setting comes from the key and value attributes of the
 * children of every APPSETTINGS element.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

public class AppSettings
{
	public const string SETTINGNAME_LOG_CONFIG_FILE = "LogConfigFile";
	public const string SETTINGNAME_LOG_THRESHOLD = "LoggingThreshold";
	public const string SETTINGNAME_ISL = "Incident Substance List";
	public const string SETTINGNAME_WEB_URI = "WebServices URI";
	public const string SETTINGNAME_DB_CONSTRING = "Connection String";
	public const string SETTINGNAME_DB_TYPE = "Database Type";
	public const string SETTINGNAME_DB_USEAPPPATH = "Use Application Path";
	public const string SETTINGNAME_VERSION_URI = "Version URI";
	public const string SETTINGNAME_DOWNLOAD_URI = "Download URI";

	private const string SECTION_TAG = "APPSETTINGS";
	private const string KEY = "key";
	private const string VALUE = "value";

	private const string CONFIG_FILE = "config.xml";
    
	private static Hashtable mSettings;
	private static bool mConfigFileExists;



	static AppSettings()
	{
		mSettings = new Hashtable();

		// The existence check happens only once. If the file is added later, it is ignored until
		// the process restarts.
		mConfigFileExists = File.Exists(AppPaths.ResolveAppRelativePath(CONFIG_FILE));
        
		if (!mConfigFileExists)
            return;

        XmlDocument xmldoc = new XmlDocument();
        // With no resolver, the parser fetches no external DTDs or entities while loading.
        xmldoc.XmlResolver = null;
        using (FileStream fs = new FileStream(AppPaths.ResolveAppRelativePath(CONFIG_FILE), FileMode.Open, FileAccess.Read))
        {
            fs.Position = 0;
            xmldoc.Load(fs);
               
            fs.Close();
        }
        
        XmlNodeList list = xmldoc.GetElementsByTagName(SECTION_TAG);
        
        foreach (XmlNode xmlNodeNew in list)
        {
            foreach (XmlNode child in xmlNodeNew.ChildNodes)
            {
                // Get the attributes
                XmlAttributeCollection col = child.Attributes;

                // Text and comment nodes have null Attributes and are skipped. A duplicate key
                // makes Hashtable.Add throw inside the static constructor, so the class cannot be
                // used.
                if (col != null)
                    mSettings.Add(col[KEY].Value, col[VALUE].Value);
            }
        }
	}
    
	public static string GetSetting(string key)
	{
		string lookupValue = null;
            
		// Returns null both when the file is missing and when the key is absent. Lookup is
		// case-sensitive.
		if (mConfigFileExists)
        {
			if (mSettings.ContainsKey(key))
                lookupValue = (string)mSettings[key];
        }
            
		return lookupValue;
	}

}
