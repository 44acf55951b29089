/*
 * Reads the single row of the database_version table into a DatabaseVersion, taking its version
 * string and last-modified date. The connection comes from DbConnectionFactory, is opened just
 * before the query, and is closed in the finally block after the reader.
 */
using System;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    public class DatabaseVersionDAO
    {
        private static string VERSION = "version";
        private static string LAST_MODIFIED = "last_modified";

        public DatabaseVersionDAO()
        {
        }

        public DatabaseVersion GetDatabaseVersion()
        {
            DatabaseVersion databaseVersion = new DatabaseVersion();
            IDataReader reader = null;
            IDbConnection connection = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "Select * from database_version";
                    command.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(connection);
                    reader = command.ExecuteReader(CommandBehavior.SingleRow);

                    // When the table has no rows, the object comes back with its default values.
                    if (reader.Read())
                    {
                        databaseVersion.DbVersion = (string)reader[VERSION];
                        // These casts throw when a column is null or of another type, and the
                        // catch below wraps that failure.
                        databaseVersion.Date = (DateTime)reader[LAST_MODIFIED];
                    }
                }
                return databaseVersion;
            }
            catch (Exception e)
            {
                // Any failure, whether opening, querying or casting, reaches callers as a
                // DataAccessException.
                throw new DataAccessException("Error retrieving database version!", e);
            }
            finally
            {
                // The reader is closed before its connection is handed back to the factory.
                if (reader != null)
                {
                    reader.Close();
                }
                if (connection != null)
                {
                    DbConnectionFactory.Close(connection);
                }
            }
        }
    }
}
