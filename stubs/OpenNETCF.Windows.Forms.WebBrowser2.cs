// Stand-in for OpenNETCF.Windows.Forms.WebBrowser2 (OpenNETCF Smart Device Framework, not available
// here). There is no HTML engine under Mono, so this keeps the document it is given (DocumentText
// returns exactly what was set) and shows it plainly: the text with its tags stripped, in a read-only
// RichTextBox that wraps and scrolls, each <a href="..."> text in blue; a click on it calls
// Navigate(href). (Mono's LinkLabel fails on text of more than about 30 lines, hence no LinkLabel.)
// Navigate raises Navigating (which a handler may cancel); a url whose scheme is ProtocolPrefix
// ("wiser://ViewMaterial?materialId=5") then raises WebBrowserEvents with the name and query arguments
// instead of navigating, and any other url only raises Navigated and DocumentCompleted: nothing is
// loaded. The event argument and delegate types are the project's own (src/OpenNETCF/Windows/Forms).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	public class WebBrowser2 : UserControl
	{
		private static readonly Regex hiddenRegex = new Regex(@"<(head|script|style)\b.*?</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex anchorRegex = new Regex(@"<a\s[^>]*?href\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))[^>]*>(.*?)</a\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex spaceRegex = new Regex(@"\s+");
		private static readonly Regex breakRegex = new Regex(@"<(br|p|/p|/div|/tr|/li|/h[1-6]|/table|hr)\b[^>]*>", RegexOptions.IgnoreCase);
		private static readonly Regex cellRegex = new Regex(@"</t[dh]\s*>", RegexOptions.IgnoreCase);
		private static readonly Regex tagRegex = new Regex(@"<[^>]*>");

		private RichTextBox textBox;
		private Font linkFont;
		private List<int> linkStarts = new List<int>();
		private List<int> linkLengths = new List<int>();
		private List<string> hrefs = new List<string>();
		private string documentText;
		private string url;
		private string protocolPrefix;
		private bool enableClearType;
		private bool enableContextMenu;
		private bool enableScripting;
		private bool enableShrink;

		public event WebBrowserNavigatingEventHandler Navigating;
		public event WebBrowserNavigatedEventHandler Navigated;
		public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
		public event WebBrowserEventHandler WebBrowserEvents;

		public WebBrowser2()
		{
			textBox = new RichTextBox();
			textBox.Dock = DockStyle.Fill;
			textBox.BorderStyle = BorderStyle.None;
			textBox.ReadOnly = true;
			textBox.DetectUrls = false;
			textBox.BackColor = SystemColors.Window;
			textBox.MouseUp += new MouseEventHandler(textBox_MouseUp);
			textBox.VisibleChanged += delegate { MarkLinks(); };
			linkFont = new Font(textBox.Font, FontStyle.Underline);
			Controls.Add(textBox);
		}

		/// <summary>
		/// The whole document; shown at once, without any event.
		/// </summary>
		public string DocumentText
		{
			get { return documentText; }
			set
			{
				documentText = value;
				ShowDocument();
			}
		}

		/// <summary>
		/// Setting null or "" only clears it; any other url is passed to Navigate.
		/// </summary>
		public string Url
		{
			get { return url; }
			set
			{
				if (String.IsNullOrEmpty(value))
					url = value;
				else
					Navigate(value);
			}
		}

		/// <summary>
		/// The scheme (without "://") whose links are raised as WebBrowserEvents, e.g. "wiser".
		/// </summary>
		public string ProtocolPrefix
		{
			get { return protocolPrefix; }
			set { protocolPrefix = value; }
		}

		// The Enable* settings are only kept: the plain view has no use for them.
		public bool EnableClearType
		{
			get { return enableClearType; }
			set { enableClearType = value; }
		}

		public bool EnableContextMenu
		{
			get { return enableContextMenu; }
			set { enableContextMenu = value; }
		}

		public bool EnableScripting
		{
			get { return enableScripting; }
			set { enableScripting = value; }
		}

		public bool EnableShrink
		{
			get { return enableShrink; }
			set { enableShrink = value; }
		}

		/// <summary>
		/// Shows an HTML fragment as the whole document. The callers pass null for the second
		/// argument; it and the images are not used by the plain view.
		/// </summary>
		public void SetDocumentSnippet(string snippet, string baseUrl, IEnumerable images)
		{
			DocumentText = snippet;
		}

		/// <summary>
		/// Same as SetDocumentSnippet without images.
		/// </summary>
		public void SetDocumentSnippet(string snippet, string baseUrl)
		{
			DocumentText = snippet;
		}

		public void Navigate(string url)
		{
			WebBrowserNavigatingEventArgs navigating = new WebBrowserNavigatingEventArgs(url);
			if (Navigating != null)
				Navigating(this, navigating);
			if (navigating.Cancel)
				return;

			if (!String.IsNullOrEmpty(protocolPrefix) && url != null && url.StartsWith(protocolPrefix + ":", StringComparison.OrdinalIgnoreCase))
			{
				if (WebBrowserEvents != null)
					WebBrowserEvents(this, ParseProtocolUrl(url));
				return;
			}

			this.url = url;
			if (Navigated != null)
				Navigated(this, new WebBrowserNavigatedEventArgs(url));
			if (DocumentCompleted != null)
				DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(url));
		}

		/// <summary>
		/// "wiser://ViewMaterial?materialId=5&amp;x=1" gives protocol "wiser", name "ViewMaterial" and
		/// the arguments {materialId: "5", x: "1"}; without a query the arguments are empty.
		/// </summary>
		private WebBrowserEventArgs ParseProtocolUrl(string url)
		{
			string rest = url.Substring(protocolPrefix.Length + 1).TrimStart('/');
			string query = String.Empty;
			int queryStart = rest.IndexOf('?');
			if (queryStart >= 0)
			{
				query = rest.Substring(queryStart + 1);
				rest = rest.Substring(0, queryStart);
			}

			Dictionary<string, string> arguments = new Dictionary<string, string>();
			foreach (string pair in query.Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int equals = pair.IndexOf('=');
				string key = equals < 0 ? pair : pair.Substring(0, equals);
				string value = equals < 0 ? String.Empty : pair.Substring(equals + 1);
				arguments[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value);
			}
			return new WebBrowserEventArgs(protocolPrefix, Uri.UnescapeDataString(rest.TrimEnd('/')), arguments);
		}

		/// <summary>
		/// Puts the document's text into the text box, and notes where each anchor's text is.
		/// </summary>
		private void ShowDocument()
		{
			string html = hiddenRegex.Replace(documentText == null ? String.Empty : documentText, String.Empty);
			StringBuilder text = new StringBuilder();
			linkStarts.Clear();
			linkLengths.Clear();
			hrefs.Clear();

			int position = 0;
			foreach (Match anchor in anchorRegex.Matches(html))
			{
				text.Append(PlainText(html.Substring(position, anchor.Index - position)));
				string linkText = PlainText(anchor.Groups[4].Value);
				if (linkText.Length > 0)
				{
					string href = anchor.Groups[1].Success ? anchor.Groups[1].Value : anchor.Groups[2].Success ? anchor.Groups[2].Value : anchor.Groups[3].Value;
					linkStarts.Add(text.Length);
					linkLengths.Add(linkText.Length);
					hrefs.Add(WebUtility.HtmlDecode(href));
				}
				text.Append(linkText);
				position = anchor.Index + anchor.Length;
			}
			text.Append(PlainText(html.Substring(position)));

			textBox.Text = text.ToString();
			MarkLinks();
		}

		/// <summary>
		/// Shows each anchor's text blue and underlined. Mono's RichTextBox loses this formatting when
		/// text set before it was shown is shown, so it is done again then; the repaint draws it.
		/// </summary>
		private void MarkLinks()
		{
			for (int i = 0; i < hrefs.Count; i++)
			{
				textBox.Select(linkStarts[i], linkLengths[i]);
				textBox.SelectionColor = Color.Blue;
				textBox.SelectionFont = linkFont;
			}
			textBox.Select(0, 0);
			textBox.Invalidate();
		}

		private static string PlainText(string html)
		{
			string text = spaceRegex.Replace(html, " ");
			text = breakRegex.Replace(text, "\n");
			text = cellRegex.Replace(text, "  ");
			text = tagRegex.Replace(text, String.Empty);
			return WebUtility.HtmlDecode(text).Replace("\n ", "\n");
		}

		/// <summary>
		/// A click on an anchor's text navigates to its href.
		/// </summary>
		private void textBox_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || textBox.SelectionLength > 0)
				return;
			int index = textBox.GetCharIndexFromPosition(e.Location);
			for (int i = 0; i < hrefs.Count; i++)
			{
				if (index >= linkStarts[i] && index < linkStarts[i] + linkLengths[i])
				{
					Navigate(hrefs[i]);
					return;
				}
			}
		}
	}
}
