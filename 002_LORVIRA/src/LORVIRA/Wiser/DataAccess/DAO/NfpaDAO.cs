/*
 * Loads the fire hazard ratings for one substance. It joins the nfpa row to its health,
 * flammability, instability and special hazard lookup tables and maps each result row to an
 * NfpaInfo that holds four NfpaHazard parts. FindBySubstance reads the ids by column name and
 * everything else by column position, handing each hazard's three columns to
 * populateNfpaHazardValues. The reader and connection are always closed in finally, whether the
 * read succeeds or fails.
 */
using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	/// <summary>
	/// Data Access Object for National Fire Protection Association substance data
	/// </summary>
	public class NfpaDAO
	{
		/// <summary>
		/// These columns are read by name, so they do not depend on the column order that SELECT *
		/// returns.
		/// </summary>
		private static string NFPA_ID = "nfpa_id";
		private static string SUBSTANCE_ID = "substance_id";

		public NfpaDAO()
		{
		}

		/// <summary>
		/// Find NFPA info by substance
		/// </summary>
		/// <param name="substance"></param>
		/// <returns>collection of NfpaInfo object, normally there is only one per substance.</returns>
		public ArrayList FindBySubstance(Substance substance)
		{
			ArrayList returnList = new ArrayList();
			NfpaInfo nfpaInfo;
			IDataReader dataRdr = null;
			IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

			try
			{
				// The command is disposed when this block ends, but the reader it produced stays
				// open and is consumed below; the reader is closed in finally.
				using (IDbCommand dbCmd = conn.CreateCommand())
				{
					IDbDataParameter param = null;
					dbCmd.CommandType = CommandType.Text;
					dbCmd.CommandText =
	@"SELECT * FROM nfpa left outer join nfpa_health_hazard on nfpa.nfpa_health_hazard_value = nfpa_health_hazard.value " +
"left outer join nfpa_flammability_hazard on " +
" nfpa.nfpa_flammability_hazard_value = nfpa_flammability_hazard.value " +
"left outer join nfpa_instability_hazard on nfpa.nfpa_instability_hazard_value = nfpa_instability_hazard.value " +
"left outer join nfpa_special_hazard on nfpa.nfpa_special_hazard_id = nfpa_special_hazard.nfpa_special_hazard_id " +
"where nfpa.substance_id = @substanceId";

					param = dbCmd.CreateParameter();
					param.ParameterName = "@substanceId";
					param.DbType = DbType.Int32;
					param.Value = substance.SubstanceID;
					dbCmd.Parameters.Add(param);

					DbConnectionFactory.Open(conn);
					dataRdr = dbCmd.ExecuteReader();
				}

				while (dataRdr.Read())
				{
					nfpaInfo = new NfpaInfo();
					// The direct (int) casts need the columns to come back as 32-bit integers; any
					// other type throws and is rewrapped as DataAccessException.
					nfpaInfo.NfpaInfoID = (int)dataRdr[NFPA_ID];
					nfpaInfo.SubstanceID = (int)dataRdr[SUBSTANCE_ID];
					// Ordinals step by three because each hazard takes value, label and
					// description from ordinal, ordinal+1 and ordinal+2, e.g. Flammability at 10
					// reads 10, 11 and 12; these positions follow the join order in the query.
					nfpaInfo.HealthHazard = populateNfpaHazardValues("Health", dataRdr, 7);
					nfpaInfo.FlammabilityHazard = populateNfpaHazardValues("Flammability", dataRdr, 10);
					nfpaInfo.InstabilityHazard = populateNfpaHazardValues("Instability", dataRdr, 13);
					nfpaInfo.SpecialHazard = populateNfpaHazardValues("Special", dataRdr, 16);
					// Position 6 holds the qualifying description; it stays unset when NULL.
					if (!dataRdr.IsDBNull(6))
					{
						nfpaInfo.QualifyingDescription = dataRdr.GetString(6);
					}

					returnList.Add(nfpaInfo);
				}

				return returnList;
			}
			catch (Exception e)
			{
				throw new DataAccessException("Error retrieving NFPA info for substanceID " + substance.SubstanceID, e);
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


		/// <summary>
		/// Builds one hazard from three consecutive columns starting at ordinal. Each field keeps
		/// its default when its column is NULL, so a lookup row missing from the outer join yields
		/// a hazard with only its name set.
		/// </summary>
		private NfpaHazard populateNfpaHazardValues(string hazardName, IDataReader dataRdr, int ordinal)
		{
            NfpaHazard hazard = new NfpaHazard();

			hazard.HazardName = hazardName;
			if (!dataRdr.IsDBNull(ordinal))
				hazard.HazardValue = dataRdr.GetInt32(ordinal);
			if (!dataRdr.IsDBNull(ordinal + 1))
				hazard.HazardLabel = dataRdr.GetString(ordinal + 1);
			if (!dataRdr.IsDBNull(ordinal + 2))
				hazard.HazardDescription = dataRdr.GetString(ordinal + 2);

			return hazard;
		}

	}
}
