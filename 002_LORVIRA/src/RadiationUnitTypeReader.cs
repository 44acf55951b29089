/*
 * Reads every radiation_unit_type row into RadiationUnitType objects through one instance created
 * when the class initializes; the private constructor blocks any other instance. Id and name are
 * read by column name and cast directly, so a null name fails and is rethrown as a ChartException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;

public class RadiationUnitTypeReader
{
	#region Public Methods

	public static RadiationUnitTypeReader Instance
	{
		get { return instance; }
	}

	public List<RadiationUnitType> GetRadiationUnitTypes()
	{
        List<RadiationUnitType> types = new List<RadiationUnitType>();
		IDataReader reader = null;
		// This is obtained before the try, so a failure here is not wrapped; once the try is
		// entered, finally still closes it.
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();

		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				// Fill command structure from parameters
				cmd.CommandText="SELECT * FROM radiation_unit_type";
				cmd.CommandType = CommandType.Text;

				// Open connection and data reader just before we actually will use it
				DatabaseConnection.OpenConnection(conn);
				// Execute and return the data reader
				reader = cmd.ExecuteReader();
			}
			// Rows keep database order because the query has no ORDER BY. An empty table gives an
			// empty list.
			while (reader.Read())
			{
				types.Add(new RadiationUnitType((int)reader[RADIATION_UNIT_TYPE_ID], (string)reader[NAME]));
			}
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving radiation unit types!", e);
		}
		finally
		{
			if (reader != null)
				reader.Close();

			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
		return types;
	}

	#endregion

	#region Private Methods

	private RadiationUnitTypeReader() {}

	#endregion

	#region Class Variables

	private const string RADIATION_UNIT_TYPE_ID = "radiation_unit_type_id";
	private const string NAME = "name";

	#endregion

	#region Private Variables

	private static RadiationUnitTypeReader instance = new RadiationUnitTypeReader();

	#endregion
}
