using System;
using System.Collections.Generic;
using System.Text;
using LORVIRA.Wiser.Logic.Formatters;

public class  LinkBuilder
{
    /// <summary>
    /// Taken from FormatResource when the class is first used; InitHtml prepends the same value to
    /// the stylesheet path.
    /// </summary>
    public static readonly string FILE_URL_PREFIX = FormatResource.FileUrlPrefix;

    public const string SPACE = "&nbsp;";
    public const char URL_PARAM_SEP_TOKEN = '?';
    public const string PATH_SEPARATOR = "/";

    public const char PARAM_SEP_TOKEN = '&';
    public const char PARAM_VALUE_SEP_TOKEN = '=';

	public const string WISER_PROTOCOL = "wiser://";
	public const string LINKNAME_DATA_ELEMENT = "dataElement";
	public const string LINKNAME_MAP = "map";
	public const string LINKPARAM_ELEMENTCAT_ID = "catId";

	/// <summary>
	/// The prepared page template. Methods copy it and never change it after the static
	/// constructor.
	/// </summary>
	private static string sHtml = null;

    static LinkBuilder()
    {
        // InitHtml must run first, because the footer replacement below works on the template it
        // produces.
        InitHtml();
        string footer = new StringBuilder().Append("Printed by ").Append(AppVersionInfo.ProductName)
			.Append(" (").Append(AppVersionInfo.VersionString()).Append(")<br />").Append(AppVersionInfo.CompanyName)
            .ToString();

        sHtml = sHtml.Replace(
            FormatResource.FooterText,
            footer.ToString());
    }

    private static void InitHtml()
    {
        string path = FormatResource.FileUrlPrefix + AppPaths.ResolveAppRelativePath(FormatResource.RelativeCssLocation);
        sHtml = FormatResource.StandardHtml.Replace(FormatResource.HtmlCssLocation, path);
    }

    /// <summary>
    /// Place the specified html in the body of the standard page.
    /// </summary>
    /// <param name="html"></param>
    /// <returns></returns>
	public static string BuildPage(string html)
	{
        return BuildPageWithReplacements(null, html, null);
	}

	public static string BuildPageWithTitle(string html, string stylesheet) 
    {
        return BuildPageWithReplacements(null, html, stylesheet);
    }

    /// <summary>
    /// Place the specified content, title and body style in the standard page.
    /// </summary>
    /// <param name="htmlContainer">Text for the page title.</param>
    /// <param name="htmlContent">Content that is inside the primary content area.</param>
	public static string BuildPageWithReplacements(string htmlContainer, string htmlContent, string stylesheet)
	{
		// Works on a copy of the prepared template. A null argument leaves its placeholder text in
		// the page unreplaced.
		StringBuilder sb = new StringBuilder(sHtml);
		if (htmlContainer != null)
		{
			sb.Replace(FormatResource.HtmlTitle, htmlContainer);
		}
        if (stylesheet != null)
        {
            sb.Replace(FormatResource.BodyCssClass, stylesheet);
        }
        if (htmlContent != null)
        {
            sb.Replace(FormatResource.HtmlBody, htmlContent);
        }

		return sb.ToString();
	}

    /// <summary>
    /// Wraps the content of the StringBuilder in a div with the specified class.
    /// </summary>
    /// <param name="sb">The StringBuilder object holding the html </param>
    public static void InsertPageHeader(StringBuilder sb, string title)
	{
		StringBuilder sbHTML = new StringBuilder(FormatResource.DivPrefix) ;
		sbHTML.Replace(FormatResource.DivClass, (title != null) ? title : string.Empty);

		// The opening div goes at the start of the existing content and the closing tag at the
		// end, so the whole builder ends up inside one div.
		sb.Insert(0, sbHTML.ToString());
		sb.Append(FormatResource.DivSuffix);			
	}

    /// <summary>
    /// Wraps the contents in a div with the specified class.
    /// </summary>
    /// <param name="contents">The html to place in the div.</param>
    /// <returns>The contents wrapped in a div.</returns>
	public static string WrapWithHeader(string contents, string title)
	{
        StringBuilder sbHTML = new StringBuilder(FormatResource.DivPrefix);
		sbHTML.Replace(FormatResource.DivClass, (title != null) ? title : string.Empty);
        sbHTML.Append(contents).Append(FormatResource.DivSuffix);

		return sbHTML.ToString();	

	}

	public static void AppendWrappedContent(StringBuilder sb, string header, string title)
	{
		// A null title gives the div an empty class value, as in the other wrapper methods.
		string htmlDivHeader = FormatResource.DivPrefix.Replace(FormatResource.DivClass, (title != null) ? title : string.Empty);		
		sb.Append(htmlDivHeader).Append(header).Append(FormatResource.DivSuffix);
	}

	public static void AppendTemplateBlock(StringBuilder sb, string content, string title)
	{
		string htmlSpanHeader = FormatResource.SpanPrefix.Replace(FormatResource.SpanClass, (title != null) ? title : string.Empty);
		sb.Append(htmlSpanHeader).Append(content).Append(FormatResource.SpanSuffix);
	}

	/// <summary>
	/// Build a link from the standard link template.
	/// </summary>
	public static string BuildFromTemplateH(string url, string linkClass, string linkText)
	{
        StringBuilder  sb = new StringBuilder(FormatResource.StandardLink);
        sb.Replace(FormatResource.LinkUrl, url);
        sb.Replace(FormatResource.LinkClass, linkClass);
        sb.Replace(FormatResource.LinkText, linkText);

        return sb.ToString();
	}

