/*
 * Builds the database connection string from the settings file, once per process, and hands out
 * connections for the configured database type. The private constructor reads the connection
 * string, the database type and the application-path flag, moves the data source into the
 * application folder when asked, and appends the password. The database type is static and is
 * filled from settings only when Instance is first read, so BuildParameter, Open and Close use the
 * sqlite default until then.
 */
using System;
using System.Data;

using LORVIRA.Wiser.Common.Util;

namespace LORVIRA.Wiser.DataAccess.Util
{
    /// <summary>
    /// Summary description for DbConnectionFactory.
    /// </summary>
    public class DbConnectionFactory
    {
        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the process.
        /// </summary>
        private static DbConnectionFactory instance = null;

        #region Config Parameters

        private const string CONNECTION_STRING = "Connection String";

        private const string PASSWORD = "DB_PASSWORD_PLACEHOLDER";

        private const string DATABASE_TYPE = "Database Type";

        private const string DEFAULT_FILENAME = "wiser.db";

        private const string DATASOURCE_TAG = "Data Source=";

        /// <summary>
        /// Shared by the static helpers. It stays sqlite when the settings file is absent or has no
        /// Database Type entry.
        /// </summary>
        private static string databaseType = "sqlite";

        private const string APPLICATIONPATH = "Use Application Path";

        /// <summary>
        /// A value of true means the config will ignore the file path in the connection string
        /// and always resolve to the application path for database access.
        /// </summary>
        private static bool useApplicationPath = true;

        /// <summary>
        /// Used as is when the settings file gives no Connection String entry.
        /// </summary>
        private string connectionString = "Data Source=" + DEFAULT_FILENAME;

        private const string SQL_CE = "sqlce";
        private const string SQL_2000 = "sql2000";
        private const string JET = "Jet";
        private const string SQLITE = "sqlite";

        private const string PASSWORD_LABEL = "Password = ";

        #endregion

        /// <summary>
        /// Holds the most recently handed-out connection; each sqlite GetConnection call replaces
        /// it.
        /// </summary>
        private IDbConnection connection = null;

        private DbConnectionFactory()
        {
            try
            {
                if (ConfigurationSettings.ConfigFileExists())
                {
                    string rObj = (string)ConfigurationSettings.AppSettings[CONNECTION_STRING];
                    if (rObj != null)
                    {
                        this.connectionString = rObj;
                    }

                    rObj = (string)ConfigurationSettings.AppSettings[DATABASE_TYPE];
                    if (rObj != null)
                    {
                        databaseType = rObj;
                    }

                    rObj = (string)ConfigurationSettings.AppSettings[APPLICATIONPATH];
                    if (rObj != null)
                    {
                        // bool.Parse accepts only true or false, in any letter case. Any other
                        // text throws, and that surfaces as the DataAccessException below.
                        useApplicationPath = bool.Parse(rObj);
                    }
                }
                if (useApplicationPath)
                {
                    // Put the application directory in front of the data source file name
                    int index = connectionString.IndexOf(DATASOURCE_TAG);
                    // Example: Data Source=wiser.db splits into the prefix Data Source= and the
                    // suffix wiser.db. The result is the prefix, the application directory, a
                    // backslash and then wiser.db. Anything after the file name stays in the
                    // suffix.
                    string prefix = connectionString.Substring(0, (index + DATASOURCE_TAG.Length));
                    string appdir = AppPaths.ResolveAppRelativePath("");
                    string suffix = connectionString.Substring(index + DATASOURCE_TAG.Length);
                    connectionString = prefix + appdir + "\\" + suffix;
                }
                // The password is always appended last, whether the connection string came from
                // settings or from the default.
                connectionString += ";Password = " + PASSWORD;
            }
            catch (Exception e)
            {
                // Any failure becomes a DataAccessException. Because instance is then never
                // assigned, the next read of Instance tries again.
                throw new DataAccessException("Error retrieving configuration data!", e);
            }
        }

        ~DbConnectionFactory()
        {
            // Closes only the connection stored last, and only when it is still open.
            if (connection != null && connection.State == ConnectionState.Open)
            {
                connection.Close();
            }
        }

        public static DbConnectionFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DbConnectionFactory();
                }

                return instance;
            }
        }

        public IDbConnection GetConnection()
        {
            try
            {
                if (databaseType.Equals(SQLITE))
                {
                    // Each call creates a new, unopened connection; callers open it with Open and
                    // release it with Close.
                    connection = new System.Data.SQLite.SQLiteConnection(connectionString);
                }
                else if (databaseType.Equals(SQL_CE))
                {
                    // Open the connection if it is closed
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                }

                return connection;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Unable to create database connection.", e);
            }
        }

        public static string BuildParameter(string paramName)
        {
            string param = null;

            // SQL CE uses positional ? placeholders, so its parameters must be added in query
            // order. Other types use named parameters, for example name becomes @name.
            if (databaseType.Equals(SQL_CE))
            {
                param = "?";
            }
            else
            {
                param = "@" + paramName;
            }

            return param;
        }

        /// <summary>
        /// This should be performed at the end of all DAO methods.  This closes the connection
        /// if it is anything but SQL-CE.  This sort of merges the SQL-CE and other database
        /// connection techniques.  Closing a connection doesn't really do anything, it's the
        /// disposal that really closes and releases the connection.
        /// </summary>
        /// <param name="connection"></param>
        public static void Close(IDbConnection connection)
        {
            // SQL-CE stays persistently connected.  No checking to see if it is open or not!
            // If we are using CE, do nothing.
            if (!databaseType.Equals(SQL_CE)
                && connection != null
                && connection.State == ConnectionState.Open)
            {
                connection.Close();
            }
        }

        public static void Open(IDbConnection connection)
        {
            // Opens only a closed connection, so repeated calls open it once; SQL CE connections
            // are left as they are.
            if (!databaseType.Equals(SQL_CE) && connection != null && connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
        }
    }
}
