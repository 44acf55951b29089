/// <summary>
/// Reads search values and the search_index links between substances and values. Three methods turn
/// full search_value rows into SearchValue objects using the same per-column mapping: nullable
/// columns are checked for DBNull, and any that are NULL are left unset. The other two methods map
/// search_index rows to SubstanceSearchLink objects or return value texts for one substance. Each
/// method takes a connection from the DatabaseConnection singleton and opens it just before
/// executing. It returns from inside try, and finally then closes the reader and the connection.
/// Failures are rethrown as ChartException.
/// </summary>
public class SearchValueDao
{
	/// <summary>
	/// These column names are used both to build SQL text and to index the reader by name, so each
	/// must match the table column exactly.
	/// </summary>
	private static string SEARCH_VALUE_ID = "search_value_id";
	private static string SEARCH_SUBJECT_ID = "search_subject_id";
	private static string SEARCH_VALUE = "value";
	private static string PARENT_SEARCH_VALUE_ID = "parent_search_value_id";
	private static string DISPLAY_ORDER = "display_order";
	private static string SUBSTANCE_ID = "substance_id";
	
	public SearchValueDao()
	{
	}
	
	public System.Collections.ArrayList GetSearchIndexEntries()
	{
		System.Collections.ArrayList searchValueSubjList = new System.Collections.ArrayList();
		
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbConn = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand cmd = dbConn.CreateCommand())
			{
				// There is no WHERE clause, so every search_index row is loaded into memory.
				cmd.CommandText = "SELECT " + SUBSTANCE_ID + ", " + SEARCH_VALUE_ID + " FROM search_index";
				cmd.CommandType = System.Data.CommandType.Text;
				DatabaseConnection.OpenConnection(dbConn);
				reader = cmd.ExecuteReader();
			}
			while(reader.Read())
			{
				SubstanceSearchLink subVal = new SubstanceSearchLink();
				subVal.SubstanceId = (int)reader[SUBSTANCE_ID];
				// A NULL search_value_id leaves SearchValueId unset on the link instead of failing
				// the int cast.
				if(reader[SEARCH_VALUE_ID] != System.DBNull.Value)
					subVal.SearchValueId = (int)reader[SEARCH_VALUE_ID];
				
				searchValueSubjList.Add(subVal);
			}
			// Returning inside try still runs finally, so the reader and connection are closed
			// before the caller receives the list.
			return searchValueSubjList;
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving search_values!", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbConn != null)
				DatabaseConnection.CloseConnection(dbConn);
		}
	}
	
	public System.Collections.ArrayList GetSearchValuesBySubject(LORVIRA.Wiser.DataAccess.Data.SearchSubject searchSubject)
	{
		System.Collections.ArrayList searchValList = new System.Collections.ArrayList();
		
		LORVIRA.Wiser.DataAccess.Data.SearchValue searchVal = null;
		System.Data.IDataReader reader = null;
		
		System.Data.IDbConnection dbConn = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand cmd = dbConn.CreateCommand())
			{
				// SELECT * works here because columns are read by name below, not by position.
				cmd.CommandText = "SELECT * FROM search_value WHERE search_subject_id=@searchSubjectId" +
					" ORDER BY " + DISPLAY_ORDER;
				cmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = cmd.CreateParameter();
				param.ParameterName = "@searchSubjectId";
				param.Value = searchSubject.SearchSubjectID;
				cmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbConn);
				reader = cmd.ExecuteReader();
			}
			while(reader.Read())
			{
				searchVal = new LORVIRA.Wiser.DataAccess.Data.SearchValue();
				searchVal.SearchValueID = (int) reader[SEARCH_VALUE_ID];
				searchVal.SearchSubjectID = (int) reader[SEARCH_SUBJECT_ID];
				// Parent id and display order may be NULL and are then left unset. The value
				// column is cast directly, so a NULL there fails the cast and surfaces as
				// ChartException.
				if(reader[PARENT_SEARCH_VALUE_ID] != System.DBNull.Value)
					searchVal.ParentSearchValueID = (int)
						reader[PARENT_SEARCH_VALUE_ID];
				searchVal.SearchValueName = (string) reader[SEARCH_VALUE];
				if(reader[DISPLAY_ORDER] != System.DBNull.Value)
					searchVal.DisplayOrder = (int)
						reader[DISPLAY_ORDER];
				
				searchValList.Add(searchVal);
			}
			return searchValList;
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving search_values!", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbConn != null)
				DatabaseConnection.CloseConnection(dbConn);
		}
	}
	
	public System.Collections.ArrayList GetSearchValuesByType(LORVIRA.Wiser.DataAccess.Data.SearchSubjectType searchSubjectType)
	{
		System.Collections.ArrayList searchValList = new System.Collections.ArrayList();
		
		LORVIRA.Wiser.DataAccess.Data.SearchValue searchVal = null;
		System.Data.IDataReader reader = null;
		
		System.Data.IDbConnection dbConn = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand cmd = dbConn.CreateCommand())
			{
				// DISTINCT over sv.* returns each search_value row once, even if the join matches
				// it more than once.
				cmd.CommandText = "SELECT DISTINCT sv.* FROM search_value sv INNER JOIN search_subject ss " +
					"ON sv." + SEARCH_SUBJECT_ID + " = ss." + SEARCH_SUBJECT_ID + " " +
					"WHERE search_subject_type_id=@searchSubjectTypeId" +
					" ORDER BY sv." + DISPLAY_ORDER;
				cmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = cmd.CreateParameter();
				param.ParameterName = "@searchSubjectTypeId";
				// The enum is cast to int, so its numeric value is bound and compared with
				// search_subject_type_id.
				param.Value = (int) searchSubjectType;
				cmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbConn);
				reader = cmd.ExecuteReader();
			}
			while(reader.Read())
			{
				searchVal = new LORVIRA.Wiser.DataAccess.Data.SearchValue();
				searchVal.SearchValueID = (int) reader[SEARCH_VALUE_ID];
				searchVal.SearchSubjectID = (int) reader[SEARCH_SUBJECT_ID];
				if(reader[PARENT_SEARCH_VALUE_ID] != System.DBNull.Value)
					searchVal.ParentSearchValueID = (int)
						reader[PARENT_SEARCH_VALUE_ID];
				searchVal.SearchValueName = (string) reader[SEARCH_VALUE];
				if(reader[DISPLAY_ORDER] != System.DBNull.Value)
					searchVal.DisplayOrder = (int)
						reader[DISPLAY_ORDER];
				
				searchValList.Add(searchVal);
			}
			return searchValList;
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving search_values!", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbConn != null)
				DatabaseConnection.CloseConnection(dbConn);
		}
	}
	
	public System.Collections.Generic.List<string> GetSearchValueTextsForSubstance(LORVIRA.Wiser.DataAccess.Data.SearchSubject searchSubject, LORVIRA.Wiser.DataAccess.Data.Substance substance)
	{
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbConn = DatabaseConnection.Instance.GetConnection();
		System.Collections.Generic.List<string> vals = new System.Collections.Generic.List<string>();
		
		try
		{
			using(System.Data.IDbCommand cmd = dbConn.CreateCommand())
			{
				// The LEFT OUTER JOIN keeps search_index rows that have no matching search_value;
				// for those rows sv.value comes back NULL.
				cmd.CommandText = "SELECT sv.value FROM search_index si LEFT OUTER JOIN search_value sv ON " +
					"si.search_value_id = sv.search_value_id WHERE si.substance_id=@substanceId" +
					" AND si.search_subject_id=@searchSubjectId";
				cmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter substanceParam = cmd.CreateParameter();
				substanceParam.ParameterName = "@substanceId";
				substanceParam.Value = substance.SubstanceID;
				cmd.Parameters.Add(substanceParam);
				System.Data.IDbDataParameter subjectParam = cmd.CreateParameter();
				subjectParam.ParameterName = "@searchSubjectId";
				subjectParam.Value = searchSubject.SearchSubjectID;
				cmd.Parameters.Add(subjectParam);
				DatabaseConnection.OpenConnection(dbConn);
				reader = cmd.ExecuteReader();
			}
			while(reader.Read())
			{
				// A NULL value is added as a null entry, not skipped, so the list has one entry
				// per matched index row. For example, two index rows, one without a value, give a
				// list of "x" and null.
				if(reader.IsDBNull(0))
					vals.Add(null);
				else
					vals.Add(reader.GetString(0));
			}
			return vals;
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving search_values!", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbConn != null)
				DatabaseConnection.CloseConnection(dbConn);
		}
	}
	
	public LORVIRA.Wiser.DataAccess.Data.SearchValue GetSearchValueById(int id)
	{
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbConn = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand cmd = dbConn.CreateCommand())
			{
				cmd.CommandText = "select * from search_value where " + SEARCH_VALUE_ID + "=@searchValueId";
				cmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = cmd.CreateParameter();
				param.ParameterName = "@searchValueId";
				param.Value = id;
				cmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbConn);
				// SingleRow limits the result to one row, which matches the single Read below.
				reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleRow);
			}
			if(reader.Read())
			{
				LORVIRA.Wiser.DataAccess.Data.SearchValue searchVal = new LORVIRA.Wiser.DataAccess.Data.SearchValue();
				searchVal.SearchValueID = (int) reader[SEARCH_VALUE_ID];
				searchVal.SearchSubjectID = (int) reader[SEARCH_SUBJECT_ID];
				if(reader[PARENT_SEARCH_VALUE_ID] != System.DBNull.Value)
					searchVal.ParentSearchValueID = (int)
						reader[PARENT_SEARCH_VALUE_ID];
				searchVal.SearchValueName = (string) reader[SEARCH_VALUE];
				if(reader[DISPLAY_ORDER] != System.DBNull.Value)
					searchVal.DisplayOrder = (int)
						reader[DISPLAY_ORDER];
				
				return searchVal;
			}
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving search subject id for value id " + id, e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbConn != null)
				DatabaseConnection.CloseConnection(dbConn);
		}
		// Reached only when no row has this id, so a missing value gives null rather than an
		// exception.
		return null;
	}
}
