// Stand-in for Microsoft.WindowsCE.Forms (the .NET Compact Framework's Windows CE forms assembly,
// not available here): only the members the project calls. A desktop has no soft input panel and no
// input method editor, so InputPanel only keeps its Enabled flag and InputModeEditor does nothing.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	/// <summary>
	/// Stand-in for the input modes of the device keypad (only the values the callers use).
	/// </summary>
	public enum InputMode
	{
		AlphaABC,
		Numeric
	}

	/// <summary>
	/// Stand-in for the keypad input mode setter. Does nothing: there is no input method editor here.
	/// </summary>
	public static class InputModeEditor
	{
		public static void SetInputMode(Control control, InputMode mode)
		{
		}
	}

	/// <summary>
	/// Stand-in for the soft input panel (on-screen keyboard). Keeps Enabled and raises
	/// EnabledChanged when it changes; nothing is shown.
	/// </summary>
	public class InputPanel : Component
	{
		private bool enabled;

		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled == value)
					return;
				enabled = value;
				if (EnabledChanged != null)
					EnabledChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Stand-in for a window message as the Compact Framework passes it to message filters.
	/// </summary>
	public struct Message
	{
		private IntPtr hWnd;
		private int msg;

		public IntPtr HWnd
		{
			get { return hWnd; }
			set { hWnd = value; }
		}

		public int Msg
		{
			get { return msg; }
			set { msg = value; }
		}
	}
}
