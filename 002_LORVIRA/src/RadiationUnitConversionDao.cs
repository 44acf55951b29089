/**
 * Performs the actual operation of accessing the database for radiation
 * units and mapping the results onto a collection
 */
public class RadiationUnitConversionDao
{
	private const string RADIATION_UNIT_CONVERSION_ID = "radiation_unit_conversion_id";
	private const string SOURCE_RADATION_UNIT_ID = "source_radiation_unit_id";
	private const string DESTINATION_RADATION_UNIT_ID = "destination_radiation_unit_id";
	private const string CONVERSION_FACTOR = "conversion_factor";
	private const string USE_QUALITY_FACTOR = "use_quality_factor";

	public static RadiationUnitConversionDao Instance
	{
		get { return instance; }
	}

	private RadiationUnitConversionDao()
	{
	}
	
	/**
	 * Execute query and create VO collection from results
	 * 
	 * @param unit The unit to retrieve conversion from
	 */
	public System.Collections.Generic.List<RadiationUnitConversion> GetConversionsForUnit(RadiationUnit unit)
	{
		System.Collections.Generic.List<RadiationUnitConversion> unitList = new System.Collections.Generic.List<RadiationUnitConversion>();
		System.Data.IDataReader reader = null;

		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				// UNION returns conversions where the unit is either source or destination,
				// dropping duplicate rows.
				dbcmd.CommandText = "SELECT * FROM radiation_unit_conversion WHERE source_radiation_unit_id = @radiationUnitId UNION " +
					"SELECT * FROM radiation_unit_conversion WHERE destination_radiation_unit_id = @radiationUnitId";
					dbcmd.CommandType = System.Data.CommandType.Text;
					
					System.Data.IDataParameter param = dbcmd.CreateParameter();
					param.ParameterName = "@radiationUnitId";
					param.Value = unit.RadiationUnitId;
					dbcmd.Parameters.Add(param);
					DatabaseConnection.OpenConnection(dbCon);
					
					reader = dbcmd.ExecuteReader();
			}
			while(reader.Read())
			{
				// Integers arrive as 64-bit here and are narrowed to int; use_quality_factor is
				// true for any nonzero value.
				unitList.Add(new RadiationUnitConversion((int)(long)reader[RADIATION_UNIT_CONVERSION_ID],
					
					RadiationUnitCache.Instance().GetUnit((int)(long)reader[SOURCE_RADATION_UNIT_ID]),
					RadiationUnitCache.Instance().GetUnit((int)(long)reader[DESTINATION_RADATION_UNIT_ID]),
					(double)reader[CONVERSION_FACTOR],
					! ((long)reader[USE_QUALITY_FACTOR] == 0)));
			}
		}
		catch(System.Exception e)
		{
			throw new ChartException("Error retrieving radiation unit conversions!", e);
		}
		finally
		{
			if(reader != null)
					reader.Close();
				
			if(dbCon != null)
					DatabaseConnection.CloseConnection(dbCon);
		}

		return unitList;
	}
	
	// Singleton
	private static RadiationUnitConversionDao instance = new RadiationUnitConversionDao();
}
