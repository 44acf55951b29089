/*
 * Turns a guide page's coded sentences into HTML strings, where each sentence code chooses both a
 * CSS class from ERG_CODE_NAMES and a layout rule. Code 5 opens the page table, code 3 is a
 * section heading, code 4 entries are separated by horizontal rules within a section, and code 2
 * ends the header cell. FormatErgForControl renders one page simply, and
 * FormatAllGuidePageInBrowser renders several pages in a bordered layout with anchors, jump links
 * and optional custom-scheme links. Both wrap their output with HtmlFormatter.WrapDiv using the
 * ergGuide class.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic.Formatters;

namespace LORVIRA.Wiser.Logic.Util
{
    public static class GuidePageDataFormatter
    {

        #region Constants

        /// <summary>
        /// Sentence codes index this array directly, so they must lie in 0 to 6; for example, code
        /// 4 gives the class "four".
        /// </summary>
        private static string[] ERG_CODE_NAMES =
            new string[] {"zero", "one", "two", "three", "four", "five", "six"};

        private const string ERG_GUIDE_CLASS = "ergGuide";
        private const string ERG_STAMP = "<span style=\" float: right; font-size:60%;\">ERG2004<br /></span>";

        #endregion

        /// <summary>
        /// Code 5 only opens the table and its text is dropped, and code 2 is skipped. The first
        /// flag suppresses the rule before the first code 4 entry after each heading other than
        /// "PUBLIC SAFETY", so headings FIRE, 4, 4 give span, rule, span.
        /// </summary>
        internal static string FormatErgForControl(ErgGuidePage ergDataInfo)
        {
            StringBuilder buffer = new StringBuilder();

            bool first = true;

            List<ErgSentence> sentenceList = ergDataInfo.ErgSentences;
            foreach (ErgSentence sentence in sentenceList)
            {
                if (sentence.Code == 5)
                {
                    buffer.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\">");
                    buffer.Append("<tr class=\"white\"><td>");
                    continue;
                }
                else if (sentence.Code == 3)
                {
                    buffer.Append("<div class=\"" + ERG_CODE_NAMES[sentence.Code] + "\">"
                                  + sentence.StringValue + "</div>\n");
                    if (sentence.Code == 3 && !sentence.StringValue.Equals("PUBLIC SAFETY"))
                        first = true;
                    continue;
                }
                else if (sentence.Code == 2)
                {
                    continue;
                }
                else if (sentence.Code == 4)
                {
                    if (!first)
                        buffer.Append("<HR class=\"four\" />");
                    else
                        first = false;
                }

                buffer.Append("<span class=\"" + ERG_CODE_NAMES[sentence.Code] + "\">");

                buffer.Append(sentence.StringValue);
                buffer.Append("</span><br/>\n");
            }

            // An empty page still gets a heading-styled placeholder, and the closing table tags
            // below are added in every case.
            if (sentenceList.Count == 0)
            {
                buffer.Append("<div class=\"" + ERG_CODE_NAMES[3] + "\">" +
                              "Page Intentionally Left Blank" + "</div>\n");
            }

            buffer.Append("</td></tr>");
            buffer.Append("</table>");
            buffer.Append("<br/><br/>");

            HtmlFormatter.WrapDiv(buffer, ERG_GUIDE_CLASS);

            return buffer.ToString();
        }

        /// <summary>
        /// Every item in ergDotList must be an ErgGuidePage, or the foreach cast throws. When
        /// hasTiipadData is true, a link built from tiipadCategory is added at the top and around
        /// any sentence that mentions the isolation table.
        /// </summary>
        internal static string FormatAllGuidePageInBrowser(System.Collections.ArrayList ergDotList, bool hasTiipadData,
                                                           string tiipadCategory)
        {
            bool multiple = false;

            StringBuilder buffer = new StringBuilder();

            // This is the target of the "Go to top" links that are added when there are several
            // pages.
            buffer.Append("<a name=\"").Append("top").Append("\"></a>");

            if (hasTiipadData)
            {
                buffer.Append("Related WISER data:&nbsp;" +
                              "<a href=\"wiser://" + tiipadCategory + "\">ERG TIIPAD</a></br>");
            }

            // The index appears only for two or more pages; pages 128 and 131, where 131 may
            // polymerize, give "Go to Guide 128" and "Go to Guide 131P".
            if (ergDotList.Count > 1)
            {
                foreach (ErgGuidePage ergDataInfo in ergDotList)
                {
                    buffer.Append("<a href=\"#").Append(ergDataInfo.GuidePageNumber).Append("\">Go to Guide ")
                        .Append(ergDataInfo.GuidePageNumber).Append((ergDataInfo.MayPolymerize) ? "P" : "").Append(
                            "</a><br/>");
                }
                buffer.Append("<br/>");
                multiple = true;
            }

            bool first;
            foreach (ErgGuidePage ergDataInfo in ergDotList)
            {
                // Reset for each page, so every page's first code 4 entry has no rule before it.
                first = true;
                foreach (ErgSentence sentence in ergDataInfo.ErgSentences)
                {
                    // The title row of each page carries an anchor named by its page number,
                    // matching the index links, and the title gets a P suffix when the page may
                    // polymerize.
                    if (sentence.Code == 5)
                    {
                        if (multiple)
                            buffer.Append("<a name=\"")
                                .Append(ergDataInfo.GuidePageNumber).Append("\"></a>");

                        buffer.Append(
                                "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr class=\"orange\"><td colspan=\"3\">")
                            .Append("<div class=\"five\">")
                            .Append(ERG_STAMP).Append(sentence.StringValue)
                            .Append((ergDataInfo.MayPolymerize) ? "P" : "").Append("</div>\n");
                        continue;
                    }
                    else if (sentence.Code == 2)
                    {
                        // Code 2 closes the header cell and opens the body row, which has a narrow
                        // orange left cell and a white content cell. A page must have a code 5
                        // sentence and then a code 2 sentence for the closing tags below to
                        // balance.
                        buffer.Append("<span class=\"" + ERG_CODE_NAMES[sentence.Code] + "\">")
                            .Append(sentence.StringValue).Append("</span><br/>\n").Append(
                                "</td></tr><tr><td bgcolor=\"#F79C42\" width=\"3%\"></td><td bgcolor=\"#FFFFFF\">");
                        continue;
                    }
                    else if (sentence.Code == 3)
                    {
                        buffer.Append("<div class=\"" + ERG_CODE_NAMES[sentence.Code] + "\">")
                            .Append(sentence.StringValue).Append("</div>\n");
                        if (sentence.Code == 3 && !sentence.StringValue.Equals("PUBLIC SAFETY"))
                            first = true;
                        continue;
                    }
                    else if (sentence.Code == 4)
                    {
                        if (!first)
                            buffer.Append("<HR class=\"four\" />");
                        else
                            first = false;
                    }

                    buffer.Append("<span class=\"" + ERG_CODE_NAMES[sentence.Code] + "\">");

                    bool insertedHref = false;
                    // The whole sentence becomes the link text; the case-sensitive match needs the
                    // exact phrase "Table of Initial Isolation".
                    if (hasTiipadData && sentence.StringValue.IndexOf("Table of Initial Isolation") >= 0)
                    {
                        buffer.Append("<a href=\"wiser://" + tiipadCategory + "\">");
                        insertedHref = true;
                    }

                    buffer.Append(sentence.StringValue);

                    if (insertedHref)
                    {
                        buffer.Append("</a>");
                    }

                    buffer.Append("</span><br/>\n");
                }

                // Adds the right orange border cell, a blank orange footer row, and the table
                // close for this page.
                buffer.Append("</td><td bgcolor=\"#F79C42\" width=\"3%\"></td></tr>")
                    .Append("<tr><td colspan=\"3\"><div class=\"five\" style=\"font-size:2em;\">&nbsp;</div></td></tr>")
                    .Append("</table><br />");

                if (multiple)
                    buffer.Append("<a href=\"#top\">Go to top</a><br/>");
            }

            HtmlFormatter.WrapDiv(buffer, ERG_GUIDE_CLASS);

            return buffer.ToString();
        }
    }
}
