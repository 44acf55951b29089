/// <summary>
/// Resolves paths against the directory the executing assembly was loaded from.
/// </summary>
public class AppPaths
{
	private const string URI_PREFIX = "file:\\";
	private const char ALT_DIR_SEP = '/';
	private static string m_fullAppPath;
	
	public static string ApplicationDirectory
	{
		get
		{
			// Computed once and cached for the process.
			if(m_fullAppPath == null)
			{
				m_fullAppPath = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
				m_fullAppPath = System.IO.Path.GetDirectoryName(m_fullAppPath);
				// CodeBase is a file URI; after GetDirectoryName the prefix becomes "file:\" and
				// is stripped to leave a plain path.
				m_fullAppPath = m_fullAppPath.Replace(URI_PREFIX, string.Empty);
			}
			return m_fullAppPath;
		}
	}

   public static string ResolveAppRelativePath(string relFilePath)
   {
      // Forward slashes in stored paths become the platform separator, so "images/a.bmp" joins as
      // images\a.bmp.
      return System.IO.Path.Combine(ApplicationDirectory, relFilePath.Replace(ALT_DIR_SEP, System.IO.Path.DirectorySeparatorChar));
   }
}
