using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Utility methods which don't fit anywhere else
/// </summary>
public static class SubstanceDisplayHelper
{
	/// <summary>
	/// Gets the protective distance tables for the supplied substance, or its guide pages when it has no distances
	/// </summary>
	/// <param name="substance"></param>
	/// <param name="targetCF"></param>
	/// <returns></returns>
	public static string GetErgRecommendation(Substance substance, bool targetCF)
	{
		// On Windows CE the CF output is always forced, whatever the caller passed.
		if (!targetCF && Environment.OSVersion.Platform == PlatformID.WinCE)
		{
			targetCF = true;
		}

		List<MaterialRecord> distances = new ErgMaterialDao().GetDistancesBySubstance(substance);
		// Distance tables take priority; guide pages are used only when the substance has no
		// distance rows or gets null.
		if (distances != null && distances.Count > 0)
		{
			return SpillTableHtml.BuildSpillTablesWithRowspan(distances, targetCF);
		}
		return LORVIRA.Wiser.Logic.Util.GuidePageDataFormatter.FormatAllGuidePageInBrowser(new System.Collections.ArrayList(new ErgGuideDataAccess().GetSubstanceGuidePages(substance)), false, null);
	}
}
