/*
 * Renders a substance's identification panel as an HTML fragment: its name and CAS number, SHPN
 * entries split on paragraph tags, STCC entries, then its search subjects grouped by type and
 * subject. The two element categories are looked up once and shared by every instance. The built
 * text is wrapped in an HtmlImageContent.
 */
using System.Collections;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.Logic.Providers
{
	public class IdentificationProvider: ContentProvider
	{
		public IdentificationProvider()
		{}

		/// <summary>
		/// Runs once per process, so category rows changed later in the database are not picked up.
		/// </summary>
		static IdentificationProvider()
		{
			ElementCategoryRepository retriever = new ElementCategoryRepository();
			shpnCat = retriever.GetByAbbreviation("SHPN");
			stccCat = retriever.GetByAbbreviation("STCC");
		}

		public override IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda)
		{
			ElementDataAccess elementRetriever = new ElementDataAccess();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("Substance: ").Append(substance.Name).Append(BREAK);

			// CAS numbers starting with "NO CAS" are treated as absent and omitted.
			if (substance.CASNumber != null && !substance.CASNumber.StartsWith("NO CAS"))
				sb.Append(BREAK).Append("CAS RN: ").Append(substance.CASNumber);

			List<CategoryEntry> list = elementRetriever.GetElementData(substance,shpnCat.Id);
			if (list.Count > 0)
			{
				sb.Append(BREAK).Append(BREAK).Append(shpnCat.Name).Append(":");
				foreach (CategoryEntry air in list)
				{
					ArrayList stuff = new ArrayList();
					string tmp = air.WiserData;
					int ind;
					// Splits on "<p>" only where it occurs after position 0. For example,
					// "UN1090<p>IMO 3" gives "UN1090" and "IMO 3", and only "UN1090" is printed
					// because pieces starting with "IMO" are skipped. Text that begins with "<p>"
					// stays one piece.
					while ((ind = tmp.IndexOf(COMBINED_ELEMENT_DELIM[0])) > 0)
					{
						stuff.Add(tmp.Substring(0,ind));
						tmp = tmp.Substring(ind+COMBINED_ELEMENT_DELIM[0].Length);
					}
					if (tmp.Length > 0)
						stuff.Add(tmp);
					foreach (string s in stuff)
					{
						if (!s.StartsWith("IMO"))
							sb.Append(BREAK_AND_INDENT).Append(s.Trim());
					}
				}
			}

			list = elementRetriever.GetElementData(substance,stccCat.Id);
			if (list.Count > 0)
			{
				sb.Append(BREAK).Append(BREAK).Append("STCC").Append(":");
				foreach (CategoryEntry air in list)
				{
					// STCC data is not split; each "<p>" becomes an indented line break in place.
					sb.Append(BREAK_AND_INDENT).Append(air.WiserData.Replace(P_TAG,BREAK_AND_INDENT));
				}
			}

			List<SubstanceSearchLink> pidList = new SearchCountLoader().GetSearchSubjects(substance);

			// Starting at ERG_IMAGE means a leading group of that type gets no extra blank line;
			// each later change of type adds one.
			SearchSubjectType refType = SearchSubjectType.ERG_IMAGE;
			string searchSubjProp = null;
			foreach (SubstanceSearchLink rt in pidList)
			{
				if (rt.SearchSubject.Type != refType)
				{
					refType = rt.SearchSubject.Type;
					sb.Append(BREAK);
				}
				// A subject header is written only when the subject value changes, so links for
				// the same subject are grouped only if they arrive next to each other.
				if (!rt.SearchSubject.SearchSubjectValue.Equals(searchSubjProp))
				{
					searchSubjProp = rt.SearchSubject.SearchSubjectValue;
					sb.Append(BREAK).Append(rt.SearchSubject.SearchSubjectValue).Append(":");
				}
				sb.Append(BREAK_AND_INDENT);
				if (rt.SearchValue != null)
				{
					sb.Append(rt.SearchValue.SearchValueName);
				}
				else
				{
					sb.Append("Not Applicable");
				}
			}
			HtmlImageContent content = new HtmlImageContent(sb.ToString());
			return content;
		}

		private string[] COMBINED_ELEMENT_DELIM = new string[] {"<p>"};
		private const string INDENT = "&nbsp;&nbsp;&nbsp;&nbsp;";
		private const string BREAK = "<br>";
		private const string BREAK_AND_INDENT = "<br>&nbsp;&nbsp;&nbsp;&nbsp;";
		private const string P_TAG = "<p>";
		private static ElementCategory shpnCat, stccCat;
	}
}
