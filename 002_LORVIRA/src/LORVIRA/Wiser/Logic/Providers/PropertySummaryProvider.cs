/*
 * Builds an HTML summary of a substance's physical properties. The static constructor resolves the
 * fixed list of category abbreviations to ElementCategory objects once. GetContent then fetches
 * each category's entries for the substance and writes one block per category that has data: the
 * category name, each entry indented on its own line, and a blank line after the block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess;

namespace LORVIRA.Wiser.Logic.Providers {
	public class PropertySummaryProvider : ContentProvider {
		/// <summary>
		/// The order of this array sets the order of the sections in the output.
		/// </summary>
		public static string[] physPropsCatAbbreviations =
			new string[] { "MF", "MW", "DEN", "VAPD", "VAP", "FLPT", "PH", "MP", "BP", "AUTO", "VISC", "SOL" };
		private static List<ElementCategory> elementCats;

		private const string INDENT = "&nbsp;&nbsp;&nbsp;&nbsp;";
		private const string BREAK = "<br>";
		private const string BREAK_AND_INDENT = BREAK + INDENT;
		private const string DOUBLE_SPACE = BREAK + BREAK;

		/// <summary>
		/// Runs once, on first use of the type, so later changes to the category table are not
		/// seen.
		/// </summary>
		static PropertySummaryProvider() {
			ElementCategoryRepository categoryDao = new ElementCategoryRepository();
			elementCats = new List<ElementCategory>();
			for (Int32 i = 0; i < physPropsCatAbbreviations.Length; i++) {
				elementCats.Add(categoryDao.GetByAbbreviation(physPropsCatAbbreviations[i]));
			}
		}

		public override IHtmlContent GetContent(Substance substance, Int32 elementCatId, Boolean forcePda) {
			ElementDataAccess propertyMeasurementProvider = new ElementDataAccess();
			StringBuilder buffer = new StringBuilder();
			List<CategoryEntry> thePropertyMeasurementList;
			foreach (ElementCategory cat in elementCats) {
				thePropertyMeasurementList = propertyMeasurementProvider.GetElementData(substance, cat.Id);
				// Categories with no entries for this substance are left out, heading included.
				if (thePropertyMeasurementList.Count > 0) {
					buffer.Append(cat.Name).Append(":");
					foreach (CategoryEntry thePropertyMeasurement in thePropertyMeasurementList) {
						// Each "<p>" inside an entry becomes a line break plus an indent, so that
						// continuation lines line up under the category name.
						buffer.Append(BREAK_AND_INDENT).Append(thePropertyMeasurement.WiserData.Replace("<p>", BREAK_AND_INDENT));
					}
					buffer.Append(DOUBLE_SPACE);
				}
			}

			return new HtmlImageContent(buffer.ToString());
		}
	}
}
