/*
 * Reads tool menu items from the tool_item table into ToolItem objects. Top-level items are rows
 * with no parent_id, children are found by their parent's id, and both lists come back in
 * display_order. Each public method builds a command on a DbConnectionFactory connection and hands
 * it to RetrieveToolItems. That method opens the connection, turns each row into a ToolItem, and
 * always closes the reader and the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;


namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class ToolItemDao
    {
        /// <summary>
        /// Ordinals into the select list, which has the same column order in both queries.
        /// Reordering either select list means changing these.
        /// </summary>
        private const int TOOL_ITEM_ID_COL = 0;
		private const int NAME_COL = 1;
		private const int PPC_NAME_COL = 2;
		private const int ICON_COL = 3;
		private const int TOOL_ID_COL = 4;
  
        /// <summary>
        /// Retrieves top level WISER tool items ordered by display_order
        /// </summary>
        /// <returns>ArrayList of ToolItem types</returns>
        public ArrayList RetrieveTopLevelItems()
        {
            // The connection is not opened here; RetrieveToolItems opens and closes it.
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();
			
            string    query = "select tool_item_id, name, ppc_name, icon, tool_id " +
                              "from tool_item " +
                              "where parent_id is null " +
                              "order by display_order";
				
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandType = CommandType.Text;

                // The command is disposed when the using block ends, after RetrieveToolItems has
                // read all rows and closed the connection.
                return RetrieveToolItems(conn, cmd);
            }                
        }

        /// <summary>
        /// Finds all children of the specified parent item ordered by display_order
        /// </summary>
        /// <param name="item">Parent ToolItem </param>
        /// <returns>ArrayList of child ToolItem objects</returns>
        public ArrayList FindChildren(ToolItem item)
        {
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select tool_item_id, name, ppc_name, icon, tool_id " +
                                  "from tool_item " +
                                  "where parent_id = @parentId " +
                                  "order by display_order";
                cmd.CommandType = CommandType.Text;

                // The parent id goes in as a typed Int32 parameter rather than being joined into
                // the SQL text.
                IDbDataParameter parentIdParam = cmd.CreateParameter();
                parentIdParam.ParameterName = "@parentId";
                parentIdParam.DbType = DbType.Int32;
                parentIdParam.Direction = ParameterDirection.Input;
                parentIdParam.Value = item.Id;
                cmd.Parameters.Add(parentIdParam);

                return RetrieveToolItems(conn, cmd);
            }           
        }

        /// <summary>
        /// Execute the specified query command and retrieve tool items.
        /// </summary>
        /// <param name="dbConn">the db connection to be used.</param>
        /// <param name="dbCmd">the query command</param>
        /// <returns>ArrayList of ToolItems found</returns>
        private ArrayList RetrieveToolItems(IDbConnection dbConn, IDbCommand dbCmd)
        {
            ArrayList childrenList = new ArrayList();
            IDataReader dataReader = null;

			try 
			{
                // Opening here gives both callers one open and close path, and finally closes even
                // when a read fails.
                DbConnectionFactory.Open(dbConn);
                dataReader = dbCmd.ExecuteReader();

				while (dataReader.Read()) 
				{
					// Direct casts mean tool_item_id and name must not be NULL. A NULL ppc_name
					// goes through QueryUtil.GetString instead.
					int id = (int)dataReader[TOOL_ITEM_ID_COL];
					string name = (string)dataReader[NAME_COL];
					string ppcName = QueryUtil.GetString(dataReader, PPC_NAME_COL);
                    long bytesRead;
                    byte[] iconBytes;

                    // A NULL icon gives ToolItem a null array. Otherwise the first GetBytes call,
                    // with a null buffer, returns the blob length, and the second fills a buffer
                    // of exactly that size.
                    if (dataReader.IsDBNull(ICON_COL))
                    {
                        iconBytes = null;
                    }
                    else
                    {
                        // Determine how big to make the byte array
                        bytesRead = dataReader.GetBytes(ICON_COL, 0, null, 0, 0);

                        // create byte array of that size
                        iconBytes = new byte[bytesRead];

                        // fill the array by reading bytes from dataReader
                        dataReader.GetBytes(ICON_COL, 0, iconBytes, 0, iconBytes.Length);
                    }
                    
                    // A NULL tool_id becomes ToolItem.NO_TOOL.
                    int toolId = dataReader.IsDBNull(TOOL_ID_COL) ? ToolItem.NO_TOOL : dataReader.GetInt32(TOOL_ID_COL);
                        
					childrenList.Add(new ToolItem(id, name, ppcName, iconBytes, toolId));
				}
			} 
            catch (Exception ex)
            {
                // The message carries the query text, which tells which of the two queries failed.
                // Parameter values are not included.
                throw new DataAccessException("Error retrieving tool items.  Query='" +
                    dbCmd.CommandText + "'", ex); 
            }
            finally
            {
                // The reader is closed before the connection it reads from.
                if(dataReader != null)
                {
                    dataReader.Close();
                }

                if (dbConn != null)
                {
                    DbConnectionFactory.Close(dbConn);
                }
            }

			// Empty when no rows match.
			return childrenList;
        }
	}

	
}
