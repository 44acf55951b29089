/*
 * Holds one search value. The parent id and display order are kept as boxed objects so that either
 * can be null, and the IsNull methods guard the int getters. DisplayOrderComparer sorts values by
 * display order. Subject looks up the owning SearchSubject on every access. Equality uses only
 * SearchValueID. SearchQueryCount copies a value field by field and adds a Count.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace LORVIRA.Wiser.DataAccess.Data {
	public class SearchValue {
		private int searchValueID;

		private int searchSubjectID;

		/// <summary>
		/// Null means the value has no parent.
		/// </summary>
		private object parentSearchValueID;

		private string searchValueName;

		private object displayOrder;

		public SearchValue() { }

		public int SearchValueID {
			get {
				return searchValueID;
			}
			set {
				searchValueID = value;
			}
		}

		public int SearchSubjectID {
			get {
				return searchSubjectID;
			}

			set {
				searchSubjectID = value;
			}
		}

		public int ParentSearchValueID {
			get {
				// Unboxing a null parent throws. Check ParentSearchValueIdIsNull first.
				return (int)parentSearchValueID;
			}
			set {
				parentSearchValueID = value;
			}
		}

		public bool ParentSearchValueIdIsNull() {
			return parentSearchValueID == null;
		}

		public string SearchValueName {
			get {
				return searchValueName;
			}
			set {
				searchValueName = value;
			}
		}

		public int DisplayOrder {
			get {
				return (int)displayOrder;
			}
			set {
				displayOrder = value;
			}
		}

		public bool DisplayOrderIsNull() {
			return displayOrder == null;
		}

		public class DisplayOrderComparer : IComparer {
			public int Compare(Object x, Object y) {
				// Sorts in ascending order: display orders 3 and 5 give -2, so x comes first. Both
				// items must have a non-null display order, or the getter throws.
				return ((SearchValue)x).DisplayOrder - ((SearchValue)y).DisplayOrder;
			}
		}

		#region Navigation Properties
		[XmlIgnore]
		public SearchSubject Subject {
			get {
				// Each read creates a repository and runs a new lookup; the result is not cached.
				return new SearchSubjectRepository().FindById(SearchSubjectID);
			}
		}
		#endregion

		#region Overriden Methods

		public override bool Equals(object obj) {
			SearchValue otherValue;

			if (obj == null || (GetType() != obj.GetType()))
				return false;

			otherValue = (SearchValue)obj;

			return searchValueID == otherValue.searchValueID;
		}

		public override int GetHashCode() {
			return searchValueID.GetHashCode();
		}
		#endregion

	}

	public class SearchQueryCount : SearchValue {
		private int count;

		public SearchQueryCount() { }

		public SearchQueryCount(SearchValue sv) {
			this.SearchValueID = sv.SearchValueID;
			this.SearchValueName = sv.SearchValueName;
			this.SearchSubjectID = sv.SearchSubjectID;
            // Optional fields are copied only when present, so that the source's getters do not
            // throw. A missing field stays null in the copy.
            if (!sv.ParentSearchValueIdIsNull())
            {
                this.ParentSearchValueID = sv.ParentSearchValueID;
            }
            if (!sv.DisplayOrderIsNull())
            {
                this.DisplayOrder = sv.DisplayOrder;
            }
		}

		/// <summary>
		/// Count is not copied from the source and starts at 0.
		/// </summary>
		public int Count {
			get {
				return count;
			}
			set {
				count = value;
			}
		}
	}
}
