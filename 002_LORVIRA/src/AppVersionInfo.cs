using System;
using System.Text;
using System.Reflection;
using OpenNETCF.Reflection;
using LORVIRA.Wiser.Logic;

/**
 * This class is a helper class for the about form. It's main
 * functionality is to encapsulate funtionality regarding information
 * about the application that wants to know about itself.
 */
public class AppVersionInfo {
	private static string dbVersion;
	private static string appVersion;
	private static string versionStr;
	private static string productName;
	private static string companyName;

	/// <summary>
	/// Errors are swallowed, so the about screen still opens without a database and DbVersion stays
	/// null.
	/// </summary>
	static AppVersionInfo() {
		// populate the db version to be used
		try {
			dbVersion = AppState2.GetDatabaseVersion().DbVersion;
		}
		catch (Exception) {
		}
	}

	/// <summary>
	/// Product and company names are filled only as a side effect of reading Version, so read it
	/// first, e.g. through VersionString().
	/// </summary>
	public static string Version {
		get {
			if (appVersion == null) {
				Assembly assembly = Assembly2.GetEntryAssembly();
				Version ver = assembly.GetName().Version;
				appVersion = ver.Major + "." + ver.Minor + "." + ver.Build;

				// get the product name from the calling application's assembly
				AssemblyProductAttribute[] productAttrs = (AssemblyProductAttribute[])
					assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

				if (productAttrs != null && productAttrs.Length > 0) {
					productName = productAttrs[0].Product;
                    // The bare product name is widened for display.
                    if (productName.Equals("WISER"))
                    {
                        productName = "WISER for Windows";
                    }
				}

				// get the company name from the calling application's assembly
				AssemblyCompanyAttribute[] companyAttrs = (AssemblyCompanyAttribute[])
					assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

				if (companyAttrs != null && companyAttrs.Length > 0) {
					companyName = companyAttrs[0].Company;
                    if (companyName.Equals("Contoso Health Archive"))
                    {
                        companyName = "Contoso Agency, Contoso Health Archive";
                    }
				}
			}

			return appVersion;
		}
	}

	public static string DbVersion {
		get {
			return dbVersion;
		}
	}

	public static string ProductName {
		get {
			return productName;
		}
	}

	public static string CompanyName {
		get {
			return companyName;
		}
	}

	/// <summary>
	/// Cached on first call, so a database version loaded later never appears, and a null one shows
	/// as an empty string.
	/// </summary>
	public static string VersionString() {
		if (versionStr == null) {
			StringBuilder builder = new StringBuilder();

			builder
				.Append("Version ")
				.Append(Version)
				.Append(", Database Version ")
				.Append(DbVersion);

			versionStr = builder.ToString();
		}

		return versionStr;
	}
}
