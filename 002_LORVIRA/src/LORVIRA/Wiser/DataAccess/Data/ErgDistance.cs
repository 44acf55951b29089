/*
 * Holds the protective-distance record for one response-guide entry: an id, a note, two flag
 * values, four distance sets and a list of materials. Every reference-type getter except Note
 * creates an empty object on first read. Callers can therefore read or fill these members without
 * checking for null.
 */
using System;
using System.Collections.Generic;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class ErgDistance
    {
        #region Members
        private int erg_distances_id;
        private String note;
        /// <summary>
        /// The meter and non-meter variants are separate objects, so setting one pair never changes
        /// the other.
        /// </summary>
        private Distances smallDistanceMeter;
        private Distances largeDistanceMeter;
        private Distances smallDistance;
        private Distances largeDistance;
        /// <summary>
        /// These are stored as integers rather than booleans and are passed through without any
        /// range check.
        /// </summary>
        private Int32 is_ship_hazard;
        private Int32 is_water_reactive;
        private List<ErgMaterial> tihGases;
        #endregion

        public ErgDistance() { }

        public int ErgDistancesId
        {
            get { return erg_distances_id; }
            set { erg_distances_id = value; }
        }//end property ErgDistancesId

        public String Note
        {
            get { return note; }
            set { note = value; }
        }//end property Note

        public Distances SmallDistancesMeter
        {
            set { smallDistanceMeter = value; }
            get 
            {
                // Assigning null through the setter is allowed, and the next read replaces it with
                // a fresh empty Distances.
                if (smallDistanceMeter == null)
                {
                    smallDistanceMeter = new Distances();
                }
                return smallDistanceMeter;
            }
        }

        public Distances LargeDistancesMeter
        {
            get
            {
                if (largeDistanceMeter == null)
                {
                    largeDistanceMeter = new Distances();
                }
                return largeDistanceMeter;
            }
            set { largeDistanceMeter = value; }
        }

        public Distances SmallDistances
        {
            set { smallDistance = value; }
            get
            {
                if (smallDistance == null)
                {
                    smallDistance = new Distances();
                }
                return smallDistance;
            }
        }

        public Distances LargeDistances
        {
            get
            {
                if (largeDistance == null)
                {
                    largeDistance = new Distances();
                }
                return largeDistance;
            }
            set { largeDistance = value; }
        }

        public Int32 IsWaterReactive
        {
            set { is_water_reactive = value; }
            get { return is_water_reactive; }
        }

        public Int32 IsShipHazard
        {
            set { is_ship_hazard = value; }
            get { return is_ship_hazard; }
        }

        /// <summary>
        /// Because the getter creates the list on first read, callers can add materials straight to
        /// TihGases without assigning a list first. The setter stores the caller's list itself
        /// rather than a copy.
        /// </summary>
        public List<ErgMaterial> TihGases
        {
            get
            {
                if (tihGases == null)
                {
                    tihGases = new List<ErgMaterial>();
                }
                return tihGases;
            }
            set { tihGases = value; }
        }

    }
}
