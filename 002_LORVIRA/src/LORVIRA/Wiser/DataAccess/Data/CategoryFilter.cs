/*
 * Holds the selected substance categories and whether filtering applies, and formats their ids as
 * a parenthesised set.
 */
using System;
using System.Text;
using System.Collections;

namespace LORVIRA.Wiser.DataAccess.Data
{
	/// <summary>
	/// Object passed to the search engine containing all the parameters to perform the selected 
	/// category filtering if active otherwise no filtering should be performed.
	/// </summary>
	public class CategoryFilter
	{

        #region Constants

        private static string SET_PREFIX = "(";
        private static string SET_SEPARATOR = ",";
        private static string SET_SUFFIX = ")";

        #endregion

		private bool mActive;   
        private ArrayList mCategories = new ArrayList();

		public CategoryFilter()
		{
		}

        /// <summary>
        /// The filter becomes active only when the list is non-empty; replacing Categories later
        /// does not change Active.
        /// </summary>
        public CategoryFilter(ArrayList categories)
        {
            mCategories = categories;
            if (mCategories.Count > 0)
                mActive = true;
        }

        public bool Active
        {
            get { return mActive; }
            set { mActive = value; }
        }

        public ArrayList Categories
        {
            get { return mCategories; }
            set { mCategories = value; }
        }

        /// <summary>
        /// Joins the category ids inside parentheses, so ids 3 and 7 give "(3,7)" and an empty list
        /// gives "()". Every item must be a SubstanceCategoryTdc.
        /// </summary>
        public string GetStrIdSet()
        {
            StringBuilder sb = new StringBuilder(SET_PREFIX);
            bool first = true;
            foreach (SubstanceCategoryTdc category in mCategories)
            {
                if (first)
                    first = false;
                else
                    sb.Append(SET_SEPARATOR);

                sb.Append(category.SubstanceCategoryId);
            }
            sb.Append(SET_SUFFIX);
            return sb.ToString();
        }

    }
}
