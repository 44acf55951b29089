// Stand-in for OpenNETCF.Win32 (OpenNETCF Smart Device Framework, not available here): the native
// window calls and constants the project uses. Native window handles and styles mean nothing under
// Mono, so the calls do nothing and return 0 or IntPtr.Zero. The constant values are the Win32 ones.
using System;

namespace OpenNETCF.Win32
{
	/// <summary>
	/// Stand-in for OpenNETCF.Win32.Win32Window: no-op window calls.
	/// </summary>
	public static class Win32Window
	{
		/// <summary>
		/// Returns IntPtr.Zero (no capture window is known here).
		/// </summary>
		public static IntPtr GetCapture()
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Returns 0 (no window style is known here).
		/// </summary>
		public static int GetWindowLong(IntPtr hWnd, GWL index)
		{
			return 0;
		}

		public static void SetWindowLong(IntPtr hWnd, GWL index, int value)
		{
		}

		public static void SetWindowPos(IntPtr hWnd, HWND insertAfter, int x, int y, int cx, int cy, SWP flags)
		{
		}
	}

	/// <summary>
	/// Stand-in for the GetWindowLong/SetWindowLong indexes (only STYLE is used).
	/// </summary>
	public enum GWL
	{
		STYLE = -16
	}

	/// <summary>
	/// Stand-in for the special insert-after handles of SetWindowPos (only TOP is used).
	/// </summary>
	public enum HWND
	{
		TOP = 0
	}

	/// <summary>
	/// Stand-in for the SetWindowPos flags (only those used).
	/// </summary>
	[Flags]
	public enum SWP
	{
		NOSIZE = 0x0001,
		NOMOVE = 0x0002,
		NOZORDER = 0x0004,
		FRAMECHANGED = 0x0020
	}

	/// <summary>
	/// Stand-in for the window message numbers (only HELP is used; callers cast Message.Msg to it).
	/// </summary>
	public enum WM
	{
		HELP = 0x0053
	}
}
