/*
 * Plain data holder for one hazard entry: a numeric value plus label, description and name
 * strings, all read and written through properties with no checks.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    public class NfpaHazard
    {        
        /// <summary>
        /// Starts at -1 rather than 0 until a value is assigned, while the strings start null.
        /// </summary>
        private int hazardValue = -1;
        private string hazardLabel;
        private string hazardDescription;
        private string hazardName;

        public int HazardValue
        {
            get
            {
                return hazardValue;
            }

            set
            {
                hazardValue = value;
            }
        }

        public string HazardLabel
        {
            get
            {
                return hazardLabel;
            }

            set
            {
                hazardLabel = value;
            }
        }

        public string HazardDescription
        {
            get
            {
                return hazardDescription;
            }

            set
            {
                hazardDescription = value;
            }
        }

        public string HazardName
        {
            get
            {
                return hazardName;
            }

            set
            {
                hazardName = value;
            }
        }
    }
}
