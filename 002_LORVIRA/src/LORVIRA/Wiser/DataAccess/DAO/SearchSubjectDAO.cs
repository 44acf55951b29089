/*
 * Reads rows of the search_subject table into SearchSubject objects, either one row by id or all
 * rows of a type in display_order. Each query is built by appending an integer to a fixed prefix,
 * then run on a DbConnectionFactory connection that is opened just before execution. Rows become
 * objects through CreateSearchSubject, and the reader and connection are always closed in finally.
 * Any error becomes a DataAccessException.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{

	/// <summary>
	/// The SearchSubjectDAO has management capabilities for a search subject
	/// data object.
	/// </summary>
	public class SearchSubjectDAO
	{
        #region Constants
        /// <summary>
        /// CreateSearchSubject reads the first three fields by these column names, so they must
        /// match the names in the query strings.
        /// </summary>
        private const string TABLE_NAME = "search_subject";
		private const string SEARCH_SUBJECT_ID = "search_subject_id";
		private const string SEARCH_SUBJECT_TYPE_ID = "search_subject_type_id";
		private const string VALUE= "value";
		private const string SHORT_VALUE= "short_value";
		private const string DISPLAY_ORDER= "display_order";
		private const string QUERYSTRING = "Select search_subject_id, " +
			"search_subject_type_id, value, short_value from search_subject where ";
		/// <summary>
		/// Ends with "=" so the id can be appended. The appended value is an int, so it adds only
		/// digits and perhaps a minus sign to the SQL.
		/// </summary>
		private const string FINDBYID_QUERYSTRING = "Select search_subject_id, " +
			"search_subject_type_id, value, short_value from search_subject where search_subject_id=";
		private const string FINDBYTYPE_QUERYSTRING = "Select search_subject_id, " +
			"search_subject_type_id, value, short_value from search_subject where search_subject_type_id=";
        #endregion


        /// <summary>
		/// Create a SearchSubjectDAO
		/// </summary>
		public SearchSubjectDAO() 
		{

		}


		/// <summary>
		/// Find the SearchSubject object given its searchSubjectID.
		/// </summary>
		/// <param name="searchSubjectID">the id for the SearchSubject we're looking for.</param>
		/// <returns>SearchSubject that was retrieved, based on the searchSubjectID param</returns>
		public SearchSubject Find(int searchSubjectID)
		{
			SearchSubject searchSubject = null;
			IDataReader dataRdr = null;
			IDbConnection conn =  DbConnectionFactory.Instance.GetConnection();
			try 
			{
                using (IDbCommand dbCmd = conn.CreateCommand())
                {
                    // For example, id 42 gives "...where search_subject_id=42".
                    dbCmd.CommandText = (FINDBYID_QUERYSTRING +
                        searchSubjectID);
                    dbCmd.CommandType = CommandType.Text;
					
                    DbConnectionFactory.Open(conn);


                    // SingleRow tells the provider that only one row is wanted. Find uses the
                    // first row or returns null.
                    dataRdr = dbCmd.ExecuteReader(CommandBehavior.SingleRow);
                }
                if (dataRdr.Read()) 
                {
                    searchSubject = CreateSearchSubject(dataRdr);
                }
				// Null when no row has that id.
				return searchSubject;
			} 
			catch (Exception e)
			{
				throw new DataAccessException("Error retrieving search subject!", e);
			}
			finally 
			{
                if (dataRdr != null)
                {
				    dataRdr.Close();
                }
                if (conn != null) 
                {
                    DbConnectionFactory.Close(conn);
                }
			}
		}
 

		/// <summary>
		/// Find all search subjects of the given type.
		/// </summary>
		/// <param name="searchType">the search type we're looking for.</param>
		/// <returns>all search subjects of the given type (searchType)</returns>
		public ArrayList GetSearchSubjectsByType(SearchType searchType)
		{
			ArrayList searchSubjects = new ArrayList();
			IDataReader dataRdr = null;
			IDbConnection conn =  DbConnectionFactory.Instance.GetConnection();
			try 
			{
                using (IDbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.CommandText = (FINDBYTYPE_QUERYSTRING +
                        ((int) searchType) + " order by display_order");
                    dbCmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(conn);
                    dataRdr = dbCmd.ExecuteReader();
                }
                while (dataRdr.Read()) 
                {
                    searchSubjects.Add(CreateSearchSubject(dataRdr));
                }
				// Empty when no rows of that type exist.
				return searchSubjects;
			} 
			catch (Exception e)
			{
				throw new DataAccessException("Error retrieving search_subjects!", e);
			}
			finally 
			{
                if (dataRdr != null)
                {
				    dataRdr.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
			}
		}
        /// <summary>
		/// Create a SearchSubject object given the data in the dataRdr.
		/// </summary>
		/// <param name="dataRdr">passed to create search subject</param>
		/// <returns> SearchSubject created from the DataReader</returns>
		private SearchSubject CreateSearchSubject(IDataReader dataRdr)
		{
			// The id, type and value columns are cast directly, so none of them may be NULL.
			// Unboxing into SearchType works only when the column comes back boxed as the enum's
			// underlying type.
			SearchSubject searchSubject = new SearchSubject();

			// Counts the fields read, so it reaches 3, the ordinal of short_value in the select
			// list, which IsDBNull checks by position.
			int index=0;

            //SEARCH_SUBJECT_ID='search_subject_id' 
			searchSubject.SearchSubjectID = (int) dataRdr[SEARCH_SUBJECT_ID];
			index++;

            //SEARCH_SUBJECT_TYPE_ID='search_subject_type_id'
			searchSubject.Type = (SearchType) dataRdr[ SEARCH_SUBJECT_TYPE_ID ];
			index++;

            //VALUE='value'
			searchSubject.SearchSubjectValue = (string) dataRdr[ VALUE ];
			index++;

            //SHORT_VALUE='short_value'
			if( !dataRdr.IsDBNull( index ) ) 
			{
				// When short_value is NULL, ShortValue is left at its default.
				searchSubject.ShortValue = (string) dataRdr[ SHORT_VALUE ];
			}

			return searchSubject;
		}


	}
}
