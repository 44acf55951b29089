/*
 * Builds HTML content that shows a substance's images. GetContent wraps each image in the
 * substance's image list as an image source and formats the whole list as a browser page.
 * handleContentEvent answers a "ViewSubImage" event by loading the single image whose id is in the
 * "image" argument and rendering it full size, with its bibliography when it has one. Any other
 * event name gets the list page from GetContent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.Logic.Providers
{
    /// <summary>
    /// Provider for the substance image category
    /// </summary>
    public class SubstanceImageProvider : ElementProvider
    {
        private SubstanceImageDAO mSubstanceImageDAO = new SubstanceImageDAO();
        public IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda)
        {
            List<SubstanceDetail> listImages = substance.ImageList;
            List<IImageSource> listElements = new List<IImageSource>();
            foreach (SubstanceDetail image in listImages)
            {
                listElements.Add(new ImageResource(image));
            }
            return new HtmlImageContent(ContentFormatter.BuildBrowserHtml(listImages), listElements);
        }

        public IHtmlContent handleContentEvent(Substance substance, int elementCatId, bool forcePda, String evtName, IDictionary<String, String> evtArgs)
        {
            IHtmlContent content = null;
            if (evtName.Equals("ViewSubImage"))
            {
                // evtArgs must contain an "image" key whose value is integer text. Otherwise the
                // dictionary lookup or int.Parse throws.
                SubstanceDetail si = new SubstanceDetail(int.Parse(evtArgs["image"]));
                List<IImageSource> mElementList = new List<IImageSource>();
                mElementList.Add((IImageSource)si);
                StringBuilder sb = ContentFormatter.BuildFullImageHtml(si);
                if (si.GetBibliography() != null)
                {
                    // The bibliography is appended inside an "elementBiblio" wrapper, and only
                    // when the image has one.
                    LinkBuilder.AppendWrappedContent(sb, DefaultElementProvider.FormatBiblio(si.GetBibliography()), "elementBiblio");
                }
                content = new HtmlImageContent(sb.ToString(), mElementList);
            }
            else
            {
                content = GetContent(substance, elementCatId, forcePda);
            }
            return content;
        }

    }
}
