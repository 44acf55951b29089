/*
 * Finds the settings file in the application's userdata folder and exposes its values through one
 * shared, lazily created ConfigHashObject. The first read of AppSettings loads the file and
 * retries once if errors were recorded. Later reads reload and clear the error record only while
 * errors are still flagged.
 */
using System;
using System.Collections;
using System.IO;

namespace LORVIRA.Wiser.Common.Util
{
	/// <summary>
	/// Summary description for ConfigurationSettings.
	/// </summary>
	public class ConfigurationSettings
	{
        public ConfigurationSettings()
        {
        }

		private static ConfigHashObject appSetHashObj = null; 
 
		public static Hashtable AppSettings
		{ 
			get 
			{ 
				if (appSetHashObj == null) 
				{ 
					appSetHashObj = new ConfigHashObject();
					appSetHashObj.ReloadConfigurationFile();
					if (appSetHashObj.ExceptionsOccurred()) 
					{
						appSetHashObj.ReloadConfigurationFile();
					}
				}else{

					if (appSetHashObj.ExceptionsOccurred()) 
					{
						appSetHashObj.ReloadConfigurationFile();
						appSetHashObj.ExceptionsReset();
					}
				}
				return appSetHashObj; 
			} 
		} 
		
		public static readonly String CONFIGFILENAME;

 
		static ConfigurationSettings() 
		{ 
			CONFIGFILENAME = AppPaths.ResolveAppRelativePath("userdata\\wiser.config");
		}

		public static bool ConfigFileExists()
		{
			return File.Exists(CONFIGFILENAME);
		}

	} 
}
