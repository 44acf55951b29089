/*
 * Pairs a RadiationUnit with an optional RadiationUnitMultiple. Name and Abbreviation are built by
 * putting the multiple's prefix or abbreviation in front of the unit's own. The conversion list is
 * built lazily from two sources: the other expanded forms of the same unit, and the stored
 * conversions whose other side's expanded forms are reached through the DAO. Equality and hashing
 * depend only on the unit id and the multiple id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORVIRA.Wiser.DataAccess.Data {
	public class ExpandedRadiationUnit {
		private RadiationUnit radiationUnit;
		private RadiationUnitMultiple radiationUnitMultiple;
		private List<RadiationUnitConversionModel> expandedRadiationUnitConversions;

		public RadiationUnit RadiationUnit {
			get {
				return radiationUnit;
			}
			set {
				radiationUnit = value;
			}
		}

		public RadiationUnitMultiple RadiationUnitMultiple {
			get {
				return radiationUnitMultiple;
			}
			set {
				radiationUnitMultiple = value;
			}
		}

		/// <summary>
		/// Marked XmlIgnore so XML serialization never reads this getter and starts the DAO lookup.
		/// </summary>
		[XmlIgnore]
		public List<RadiationUnitConversionModel> ExpandedRadiationUnitConversions {
			get {
				// The list is built once and cached. Conversions added to the database later are
				// not picked up by this instance.
				if (expandedRadiationUnitConversions == null) {
					expandedRadiationUnitConversions = new List<RadiationUnitConversionModel>();

					foreach (ExpandedRadiationUnit unit in RadiationUnit.ExpandedRadiationUnits) {
						// This is a reference comparison, so only this exact instance is skipped.
						// A different instance that is equal under Equals is still added.
						if ((object)unit != (object)this) {
							expandedRadiationUnitConversions.Add(
								new RadiationUnitConversionModel(this, unit));
						}
					}

					foreach (RadiationUnitConversion conversion in RadiationUnitConversionDao.Instance.GetConversionsForUnit(radiationUnit)) {
						// Picks the side opposite this unit, so a conversion stored as A→B serves
						// both A and B. Seen from B, dest is A.
						RadiationUnit dest = radiationUnit.Equals(conversion.SourceUnit) ?
							conversion.DestinationUnit : conversion.SourceUnit;

						foreach (ExpandedRadiationUnit unit in dest.ExpandedRadiationUnits) {
							expandedRadiationUnitConversions.Add(new RadiationUnitConversionModel(this, unit, conversion));
						}
					}
				}
				return expandedRadiationUnitConversions;
			}
		}

		public String Name {
			get {
				if (radiationUnitMultiple != null) {
					// RadiationUnit must be set; a default-constructed instance throws here.
					// Example: prefix "milli" + "sievert" gives "millisievert".
					return radiationUnitMultiple.Prefix + radiationUnit.Name;
				}
				return radiationUnit.Name;
			}
		}

		public String Abbreviation {
			get {
				if (radiationUnitMultiple != null) {
					return radiationUnitMultiple.Abbreviation + radiationUnit.Abbreviation;
				}
				return radiationUnit.Abbreviation;
			}
		}

		public ExpandedRadiationUnit() { }
		public ExpandedRadiationUnit(RadiationUnit radiationUnit) : this(radiationUnit, null) { }
		public ExpandedRadiationUnit(RadiationUnit radiationUnit, RadiationUnitMultiple radiationUnitMultiple) {
			this.radiationUnit = radiationUnit;
			this.radiationUnitMultiple = radiationUnitMultiple;
		}

		#region Overriden Method Definitions

		/**
		 * Override the .NET CLR equals
		 */
		public override bool Equals(object obj) {
			ExpandedRadiationUnit r;

			// Comparing exact types means a subclass instance never equals a base instance.
			if (obj == null || (GetType() != obj.GetType())) {
				return false;
			}

			r = (ExpandedRadiationUnit)obj;

			// && binds tighter than ||. The test is therefore: same unit id, and either both
			// multiples are null or both are present with equal MultipleId.
			return (
				RadiationUnit.RadiationUnitId == r.RadiationUnit.RadiationUnitId &&
				(
					(RadiationUnitMultiple == null && r.RadiationUnitMultiple == null) ||
					(RadiationUnitMultiple != null && r.RadiationUnitMultiple != null) &&
					RadiationUnitMultiple.MultipleId == r.RadiationUnitMultiple.MultipleId
				)
			);
		}

		/**
		 * Override the .NET CLR getHashCode
		 */
		public override int GetHashCode() {
			// Equal objects share both ids, so they get the same hash. A unit with no multiple
			// hashes the same as one whose MultipleId is 0.
			Int32 hashCode = RadiationUnit.RadiationUnitId.GetHashCode();
			if (RadiationUnitMultiple != null) {
				hashCode ^= RadiationUnitMultiple.MultipleId;
			}
			return hashCode;
		}

		#endregion
	}
}