	/// <summary>
	/// Build a link from the external link template.
	/// </summary>
    public static string BuildFromTemplateE(string url, string linkClass, string linkText)
	{
        StringBuilder sb = new StringBuilder(FormatResource.ExternalLink);
        sb.Replace(FormatResource.LinkUrl, url);
        sb.Replace(FormatResource.LinkClass, linkClass);
        sb.Replace(FormatResource.LinkText, linkText);

        return sb.ToString();
	}

    public static string BuildWiserUrl(string url, string linkClass, string linkText)
    {
        StringBuilder sb = new StringBuilder(FormatResource.StandardLink);
        sb.Replace(FormatResource.LinkUrl, WISER_PROTOCOL + url);
        sb.Replace(FormatResource.LinkClass, linkClass);
        sb.Replace(FormatResource.LinkText, linkText);

        return sb.ToString();
    }

    public static string BuildUrlWithParam(string url, string paramName, string paramValue, string linkClass, string linkText)
    {
        StringBuilder sbUrl = new StringBuilder(url);
        // The parameter is added only when both name and value are non-null. For example, "map"
        // with catId and 5 becomes "map?catId=5".
        if (paramName != null && paramValue != null)
        {
            sbUrl.Append(URL_PARAM_SEP_TOKEN);
            sbUrl.Append(paramName);
            sbUrl.Append(PARAM_VALUE_SEP_TOKEN);
            sbUrl.Append(paramValue);
        }

        return BuildWiserUrl(sbUrl.ToString(), linkClass, linkText);
    }

    public static string BuildUrlWithParams(string url, IDictionary<string, string> parameters, string linkClass, string linkText)
    {
        StringBuilder sbUrl = new StringBuilder(url);
        // Pairs are joined with '&' in the dictionary's enumeration order, for example
        // "map?catId=5&x=1". Keys and values are appended as given, with no encoding.
        if (parameters != null && parameters.Count > 0)
        {
            sbUrl.Append(URL_PARAM_SEP_TOKEN);
            int count = 0;
            foreach (KeyValuePair<string, string> param in parameters)
            {
                if (count > 0)
                {
                    sbUrl.Append(PARAM_SEP_TOKEN);
                }
                sbUrl.Append(param.Key);
                sbUrl.Append(PARAM_VALUE_SEP_TOKEN);
                sbUrl.Append(param.Value);
                count++;
            }
        }

        return BuildWiserUrl(sbUrl.ToString(), linkClass, linkText);
    }

    public static string BuildUrl(string url, string linkText)
    {
        // An empty class string, not null, is passed so the class placeholder is replaced with
        // nothing.
        return BuildUrlWithParams(url, null, "", linkText);
    }

    public static Dictionary<string, string> ParseQueryString(string query)
    {
        // Expects the part after '?', such as "catId=5&x=1", which gives {catId: 5, x: 1}. A pair
        // without '=' throws IndexOutOfRangeException, and a repeated key makes Dictionary.Add
        // throw ArgumentException.
        string[] pairs = query.Split(PARAM_SEP_TOKEN);
        string[] keyValue = null;
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        foreach (string pair in pairs)
        {
            keyValue = pair.Split(PARAM_VALUE_SEP_TOKEN);
            parameters.Add(keyValue[0], keyValue[1]);
        }

        return parameters;
    }

    /// <summary>
    /// Build an image tag.
    /// </summary>
    /// <param name="fileName">File name of the image.</param>
    /// <param name="imgClass">Style class of the image.</param>
    /// <param name="altText">Alternate text of the image.</param>
    /// <returns></returns>
    public static string BuildLink(string fileName, string imgClass, string altText)
    {
        // Passing -1 for both dimensions leaves the height and width attributes out of the tag.
        return BuildLinkWithDimensions(fileName, imgClass, altText, -1, -1);
    }

    public static string BuildLinkWithDimensions(string fileName, string imgClass, string altText, int width, int height)
    {
        StringBuilder sbHTML = new StringBuilder(FormatResource.Img);

        sbHTML.Replace(FormatResource.ImgFileName, fileName);
        sbHTML.Replace(FormatResource.ImgClass, imgClass);
        sbHTML.Replace(FormatResource.ImgAlt, altText);

        // A negative height replaces the placeholder with an empty string, and 0 or more fills in
        // the height text. leftMargin holds this height text and topMargin below holds the width
        // text.
        string leftMargin = (height >= 0) ?
            FormatResource.HeightText.Replace(FormatResource.Height, height.ToString()) :
            string.Empty;

        string topMargin = (width >= 0) ?
            FormatResource.WidthText.Replace(FormatResource.Width, width.ToString()) :
            string.Empty;

        sbHTML.Replace(FormatResource.ImgHeight, leftMargin) ;
        sbHTML.Replace(FormatResource.ImgWidth, topMargin);

		return sbHTML.ToString();
    }

    public static string AppendPathSegment(string html, string path)
    {
        // Every image src start in the HTML gets the path inserted after it, so path is prefixed
        // to each image file name.
        string srcWithPath = FormatResource.ImgSrcTagStart + path;
        return html.Replace(FormatResource.ImgSrcTagStart, srcWithPath);
    }
}
