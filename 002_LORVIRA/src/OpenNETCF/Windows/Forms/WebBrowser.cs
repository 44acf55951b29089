/*
 * Event handler signatures for the browser control: one for document completion and one for
 * general browser events.
 */
using OpenNETCF.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	public delegate void WebBrowserDocumentCompletedEventHandler ( object sender, WebBrowserDocumentCompletedEventArgs e );
	public delegate void WebBrowserEventHandler ( object o, WebBrowserEventArgs e );
}
