/*
 * Wraps HTML fragments in a page template and builds div wrappers and app links by filling
 * placeholder tokens held in FormatResource. The static constructor fills the template's
 * stylesheet placeholder once, using a file URL under the application path. FormatSnippet then
 * copies that template on every call. The link builders assemble a query string and pass it to
 * CreateWiserLink, which adds the app protocol before filling the link template.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LORVIRA.Wiser.Common.Util;

namespace LORVIRA.Wiser.Logic.Formatters
{
    public class HtmlFormatter
    {
        public const Char URL_PARAM_SEP_TOKEN = '?';
        public const Char PARAM_SEP_TOKEN = '&';
        public const Char PARAM_VALUE_SEP_TOKEN = '=';
        public const String WISER_PROTOCOL = "wiser://";

        /// <summary>
        /// The page template with the stylesheet location already filled in. The static constructor
        /// sets it once, and nothing writes to it afterwards.
        /// </summary>
        private static String sHtml;

        static HtmlFormatter()
        {
            String urlCssLocation = FormatResource.FileUrlPrefix + AppPaths.ResolveAppRelativePath(FormatResource.RelativeCssLocation);
            sHtml = FormatResource.StandardHtml.Replace(FormatResource.HtmlCssLocation, urlCssLocation);
        }

        /// <summary>
        /// Format the <paramref name="htmlSnippet"/> using no explicit css class attribute.
        /// </summary>
        /// <param name="htmlSnippet">Inner HTML to format</param>
        public static String FormatSnippet(String htmlSnippet)
        {
            return FormatSnippet(htmlSnippet, null);
        }

        /// <summary>
        /// Format the <paramref name="htmlSnippet"/> using css class attribute <paramref name="bodyClass"/>.
        /// </summary>
        /// <param name="htmlSnippet">Inner HTML code to format</param>
        /// <param name="bodyClass">CSS class</param>
        public static String FormatSnippet(String htmlSnippet, String bodyClass)
        {
            // Working on a copy keeps sHtml intact for later calls. A null bodyClass or
            // htmlSnippet leaves that placeholder text unchanged in the output.
            StringBuilder strBuilder = new StringBuilder(sHtml);
            if (bodyClass != null)
            {
                strBuilder.Replace(FormatResource.BodyCssClass, bodyClass);
            }
            if (htmlSnippet != null)
            {
                strBuilder.Replace(FormatResource.HtmlBody, htmlSnippet);
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Changes the caller's builder in place: the opening div goes in front of the existing
        /// content and the closing tag goes after it. A null divClass fills the class placeholder
        /// with an empty string.
        /// </summary>
        public static void WrapDiv(StringBuilder str, String divClass)
        {
            StringBuilder divBuilder = new StringBuilder(FormatResource.DivPrefix);
            divBuilder.Replace(FormatResource.DivClass, divClass == null ? String.Empty : divClass);
            str.Insert(0, divBuilder.ToString());
            str.Append(FormatResource.DivSuffix);
        }

        /// <summary>
        /// Wraps the same way as the builder overload, but returns a new string and leaves the
        /// input untouched.
        /// </summary>
        public static String WrapDiv(String str, String divClass)
        {
            StringBuilder divBuilder = new StringBuilder(FormatResource.DivPrefix);
            divBuilder.Replace(FormatResource.DivClass, divClass == null ? String.Empty : divClass);
            return divBuilder.ToString() + str + FormatResource.DivSuffix;
        }

        /// <summary>
        /// Unlike WrapDiv, this adds a whole new div after the builder's current content instead of
        /// wrapping that content.
        /// </summary>
        public static void AppendDiv(StringBuilder str, String divStr, String divClass)
        {
            String divPrefix = FormatResource.DivPrefix.Replace(FormatResource.DivClass, divClass == null ? String.Empty : divClass);
            str.Append(divPrefix).Append(divStr).Append(FormatResource.DivSuffix);
        }

        public static String CreateLink(String url, String linkClass, String linkText)
        {
            StringBuilder link = new StringBuilder(FormatResource.StandardLink);
            link.Replace(FormatResource.LinkUrl, url);
            link.Replace(FormatResource.LinkClass, linkClass);
            link.Replace(FormatResource.LinkText, linkText);
            return link.ToString();
        }

        public static String CreateWiserLink(String url, String linkClass, String linkText)
        {
            StringBuilder link = new StringBuilder(FormatResource.StandardLink);
            link.Replace(FormatResource.LinkUrl, WISER_PROTOCOL + url);
            link.Replace(FormatResource.LinkClass, linkClass);
            link.Replace(FormatResource.LinkText, linkText);
            return link.ToString();
        }
        
        public static String CreateWiserLink(String name, String paramName, String paramValue, String linkClass, String linkText)
        {
            StringBuilder url = new StringBuilder(name);
            if (paramName != null && paramValue != null)
            {
                url.Append(URL_PARAM_SEP_TOKEN);
                url.Append(paramName);
                url.Append(PARAM_VALUE_SEP_TOKEN);
                url.Append(paramValue);
            }
            return CreateWiserLink(url.ToString(), linkClass, linkText);
        }

        public static String CreateWiserLink(String name, IDictionary<String, String> parameters, String linkClass, String linkText)
        {
            StringBuilder urlBuilder = new StringBuilder(name);
            // A null or empty dictionary yields the bare name with no '?'.
            if (parameters != null && parameters.Count > 0)
            {
                urlBuilder.Append(URL_PARAM_SEP_TOKEN);
                parameters.GetEnumerator();
                int i = 0;
                foreach (KeyValuePair<String, String> keyVal in parameters)
                {
                    // The counter puts '&' before every pair except the first, so {a=1, b=2} gives
                    // "name?a=1&b=2". Pair order follows the dictionary's enumeration order.
                    if (i > 0)
                    {
                        urlBuilder.Append(PARAM_SEP_TOKEN);
                    }
                    urlBuilder.Append(keyVal.Key);
                    urlBuilder.Append(PARAM_VALUE_SEP_TOKEN);
                    urlBuilder.Append(keyVal.Value);
                    i++;
                }
            }
            return CreateWiserLink(urlBuilder.ToString(), linkClass, linkText);
        }

    }
}
