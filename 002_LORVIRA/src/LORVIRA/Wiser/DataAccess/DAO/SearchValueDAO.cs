/*
 * Reads search values and search-index rows from the local database and turns them into
 * SearchValue and SearchIndex objects. Every method follows the same pattern: take a connection
 * from DbConnectionFactory, build a text command, open the connection just before executing, copy
 * each row into a new object, and close reader and connection in finally. Any failure, including
 * casting a column to the wrong type, is rethrown as a DataAccessException with the original as
 * inner exception. Results come back in an untyped ArrayList, so callers must cast the elements.
 */
using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Common.Util;


namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class SearchValueDAO
	{
		/// <summary>
		/// Column names that are read by name; the parent id and display order columns are read by
		/// ordinal position instead.
		/// </summary>
		private static string SEARCH_VALUE_ID = "search_value_id";
		private static string SEARCH_SUBJECT_ID = "search_subject_id";
		private static string SEARCH_VALUE = "value";

        public SearchValueDAO() {
        }

        /// <summary>
        /// Loads every search_index row as a SearchIndex that pairs a substance with a search
        /// value, in whatever order the database returns them; an empty table gives an empty list.
        /// </summary>
        public ArrayList GetAllSearchIndexValues() {
            IDataReader dataReader = null;

            IDbConnection connection = Util.DbConnectionFactory.Instance.GetConnection();
            
            try
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "select substance_id, search_value_id from search_index";
                    command.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(connection);
                    dataReader = command.ExecuteReader();
                }

                ArrayList searchIndexes = new ArrayList();
                while (dataReader.Read())
                {
                    SearchIndex searchIndex = new SearchIndex();
                    // The counter walks the select list: ordinal 0 is substance_id and ordinal 1
                    // is search_value_id; a NULL in the second leaves SearchValueID at its
                    // default.
                    int i = 0;
                    searchIndex.SubstanceID = dataReader.GetInt32(i++);
                    if (!dataReader.IsDBNull(i))
                    {
                        searchIndex.SearchValueID = dataReader.GetInt32(i);
                    }
                    searchIndexes.Add(searchIndex);
                }

                return searchIndexes;
            }
            catch (Exception e)
            {
                throw new DataAccessException(
                    "Error retrieving search_values!",
                    e);
            }
            finally
            {
                // Runs on success and on failure; the reader is still null when the failure came
                // before ExecuteReader, hence the check.
                if (dataReader != null)
                    dataReader.Close();
                if(connection!=null)DbConnectionFactory.Close(connection );
            }
        }

		/// <summary>
		/// Returns every value of one subject, sorted by display_order; only the subject's
		/// SearchSubjectID is used, and it is joined into the SQL text.
		/// </summary>
		public ArrayList GetSearchValuesForSubject(SearchSubject searchSubject)
		{

			ArrayList searchValues = new ArrayList();
			SearchValue searchValue = null;
			
			IDataReader dataReader = null;

			IDbConnection connection = Util.DbConnectionFactory.Instance.GetConnection();

			try
			{
				using (IDbCommand command = connection.CreateCommand())
				{
						command.CommandText = "Select * from search_value where search_subject_id=" +
							searchSubject.SearchSubjectID+ " order by display_order";
						command.CommandType = CommandType.Text;
					    DbConnectionFactory.Open(connection); 
					    dataReader = command.ExecuteReader();
				}

				while(dataReader.Read())
				{
					searchValue = new SearchValue();

					searchValue.SearchValueID = (int)dataReader[SEARCH_VALUE_ID];
					searchValue.SearchSubjectID = (int)dataReader[SEARCH_SUBJECT_ID];
					// With select *, ordinal 2 is read as the parent value id and ordinal 4 as the
					// display order, so these reads depend on the table's column order; a NULL in
					// either leaves that property unset.
					int parentSearchValueIDIndex=2;
					if(!dataReader.IsDBNull(parentSearchValueIDIndex))
					{
						searchValue.ParentSearchValueID = (int)dataReader[parentSearchValueIDIndex];
					}
					searchValue.SearchValueName= (string)dataReader[SEARCH_VALUE];

					int displayOrderIndex=4;
					if(!dataReader.IsDBNull(displayOrderIndex))
					{
						searchValue.DisplayOrder= (int)dataReader[displayOrderIndex];
					}
					searchValues.Add(searchValue);
				}
		    }
			catch (Exception e)
			{
				throw new DataAccessException(
					"Error retrieving search_values!",
					e);
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
                if(connection!=null)DbConnectionFactory.Close(connection );
            }

			return searchValues;
		}

		/// <summary>
		/// Names of one subject's values that the search index links to one substance; the join
		/// gives one entry per matching search_index row, so a value indexed twice for the
		/// substance appears twice.
		/// </summary>
		public ArrayList GetSearchValueNamesForSubjectAndSubstance(SearchSubject searchSubject, Substance substance)
		{
			IDataReader dataReader = null;
               
			IDbConnection connection = Util.DbConnectionFactory.Instance.GetConnection();

            ArrayList searchValueNames = new ArrayList();
            
			try
			{
				using (IDbCommand command = connection.CreateCommand())
				{
                    command.CommandText = "select search_value.value from search_value, search_index where search_value.search_value_id=search_index.search_value_id and " + 
                                                " search_index.substance_id=" + substance.SubstanceID 
                                                + " and search_value.search_subject_id=" 
                                                + searchSubject.SearchSubjectID;
						command.CommandType = CommandType.Text;
					    DbConnectionFactory.Open(connection); 
					    dataReader = command.ExecuteReader();
				}

				while(dataReader.Read())
				{
					// A NULL value column fails this cast and surfaces as a DataAccessException.
					searchValueNames.Add((string)dataReader[SEARCH_VALUE]);
				}

                return searchValueNames;
		    }
			catch (Exception e)
			{
				throw new DataAccessException(
					"Error retrieving search_values!",
					e);
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
                if(connection!=null)DbConnectionFactory.Close(connection );
            }
		}

        /// <summary>
        /// Same join for several subjects at once: the text ListStringConverter makes from the
        /// subject list is placed inside the SQL in clause. Each result carries id, subject id and
        /// name; parent id and display order are not selected and stay unset.
        /// </summary>
        public ArrayList GetSearchValueNamesForSubjectsAndSubstance(ArrayList searchSubjects, Substance substance) {
            IDataReader dataReader = null;

            IDbConnection connection = DbConnectionFactory.Instance.GetConnection();

            ArrayList searchValues = new ArrayList();
            
            try {
                using (IDbCommand command = connection.CreateCommand()) {
                    command.CommandText = 
                        "select search_value.value, search_value.search_subject_id, search_value.search_value_id " +
                            "from search_value, search_index " +
                            "where search_value.search_value_id=search_index.search_value_id and " + 
                                " search_index.substance_id=" + substance.SubstanceID + 
                                " and search_value.search_subject_id in (" + 
                                ListStringConverter.ListToString(searchSubjects) + ")";
                    command.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(connection); 
                    dataReader = command.ExecuteReader();
                }

                while(dataReader.Read()) {
                    SearchValue sv = new SearchValue();
                    // Ordinals follow the select list: 0 is value, 1 is search_subject_id, 2 is
                    // search_value_id.
                    sv.SearchValueID = dataReader.GetInt32(2);
                    sv.SearchSubjectID = dataReader.GetInt32(1);
                    sv.SearchValueName = dataReader.GetString(0);
                    searchValues.Add(sv);
                }

                return searchValues;
            }
            catch (Exception e) {
                throw new DataAccessException(
                    "Error retrieving search_values!",
                    e);
            }
            finally {
                if (dataReader != null)
                    dataReader.Close();
                if(connection!=null)
                    DbConnectionFactory.Close(connection );
            }
        }

		/// <summary>
		/// Lookup by primary id; CommandBehavior.SingleRow asks for at most one row, and only the
		/// first row is read.
		/// </summary>
		public SearchValue GetSearchValueByID(int searchValueID)
		{
			IDataReader dataReader = null;
			IDbConnection connection = Util.DbConnectionFactory.Instance.GetConnection();

			try
			{
				using (IDbCommand command = connection.CreateCommand())
				{
					command.CommandText = "select * from search_value where search_value_id="+
						searchValueID;
					command.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
					dataReader = command.ExecuteReader(CommandBehavior.SingleRow);
					
				}
				if(dataReader.Read())
				{
					SearchValue sv = new SearchValue();
					int parentSearchValueIDIndex=2;
					int displayOrderIndex=4;

					sv.SearchValueID=(int)dataReader[SEARCH_VALUE_ID];
					sv.SearchSubjectID=(int)dataReader[SEARCH_SUBJECT_ID];
					if(!dataReader.IsDBNull(parentSearchValueIDIndex))
					{
						sv.ParentSearchValueID = (int)dataReader[parentSearchValueIDIndex];
					}
					sv.SearchValueName= (string)dataReader[SEARCH_VALUE];
					if(!dataReader.IsDBNull(displayOrderIndex))
					{
						sv.DisplayOrder = (int)dataReader[displayOrderIndex];
					}

					return sv;
				}
			}
			catch (Exception e)
			{
				throw new DataAccessException(
					"Error retrieving search subject id for value id "+searchValueID,
					e);
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
                if(connection!=null)DbConnectionFactory.Close(connection );
            }
			// Reached only when no row matched, so an unknown id gives null rather than an
			// exception.
			return null;
		}
	}
}
