/*
 * Builds a substance's Key Info element as HTML: the loaded key-info text, followed by its
 * formatted bibliography under the elementBiblio wrapper when one exists.
 */
using System.Text;
using LORVIRA.Wiser.Logic.Providers;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic;

namespace LORVIRA.Wiser.Logic.Providers
{
  /// <summary>
  /// Provides the Key Info element for a given substance.
  /// </summary>
  public class KeyInfoProvider : ContentProvider
  {
    #region ElementProvider members

    public override IHtmlContent GetContent(Substance substance, 
                                              int elementCatId, bool forcePda)
    {
      StringBuilder sb = new StringBuilder();
      // elementCatId and forcePda are not used here.
      KeyInfo keyInfo = new KeyInfoLoader().GetKeyInfo(substance);
      sb.Append(keyInfo.WiserData);
      // With no bibliography, the content is the key-info data alone.
      if (keyInfo.Bibliography != null)
      {
        LinkBuilder.AppendWrappedContent(sb, DefaultElementProvider.FormatBiblio(keyInfo.Bibliography), "elementBiblio");
      }

      return new HtmlImageContent(sb.ToString());
    }
    #endregion
  }
}
