/*
 * Turns guide-page and hazard data into display text. FormatPage hands the page to
 * GuidePageDataFormatter. The summary methods build HTML: an optional toxic-gas table first, then
 * the distance tables for all records.
 */
using System.Collections.Generic;
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;

public class SummaryFormatter {
	public string FormatPage(ErgGuidePage ergGuidePage) {
		return LORVIRA.Wiser.Logic.Util.GuidePageDataFormatter.FormatErgForControl(ergGuidePage);
	}

	public string FormatSummary(List<HazardRecord> substancesMaterialIdList) {
		return this.FormatSummaryDetailed(substancesMaterialIdList, false);
	}

	public string FormatSummaryDetailed(List<HazardRecord> substancesMaterialIdList, bool includeToxicGasTable) {
		var builder = new StringBuilder();

		if (includeToxicGasTable) {
			// Only the first record that has TIH gases supplies the table. If the second of three
			// records has gases, the loop stops there and the third is never checked.
			foreach (HazardRecord substanceMaterialId in substancesMaterialIdList) {
				if (substanceMaterialId.TihGases.Count > 0) {
					builder.Append(ToxicGasTable.BuildToxicGasTable(substanceMaterialId.TihGases));
					break;
				}
			}
		}

		builder.Append(SpillTableHtml.BuildDistanceTables(substancesMaterialIdList));

		return builder.ToString();
	}
}
