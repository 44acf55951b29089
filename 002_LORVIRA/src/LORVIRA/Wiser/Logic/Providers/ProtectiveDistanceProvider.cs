/*
 * Supplies the ERG recommendation for a substance as image-capable HTML content; elementCatId goes
 * unused.
 */
using log4net;
using LORVIRA.Wiser.DataAccess.Data;

namespace  LORVIRA.Wiser.Logic.Providers
{
	public class ProtectiveDistanceProvider : ContentProvider
	{
		public override IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda)
		{
			return new HtmlImageContent(SubstanceDisplayHelper.GetErgRecommendation(substance, forcePda));
		}
	}
}
