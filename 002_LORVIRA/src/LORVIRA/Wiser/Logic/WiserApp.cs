/*
 * Caches data read from the database for the whole process: profiles, database version, core
 * substance count and disclaimer text. Each getter returns the stored value if it has one;
 * otherwise it queries its DAO, stores the result and returns it. A DataAccessException from a DAO
 * is rethrown as LogicDataException.
 */
using System.Collections;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Logic.Util;

namespace LORVIRA.Wiser.Logic
{
    public class WiserApp
    {
        private static ArrayList profiles;
        private static DatabaseVersion databaseVersion;
        private static int coreSubstanceCount;
        private static Disclaimer disclaimer;

        /// <summary>
        /// Preloads only the profiles; the other values load on first request.
        /// </summary>
        public static void InitializeDatabase ()
        {
            GetProfiles();
        }

        public static ArrayList GetProfiles()
        {
            // A null result from the DAO is not kept as cached, so the next call queries again.
            if (profiles != null)
            {
                return profiles;
            }

            try
            {
                profiles = new ProfileDAO().GetProfiles ();
                return profiles;
            }
            catch (DataAccessException e)
            {
                throw new LogicDataException("Error retrieving profiles", e);
            }
        }

        public static DatabaseVersion GetDatabaseVersion ()
        {
            if (databaseVersion != null)
            {
                return databaseVersion;
            }

            DatabaseVersionDAO dao = new DatabaseVersionDAO();

            try
            {
                databaseVersion = dao.GetDatabaseVersion ();

                return databaseVersion;
            }
            catch (DataAccessException e)
            {
                throw new LogicDataException("Error retrieving database version", e);
            }
        }

        public static int GetCoreSubstanceCount ()
        {
            // Zero means not loaded, so a database that reports zero or fewer core substances is
            // queried on every call.
            if (coreSubstanceCount <= 0)
            {
                try
                {
                    coreSubstanceCount = new SubstanceDAO().GetNumCoreSubstances();
                }
                catch (DataAccessException e)
                {
                    throw new LogicDataException("Error retrieving substance count", e);
                }
            }

            return coreSubstanceCount;
        }

        public static string GetDisclaimer()
        {
            if (disclaimer != null)
            {
                return disclaimer.DisclaimerText;
            }
            try
            {
                disclaimer = new DisclaimerDAO().FindByShortName(DisclaimerDAO.WISER_SHORTNAME);
                // When no disclaimer is found, the field stays null and null is returned, so the
                // lookup runs again on the next call.
                if (disclaimer != null)
                {
                    return disclaimer.DisclaimerText;
                }
                return null;
            }
            catch (DataAccessException e)
            {
                throw new LogicDataException("Error retrieving WISER disclaimer", e);
            }
        }
    }
}
