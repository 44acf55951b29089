/*
 * Finds the native window handle of a control and passes every message for that window to the
 * WndProc delegate before normal dispatch.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace LORVIRA.Wiser.GUI.Util
{
	/// <summary>
	/// Can be used to get a list of all messages that arrive for a window associated
	/// with a certian control.
	/// </summary>
	public class ControlWinProcFilter : OpenNETCF.Windows.Forms.IMessageFilter
	{
		public WinProc WndProc;
		private IntPtr handle;

		
		public ControlWinProcFilter(Control ctl)
		{
			// Taking capture briefly makes the control's window the capture window, so GetCapture
			// returns its handle. Releasing capture afterwards restores normal mouse handling.
			ctl.Capture = true;
			handle = GetCapture();
			ctl.Capture = false;
		}

		
        /// <summary>
		/// Retrieves the handle of the window (if any) that has captured the mouse.
		/// </summary>
		/// <returns>Returns a handle of the capture window if successful, otherwise zero.</returns>
        [DllImport("coredll.dll")]
        private static extern IntPtr GetCapture();

		#region IMessageFilter Members

		public bool PreFilterMessage(ref Microsoft.WindowsCE.Forms.Message m)
		{

			bool messageHandled = false;
			
			if(WndProc!= null && m.HWnd == handle )
			{
				//Send message to our WndProc
				if(WndProc != null)
				{
					WndProc( ref m);
				}
			}
				
			// Always false, so each message still goes on to its window after WndProc has seen it.
			return messageHandled;
		}

		#endregion

		public IntPtr WinHandle
		{
			get { return handle; }
		}
	}

}
