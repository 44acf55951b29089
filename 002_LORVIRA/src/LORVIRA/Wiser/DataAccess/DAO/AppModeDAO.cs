/*
 * Reads every application mode row, ordered by filter_display_order, into a list of AppModeTdc
 * objects. Each is built from the id, name, filter name, short filter name and generic flag, and
 * any failure during the query is rethrown as a DataAccessException.
 */
using System;
using System.Data;
using System.Collections;

using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class AppModeDAO
	{
		public AppModeDAO()
		{
		}

		public ArrayList RetrieveModes() {
			ArrayList modes = new ArrayList();
			IDbConnection l_conn = DbConnectionFactory.Instance.GetConnection();			
			IDataReader reader = null;
			
			try {				
				using (IDbCommand queryCommand = l_conn.CreateCommand()) {
					queryCommand.CommandText = "select mode_id, name, filter_name, short_filter_name, is_generic from mode order by filter_display_order";
					queryCommand.CommandType = CommandType.Text;
	
					DbConnectionFactory.Open(l_conn);
	
					reader = queryCommand.ExecuteReader();
				}

				while (reader.Read()) {
					// Only short_filter_name may be NULL, and it becomes null. The other columns
					// are cast directly, so a NULL in any of them fails and is wrapped.
					modes.Add(new AppModeTdc((int)reader[0], (string)reader[1], (string)reader[2], (reader.IsDBNull(3) ? null : (string)reader[3]),
						(bool)reader[4]));
				}

			} catch (Exception e) {
				throw new DataAccessException("Error retrieving modes.",e);
			} finally {
				if (reader != null)
					reader.Close();
				if (l_conn != null)
					DbConnectionFactory.Close(l_conn);
			}

			return modes;
		}
	}
}
