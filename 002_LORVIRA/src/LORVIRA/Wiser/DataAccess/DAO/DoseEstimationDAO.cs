/*
 * Loads the whole table of radiation dose estimates in display order as DoseEstimation objects,
 * each with onset time, dose and vomiting percentage. The connection is opened only for the read,
 * and the reader and connection are closed in finally.
 */
using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class DoseEstimationDAO
	{
		public DoseEstimationDAO()
		{
		}

        /// <summary>
		/// Returns the dose estimates list
		/// </summary>
		/// <returns></returns>
		public ArrayList RetrieveEstimations()
		{
			ArrayList rslt = new ArrayList();
			IDbConnection conn = DbConnectionFactory.Instance.GetConnection();
			IDataReader dataRdr = null;

			try
			{
				using (IDbCommand dbCmd = conn.CreateCommand())
				{
					dbCmd.CommandText = @"select dose_estimation_id, onset_time, rad_dose, percent_vomiting from dose_estimation order by display_order";
					dbCmd.CommandType = CommandType.Text;

					DbConnectionFactory.Open(conn);
					dataRdr = dbCmd.ExecuteReader();
				}

				while ( dataRdr.Read() ) 
				{
					// The positional casts need non-NULL integer, text, text and floating-point
					// columns in that order; a NULL or a different type fails the cast and becomes
					// DataAccessException.
					rslt.Add(new DoseEstimation((int)dataRdr[0], (string)dataRdr[1], (string)dataRdr[2], (double)dataRdr[3] ) ); 
				}

				return rslt;

			}
			catch ( Exception e )
			{
				throw new DataAccessException("Error retrieving dose estimation mappings.", e);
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
