using System;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;

public class CaptureMessageFilter : OpenNETCF.Windows.Forms.IMessageFilter {
    public MessageHandler WndProc;
    private IntPtr handle;

    public CaptureMessageFilter(Control ctl) {
        // Save the handle of the control while we still have it
        ctl.Capture = true;
        handle = GetCapture();
        ctl.Capture = false;
    }

    [DllImport("coredll.dll", EntryPoint = "GetCapture")]
    private extern static IntPtr GetCapture();

    /// <summary>
    /// Always returns false, so the message still goes through normal dispatch after the handler
    /// runs.
    /// </summary>
    public bool PreFilterMessage(ref Microsoft.WindowsCE.Forms.Message m) {
        bool processed = false;

        // If WindowProc defined and this is our capture handle
        if (WndProc != null && m.HWnd == handle) {
            // Invoke the handler
            WndProc(ref m);
        }

        return processed;		// Return the result
    }

    public IntPtr Handle {
        get { return handle; }
    }
}
