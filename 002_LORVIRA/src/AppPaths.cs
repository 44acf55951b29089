/// <summary>
/// Resolves paths against the directory the executing assembly was loaded from.
/// </summary>
public class AppPaths
{
	private const char ALT_DIR_SEP = '/';
	private static string m_fullAppPath;
	
	public static string ApplicationDirectory
	{
		get
		{
			// Computed once and cached for the process.
			if(m_fullAppPath == null)
			{
				// CodeBase is a file URI; its local path is a plain path on every platform.
				m_fullAppPath = new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
				m_fullAppPath = System.IO.Path.GetDirectoryName(m_fullAppPath);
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
