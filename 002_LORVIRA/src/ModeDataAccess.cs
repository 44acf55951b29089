/*
 * Reads the mode table into AppModeTdc objects. GetModes returns all rows in filter_display_order,
 * and GetMode returns the row with a given id, or null when there is none. Each call opens a
 * connection from the DatabaseConnection singleton, closes the reader and then the connection in
 * finally, and wraps any failure in a ChartException.
 */
using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Reads the application modes.
/// </summary>
public class ModeDataAccess
{
	public ModeDataAccess()
	{
	}

	#region public methods -----------------------------
	//*************************************
	public ArrayList GetModes()
	{
		ArrayList modes = new ArrayList();
		// The connection is fetched before the try, so a failure there is not wrapped in a
		// ChartException.
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		IDataReader rows = null;
		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "select mode_id, name, filter_name, short_filter_name, is_generic from mode order by filter_display_order";
				cmd.CommandType = CommandType.Text;
				DatabaseConnection.OpenConnection(conn);
				rows = cmd.ExecuteReader();
			}
			while (rows.Read())
			{
				string shortFilterName;
				// short_filter_name may be null and then becomes a null string. The other columns
				// are cast directly, so a null in any of them, or an is_generic value that is not
				// a boolean, fails the cast and ends as a ChartException.
				if (!rows.IsDBNull(3))
				{
					shortFilterName = (string)rows[3];
				}
				else
				{
					shortFilterName = null;
				}
				modes.Add(new AppModeTdc((int)rows[0], (string)rows[1], (string)rows[2], shortFilterName, (bool)rows[4]));
			}
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving modes.", e);
		}
		finally
		{
			if (rows != null) rows.Close();
			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
		return modes;
	}

	//*************************************
	public AppModeTdc GetMode(int modeId)
	{
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		IDataReader rows = null;
		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "select mode_id, name, filter_name, short_filter_name, is_generic from mode where mode_id = @mode_id order by filter_display_order";
				cmd.CommandType = CommandType.Text;

				IDbDataParameter pMode = cmd.CreateParameter();
				pMode.ParameterName = "mode_id";
				pMode.Value = modeId;
				pMode.DbType = DbType.Int32;
				cmd.Parameters.Add(pMode);

				DatabaseConnection.OpenConnection(conn);
				rows = cmd.ExecuteReader();
			}

			string shortFilterName;
			AppModeTdc mode = null;
			// Only the first row is read. With no matching row, the method returns null.
			if (rows.Read())
			{
				if (!rows.IsDBNull(3))
				{
					shortFilterName = (string)rows[3];
				}
				else
				{
					shortFilterName = null;
				}
				mode = new AppModeTdc((int)rows[0], (string)rows[1], (string)rows[2], shortFilterName, (bool)rows[4]);
			}
			return mode;
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving mode.", e);
		}
		finally
		{
			if (rows != null) rows.Close();
			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
	}
	#endregion
}
