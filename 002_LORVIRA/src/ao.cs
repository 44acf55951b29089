using System.Collections;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Encapsulates hazard color code information for the NFPA Hazardous material
///detection symbols.
/// </summary>
public class NfpaInfo
{
    //Constructors
    /*
    * Default constructor.
    */
    public NfpaInfo()
    {
    }


//Accessors and Mutators
    public int NfpaInfoId
    {
        get { return nfpaInfoId; }
        set { nfpaInfoId = value; }
    }

    public int SubstanceId
    {
        get { return substanceID; }
        set { substanceID = value; }
    }

    public HazardInfo HealthHazard
    {
        // Each rating lives in a Hashtable under a fixed key; an unset rating returns null.
        get { return (HazardInfo) nfpaHazards[HEALTH_HAZARD_KEY]; }
        set { nfpaHazards[HEALTH_HAZARD_KEY] = value; }
    }

    public HazardInfo FlammabilityHazard
    {
        get { return (HazardInfo) nfpaHazards[FLAMMABILITY_HAZARD_KEY]; }
        set { nfpaHazards[FLAMMABILITY_HAZARD_KEY] = value; }
    }

    public HazardInfo InstabilityHazard
    {
        get { return (HazardInfo) nfpaHazards[INSTABILITY_HAZARD_KEY]; }
        set { nfpaHazards[INSTABILITY_HAZARD_KEY] = value; }
    }

    public HazardInfo SpecialHazard
    {
        get { return (HazardInfo) nfpaHazards[SPECIAL_HAZARD_KEY]; }
        set { nfpaHazards[SPECIAL_HAZARD_KEY] = value; }
    }

    public string QualifyingDescription
    {
        get { return qualifyingDescription; }
        set { qualifyingDescription = value; }
    }
    private const string HEALTH_HAZARD_KEY = "health";
    private const string FLAMMABILITY_HAZARD_KEY = "flammability";
    private const string INSTABILITY_HAZARD_KEY = "instability";
    private const string SPECIAL_HAZARD_KEY = "special";
    private int nfpaInfoId;
    private int substanceID;
    private Hashtable nfpaHazards = new Hashtable();
    private string qualifyingDescription;
}

/// <summary>
/// Reads menu tool items in display_order; each query uses its own connection, which the helper
/// closes.
/// </summary>
public class ToolItemDao
{
	private const int TOOL_ITEM_ID_COL = 0;
	private const int NAME_COL = 1;
	private const int PPC_NAME_COL = 2;
	private const int ICON_COL = 3;
	private const int TOOL_ID_COL = 4;
	private const int PARENT_ID_COL = 5;

	/// <summary>
	/// Root items are those whose parent_id is null.
	/// </summary>
	public System.Collections.ArrayList GetRootToolItems()
	{
		System.Data.IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		using(System.Data.IDbCommand cmd = conn.CreateCommand())
		{
			cmd.CommandText = "select tool_item_id, name, ppc_name, icon, tool_id, parent_id from tool_item where parent_id is null order by display_order";
			cmd.CommandType = System.Data.CommandType.Text;
			return ExecuteToolItemQuery(conn, cmd);
		}
	}
	
	public System.Collections.ArrayList GetChildToolItems(NavigationItem toolItem)
	{
		System.Data.IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		using(System.Data.IDbCommand cmd = conn.CreateCommand())
		{
			cmd.CommandText = "select tool_item_id, name, ppc_name, icon, tool_id, parent_id from tool_item where parent_id = @parentId order by display_order";
			cmd.CommandType = System.Data.CommandType.Text;

			System.Data.IDbDataParameter param1 = cmd.CreateParameter();
			param1.ParameterName = "@parentId";
			param1.DbType = System.Data.DbType.Int32;
			param1.Direction = System.Data.ParameterDirection.Input;
			param1.Value = toolItem.Id;
			cmd.Parameters.Add(param1);
			
			return ExecuteToolItemQuery(conn, cmd);
		}
	}
	/// <summary>
	/// Returns null when no item has this id.
	/// </summary>
	public NavigationItem GetToolItemById(int toolItemId)
	{
		System.Data.IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		using(System.Data.IDbCommand cmd = conn.CreateCommand())
		{
			cmd.CommandText = "select tool_item_id, name, ppc_name, icon, tool_id, parent_id from tool_item where tool_item_id = @toolItemId order by display_order";
			cmd.CommandType = System.Data.CommandType.Text;

			System.Data.IDbDataParameter param1 = cmd.CreateParameter();
			param1.ParameterName = "@toolItemId";
			param1.DbType = System.Data.DbType.Int32;
			param1.Direction = System.Data.ParameterDirection.Input;
			param1.Value = toolItemId;
			cmd.Parameters.Add(param1);

			System.Collections.ArrayList toolList = ExecuteToolItemQuery(conn, cmd);
			
			if (toolList != null && toolList.Count > 0)
			{
				return (NavigationItem) toolList[0];
			}
			return null;
		}
	}

