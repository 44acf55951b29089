// Stand-in for OpenNETCF.Reflection (OpenNETCF Smart Device Framework, not available here):
// Assembly2.GetEntryAssembly, which the Compact Framework lacked and the desktop has.
using System;
using System.Reflection;

namespace OpenNETCF.Reflection
{
	/// <summary>
	/// Stand-in for OpenNETCF.Reflection.Assembly2: passes through to System.Reflection.Assembly.
	/// </summary>
	public static class Assembly2
	{
		public static Assembly GetEntryAssembly()
		{
			return Assembly.GetEntryAssembly();
		}
	}
}
