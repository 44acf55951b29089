/*
 * Reads every radiation_quality_factor row into RadiationQualityFactor objects through a single
 * eagerly created instance. Columns are read by name and cast directly, so a null or differently
 * typed id, name or value fails the read and surfaces as a ChartException.
 */
using System;
using System.Collections.Generic;
using System.Data;

public class RadiationQualityFactorReader
{
	#region Public Methods

	public static RadiationQualityFactorReader Instance
	{
		get { return instance; }
	}

	public List<RadiationQualityFactor> GetRadiationQualityFactors()
	{
        List<RadiationQualityFactor> factors = new List<RadiationQualityFactor>();
        IDataReader reader = null;
		// The connection is requested outside the try, so a failure here propagates unwrapped
		// rather than as a ChartException.
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();

		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				// Fill command structure from parameters
				cmd.CommandText="SELECT * FROM radiation_quality_factor";
				cmd.CommandType = CommandType.Text;

				// Open connection and data reader just before we actually will use it
				DatabaseConnection.OpenConnection(conn);
				// Execute and return the data reader
				reader = cmd.ExecuteReader();
			}
			// The query has no ORDER BY, so rows come back in database order. An empty table
			// yields an empty list.
			while (reader.Read())
			{
				factors.Add(new RadiationQualityFactor(
					(int)reader[RADIATION_QUALITY_FACTOR_ID], (string)reader[NAME], (int)reader[VALUE]));
			}
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving radiation quality factors!", e);
		}
		finally
		{
			if (reader != null)
				reader.Close();
			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
		return factors;
	}

	#endregion

	#region Private Methods

	private RadiationQualityFactorReader() {}

	#endregion

	#region Class Variables

	private const string RADIATION_QUALITY_FACTOR_ID = "radiation_quality_factor_id";
	private const string NAME = "name";
	private const string VALUE = "value";

	#endregion

	#region Private Variables

	private static RadiationQualityFactorReader instance = new RadiationQualityFactorReader();

	#endregion
}
