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
