/*
 * Holds a substance entry for display, identified by the pair of substance ID and display ID; name
 * and identifier are used only to build its text.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /** A simple structure to hold a display substance */
    public class DisplaySubstance
    {
        private int displayID;
        private int substanceID;
        private String name;
        private String identifier;

        public DisplaySubstance() { }

        public int DisplayID
        {
            get { return displayID; }
            set { displayID = value; }
        }

        public int SubstanceID
        {
            get { return substanceID; }
            set { substanceID = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        /// <summary>
        /// Two objects are equal only when their runtime types match exactly and both IDs agree;
        /// name and identifier are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            DisplaySubstance substance = (DisplaySubstance)obj;
            return (substanceID == substance.substanceID && displayID == substance.displayID);
        }

        public override int GetHashCode()
        {
            // XOR of the two IDs gives equal objects equal hashes. Different pairs can collide:
            // (1,2) and (2,1) both give 3.
            return substanceID ^ displayID;
        }

        public override String ToString()
        {
            // The identifier and two spaces come first only when the identifier is neither null
            // nor empty; otherwise only the name is returned.
            return (identifier != null && identifier != "" ? identifier + "  " : "") + name;
        }
    }
}
