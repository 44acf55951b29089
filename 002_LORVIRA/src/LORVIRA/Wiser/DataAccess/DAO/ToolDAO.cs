/*
 * Looks up one row of the tool table by tool_id and returns a ToolInfo built from its four text
 * columns, or null when no row matches. The connection comes from DbConnectionFactory and is
 * opened just before the command runs. The reader and connection are closed in finally, and any
 * error is wrapped in a DataAccessException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	/// <summary>
	/// Data Access Object for tool info.
	/// </summary>
	public class ToolDAO
	{
        /// <summary>
        /// Find the ToolInfo object for the specified tool id.
        /// </summary>
        /// <param name="toolId">the tool id for which to retrieve the ToolInfo.</param>
        /// <returns>Pointer to the ToolInfo if found</returns>
        public ToolInfo FindToolInfo(int toolId)
        {
            // Declared outside the try so that finally can close whatever was opened.
            IDbConnection conn = null;
            IDataReader dataReader = null;
            ToolInfo toolInfo = null;
            
            try
            {
                string query = "select win_class, ppc_class, web_action, arg from tool " +
                    "where tool_id = @toolId";

                conn = DbConnectionFactory.Instance.GetConnection();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.CommandType = CommandType.Text;

                    IDbDataParameter toolIdParam = cmd.CreateParameter();
                    toolIdParam.ParameterName = "@toolId";
                    toolIdParam.DbType = DbType.Int32;
                    toolIdParam.Direction = ParameterDirection.Input;
                    // The tool id goes in as a typed Int32 parameter.
                    toolIdParam.Value = toolId;
                    cmd.Parameters.Add(toolIdParam);

                    DbConnectionFactory.Open(conn);
                    dataReader = cmd.ExecuteReader();
                }                
                // Only the first row is read, so any further rows with the same tool_id are
                // ignored.
                if (dataReader.Read())
                {
                    // The columns follow the select order: win_class, ppc_class, web_action, arg.
                    // Each is read through QueryUtil.GetString, so NULL columns don't fail a
                    // direct cast.
                    toolInfo = new ToolInfo(toolId, QueryUtil.GetString(dataReader,0),
                        QueryUtil.GetString(dataReader,1),
                        QueryUtil.GetString(dataReader,2),
                        QueryUtil.GetString(dataReader,3));
                }
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error retrieving tool information.",ex);
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
            // Null when no row matches, so callers must check for it.
            return toolInfo;
        }  
	}
}
