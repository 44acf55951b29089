/*
 * Builds NFPA hazard content for a substance: NfpaDao fetches the numbers, NfpaFormatter turns
 * them into HTML, and the result is wrapped as image content.
 */
using LORVIRA.Wiser.DataAccess.Data;
using System.Collections;

namespace LORVIRA.Wiser.Logic.Providers {
    public class NfpaProvider : ContentProvider {
        public override IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda) {
            NfpaDao dao = new NfpaDao();
            ArrayList FireNumbers = dao.GetNfpaInfo(substance);
            return new HtmlImageContent(NfpaFormatter.BuildHazardHtml(FireNumbers));
        }
    }
}
