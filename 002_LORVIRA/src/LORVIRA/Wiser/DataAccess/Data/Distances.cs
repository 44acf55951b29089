/*
 * Holds an isolation distance and day and night protective distances for one domain object. They
 * are kept as strings exactly as given, with no parsing, units or validation.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    public class Distances
    {
        /// <summary>
        /// All three values stay null until set, so callers must handle a missing distance.
        /// </summary>
        public Distances()
        {
        }

        #region Isolation
        /// <summary>
        /// The value of isolation distance for the domain object.
        /// Use this property if this is the distance that you want
        /// to show the user.
        /// </summary>
        public string Isolation
        {
            get
            {
                return isolation;
            }

            set
            {
                isolation = value;
            }
        }

        /// <summary>
        /// The value of protective distance during the day for the
        /// domain object. Use this property only if you are sure of
        /// what to show the user and when.
        /// </summary>
        public string ProtectiveDistanceDay
        {
            get
            {
                return protd_day;
            }

            set
            {
                protd_day = value;
            }
        }

        /// <summary>
        /// The value of protective distance during the night for the
        /// domain object. Use this property only if you are sure of
        /// what to show the user and when.
        /// </summary>
        public string ProtectiveDistanceNight
        {
            get
            {
                return protd_night;
            }

            set
            {
                protd_night = value;
            }
        }
        #endregion

        /// <summary>
        /// Backing fields for the properties above; nothing else in the class reads or changes
        /// them.
        /// </summary>
        private string isolation;
        private string protd_day;
        private string protd_night;
    }
}
