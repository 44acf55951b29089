/*
 * Turns the element data of one category for a substance into HTML, and formats citations for it.
 * GetContent wraps each entry's text, then its formatted bibliography, in elements carrying the
 * class names below, with an empty separator element between entries. FormatBiblio writes any
 * disclaimer, then a citation whose layout depends on the resource type, using GetAuthors for the
 * author list. The result is returned as HtmlImageContent; forcePda is not read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.Logic.Providers
{
    /// <summary>
    /// Provides the content of element categories
    /// other than ERG elements.
    /// </summary>
    public class DefaultElementProvider : ContentProvider
    {

        /// <summary>
        /// CSS class names for entry text, bibliography, the separator between a disclaimer and its
        /// citation, and the separator between entries.
        /// </summary>
        public const string ELEMENT_CONTENT_CLASS = "elementContent";
        public const string ELEMENT_BIBLIO_CLASS = "elementBiblio";
        public const string ELEMENT_BIBLIO_SEP_CLASS = "elementBiblioSeperator";
        public const string ELEMENT_SEP_CLASS = "elementSeperator";

        /// <summary>
        /// Supplies the entries of a category through GetElementData.
        /// </summary>
        private ElementDataAccess mElementDao = new ElementDataAccess();

        public override IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda)
        {
            List<CategoryEntry> elements = mElementDao.GetElementData(substance, elementCatId);

            StringBuilder sb = new StringBuilder();
            foreach (CategoryEntry element in elements)
            {
                // A separator goes before every entry but the first, detected by the builder
                // already holding text; e.g. three entries give content, separator, content,
                // separator, content, each followed by its bibliography when present.
                if (sb.Length > 0)
                {
                    LinkBuilder.AppendWrappedContent(sb, string.Empty, ELEMENT_SEP_CLASS);
                }

                LinkBuilder.AppendWrappedContent(sb, element.WiserData, ELEMENT_CONTENT_CLASS);

                // Entries without a bibliography get no citation element.
                if (element.Bibliography != null)
                {
                    LinkBuilder.AppendWrappedContent(sb,
                        FormatBiblio(element.Bibliography),
                        ELEMENT_BIBLIO_CLASS);
                }
            }
            return new HtmlImageContent(sb.ToString());
        }

        public static string FormatBiblio(Citation bibliography)
        {
            // Null gives an empty string, so GetContent and other callers need no check.
            if (bibliography == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // The disclaimer is written as is; a separator follows only when a citation is to
            // come, since DisclaimerOnly adds nothing after it.
            if (bibliography.GetDisclaimer() != null)
            {
                sb.Append(bibliography.GetDisclaimer());
                if (bibliography.GetResourceType() != Citation.BiblioType.DisclaimerOnly)
                {
                    LinkBuilder.AppendWrappedContent(sb, string.Empty, ELEMENT_BIBLIO_SEP_CLASS);
                }
            }

            // Types other than Misc and Html add nothing after the disclaimer.
            switch (bibliography.GetResourceType())
            {
                case Citation.BiblioType.Misc:
                    {
                        // Builds "Authors. Title. Edition ed. Loc: Name, Year. Pages." leaving out
                        // each part whose value is missing; the title is wrapped in a biblioTitle
                        // span.
                        if(bibliography.GetAuthors() != null && bibliography.GetAuthors().Count > 0)
                        {
                            sb.Append(GetAuthors(bibliography.GetAuthors()));
                            sb.Append(". ");
                        }
                        if (bibliography.GetTitle() != null)
                        {
                            sb.Append("<span class=\"biblioTitle\">");
                            sb.Append(bibliography.GetTitle());
                            sb.Append("</span>. ");
                        }

                        if (bibliography.GetEdition() != null && bibliography.GetEdition().Length > 0)
                        {
                            sb.Append(bibliography.GetEdition());
                            sb.Append(" ed. ");
                        }

                        // The publisher block is written when any of location, name or year is
                        // non-null; ": " goes only between location and name, and ", " only
                        // between them and a non-null year; e.g. location and year alone give
                        // "Loc, Year. ".
                        if (bibliography.GetPublisherName() != null || bibliography.GetPublisherLoc() != null || bibliography.GetPublishYear() != null)
                        {
                            if (bibliography.GetPublisherLoc() != null)
                            {
                                sb.Append(bibliography.GetPublisherLoc());
                            }
                            if (bibliography.GetPublisherName() != null && bibliography.GetPublisherLoc() != null)
                            {
                                sb.Append(": ");
                            }
                            if (bibliography.GetPublisherName() != null)
                            {
                                sb.Append(bibliography.GetPublisherName());
                            }

                            if (bibliography.GetPublisherName() != null || bibliography.GetPublisherLoc() != null)
                            {
                                if (bibliography.GetPublishYear() != null)
                                {
                                    sb.Append(", ");
                                }
                            }

                            if (bibliography.GetPublishYear() != null && bibliography.GetPublishYear().Length > 0)
                            {
                                sb.Append(bibliography.GetPublishYear());
                            }
                            sb.Append(". ");
                        }

                        if (bibliography.GetPages() != null && bibliography.GetPages().Length > 0)
                        {
                            sb.Append(bibliography.GetPages());
                            sb.Append(".");
                        }
                    }
                    break;
                case Citation.BiblioType.Html:
                    {
                        // Builds "Authors. Title. Year. Publisher. date <url>." where each of the
                        // first four parts is skipped when missing.
                        if(bibliography.GetAuthors() != null && bibliography.GetAuthors().Count > 0)
                        {
                            sb.Append(GetAuthors(bibliography.GetAuthors()));
                            sb.Append(". ");
                        }
                        if (bibliography.GetTitle() != null)
                        {
                            sb.Append("<span class=\"biblioTitle\">");
                            sb.Append(bibliography.GetTitle());
                            sb.Append("</span>. ");
                        }
                        if (bibliography.GetPublishYear() != null)
                        {
                            sb.Append(bibliography.GetPublishYear());
                            sb.Append(". ");
                        }
                        if (bibliography.GetPublisherName() != null)
                        {
                            sb.Append(bibliography.GetPublisherName());
                            sb.Append(". ");
                        }


                        // The last-accessed date is always written, as a two-digit day, an
                        // abbreviated month followed by a period, and a four-digit year.
                        sb.Append(bibliography.GetDateLastAccessed().ToString("dd MMM. yyyy"));
                        sb.Append(" ");

                        // The angle brackets are HTML-escaped so they show as text around the
                        // link, which LinkBuilder builds with the URL passed as its first and
                        // third arguments.
                        sb.Append("&lt;");
                        sb.Append(LinkBuilder.BuildFromTemplateE(bibliography.GetUrl(), string.Empty, bibliography.GetUrl()));
                        sb.Append("&gt;.");
                    }
                    break;
                case Citation.BiblioType.DisclaimerOnly:
                    break;
            }

            return sb.ToString();
        }

        private static string GetAuthors(List<Citation.Author> authors)
        {
            if (authors == null || authors.Count == 0)
            {
                return string.Empty;
            }

            //"<Authors>, or <Last>, <First> <Middle>, and <Last> <First> <Middle>.";
            StringBuilder sb = new StringBuilder();
            // i counts authors from 1 so the first and the last can be told apart.
            int i = 0;
            foreach (Citation.Author author in authors)
            {
                i++;
                // With two or more authors every author after the first gets ", " and the last
                // also "and "; e.g. three give "L1, F1 M1, F2 L2, and F3 L3", two give "L1, F1,
                // and F2 L2".
                if (authors.Count > 1)
                {
                    if (i > 1)
                    {
                        sb.Append(", ");
                    }
                    if (i == authors.Count)
                    {
                        sb.Append("and ");
                    }
                }

                // Only the first author is written last name first, as "Last, First Middle"; later
                // ones are "First Middle Last".
                if (i == 1)
                {
                    if (author.GetLast() != null)
                    {
                        sb.Append(author.GetLast());
                    }
                    if (author.GetFirst() != null)
                    {
                        sb.Append(", ");
                        sb.Append(author.GetFirst());
                    }
                    if (author.GetMiddle() != null)
                    {
                        sb.Append(" ");
                        sb.Append(author.GetMiddle());
                    }
                }
                else
                {
                    if (author.GetFirst() != null)
                    {
                        sb.Append(author.GetFirst());
                    }
                    if (author.GetMiddle() != null)
                    {
                        sb.Append(" ");
                        sb.Append(author.GetMiddle());
                    }
                    if (author.GetLast() != null)
                    {
                        sb.Append(" ");
                        sb.Append(author.GetLast());
                    }
                }
            }
            return sb.ToString();
        }
    }
}
