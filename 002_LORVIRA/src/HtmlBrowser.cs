using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

/// <summary>
/// The views' browser: puts the given content into the standard page (LinkBuilder) and shows it in
/// the browser control. Links of its scheme (wiser://Name?arg=value) are not navigated but raised
/// as OpenLinkHandler events.
/// </summary>
public class HtmlBrowser : UserControl
{
	private WebBrowser2 browser;

	public event ActionEventHandler OpenLinkHandler;

	public HtmlBrowser()
	{
		browser = new WebBrowser2();
		browser.Dock = DockStyle.Fill;
		browser.WebBrowserEvents += new WebBrowserEventHandler(OnWebBrowserEvent);
		Controls.Add(browser);
	}

	public bool AllowObjectTagScripting { get; set; }
	public bool EnableBackButton { get; set; }
	public bool EnableDebugging { get; set; }
	public bool EnableForwardButton { get; set; }
	public bool ExpandContent { get; set; }
	public bool IsAllowClick { get; set; }
	public bool IsAllowSearch { get; set; }
	public bool IsDesignMode { get; set; }
	public bool IsEnableSelect { get; set; }
	public bool IsScriptEnabled { get; set; }
	public bool IsWebBrowserContextMenuEnabled { get; set; }
	public bool ShowAddressField { get; set; }
	public string BaseUrl { get; set; }
	public string ViewReferenceDocument { get; set; }

	/// <summary>Content is shown collapsed when it is not expanded.</summary>
	public bool IsContentHidden
	{
		get { return !ExpandContent; }
	}

	/// <summary>The link scheme raised as OpenLinkHandler events; the three names are one setting.</summary>
	public string Scheme
	{
		get { return browser.ProtocolPrefix; }
		set { browser.ProtocolPrefix = value; }
	}

	public string OpenNativeApp
	{
		get { return Scheme; }
		set { Scheme = value; }
	}

	public string ObjectTagScriptingAttribute
	{
		get { return Scheme; }
		set { Scheme = value; }
	}

	public string Url
	{
		get { return browser.Url; }
		set { browser.Url = value; }
	}

	public void RegisterScriptCallback(ActionEventHandler handler)
	{
		OpenLinkHandler += handler;
	}

	public void SetHtml(string html, string style)
	{
		browser.DocumentText = LinkBuilder.BuildPageWithTitle(html, style);
	}

	public void DocumentText(string html, string style)
	{
		SetHtml(html, style);
	}

	public void LoadHtml(string html, string style)
	{
		SetHtml(html, style);
	}

	public void LoadHtml(string html, string style, string title)
	{
		browser.DocumentText = LinkBuilder.BuildPageWithReplacements(title, html, style);
	}

	private void OnWebBrowserEvent(object sender, WebBrowserEventArgs e)
	{
		if (OpenLinkHandler != null)
		{
			OpenLinkHandler(this, new WiserUrlEventArgs(e.Protocol, e.Name, e.Arguments));
		}
	}
}
