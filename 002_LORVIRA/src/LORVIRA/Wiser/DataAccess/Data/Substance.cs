/*
 * Holds a substance's id, name, CAS number, prefix and display flag, together with search-value
 * ids added in memory and category membership loaded on demand. Categories are fetched through a
 * shared SubstanceCategoryDao the first time IsCategorizedAs needs them, then cached. Images are
 * queried again on every ImageList read. Equality and hashing use only the substance id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class Substance
    {
        /// <summary>
        /// A single DAO instance is shared by every Substance.
        /// </summary>
        private static SubstanceCategoryDao sSubCatDao = new SubstanceCategoryDao();

        private int substanceID = 0;
        private String name = null;
        private String casNumber = null;
        private Boolean showInResults = false;
        private String prefix = null;
        private List<SubstanceCategory> categoryList = null;
        /// <summary>
        /// Holds boxed ints. Contains compares them by value, so after AddSearchValue(5),
        /// HasSearchValue(5) is true. Duplicates are kept.
        /// </summary>
        private ArrayList searchValues = new ArrayList();

        public Substance()
        {
        }

        private List<SubstanceCategory> SubCatList
        {
            get
            {
                // The lookup uses the current SubstanceID and runs once per instance, so changing
                // the id afterwards does not refresh the cached categories.
                if (categoryList == null)
                {
                    categoryList = sSubCatDao.GetBySubstance(this);
                }
                return categoryList;
            }
            set { categoryList = value; }
        }

        public void AddSearchValue(int svID)
        {
            searchValues.Add(svID);
        }

        public bool HasSearchValue(int svID)
        {
            return searchValues.Contains(svID);
        }

        public int SubstanceID
        {
            get { return substanceID; }
            set { substanceID = value; }
        }

        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String CASNumber
        {
            get { return casNumber; }
            set { casNumber = value; }
        }

        public Boolean ShowInResults
        {
            get { return showInResults; }
            set { showInResults = value; }
        }

        public bool IsCategorizedAs(string categoryName)
        {
            bool isCategorized = false;
            // A null name returns false without touching the database. Otherwise the match is
            // case-sensitive and stops at the first category that matches.
            if (categoryName != null)
            {
                foreach (SubstanceCategory category in this.SubCatList)
                {
                    if (category.Name.Equals(categoryName))
                    {
                        isCategorized = true;
                        break;
                    }
                }
            }
            return isCategorized;
        }

        [XmlIgnore]
        public List<SubstanceDetail> ImageList
        {
            get { return new SubstanceImageDAO().GetImagesForSubstance(this); }
        }

        #region Overrides

        public override bool Equals(object obj)
        {
            // Requiring the same runtime type means a subclass instance never equals a plain
            // Substance with the same id.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            return substanceID == ((Substance)obj).substanceID;
        }

        public override int GetHashCode()
        {
            return substanceID.GetHashCode();
        }

        #endregion
    }
}
