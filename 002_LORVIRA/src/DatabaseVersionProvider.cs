/*
 * Reads the first row of the database_version table into a DatabaseVersion. Any failure inside the
 * try, such as a bad cast, is rethrown as a ChartException. The finally block closes the reader
 * and then the shared connection.
 */
using System;
using LORVIRA.Wiser.DataAccess.Data;

public class DatabaseVersionProvider {
	private static String VERSION = "version";
	private static String LAST_MODIFIED = "last_modified";

	public DatabaseVersionProvider() { }

	public DatabaseVersion GetDatabaseVersion() {
		DatabaseVersion databaseVersion = new DatabaseVersion();
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection conn = DatabaseConnection.Instance.GetConnection();

		try {
			using (System.Data.IDbCommand cmd = conn.CreateCommand()) {
				cmd.CommandText = "Select * from database_version";
				cmd.CommandType = System.Data.CommandType.Text;

				DatabaseConnection.OpenConnection(conn);
				reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleRow);
				// If the table is empty, the method returns a DatabaseVersion with its default
				// field values.
				if (reader.Read()) {
					// A DBNull or wrongly typed column fails this cast, and the failure reaches
					// the caller as a ChartException.
					databaseVersion.DbVersion = (string)reader[VERSION];
					databaseVersion.Date = (System.DateTime)reader[LAST_MODIFIED];
				}
			}

			return databaseVersion;
		}
		catch (Exception e) {
			throw new ChartException("Error retrieving database version!", e);
		}
		finally {
			if (reader != null) {
				reader.Close();
			}

			if (conn != null) {
				DatabaseConnection.CloseConnection(conn);
			}
		}
	}
}