	/// <summary>
	/// Helper method for above queries.
	/// </summary>
	private System.Collections.ArrayList ExecuteToolItemQuery(System.Data.IDbConnection conn, System.Data.IDbCommand cmd)
	{
		System.Collections.ArrayList toolItemList = new System.Collections.ArrayList();
		System.Data.IDataReader reader = null;

		try
		{
			DatabaseConnection.OpenConnection(conn);
			reader = cmd.ExecuteReader();

		while(reader.Read())
		{
			int toolItemId = (int) reader[TOOL_ITEM_ID_COL];
			string name = (string) reader[NAME_COL];
			string ppcName = DbHelper.GetString(reader, PPC_NAME_COL);

			long size;
			byte[] buffer;

			if(reader.IsDBNull(ICON_COL))
			{
				buffer = null;
			}
			else
			{
				// Passing a null buffer returns the blob length, used to size the array before the
				// real read.
				size = reader.GetBytes(ICON_COL, 0, null, 0, 0);
				buffer = new byte[size];

				reader.GetBytes(ICON_COL, 0, buffer, 0, buffer.Length);
			}
			// A null tool id maps to NavigationItem.NO_TOOL and a null parent to 0.
			int toolType = reader.IsDBNull(TOOL_ID_COL) ? NavigationItem.NO_TOOL : reader.GetInt32(TOOL_ID_COL);
			int parentId = reader.IsDBNull(PARENT_ID_COL) ? 0 : reader.GetInt32(PARENT_ID_COL);
			toolItemList.Add(new NavigationItem(toolItemId, name, ppcName, buffer, toolType, parentId));
		}
		}
		catch(System.Exception e)
		{
			throw new ChartException("Error retrieving tool items.  Query='" + cmd.CommandText + "'", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			if(conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
        return toolItemList;
    }
}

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

/// <summary>
/// Loads user profiles for the login screen in display_order.
/// </summary>
public class ProfileDao
{
	private static string PROFILE_ID = "profile_id";
	private static string NAME = "name";
	
	public ProfileDao()
	{
	}
	
	/**
	 * Retrieves all data columns from profile data table so they can be
	 * used in building iterface user login
	 */
	public System.Collections.ArrayList GetProfiles()
	{
        System.Collections.ArrayList userList = new System.Collections.ArrayList();
        LORVIRA.Wiser.DataAccess.Data.Profile user = null;
        System.Data.IDataReader reader = null;
		
		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				dbcmd.CommandText = "Select * from profile order by display_order";
				dbcmd.CommandType = System.Data.CommandType.Text;

				DatabaseConnection.OpenConnection(dbCon);
				
				reader = dbcmd.ExecuteReader();
			}
			
			while(reader.Read())
			{
				// Column 2 is read as DisplayOrder and column 3 as the icon blob, so the profile
				// table's column order must match.
				int iconStore = 2;

				user = new LORVIRA.Wiser.DataAccess.Data.Profile();

				user.ProfileID = (int) reader[PROFILE_ID];
				user.User = (string) reader[NAME];
				if(! reader.IsDBNull(iconStore))
				{
					user.DisplayOrder = (int) reader[iconStore];
				}

				//evaluate the image data
				long size = reader.GetBytes(3, 0, null, 0, 0);
				byte[] buffer = new byte[size];
				reader.GetBytes(3, 0, buffer, 0, buffer.Length);
				user.Icon = buffer;

				userList.Add(user);

			}// end while loop
		}
		catch(System.Exception e)
		{
			throw new ChartException("Error retrieving profile data!", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
				
			if(dbCon != null)
				DatabaseConnection.CloseConnection(dbCon);
		}
		return userList;
	}
}
