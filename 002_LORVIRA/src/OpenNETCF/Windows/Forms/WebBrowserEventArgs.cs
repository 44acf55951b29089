/*
 * Defines the event-argument types for browser events. Three of them carry only the URL of a
 * document load or navigation. The fourth carries a protocol, an event name and optional named
 * string arguments passed from browser content to managed code. Every value is fixed at
 * construction and exposed read-only.
 */
using System;
using System.Collections.Generic;


namespace OpenNETCF.Windows.Forms
{
    public class WebBrowserDocumentCompletedEventArgs : EventArgs
    {
        private string m_url;
        public WebBrowserDocumentCompletedEventArgs(string url)
        {
            m_url = url;
        }
        public string Url
        {
            get { return m_url; }
        }
    }

    public class WebBrowserNavigatedEventArgs : EventArgs
    {
        private string m_url;
        public WebBrowserNavigatedEventArgs(string url)
        {
            m_url = url;
        }
        public string Url
        {
            get { return m_url; }
        }
    }

    /// <summary>
    /// Derives from CancelEventArgs, so a handler can set Cancel to ask that the navigation to Url
    /// not go ahead.
    /// </summary>
    public class WebBrowserNavigatingEventArgs : System.ComponentModel.CancelEventArgs
    {
        private string m_url;
        public WebBrowserNavigatingEventArgs(string url)
        {
            m_url = url;
        }
        public string Url
        {
            get { return m_url; }
        }
    }

    ///  <summary>
    ///  This class is used to transfer specific information, including the name, protocol, and
    ///  any arguments, from the browser to .NET CF code. 
    ///  </summary>
    public class WebBrowserEventArgs : EventArgs
    {
        private IDictionary<String, String> arguments;
        private String protocol = String.Empty;
        private String name = String.Empty;

        /// <summary>
        /// Without an arguments dictionary, Arguments returns null rather than an empty dictionary,
        /// so callers must check for null before reading it.
        /// </summary>
        public WebBrowserEventArgs(String eventProtocol, String eventName)
        {
            this.protocol = eventProtocol;
            this.name = eventName;
        }

        public WebBrowserEventArgs(String eventProtocol, String eventName, IDictionary<String, String> eventArguments)
        {
            this.protocol = eventProtocol;
            this.name = eventName;
            // The dictionary is stored by reference, so later changes made by the sender show
            // through Arguments.
            this.arguments = eventArguments;
        }

        public String Protocol
        {
            get { return protocol; }
        }

        public String Name
        {
            get { return name; }
        }

        public IDictionary<String, String> Arguments
        {
            get { return arguments; }
        }
    }
}
