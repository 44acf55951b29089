/*
 * Reads substances from a SQLite database and turns rows into Substance, DisplaySubstance,
 * SubstancePackage or IDIdentPair objects, building the SQL text for each lookup. A
 * SubstanceSortOrder picks one of four pre-sorted tables. The same order also picks the selected
 * columns and the searched column, so the row mapper always finds the fields it reads. Listing and
 * counting share one FROM builder and one WHERE builder, so a result count and the pages it
 * describes use the same filter and search conditions. Every query gets a connection from
 * DbConnectionFactory, opens it just before executing, closes the reader and then the connection
 * in a finally block, and wraps errors in DataAccessException.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Common.Util;

// The SQL below has been optimized for mobile devices
// (memory is highly restricted)!!

namespace LORVIRA.Wiser.DataAccess.DAO
{
	/// <summary>
	/// Holds no instance state besides constants; each public method gets, opens and closes its own
	/// connection, so calls do not depend on each other's order.
	/// </summary>
	public class SubstanceDAO
	{
		///More SQL Constants
		private const string SELECT_SQL = "SELECT ";
		/// <summary>
		/// The SQL fragments carry their own surrounding spaces, so callers can append them
		/// directly without adding separators.
		/// </summary>
		private const string FROM_SQL = " FROM ";
		private const string ALIAS_SQL = " AS ";
		private const string WHERE_SQL = " WHERE ";
		private const string AND_SQL = " AND ";
		private const string LIKE_SQL = " LIKE ";
		private const string LIMIT_SQL = " LIMIT ";
		/// <summary>
		/// Used with LIMIT_SQL to form the SQLite "LIMIT offset,count" form; for example startIndex
		/// 40 and size 20 give " LIMIT 40,20", which skips 40 rows and returns the next 20.
		/// </summary>
		private const string LIMIT_SEP_SQL = ",";
		// exploit the fact that % is also a wildcard in SQLite
		private const string WILDCARD_SQL = "%";
		/// <summary>
		/// The wildcard typed by the user; CreateFilteredSearchParameter replaces every occurrence
		/// with WILDCARD_SQL, so "benz*ol" becomes "benz%ol%" once the trailing wildcard is added.
		/// </summary>
		private const string WILDCARD_APP = "*";

		///Substance field SQL Constants
		private const string FLD_DISPLAY_ID = "display_id";
		private const string FLD_PREFIX = "prefix";
		private const string FLD_NAME = "name";
		private const string FLD_BASE_NAME = "base_name";
		private const string FLD_DISPLAY_NAME = "display_name";
		private const string FLD_SUBSTANCE_ID = "substance_id";
		private const string FLD_CAS_NUMBER = "cas_number";
		private const string FLD_IDENTIFIER = "identifier";

		///Optimized Table constants (specific to mobile device)
		private const string ALIAS_TABLE = "sorted_alias";
		/// <summary>
		/// Each sort order maps to exactly one of these tables in GetSortedSubstanceTable; the
		/// alias table has prefix and base_name columns, the other three have display_name and
		/// identifier.
		/// </summary>
		private const string CAS_TABLE = "sorted_cas";
		private const string UNNA_TABLE = "sorted_unna";
		private const string STCC_TABLE = "sorted_stcc";
		private const string SUBSTANCE_TABLE = "substance";

		///Query constants
		private const string SELECT_COUNT_DATA = "COUNT(*)";
		/// <summary>
		/// Every listing and count query names the sorted table by this alias, and
		/// FILTER_JOIN_CONDITION depends on it, so the two must stay in step.
		/// </summary>
		private const string SORTED_TABLE_ALIAS = "sortedTable";
		/// <summary>
		/// Adds the sck alias that FILTER_SET_PREFIX refers to; the join is only appended when a
		/// filter is active, and the WHERE prefix is used under the same condition.
		/// </summary>
		private const string FILTER_JOIN_CONDITION = " INNER JOIN substance_category_key sck ON sortedTable.substance_id = sck.substance_id ";
		private const string FILTER_SET_PREFIX = " sck.substance_category_id in ";
		/// <summary>
		/// Every parameterized query here uses this one name, so a command never carries more than
		/// one parameter.
		/// </summary>
		private const string SEARCH_PARAM_NAME = "@SearchText";

		public SubstanceDAO()
		{
		}

		/// <summary>
		/// Find substances based on the a collection of substance ids.
		/// </summary>
		/// <param name="ids">The ID list</param>
		/// <returns>A collection of substances (IDisplaySubstance) for the specified ids.</returns>
		public ArrayList FindByIDs(ArrayList ids, SubstanceSortOrder order)
		{
			// This overload returns DisplaySubstance objects read from the sorted table chosen by
			// order, while the overload below returns core Substance objects from the substance
			// table.
			String idStr = ListStringConverter.ListToString(ids).ToString();
			return GetByIDs(idStr, GetSortedSubstanceTable(order));
		}

		/// <summary>
		/// Find substances based on the a collection of substance ids.
		/// </summary>
		/// <param name="ids">The ID list</param>
		/// <returns>A collection of substances (ISubstance) for the specified ids.</returns>
		public ArrayList FindByIDs(ArrayList ids)
		{
			IDataReader rs = null;
			StringBuilder idStr = ListStringConverter.ListToString(ids);
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();

			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					// The id list is rendered by ListStringConverter into the text of the IN
					// clause rather than bound as a parameter.
					dbCmd.CommandText = "select * from " + SUBSTANCE_TABLE + " where " + FLD_SUBSTANCE_ID + " in (" + idStr + ")";
					dbCmd.CommandType = CommandType.Text;
					// The connection is opened only after the command is built; the reader then
					// stays in use until the finally block closes it and then the connection.
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				ArrayList substances = new ArrayList();
				while (rs.Read())
				{
					substances.Add(CreateSubstance(rs));
				}
				return substances;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving substance for substance list", ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		/// <summary>
		/// Find all substances.
		/// </summary>
		/// <returns>A collection of substances.</returns>
		public ArrayList FindAll()
		{
			Substance substance = null;
			IDataReader rs = null;
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					dbCmd.CommandText = "select * from substance"; 
					dbCmd.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				ArrayList substances = new ArrayList();
				while (rs.Read())
				{
					substance = CreateSubstance(rs);
					// Marks every returned substance for display, which the id-based lookups do
					// not do.
					substance.ShowInResults = true;
					substances.Add(substance);
				}
				return substances;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving substance for substance list", ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}

				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		public ArrayList FindAllSearchable()
		{
			Substance substance = null;
			IDataReader rs = null;
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					// Keeps only substances linked through substance_category_key to a category
					// named 'Chemical'; GetNumSearchableSubstances counts with the same join, so
					// its number matches the length of this list.
					dbCmd.CommandText = "SELECT * FROM substance s JOIN substance_category_key k ON s.substance_id=k.substance_id JOIN substance_category c ON k.substance_category_id=c.substance_category_id WHERE c.name='Chemical'";

					dbCmd.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				ArrayList substances = new ArrayList();
				while (rs.Read())
				{
					substance = CreateSubstance(rs);
					substance.ShowInResults = true;
					substances.Add(substance);
				}
				return substances;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving substance for searchable substance list", ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}

				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		/// <summary>
		/// Find substances based on the supplied search criteria.
		/// </summary>
		/// <param name="order">The column used to sort the data.</param>
		/// <param name="filter">The filter set.</param>
		/// <param name="searchText">the search string.</param>
		/// <returns>A collection of substances.</returns>
		public ArrayList FindAll(SubstanceSortOrder order, CategoryFilter filter, String searchText)
		{
			// Passing -1 for both range values makes FindAllInRange leave out the LIMIT clause, so
			// every matching row is returned.
			return FindAllInRange(-1, -1, order, filter, searchText);
		}

		/// <summary>
		/// Find substances based on the supplied search criteria.
		/// </summary>
		/// <param name="startIndex">The start index to start the fetch result from.</param>
		/// <param name="size">The number of substances to return.</param>
		/// <param name="order">The column used to sort the data.</param>
		/// <param name="filter">The filter set.</param>
		/// <param name="searchText">the search string.</param>
		/// <returns>A collection of substances.</returns>
		public ArrayList FindAllInRange(int startIndex, int size, SubstanceSortOrder order, CategoryFilter filter, string searchText)
		{
			// The table, the selected columns, the searched column and later the row mapping all
			// follow from the same order value, which keeps the query and CreateDisplaySubstance
			// consistent.
			String sortedTableName = GetSortedSubstanceTable(order);
			StringBuilder sql = new StringBuilder();

			sql.Append(SELECT_SQL);

			// SELECT
			sql.Append(GetSortedColumns(order));

			// FROM
			sql.Append(CreateFilteredFromClause(filter, sortedTableName));

			// WHERE
			sql.Append(CreateFilteredWhereClause(order, filter, searchText)); 
			// LIMIT
			if(startIndex >= 0 && size > 0)
			{
				sql.Append(LIMIT_SQL);
				sql.Append(startIndex);
				sql.Append(LIMIT_SEP_SQL);
				sql.Append(size);
			}

			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			using (IDbCommand dbCmd = connection.CreateCommand())
			{
				dbCmd.CommandText = sql.ToString();
				dbCmd.CommandType = CommandType.Text;
				// The parameter is only added when the WHERE builder emitted @SearchText, which
				// happens under this same non-empty test.
				if (searchText != null && searchText.Length > 0)
				{
					dbCmd.Parameters.Add(CreateFilteredSearchParameter(dbCmd, searchText));
				}

				// GetDisplaySubstances opens the connection, runs the command and closes it again,
				// so the connection is never opened here.
				return GetDisplaySubstances(connection, dbCmd, sortedTableName);
			}
		}

		/// <summary>
		/// Find a substance by id.
		/// </summary>
		/// <param name="id">The id of the substance to find.</param>
		/// <returns>The substance instance.</returns>
		public Substance FindByID(int id)
		{
			Substance substance = null;
			IDataReader rs = null;
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					// The id is an int, so it is written straight into the SQL text.
					dbCmd.CommandText = "select * from " + SUBSTANCE_TABLE + " where " 
						+ FLD_SUBSTANCE_ID + "=" + id;
					dbCmd.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				// Only the first row is read; if no row matches, null is returned.
				if (rs.Read())
				{
					substance = CreateSubstance(rs);
				}
				return substance;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving substance for substance_id=" + id, ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}			
		}

		/// <summary>
		/// Find substances from the substance alias list (searchlist), based on the
		/// supplied search text.
		/// </summary>
		/// <param name="searchText">The search text.</param>
		/// <returns>The collection of substances.</returns>
		public ArrayList FindAllLike(string searchText)
		{
			ArrayList substances = new ArrayList(); 
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			IDataReader rs = null;
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					dbCmd.CommandType = CommandType.Text;
					// Wraps the text in wildcards on both sides, so it matches anywhere, e.g. "ol"
					// becomes "%ol%"; brackets are still stripped by CreateDbStringParameter.
					IDbDataParameter searchParam = CreateDbStringParameter(dbCmd, SEARCH_PARAM_NAME, WILDCARD_SQL + searchText + WILDCARD_SQL);
					dbCmd.Parameters.Add(searchParam);
					// Joins the alias table with the substance table and adds a LIKE test on the
					// prefix and base_name expression against the parameter.
					string sql = GetSubstanceJoinQuery(ALIAS_TABLE) + AND_SQL + FLD_PREFIX + "+" + FLD_BASE_NAME + LIKE_SQL + searchParam.ParameterName;
					dbCmd.CommandText = sql;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				while (rs.Read())
				{
					DisplaySubstance substance = new DisplaySubstance();
					substance.DisplayID = (int)rs[FLD_DISPLAY_ID];
					// Both joined tables have a substance_id column, so the alias table's column
					// is read by its table-qualified name.
					substance.SubstanceID = (int)rs[ALIAS_TABLE + "." + FLD_SUBSTANCE_ID];
					substance.Name = (string)rs[FLD_PREFIX] + (string)rs[FLD_BASE_NAME];
					// Builds the identifier from the substance's CAS number and name; for instance
					// a CAS number A and name B give "A:B".
					substance.Identifier = (string)rs[FLD_CAS_NUMBER] + ":" + (string)rs[FLD_NAME];
					substances.Add(substance);
				}
				return substances;
			}
			catch (Exception)
			{
				// The original exception is not passed on here, unlike most other methods in this
				// class.
				throw new DataAccessException("Error retrieving substances");
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}

				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		/// <summary>
		/// From a list of substance ids get the ids that are not yet associated to a search subject.
		/// </summary>
		/// <param name="idList">the list of substance ids.</param>
		/// <param name="ssID">primary key of search subject</param>
		/// <returns>A list of substance ids that have not been associated with the 
		/// supplied search subject</returns>
		public ArrayList GetSubstancesWithoutSearchValues(ArrayList idList, int ssID)
		{
			ArrayList foundIDs = new ArrayList();
			IDataReader rs = null;
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					// Reads from no_subject, keeping only ids from idList that are recorded for
					// this search subject; the result has no ORDER BY, so its order is not tied to
					// the input order.
					dbCmd.CommandText = "select " + FLD_SUBSTANCE_ID + " from no_subject where search_subject_id=" 
										+ ssID + " and " + FLD_SUBSTANCE_ID + " in (" 
										+ ListStringConverter.ListToString(idList) + ")";
					dbCmd.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				while (rs.Read())
				{
					int substanceId = (int)rs[FLD_SUBSTANCE_ID];
					foundIDs.Add(substanceId);
				}
				return foundIDs;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving substance ids without search "
					+ " values for search subject " + ssID, ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}

				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		/// <summary>
		/// From a list of substance ids get the ids that already have the specified search value.
		/// </summary>
		/// <param name="idList">the list of substance ids.</param>
		/// <param name="svID">primary key of search value</param>
		/// <returns>A list of substance ids that already contain the 
		/// supplied search value</returns>
		public ArrayList GetMatchingSubstancesForSearchValue(ArrayList idList, int svID)
		{
			ArrayList foundIDs = new ArrayList();
			IDataReader rs = null;
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					// Reads from search_index; the returned ids are those of idList that are
					// indexed under this search value id.
					dbCmd.CommandText = "select " + FLD_SUBSTANCE_ID + " from search_index" 
										+ " where search_value_id=" + svID 
										+ " and " + FLD_SUBSTANCE_ID 
										+ " in (" + ListStringConverter.ListToString(idList) + ")";
					dbCmd.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				while (rs.Read())
				{
					int substanceId = (int)rs[FLD_SUBSTANCE_ID];
					foundIDs.Add(substanceId);
				}
				return foundIDs;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving substance ids for search valud=" + svID, ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}

				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

        /// <summary>
        /// Get the number of searchable substances in the database.
        /// </summary>
        /// <returns>The number of searchable substances in the database.</returns>
        public int GetNumSearchableSubstances()
		{
            // Uses the same join and 'Chemical' condition as FindAllSearchable.
            return GetCount("SELECT COUNT(*) FROM substance s JOIN substance_category_key k ON s.substance_id=k.substance_id JOIN substance_category c ON k.substance_category_id=c.substance_category_id WHERE c.name='Chemical'");
		}

        /// <summary>
        /// Get the number of substances matching the filter and search text.
        /// </summary>
        /// <returns>The number of matching substances in the database.</returns>
        public int GetNumFilteredSubstances(SubstanceSortOrder order, CategoryFilter filter, string searchText)
		{
			// Counts with the same FROM and WHERE text as FindAllInRange, so it gives the total
			// number of rows that paging through those results will visit.
			return GetCountForTable(order, filter, searchText);
        }

		/// <summary>
		/// Get the number of core substances.
		/// </summary>
		/// <returns>The number of core substances in the database.</returns>
		public int GetNumCoreSubstances()
		{
			// With no filter and no search text this counts every row of the CAS-sorted table.
			return GetCountForTable(SubstanceSortOrder.CAS_RN, null, null);
		}

		/// <summary>
		/// Get the substance identifiers, based on the list of supplied ids.
		/// </summary>
		/// <param name="ids">The list of ids.</param>
		/// <param name="order">The sort order.</param>
		/// <returns>A list of substance with the specified ids (and their corresponding identifiers).</returns>
		public ArrayList GetIdentifiersByIDs(ArrayList ids, SubstanceSortOrder order)
		{
			ArrayList substances = new ArrayList();
			// Returns an empty list without touching the database, so no query with an empty IN
			// list is built.
			if (ids.Count == 0)
			{
				return substances;
			}
			IDataReader rs = null;
			StringBuilder idStr = ListStringConverter.ListToString(ids);
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					String sortedTableName = GetSortedSubstanceTable(order);
					// Sorted by the identifier column, so the returned pairs follow identifier
					// order, not the order of ids.
					dbCmd.CommandText = "select " 
						+ FLD_SUBSTANCE_ID + ", " + FLD_IDENTIFIER 
						+ " from " + sortedTableName 
						+ " WHERE " + FLD_SUBSTANCE_ID 
						+ " IN (" + idStr + ")"
						+ " ORDER BY " + FLD_IDENTIFIER;
					dbCmd.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				while (rs.Read())
				{
					IDIdentPair idIdent = new IDIdentPair();
					idIdent.Identifier = (string)rs[FLD_IDENTIFIER];
					idIdent.SubstanceID = (int)rs[FLD_SUBSTANCE_ID];
					substances.Add(idIdent);
				}
				return substances;
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving identifier for substances", ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		/// <summary>
		/// Get an identifier by its identifier.
		/// </summary>
		/// <param name="id">The substanceId of the identifier to find.</param>
		/// <param name="order">The sort order.</param>
		/// <returns>An identifier instance.</returns>
		public string GetIdentifierByID(int id, SubstanceSortOrder order)
		{
			IDataReader rs = null;
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					String sortedTableName = GetSortedSubstanceTable(order);
					dbCmd.CommandText = "select " + FLD_IDENTIFIER + " from " + sortedTableName
						+ " WHERE " + FLD_SUBSTANCE_ID + "=" + id;
					dbCmd.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				// Returns the identifier of the first matching row, or null when the id is not in
				// the chosen table.
				if (rs.Read())
				{
					string identifier = (string)rs[FLD_IDENTIFIER];
					return identifier;
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving identifier for substance_id=" + id , ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		/// <summary>
		/// Finds the row by display_id in the sorted table for searchType, joined with its core
		/// substance row; no parameter is needed because the id is an int.
		/// </summary>
		public SubstancePackage FindPackage(SubstanceSortOrder searchType, int displayId)
		{
			string tableNameToSearch = GetSortedSubstanceTable(searchType);
			string query = GetSubstanceJoinQuery(tableNameToSearch) + AND_SQL + FLD_DISPLAY_ID + "=" + displayId;
			return FindPackageHelper(query, tableNameToSearch, null, null);
		}

		/// <summary>
		/// Looks up a single substance by an exact match (equals, not LIKE) on the search text in
		/// the table for searchType.
		/// </summary>
		public SubstancePackage FindPackage(SubstanceSortOrder searchType, string searchText)
		{
			string tableNameToSearch = GetSortedSubstanceTable(searchType);
			string query = GetSubstanceJoinQuery(tableNameToSearch) + AND_SQL;
			if (searchType.Equals(SubstanceSortOrder.Name))
			{
				// For names the match is against the prefix and base_name expression instead of
				// the identifier column.
				query = query + FLD_PREFIX + "+" + FLD_BASE_NAME;
			}
			else if (searchType.Equals(SubstanceSortOrder.STCC))
			{
				// STCC text is normalized to the spaced grouping: spaces are removed, then a space
				// goes after the second character and another after the fifth.
				searchText = searchText.Replace(" ", "");
				if (searchText.Length > 5)
				{
					// For example "4910123" becomes "49 101 23".
					searchText = searchText.Substring(0, 2) + " " + searchText.Substring(2, 3) + " " + searchText.Substring(5);
				}
				else if (searchText.Length > 2)
				{
					// For example "4910" becomes "49 10"; text of one or two characters is left
					// unchanged.
					searchText = searchText.Substring(0, 2) + " " + searchText.Substring(2);
				}
				query = query + FLD_IDENTIFIER;
			}
			else
			{
				query = query + FLD_IDENTIFIER;
			}

			query = query + "=" + SEARCH_PARAM_NAME;
			return FindPackageHelper(query, tableNameToSearch, SEARCH_PARAM_NAME, searchText);
		}

		///////PRIVATE
		private SubstancePackage FindPackageHelper(string query, string sortedTableName, string queryParamName, string queryParamValue)
		{
			// Runs a join query and maps its first row into both a core Substance and a
			// DisplaySubstance; returns null when no row matches and ignores any further rows.
			IDataReader rs = null;
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			try
			{
				using (IDbCommand dbCmd = connection.CreateCommand())
				{
					dbCmd.CommandText = query;
					dbCmd.CommandType = CommandType.Text;
					if(queryParamName != null)
					{
						// The parameter is optional because the display-id lookup embeds its value
						// in the SQL text.
						dbCmd.Parameters.Add(CreateDbStringParameter(dbCmd, queryParamName, queryParamValue));
					}
					DbConnectionFactory.Open(connection);
					rs = dbCmd.ExecuteReader();
				}
				SubstancePackage substance = null;
				if (rs.Read())
				{
					substance = new SubstancePackage();
					// fromJoin is true because the query joins two tables that both carry
					// substance_id, so the core table's qualified column is read.
					substance.CoreSubstance = CreateSubstance(rs, true);
					substance.DisplaySubstance = CreateDisplaySubstance(sortedTableName, rs, true);
				}

				return substance;
			}
			catch (Exception)
			{
				throw new DataAccessException("Error retrieving substance");
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
				if (connection != null)
				{
					DbConnectionFactory.Close(connection);
				}
			}
		}

		/// <summary>
		/// Get the number of substances in the specified table.
		/// </summary>
		/// <param name="order">The table name ordering.</param>
		/// <param name="filter">The filter set.</param>
		/// <param name="searchText">the search string.</param>
		/// <returns>The number of substances in the database.</returns>
		private int GetCountForTable(SubstanceSortOrder order, CategoryFilter filter, string searchText)
		{
			string tableName = GetSortedSubstanceTable(order);
			StringBuilder sql = new StringBuilder();
			// The result is "SELECT COUNT(*) FROM <table> AS sortedTable", then the optional
			// category join, then the optional WHERE text.
			sql.Append(SELECT_SQL);
			sql.Append(SELECT_COUNT_DATA);
			sql.Append(CreateFilteredFromClause(filter, tableName));
			sql.Append(CreateFilteredWhereClause(order, filter, searchText));

			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			using (IDbCommand dbCmd = connection.CreateCommand())
			{
				dbCmd.CommandText = sql.ToString();
				dbCmd.CommandType = CommandType.Text;
				if(searchText != null && searchText.Length > 0)
				{
					dbCmd.Parameters.Add(CreateFilteredSearchParameter(dbCmd, searchText));
				}

				return GetCount(connection, dbCmd);
			}
		}

		/// <summary>
		/// Wraps a fixed SQL text in a command and hands it to the overload below, which opens and
		/// closes the connection.
		/// </summary>
		private int GetCount(string query)
		{
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			using (IDbCommand dbCmd = connection.CreateCommand())
			{
				dbCmd.CommandText = query;
				dbCmd.CommandType = CommandType.Text;
				
				return GetCount(connection, dbCmd);
			}	
		}

		/// <summary>
		/// Expects the command to return one row whose first column is the count; if there is no
		/// row the result is 0.
		/// </summary>
		private int GetCount(IDbConnection dbConn, IDbCommand dbCmd)
		{
			long count = 0;
			IDataReader rs = null;
			try
			{
				DbConnectionFactory.Open(dbConn);
				rs = dbCmd.ExecuteReader(CommandBehavior.SingleRow);
				if (rs.Read())
				{
					// SQLite returns COUNT(*) as a 64-bit integer, so it is unboxed as long and
					// then narrowed; a value too large for int throws OverflowException, which is
					// wrapped like any other error.
					count = (long) rs[0];
				}
				return Convert.ToInt32(count);
			}
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving count for query '" + dbCmd.CommandText + "'", ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
				if (dbConn != null)
				{
					DbConnectionFactory.Close(dbConn);
				}
			}
		}

		/// <summary>
		/// The ids string is placed as-is in the IN clause, so it must already be a comma-separated
		/// list.
		/// </summary>
		private ArrayList GetByIDs(String ids, String tableName)
		{
			String query = "select * from " 
				+ tableName
				+ " where " + FLD_SUBSTANCE_ID + " in (" + ids + ")";
			return GetDisplaySubstances(query, tableName);
		}

		private ArrayList GetDisplaySubstances(String query, String tableName)
		{
			IDbConnection connection = DbConnectionFactory.Instance.GetConnection();
			using (IDbCommand dbCmd = connection.CreateCommand())
			{
				dbCmd.CommandText = query;
				dbCmd.CommandType = CommandType.Text;

				return GetDisplaySubstances(connection, dbCmd, tableName);
			}
		}

		/// <summary>
		/// Opens the connection itself and always closes it in finally, so callers pass it unopened
		/// and must not reuse it afterwards.
		/// </summary>
		private ArrayList GetDisplaySubstances(IDbConnection dbConn, IDbCommand dbCmd, String tableName)
		{
			ArrayList substances = new ArrayList();
			IDataReader rs = null;
			try
			{
				DbConnectionFactory.Open(dbConn);
				rs = dbCmd.ExecuteReader();
				while (rs.Read())
				{
					// tableName tells the mapper which columns the rows have; it must be the same
					// table the query selected from.
					substances.Add(CreateDisplaySubstance(tableName, rs));
				}
			} 
			catch (Exception ex)
			{
				throw new DataAccessException("Error retrieving substances in the table " + tableName, ex);
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
				if (dbConn != null)
				{
					DbConnectionFactory.Close(dbConn);
				}
			}
			return substances;
		}

		private string GetSubstanceJoinQuery(string sortedTableName)
		{
			// Produces "SELECT * FROM <table>, substance WHERE
			// <table>.substance_id=substance.substance_id", so callers extend it with AND
			// conditions.
			return SELECT_SQL + "*" + FROM_SQL + sortedTableName
				+ ", " + SUBSTANCE_TABLE
				+ WHERE_SQL + sortedTableName + "." + FLD_SUBSTANCE_ID + "=" + SUBSTANCE_TABLE + "." + FLD_SUBSTANCE_ID;
		}
	
		private string GetSortedSubstanceTable(SubstanceSortOrder order)
		{
			switch (order)
			{
				case SubstanceSortOrder.Name:
					return ALIAS_TABLE;
				case SubstanceSortOrder.CAS_RN:
					return CAS_TABLE;
				case SubstanceSortOrder.STCC:
					return STCC_TABLE;
				case SubstanceSortOrder.UN_NA:
					return UNNA_TABLE;
				// Any other order value gives null, and no table name ends up in the SQL built
				// from it.
				default:
					return null;
			}
		}

		private string GetSortedIdentifierColumn(SubstanceSortOrder order)
		{
			switch (order)
			{
				case SubstanceSortOrder.Name:
					// Name searches match on base_name only, so a search without the prefix still
					// finds prefixed names.
					return FLD_BASE_NAME;
				case SubstanceSortOrder.CAS_RN:
				case SubstanceSortOrder.STCC:
				case SubstanceSortOrder.UN_NA:
				default:
					return FLD_IDENTIFIER;
			}
		}

		private string GetSortedColumns(SubstanceSortOrder order)
		{
			// Stays empty for an order not listed below, leaving no column list after SELECT.
			string sortedColumn = "";
			switch (order)
			{
				case SubstanceSortOrder.Name:
					// The alias table provides base_name and prefix, which CreateDisplaySubstance
					// reads for that table.
					sortedColumn = SORTED_TABLE_ALIAS + "." + FLD_DISPLAY_ID
								+ "," + SORTED_TABLE_ALIAS + "." + FLD_SUBSTANCE_ID
								+ "," + SORTED_TABLE_ALIAS + "." + FLD_BASE_NAME
								+ "," + SORTED_TABLE_ALIAS + "." + FLD_PREFIX;
					break;

				case SubstanceSortOrder.CAS_RN:
				case SubstanceSortOrder.STCC:
				case SubstanceSortOrder.UN_NA:
					// The other three tables provide display_name and identifier, which
					// CreateDisplaySubstance reads for them.
					sortedColumn = SORTED_TABLE_ALIAS + "." + FLD_DISPLAY_ID
								+ "," + SORTED_TABLE_ALIAS + "." + FLD_SUBSTANCE_ID
								+ "," + SORTED_TABLE_ALIAS + "." + FLD_DISPLAY_NAME
								+ "," + SORTED_TABLE_ALIAS + "." + FLD_IDENTIFIER;
					break;
			}
			return sortedColumn;
		}

		private String CreateFilteredFromClause(CategoryFilter filter,
			String tableName)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(FROM_SQL);
			sql.Append(tableName);
			sql.Append(ALIAS_SQL);
			sql.Append(SORTED_TABLE_ALIAS);
			// append substance_category_key table onto clause if we are filtering records
			if (filter != null && filter.Active)
			{
				sql.Append(FILTER_JOIN_CONDITION);
			}
			return sql.ToString();
		}

		private String CreateFilteredWhereClause(SubstanceSortOrder order, 
			CategoryFilter filter, string searchText)
		{
			StringBuilder sql = new StringBuilder();
			bool isFiltering = filter != null && filter.Active;
			bool isSearching = searchText != null && searchText.Length > 0;
			// Returns an empty string when there is neither a filter nor search text, so the query
			// has no WHERE clause.
			if (isFiltering || isSearching)
			{
				bool anyPressent = false;
				sql.Append(WHERE_SQL);
				// if filtering by category subset, create clause
				if (isFiltering)
				{
					// The id set text comes from the filter; it is appended directly after "in".
					sql.Append(FILTER_SET_PREFIX);
					sql.Append(filter.GetStrIdSet());
					anyPressent = true;
				}
				// if search string was entered, create where clause
				if (isSearching)
				{
					if (anyPressent)
					{
						// With both parts the clause reads " WHERE  sck.substance_category_id in
						// <set> AND identifier LIKE @SearchText" (or base_name for name order).
						sql.Append(AND_SQL);
					}
					sql.Append(GetSortedIdentifierColumn(order));
					sql.Append(LIKE_SQL);
					sql.Append(SEARCH_PARAM_NAME);
					anyPressent = true;
				}
			}
			return sql.ToString();
		}

		private IDbDataParameter CreateFilteredSearchParameter(IDbCommand dbCmd, string searchText)
		{
			// create parameter sql clause
			string searchString = searchText.Replace(WILDCARD_APP, WILDCARD_SQL);
			// Appends a trailing wildcard, so the search is a prefix match; "ace" becomes "ace%".
			return CreateDbStringParameter(dbCmd, SEARCH_PARAM_NAME, searchString + WILDCARD_SQL);
		}

		private IDbDataParameter CreateDbStringParameter(IDbCommand dbCmd, 
			string paramName, string paramValue)
		{
			// remove any brackets that actual exist in the actual search name (only cas rn, stcc, & unna table
			// may contain brackets, but didn't want special case bracket searching for these tables, so
			// this search parameter hack was used)
			paramValue = paramValue.Replace("[", "");

			IDbDataParameter dbParam = dbCmd.CreateParameter();
			dbParam.ParameterName = paramName;
			dbParam.DbType = DbType.String;
			dbParam.Direction = ParameterDirection.Input;
			dbParam.Value = paramValue;
			return dbParam;
		}

		private Substance CreateSubstance(IDataReader dataRdr)
		{
			return CreateSubstance(dataRdr, false);
		}

		/// <summary>
		/// fromJoin selects the table-qualified substance_id column, needed when the row comes from
		/// a join with a sorted table that has its own substance_id.
		/// </summary>
		private Substance CreateSubstance(IDataReader dataRdr, bool fromJoin)
		{
			Substance substance = new Substance();

			String fieldName = FLD_SUBSTANCE_ID;
			if(fromJoin)
			{
				fieldName = SUBSTANCE_TABLE + "." + fieldName;
			}
			substance.SubstanceID = (int)dataRdr[fieldName];
			substance.Name = (string)dataRdr[FLD_NAME];
			substance.CASNumber = (string)dataRdr[FLD_CAS_NUMBER];

			return substance;
		}

		private DisplaySubstance CreateDisplaySubstance(string tableName, IDataReader dataRdr)
		{
			return CreateDisplaySubstance(tableName, dataRdr, false);
		}

		private DisplaySubstance CreateDisplaySubstance(string tableName, IDataReader dataRdr, bool fromJoin)
		{
			DisplaySubstance dispSubstance = new DisplaySubstance();
			dispSubstance.DisplayID = (int)dataRdr[FLD_DISPLAY_ID];
			
			String fieldName = FLD_SUBSTANCE_ID;
			if(fromJoin)
			{
				fieldName = SUBSTANCE_TABLE + "." + fieldName;
			}
			dispSubstance.SubstanceID = (int)dataRdr[fieldName];

			// Alias-table rows have no identifier or display_name column, so the name is built
			// from prefix and base_name instead.
			if(ALIAS_TABLE.Equals(tableName))
			{
				// The prefix is held in Identifier only for the test below.
				dispSubstance.Identifier = (string)dataRdr[FLD_PREFIX];
				if (dispSubstance.Identifier != null && !dispSubstance.Identifier.Equals(""))
				{
					// With a non-empty prefix, e.g. "p-" and "Xylene", Name becomes "p-Xylene" and
					// Identifier is cleared to null.
					dispSubstance.Name = dispSubstance.Identifier + (string)dataRdr[FLD_BASE_NAME];
					dispSubstance.Identifier = null;
				}
				else
				{
					// With an empty prefix, Name is just base_name and Identifier keeps the empty
					// prefix value.
					dispSubstance.Name = (string)dataRdr[FLD_BASE_NAME];
				}
			}
			else
			{
				dispSubstance.Name = (string)dataRdr[FLD_DISPLAY_NAME];
				dispSubstance.Identifier = (string)dataRdr[FLD_IDENTIFIER];
			}
			return dispSubstance;
		}

		/// <summary>
		/// One row of GetIdentifiersByIDs: a substance id and its identifier in the chosen sorted
		/// table.
		/// </summary>
		public class IDIdentPair
		{
			private int substanceID;
			private string identifier;

			public int SubstanceID
			{
				get {return substanceID;}
				set {substanceID = value;}
			}

			public string Identifier
			{
				get {return identifier;}
				set {identifier = value;}
			}
		}

	}
}
