/*
 * Looks up one disclaimer text by its short name; the two short names callers use are exposed as
 * public constants. FindByShortName binds the name as a parameter, maps the first matching row by
 * column name and returns null when nothing matches. The connection is closed in finally.
 */
using System;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	/// <summary>
	/// Data Access Object for the disclaimers.
	/// </summary>
	public class DisclaimerDAO
	{
		/// <summary>
		/// These values are matched exactly against disclaimer.short_name.
		/// </summary>
		public static string WISER_SHORTNAME = "WISER";
		public static string MICROMEDEX_SHORTNAME = "Micromedex";

		private static string DISCLAIMER_ID = "disclaimer_id";
		private static string NAME = "name";
		private static string SHORT_NAME = "short_name";
		private static string DISCLAIMER_TEXT = "disclaimer_text";

		public DisclaimerDAO()
		{
		}

		/// <summary>
		/// Finds a disclaimer by its short name
		/// </summary>
		/// <param name="shortName">short name of the disclaimer</param>
		/// <returns>the disclaimer, or null if none was found</returns>
		public Disclaimer FindByShortName(string shortName)
		{
			Disclaimer disclaimer = null;
			IDataReader dataRdr = null;
			IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

			try
			{
				using (IDbCommand dbCmd = conn.CreateCommand())
				{
					IDbDataParameter param = null;
					dbCmd.CommandText = "Select * from disclaimer where short_name=@shortName";
					dbCmd.CommandType = CommandType.Text;

					param = dbCmd.CreateParameter();
					param.ParameterName = "@shortName";
					param.DbType = DbType.String;
					// A null name is bound as an empty string instead of null.
					param.Value = shortName ?? "";
					dbCmd.Parameters.Add(param);

					DbConnectionFactory.Open(conn);
					dataRdr = dbCmd.ExecuteReader();
				}

				// Only the first matching row is read; any others with the same short name are
				// ignored.
				if (dataRdr.Read())
				{
					disclaimer = new Disclaimer();
					disclaimer.DisclaimerID = (int)dataRdr[DISCLAIMER_ID];
					disclaimer.Name = (string)dataRdr[NAME];
					disclaimer.ShortName = (string)dataRdr[SHORT_NAME];
					// All four columns are cast directly, so a NULL in any of them fails and is
					// wrapped as DataAccessException.
					disclaimer.DisclaimerText = (string)dataRdr[DISCLAIMER_TEXT];
				}

				return disclaimer;
			}
			catch (Exception e)
			{
				throw new DataAccessException("Error retrieving disclaimer for " + shortName, e);
			}
			finally
			{
				// close Data Reader
				if (dataRdr != null)
					dataRdr.Close();

				// close connection
				if (conn != null)
					DbConnectionFactory.Close(conn);
			}
		}
	}
}
