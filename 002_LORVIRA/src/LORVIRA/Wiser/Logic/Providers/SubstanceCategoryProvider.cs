using System.Collections.Generic;
using System.Text;
using log4net;
using LORVIRA.Wiser.DataAccess.Data;

namespace  LORVIRA.Wiser.Logic.Providers
{
	using SubstanceCategory = LORVIRA.Wiser.DataAccess.Data.SubstanceCategory;

	public class  SubstanceCategoryProvider : ContentProvider
	{
		/// <summary>
		/// Prefix of HTML list
		/// </summary>
		private const string CAT_LIST_PREFIX = "<ul class=\"flatList\">";
		/// <summary>
		/// Suffix of HTML list
		/// </summary>
		private const string CAT_LIST_SUFFIX = "</ul>";
		/// <summary>
		/// Prefix of an HTML list item
		/// </summary>
		private const string CAT_ITEM_PREFIX = "<li>";
		/// <summary>
		/// Suffix of an HTML list item
		/// </summary>
		private const string CAT_ITEM_SUFFIX = "</li>";

        /// <summary>
        /// Category names are written into the list without HTML encoding.
        /// </summary>
        public override IHtmlContent GetContent(Substance substance, int elementCatId, bool forcePda)
        {
            StringBuilder catListStringBuilder = new StringBuilder();
            List<SubstanceCategory> categories = new SubstanceCategoryDao().GetBySubstance(substance);

            catListStringBuilder.Append(CAT_LIST_PREFIX);
            foreach (SubstanceCategory category in categories)
            {
                catListStringBuilder.Append(CAT_ITEM_PREFIX);
                catListStringBuilder.Append(category.Name);
                catListStringBuilder.Append(CAT_ITEM_SUFFIX);
            }
            catListStringBuilder.Append(CAT_LIST_SUFFIX);
			// Always emits the list tags, so no categories yield an empty ul.
			return new HtmlImageContent(catListStringBuilder.ToString());
		}
	}
}
