/*
 * Loads a substance's details and returns their HTML as image-capable content, ignoring the
 * category id and the PDA flag.
 */
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.Logic.Providers
{
    public class AeglProvider : ContentProvider  
    {
        public override IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda)
        {
            AeglSummary speciesData = new SubstanceDetailsLoader().LoadDetails(substance);
            return new HtmlImageContent(speciesData.ToHtml());
        }
    }
}
