/*
 * Builds HTML for a substance from its ERG guide pages, formatted under the PROTD category
 * abbreviation.
 */
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic;

namespace LORVIRA.Wiser.Logic.Providers
{
  public class DotErgProvider : ContentProvider
  {
    public override IHtmlContent GetContent(Substance substance,
                                    int elementCatId, bool forcePda)
    {
      // Whether the substance has distance data sets the formatter's allowEmpty flag.
      bool allowEmpty = ErgMaterialDao.HasDistanceForSubstance(substance);
      List<ErgGuidePage> erglist = new ErgGuideDataAccess().GetSubstanceGuidePages(substance);
      // The guide pages reach the formatter as an ArrayList copy of the typed list.
      return new HtmlImageContent(LORVIRA.Wiser.Logic.Util.GuidePageDataFormatter.FormatAllGuidePageInBrowser(new System.Collections.ArrayList(erglist), allowEmpty, ElementCategoryRepository.ABBREV_PROTD));
    }
  }
}
