/*
 * Builds the WMD element for a substance by joining the content of every guide page entry WmdQuery
 * returns for it, in list order, and wrapping the result as a full page with
 * LinkBuilder.BuildPage; elementCatId and forcePda are not read.
 */
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.Logic.Providers
{
    using System.Collections.Generic;    

    /// <summary>
    /// Provides the WMD element used in Wiser
    /// </summary>
    public class WmdProvider : ContentProvider
    {
        public override IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda)
        {
            StringBuilder sb = new StringBuilder();

            List<GuidePageEntry> marineGuidesList = new WmdQuery().GetGuidePagesBySubstance(substance);            
            foreach (GuidePageEntry marineGuide in marineGuidesList)
            {
                sb.Append(marineGuide.Content);
            }

            return new HtmlImageContent(LinkBuilder.BuildPage(sb.ToString()));
        }
    }
}
