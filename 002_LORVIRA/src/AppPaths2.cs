using System.IO;

/// <summary>
/// Provides utility methods for accessing file locations.
/// </summary>
public class AppPaths2
{
	#region Constructors

	public AppPaths2()
	{
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Gets or sets the full path of the database.
	/// </summary>
	public static string FullPath
	{
		set
		{
			m_fullPath = value;
			// This setter needs a path that contains a directory separator; without one,
			// LastIndexOf returns -1 and Substring throws.
			int longPos = m_fullPath.LastIndexOf( Path.DirectorySeparatorChar );
			// The root is everything before the last separator, for example "\Data\db.sqlite"
			// gives "\Data".
			m_rootPath = m_fullPath.Substring(0,longPos);
		}

		get
		{
			if (m_fullPath == null)
			{
				// Until a path is set, both the full path and the root fall back to the
				// application directory.
				return AppPaths.ApplicationDirectory;
			}
			else
			{
				return m_fullPath;
			}
		}
	}

	/// <summary>
	/// Gets the root path to all files besides the database.
	/// </summary>
	public static string RootPath
	{
		get
		{
			if (m_rootPath == null)
			{
				return AppPaths.ApplicationDirectory;
			}
			else
			{
				return m_rootPath;
			}
		}
	}

	#endregion

	#region Class Variables

	private static string m_fullPath;
	private static string m_rootPath;

	#endregion
}
