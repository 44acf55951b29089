using System;
using System.Data;

public class ToolLoader
{
	/// <summary>
	/// Retrieves a tool by id
	/// </summary>
	/// <param name="id">Tool id</param>
	/// <returns>Tool object</returns>
	/// <exception cref="ChartException">Thrown when error occurs</exception>
	public ToolEntry LoadTool(int id)
	{
		// Declared outside the try so the finally block can close whatever was opened, even if the
		// query throws.
		IDbConnection conn=null;
		IDataReader reader=null;
		ToolEntry tool=null;

		try
		{
			conn = DatabaseConnection.Instance.GetConnection();
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText="select win_class, ppc_class, web_action, arg, reuse_hash_code from tool where tool_id = @toolId";
				cmd.CommandType = CommandType.Text;

				IDbDataParameter parm = cmd.CreateParameter();
				parm.ParameterName = "@toolId";
				parm.DbType=DbType.Int32;
				parm.Direction=ParameterDirection.Input;
				parm.Value = id;

				cmd.Parameters.Add(parm);

				// Open connection and data reader just before we actually will use it
				DatabaseConnection.OpenConnection(conn);
				// Execute and return the data reader
				reader = cmd.ExecuteReader();
			}

			// Only the first row is used; if no tool has this id, null is returned rather than an
			// exception being thrown.
			if (reader.Read())
			{
				tool = new ToolEntry(id,DbHelper.GetString(reader,0),
					DbHelper.GetString(reader,1),
					DbHelper.GetString(reader,2),
					DbHelper.GetString(reader,3),
					reader.GetInt32(4));
			}
		}
		catch (Exception e)
		{
			// Every failure, including a null column read as an int, reaches the caller as a
			// ChartException.
			throw new ChartException("Error retrieving tool information.", e);
		}
		finally
		{
			if (reader != null)
				reader.Close();

			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
		return tool;
	}
}
