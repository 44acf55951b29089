/*
 * Holds one search subject: its type, numeric id, full value and short value. Two subjects are
 * equal when they have the same runtime type and the same id, whatever their values. GetHashCode
 * uses the same id, so the type works as a dictionary key or in a set.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class SearchSubject
    {
        private SearchSubjectType type;
        private int searchSubjectID;
        private string searchSubjectValue;
        private string shortValue;

        public SearchSubject()
        {
        }

        public SearchSubjectType Type
        {
            get { return type; }
            set { type = value; }
        }

        public int SearchSubjectID
        {
            get { return searchSubjectID; }
            set { searchSubjectID = value; }
        }

        public string SearchSubjectValue
        {
            get { return searchSubjectValue; }
            set { searchSubjectValue = value; }
        }

        public string ShortValue
        {
            get { return shortValue; }
            set { shortValue = value; }
        }

        public string NFPASearchSubjectValue
        {
            // Removes every "NFPA704-" occurrence, so "NFPA704-3" becomes "3". It throws
            // NullReferenceException while SearchSubjectValue is null.
            get { return SearchSubjectValue.Replace("NFPA704-", ""); }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Only the id is compared; subjects with the same id but different text values count
            // as equal.
            return searchSubjectID == ((SearchSubject)obj).searchSubjectID;
        }

        public override int GetHashCode()
        {
            return searchSubjectID.GetHashCode();
        }
    }
}
