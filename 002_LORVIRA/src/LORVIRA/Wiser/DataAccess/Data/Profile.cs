/*
 * Holds one user profile. The display order is kept as a boxed object so that it can be null, and
 * equality and hashing use only ProfileID.
 */
using System.Xml.Serialization;

namespace LORVIRA.Wiser.DataAccess.Data {
	public class Profile {
		private int profileID;

		private string user;

		private object displayOrder;

		private byte[] icon;

		public Profile() { }

		public string User {
			get {
				return user;
			}
			set {
				user = value;
			}
		}

		public int ProfileID {
			get {
				return profileID;
			}
			set {
				profileID = value;
			}
		}

		[XmlIgnore]
		public int DisplayOrder {
			get {
				// Unboxing a null display order throws a NullReferenceException. Call
				// DisplayOrderIsNull before reading this.
				return (int)displayOrder;
			}
			set {
				displayOrder = value;
			}
		}

		public bool DisplayOrderIsNull() {
			return displayOrder == null;
		}

		[XmlIgnore]
		public byte[] Icon {
			get {
				return icon;
			}
			set {
				icon = value;
			}
		}

		#region Overriden Methods

		public override bool Equals(object obj) {
			Profile otherValue;

			if (obj == null || (GetType() != obj.GetType()))
				return false;

			otherValue = (Profile)obj;

			// Two profiles with the same id are equal even if their user or icon differ.
			return profileID == otherValue.profileID;
		}

		public override int GetHashCode() {
			return profileID.GetHashCode();
		}
		#endregion
	}
}
