using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Radiation Units are generally based upon specific ElementType's. This class provides the mapping for these relationships, and provides a list of the radiation units of a type.
    /// </summary>
    public class RadiationUnitType
    {
        /// <summary>
        /// The units list is fetched from the cache on first read and kept for the life of this
        /// object.
        /// </summary>
        private int radiationUnitTypeId;
        private string name;
        private List<RadiationUnit> radiationUnits;
        private List<ExpandedRadiationUnit> expandedRadiationUnits;

        public int RadiationUnitTypeId
        {
            get { return this.radiationUnitTypeId; }
            set { this.radiationUnitTypeId = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// A list of the radiation units of this type.
        /// </summary>
        [XmlIgnore]
        public List<RadiationUnit> RadiationUnits
        {
            // The list fetched on the first read is reused on every later read, so changes in the
            // cache after that are not seen here.
            get
            {
                if (this.radiationUnits == null)
                    this.radiationUnits = RadiationUnitCache.Instance().GetUnitsByType(this);

                return this.radiationUnits;
            }
        }

        public List<ExpandedRadiationUnit> ExpandedRadiationUnits
        {
            get
            {
                // Built once by joining each unit's expanded units in the order of RadiationUnits.
                // A unit with no expanded units adds nothing.
                if (this.expandedRadiationUnits == null)
                {
                    this.expandedRadiationUnits = new List<ExpandedRadiationUnit>();

                    foreach (RadiationUnit radiationUnit in this.RadiationUnits)
                        this.expandedRadiationUnits.AddRange(radiationUnit.ExpandedRadiationUnits);
                }

                return this.expandedRadiationUnits;
            }
        }

        public RadiationUnitType() { }

        public RadiationUnitType(int radiationUnitTypeId, string name)
        {
            this.RadiationUnitTypeId = radiationUnitTypeId;
            this.Name = name;
        }
    }
}
