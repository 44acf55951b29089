/*
 * Runs the narrowing substance search. The caller sets a subject, and optionally a value.
 * GetResultCounts then gives how many substances fall under each value of the subject, and
 * GetResultIDs gives the matching substance ids. The ids found are kept as text and put into the
 * next query's in (...) clause, so each step filters the results of the one before. Substances
 * listed in no_subject for a subject are counted under every value and included in every result.
 * Each query is built by text replacement of placeholder words, and each call opens and closes its
 * own connection.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using LORVIRA.Wiser.Common.Util;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class SearchDAO
	{
		/// <summary>
		/// Column names read from the result rows.
		/// </summary>
		private static string SUBSTANCE_ID = "substance_id";
		private static string COUNT = "value_count";
		private static string VALUE = "value";
        private static string SEARCH_VALUE_ID = "search_value_id";

        /// <summary>
        /// The words searchSubjectID, searchValueID and subQueryResults are placeholders that the
        /// GetXQueryToRun methods replace with literal values. Replace is case-sensitive, so the
        /// lowercase column name search_subject_id is not matched.
        /// </summary>
        private const string subjectCountQuery = "select" +
            " search_value.value, search_value.display_order," +
            " search_value.search_value_id," +
            " count(search_value.search_value_id) as value_count" +
            " from search_value, search_index" +
            " where search_index.search_value_id=search_value.search_value_id" +
            " and search_index.search_subject_id=searchSubjectID" +
            " group by search_value.value, search_value.display_order," +
            " search_value.search_value_id" +
            " order by search_value.display_order";

        private const string noSubjectCountQuery = "select count(*) from no_subject" +
				" where search_subject_id=searchSubjectID";

		/// <summary>
		/// The union with no_subject adds substances that have no value for the subject, and union
		/// also removes duplicate ids.
		/// </summary>
		private const string subjectResultQuery = 
			"select distinct search_index.substance_id from search_index" +
			" where search_subject_id=searchSubjectID"+
			" union select substance_id "+ 
			" from no_subject where search_subject_id=searchSubjectID";

		private const string subjectValueResultQuery = 
            "select distinct substance_id from search_index" +
            " where search_subject_id=searchSubjectID" +
            " and search_value_id=searchValueID" +
            " union select substance_id " +
            " from no_subject where search_subject_id=searchSubjectID";
		
        /// <summary>
        /// The sub templates add substance_id in (subQueryResults), which limits the query to the
        /// previous results.
        /// </summary>
        private const string subSubjectCountQuery = "select" +
            " search_value.value, search_value.display_order," +
            " search_value.search_value_id," +
            " count(search_value.search_value_id) as value_count" +
            " from search_value, search_index" +
            " where search_index.search_value_id=search_value.search_value_id" +
            " and search_index.search_subject_id=searchSubjectID" +
            " and search_index.substance_id in (subQueryResults)" +
            " group by search_value.value, search_value.display_order," +
            " search_value.search_value_id" +
            " order by search_value.display_order";


        private const string subNoSubjectCountQuery = "select count(*) "+
			" from no_subject"+
            " where search_subject_id=searchSubjectID" +
            " and substance_id in (subQueryResults)";

		private const string subSubjectResultQuery = "select distinct search_index.substance_id" +
			" from search_index where search_index.search_subject_id=searchSubjectID" +
			" and search_index.substance_id in (subQueryResults)" +
			" union select substance_id  from no_subject" +
			" where search_subject_id=searchSubjectID" +
			" and substance_id in (subQueryResults)";

		private const string subSubjectValueResultQuery = "select distinct substance_id" +
            " from search_index where search_subject_id=searchSubjectID" +
            " and search_value_id=searchValueID" +
			" and substance_id in (subQueryResults)" +
			" union select substance_id  from no_subject" +
            " where search_subject_id=searchSubjectID" +
            " and substance_id in (subQueryResults)";
    
	
		/// <summary>
		/// The previous result ids as text. Null means no restriction, so the query covers all
		/// substances.
		/// </summary>
		private StringBuilder subQueryResults;
		/// <summary>
		/// Held as object so that null can mean "not set". The int getters unbox the value and
		/// throw NullReferenceException while it is unset, so check the IsNull methods first.
		/// </summary>
		private object searchSubjectID;
		private object searchValueID;


		public SearchDAO(){}


		public int SearchSubjectID
		{
			get
			{
				return (int)searchSubjectID;
			}
			set
			{
				// Setting a new subject always clears the value.
				searchSubjectID = value;
				searchValueID = null;
			}
		}
		public bool SearchSubjectIdIsNull()
		{
			return ( searchSubjectID == null );
		}


		public int SearchValueID
		{
			get
			{
				return (int)searchValueID;
			}
			set
			{
				searchValueID = value;
			}
		}
		public bool SearchValueIsNull()
		{
			return ( searchValueID == null );
		}


		/// <summary>
		/// Converts between the id list and the text placed in the in (...) clause.
		/// </summary>
		public ArrayList CurrentResultIDs
		{
			get
			{
                return ListStringConverter.StringToList(subQueryResults);
			}
			set
			{
				subQueryResults = ListStringConverter.ListToString(value);
			}
		}


		public void Clear()
		{
			// Resets the state to a fresh search over all substances.
			searchSubjectID = null;
			searchValueID = null;
			subQueryResults = null;
		}

		public ArrayList GetResultIDs()
		{
		
			ArrayList list = new ArrayList();

            // One of four result queries is chosen, depending on whether a value and prior results
            // are set.
            string mySelectQuery = GetResultQueryToRun();

			IDataReader reader = null;
            IDbConnection cn = DbConnectionFactory.Instance.GetConnection();

			try
			{
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = mySelectQuery;
                    cmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(cn);
                    reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        list.Add((int)reader[SUBSTANCE_ID]);
                    }
                }

				// Non-empty results become the restriction for the next query. An empty result
				// sets it to null, so the next query runs over all substances again.
				if ( list.Count > 0 )
				{
					CurrentResultIDs  = list;
				}
				else
				{
					CurrentResultIDs  = null;
				}
				return list;
			}
			catch( Exception e )
			{
				throw new DataAccessException("Error retrieving counts ",e);
			}
			finally
			{
				if (reader != null)
                {
                    reader.Close();
                }

                if (cn != null)
                {
					DbConnectionFactory.Close(cn);
				}
			}
		}

		
		public ArrayList GetResultCounts()
		{
			// The no-subject count is fetched first, on its own connection, because it is added to
			// every value's count.
			int noSubjCount = GetSubstancesWithNoSubjCount();

			ArrayList list = new ArrayList();
			
            string mySelectQuery = GetCountQueryToRun();

			IDataReader reader = null;
            IDbConnection cn = DbConnectionFactory.Instance.GetConnection();

			try
			{
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = mySelectQuery;
                    cmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(cn);
                    reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        SearchQueryCount count = new SearchQueryCount();
                        count.SearchValueName = (string)reader[VALUE];
                        count.SearchValueID = (int)reader[SEARCH_VALUE_ID];
                        count.SearchSubjectID = (int)searchSubjectID;
                        // Example: 7 substances indexed under a value plus 3 with no subject give
                        // a count of 10.
                        count.Count = noSubjCount + (int)reader[COUNT];
                        list.Add(count);
                    }
                }

				// Values with no indexed substances get no row from the query. This adds them with
				// only the no-subject count.
				list = UpdateUnknownSubCount(list, noSubjCount);
								
				return list;
			}
			catch( Exception e )
			{
				throw new DataAccessException("Error retrieving counts ",e);
			}
			finally
			{
				if (reader != null)
                {
					reader.Close();
                }
                
                if (cn != null)
                {
					DbConnectionFactory.Close(cn);
				}
			}
		}

		/// <summary>
		/// Merges the lists in place and relies on allValues being in the same order as the query
		/// rows. Example: for values A, B, C with rows for A and C, at position 1 B differs from C,
		/// so B is inserted with the no-subject count. C then matches at position 2, giving A, B,
		/// C. Values beyond the end of counts are appended.
		/// </summary>
		private ArrayList UpdateUnknownSubCount( ArrayList counts, int count )
		{
			ArrayList allValues = null;
			
			SearchSubject subj = new SearchSubject();
			SearchValueDAO svDAO = new SearchValueDAO();		

			subj.SearchSubjectID = (int)searchSubjectID;
			allValues = svDAO.GetSearchValuesForSubject(subj);


			int current =0;
		    
			foreach( SearchValue sv in allValues )
			{
				if ( current < counts.Count )
				{
					if ( sv.SearchValueID != ((SearchQueryCount)counts[current]).SearchValueID )
					{
						counts.Insert(current, MakeSearchQueryCount(sv,count));
					}
					current++;
				}
				else
				{
					counts.Add( MakeSearchQueryCount(sv,count));
					current++;
				}
			}

			return counts;
		}

		/// <summary>
		/// Builds a count entry for a value that no indexed substance has.
		/// </summary>
		private SearchQueryCount MakeSearchQueryCount(SearchValue searchValue, int count)
		{
			SearchQueryCount dts = new SearchQueryCount(searchValue);
			dts.Count = count;
			return dts;
		}
	
		/// <summary>
		/// Returns the ids listed in no_subject for the given subject and ignores the stored search
		/// state. ssID is an int, so only digits are added to the SQL text.
		/// </summary>
		public ArrayList GetSubstancesWithoutSubject(int ssID)
		{
			ArrayList results = new ArrayList();

			IDataReader reader = null;
            IDbConnection cn = DbConnectionFactory.Instance.GetConnection();
			
			try
			{	
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "select substance_id from no_subject where search_subject_id=" + ssID;
                    cmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(cn);
                    reader = cmd.ExecuteReader();
                }

				while ( reader.Read() )
				{
					int substanceId = (int)reader[SUBSTANCE_ID];
					results.Add(substanceId);
				}
			
				return results;
			}
			catch( Exception e )
			{
				throw new DataAccessException("Error retrieving search_values!",e);
			}
			finally
			{
				if (reader != null) 
				{
					reader.Close();
				}

                if(cn != null)
                {
					DbConnectionFactory.Close(cn);
				}
			}
		}
		
		
		/// <summary>
		/// Counts the no_subject rows for the current subject, limited to the prior results when
		/// they are set.
		/// </summary>
		private int GetSubstancesWithNoSubjCount()
		{

			string mySelectQuery = GetNoSubjectQueryToRun();

            IDbConnection cn = DbConnectionFactory.Instance.GetConnection();

			try
			{	
                using (IDbCommand cmd = cn.CreateCommand())
                {	
                    cmd.CommandText = mySelectQuery;
                    cmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(cn);
                    return (int)cmd.ExecuteScalar();
                }
			}
			catch( Exception e )
			{
				throw new DataAccessException("Error retrieving count ",e);
			}
			finally
			{
				if ( cn != null )
				{
					DbConnectionFactory.Close(cn);
				}
			}
		}

		/// <summary>
		/// Prior results take precedence. When subQueryResults is set, the restricted template
		/// is used instead. Neither count template filters by value, because counts
		/// cover every value of the subject.
		/// </summary>
		private string GetCountQueryToRun()
		{
			string query = null;

			// Like the other builders, this throws before any connection is taken. It is called
			// outside the caller's try, so the exception is not wrapped again.
			if ( searchSubjectID == null )
			{
				throw new DataAccessException("The subject was not set.");
			}

			if ( subQueryResults == null )
			{
				query = subjectCountQuery.Replace("searchSubjectID", searchSubjectID.ToString());
			}

			if ( subQueryResults != null )
			{
				query = subSubjectCountQuery.Replace("searchSubjectID", searchSubjectID.ToString());
				query = query.Replace("subQueryResults", subQueryResults.ToString());
			}
			return query;
		}

		private string GetNoSubjectQueryToRun()
		{
			string query = null;
			if ( searchSubjectID == null )
			{
				throw new DataAccessException("The subject was not set.");
			}

			if (subQueryResults == null)
			{
				query = noSubjectCountQuery.Replace("searchSubjectID", searchSubjectID.ToString());
			}
			else
			{
				query = subNoSubjectCountQuery.Replace("searchSubjectID", searchSubjectID.ToString());
				query = query.Replace("subQueryResults", subQueryResults.ToString());
			}
			return query;
		}


		private string GetResultQueryToRun()
		{
			string query = null;

			if ( searchSubjectID == null )
			{
				throw new DataAccessException("The subject was not set.");
			}

			// Decision table: no prior results and no value gives the subject query, and a value
			// adds the value filter. With prior results, the restricted variants are used in the
			// same way.
			if (subQueryResults == null)
			{
				if (searchValueID == null)
				{
					query = subjectResultQuery.Replace("searchSubjectID", searchSubjectID.ToString());
				}
				else
				{
					query = subjectValueResultQuery.Replace("searchSubjectID", searchSubjectID.ToString());
					query = query.Replace("searchValueID", searchValueID.ToString());
				}
			}
			else
			{
				if (searchValueID == null)
				{
					query = subSubjectResultQuery.Replace("searchSubjectID", searchSubjectID.ToString());
					query = query.Replace("subQueryResults", subQueryResults.ToString());
				}			
				else
				{
					query = subSubjectValueResultQuery.Replace("searchSubjectID", searchSubjectID.ToString());
					query = query.Replace("searchValueID", searchValueID.ToString());
					query = query.Replace("subQueryResults", subQueryResults.ToString());
				}
			}

			return query;
		}
	}

}
