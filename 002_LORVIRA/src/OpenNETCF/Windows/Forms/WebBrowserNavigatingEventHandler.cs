using System;

namespace OpenNETCF.Windows.Forms
{
    /// <summary>
    /// Delegate for the navigation handler in the web browser
    /// </summary>
    /// <param name="sender">This WebBrowser instance</param>
    /// <param name="e"> arguments for the <code class="Event"> Navigating</code> event</param>
    public delegate void WebBrowserNavigatingEventHandler(object sender, WebBrowserNavigatingEventArgs e);
}
