using System;

namespace OpenNETCF.Windows.Forms
{
    /// <summary>
    /// Delegate for the navigation handler in the web browser
    /// </summary>
    /// <param name="sender">This WebBrowser instance</param>
    /// <param name="e"> Arguments for the <code class="Event">Navigated</code> event</param>
    public delegate void WebBrowserNavigatedEventHandler(object sender, WebBrowserNavigatedEventArgs e);
}
