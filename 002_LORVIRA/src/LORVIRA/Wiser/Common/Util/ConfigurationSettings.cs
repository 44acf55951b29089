/*
 * Loads key/value application settings from config.xml in the application directory, once per
 * process, into a static Hashtable exposed through AppSettings. When the file is absent, the table
 * stays empty. Each child of every APPSETTINGS element that has attributes contributes its key and
 * value attributes.
 */
using System.Collections;
using System.IO;
using System.Xml;

namespace LORVIRA.Wiser.Common.Util
{
    public class ConfigurationSettings
    {
        private const string SECTION_TAG = "APPSETTINGS";
        private const string KEY = "key";
        private const string VALUE = "value";
        private const string CONFIG_FILE = "config.xml";

        private static Hashtable settings;

        static ConfigurationSettings()
        {
            settings = new Hashtable();

            if (!ConfigFileExists())
            {
                return;
            }

            XmlDocument configDoc = new XmlDocument();
            FileStream stream = new FileStream(AppPaths.ResolveAppRelativePath(CONFIG_FILE), FileMode.Open, FileAccess.Read);
            stream.Position = 0;
            configDoc.Load(stream);
            stream.Close();

            XmlNodeList sections = configDoc.GetElementsByTagName(SECTION_TAG);
            foreach (XmlNode section in sections)
            {
                foreach (XmlNode setting in section.ChildNodes)
                {
                    XmlAttributeCollection attributes = setting.Attributes;
                    // Text and comment children have null Attributes and are skipped. A duplicate
                    // key makes Hashtable.Add throw inside the static constructor, which leaves
                    // the class unusable for the rest of the process.
                    if (attributes != null)
                    {
                        settings.Add(attributes[KEY].Value, attributes[VALUE].Value);
                    }
                }
            }
        }

        public ConfigurationSettings()
        {
        }

        public static bool ConfigFileExists()
        {
            return File.Exists(AppPaths.ResolveAppRelativePath(CONFIG_FILE));
        }

        public static Hashtable AppSettings
        {
            get { return settings; }
        }
    }
}
