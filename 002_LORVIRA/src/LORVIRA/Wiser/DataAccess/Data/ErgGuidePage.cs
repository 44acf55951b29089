/*
 * Data holder for an ERG guide page: its number, a polymerize flag and a hazard header. Sentences
 * for a page and the list of all pages are not stored here. Each read of ErgSentences or of the
 * static ErgGuidePages calls ErgGuideDataAccess again, so repeated reads query again. Pages are
 * equal, and hash alike, by page number alone.
 */
using System;
using System.Collections.Generic;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Class that represents the ERG guide page.
    /// </summary>
    public class ErgGuidePage
    {
        #region Attributes
        private int guidePageNumber;
        private bool mayPolymerize;
        private string hazardHeader;       
        #endregion
        #region Constructors

        public ErgGuidePage()
        {
        }        
        #endregion

        #region Getters and Setters
        public int GuidePageNumber
        {
            get
            {
                return guidePageNumber;
            }
            set
            {
                guidePageNumber = value;
            }
        }

        /// <summary>
        /// Whether or not the material on this guide page may polymerize
        /// </summary>
        public bool MayPolymerize
        {
            get
            {
                return mayPolymerize;
            }
            set
            {
                mayPolymerize = value;
            }
        }

        public string HazardHeader
        {
            get
            {
                return hazardHeader;
            }
            set
            {
                hazardHeader = value;
            }
        }

        public List<ErgSentence> ErgSentences
        {
            get
            {
                return ErgGuideDataAccess.GetGuideSentences(this);
            }
        }

        public static List<ErgGuidePage> ErgGuidePages
        {
            get
            {
                return ErgGuideDataAccess.GetGuidePages();
            }
        }
        #endregion

        /// <summary>
        /// Only page numbers are compared, so two pages with different headers but the same number
        /// are equal; null or other types give false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            bool bRet = false;

            if (obj != null && obj is ErgGuidePage)
            {
                bRet = this.GuidePageNumber == ((ErgGuidePage)obj).GuidePageNumber;
            }

            return bRet;
        }

        /// <summary>
        /// The page number itself is the hash, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GuidePageNumber;
        }

        /// <summary>
        /// Page 128 with header "Header" gives "128 - Header"; a null header leaves "128 - ".
        /// </summary>
        public override string ToString()
        {
            return this.GuidePageNumber.ToString() 
                + " - " + this.HazardHeader;
        }
    }
}
