/*
 * Handler for a window message. The message is passed by ref, so the handler can change it.
 */
using Microsoft.WindowsCE.Forms;

namespace LORVIRA.Wiser.GUI.Util
{
	public delegate void WinProc(ref Microsoft.WindowsCE.Forms.Message m);
}
