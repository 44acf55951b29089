/*
 * Builds and runs the queries for a drill-down search over search subjects and values. Callers set
 * SearchSubjectID, and optionally SearchValueID, then call LoadSearchQueryCounts for per-value
 * counts or LoadSubstanceIds for the matching substances. LoadSubstanceIds stores the ids it finds
 * in SubQueryResults, so later queries are limited to those substances until Reset clears the
 * state. Substances listed in no_subject for a subject are added to every value's count and result
 * set. GetSearchSubjects and GetNoSubjectSubstanceIds query the database without using this state.
 */
using System;
using System.Data;
using System.Collections;
using DataAccess = LORVIRA.Wiser.DataAccess;

/// <summary>
/// Loads search counts and matching substance ids for search subjects and values.
/// </summary>
public class SearchCountLoader
{
    /// <summary>
    /// Column names read by name. COUNT matches the value_count alias in the count queries.
    /// </summary>
    private static string SUBSTANCE_ID = "substance_id";
    private static string COUNT = "value_count";
    private static string VALUE = "value";
    private static string SEARCH_VALUE_ID = "search_value_id";

    /// <summary>
    /// Counts indexed substances for each value of one subject, ordered by display_order. The word
    /// searchSubjectID is a placeholder replaced with string Replace. It differs from the
    /// snake_case column names, so Replace changes only the placeholder.
    /// </summary>
    private const string subjectCountQuery =
        "select search_value.value, search_value.display_order, search_value.search_value_id, count(search_value.search_value_id) as value_count "
        + "from search_value, search_index where search_index.search_value_id=search_value.search_value_id "
        + "and search_index.search_subject_id=searchSubjectID "
        + "group by search_value.value, search_value.display_order, search_value.search_value_id "
        + "order by search_value.display_order";

    /// <summary>
    /// Counts the substances recorded in no_subject for the subject. LoadSearchQueryCounts adds
    /// this number to each value's count.
    /// </summary>
    private const string noSubjectCountQuery =
        "select count(*) from no_subject "
        + "where search_subject_id=searchSubjectID";

    /// <summary>
    /// The union adds the no_subject substances, so they match whether or not a value is chosen.
    /// </summary>
    private const string subjectResultQuery =
        "select distinct search_index.substance_id from search_index where search_subject_id=searchSubjectID "
        + "union select substance_id  from no_subject where search_subject_id=searchSubjectID";

    private const string subjectValueResultQuery =
        "select distinct substance_id from search_index where search_subject_id=searchSubjectID and search_value_id=searchValueID "
        + "union select substance_id  from no_subject where search_subject_id=searchSubjectID";

    /// <summary>
    /// The sub variants repeat the queries above with substance_id in (subQueryResults). This
    /// limits them to the ids from the previous LoadSubstanceIds call.
    /// </summary>
    private const string subSubjectCountQuery =
        "select search_value.value, search_value.display_order, search_value.search_value_id, count(search_value.search_value_id) as value_count "
        + "from search_value, search_index where search_index.search_value_id=search_value.search_value_id "
        + "and search_index.search_subject_id=searchSubjectID "
        + "and search_index.substance_id in (subQueryResults) "
        + "group by search_value.value, search_value.display_order, search_value.search_value_id "
        + "order by search_value.display_order";

    private const string subNoSubjectCountQuery =
        "select count(*)  "
        + "from no_subject "
        + "where search_subject_id=searchSubjectID and substance_id in (subQueryResults)";

    private const string subSubjectResultQuery =
        "select distinct search_index.substance_id from search_index where search_index.search_subject_id=searchSubjectID and search_index.substance_id in (subQueryResults) "
        + "union select substance_id  from no_subject where search_subject_id=searchSubjectID and substance_id in (subQueryResults)";

    private const string subSubjectValueResultQuery =
        "select distinct substance_id from search_index where search_subject_id=searchSubjectID and search_value_id=searchValueID and substance_id in (subQueryResults) "
        + "union select substance_id  from no_subject where search_subject_id=searchSubjectID and substance_id in (subQueryResults)";

    /// <summary>
    /// State shared by the query builders. A null searchSubjectID or searchValueID means unset.
    /// subQueryResults holds the formatted id list that is pasted into the in clause.
    /// </summary>
    private System.Text.StringBuilder subQueryResults = null;
    private object searchSubjectID = null;
    private object searchValueID = null;

    public SearchCountLoader()
    {
    }

    /// <summary>
    /// Gets or sets the search subject ID.
    /// </summary>
    /// <value>The search subject ID.</value>
    public Int32 SearchSubjectID
    {
        // Unboxing a null field throws, so check IsSubjectUnset before reading this property.
        get { return (Int32)this.searchSubjectID; }
        set
        {
            this.searchSubjectID = value;
            // Changing the subject clears the value. GetResultQuery then uses a subject-only
            // template until a new value is set.
            this.searchValueID = null;
        }
    }

    /// <summary>
    /// Determines whether the search subject is unset.
    /// </summary>
    /// <returns></returns>
    public bool IsSubjectUnset()
    {
        return this.searchSubjectID == null;
    }

    /// <summary>
    /// Gets or sets the search value ID.
    /// </summary>
    /// <value>The search value ID.</value>
    public Int32 SearchValueID
    {
        // As with SearchSubjectID, reading while unset throws, so check IsValueUnset first.
        get { return (Int32)this.searchValueID; }
        set { this.searchValueID = value; }
    }

    /// <summary>
    /// Determines whether the search value is unset.
    /// </summary>
    /// <returns></returns>
    public bool IsValueUnset()
    {
        return this.searchValueID == null;
    }

    /// <summary>
    /// Gets or sets the sub query results.
    /// </summary>
    /// <value>The sub query results.</value>
    public ArrayList SubQueryResults
    {
        // The ids are stored in the form FormatIds returns, which the query builders paste into
        // the in clause. The getter parses that text back with ParseIds.
        get { return IdListConverter.ParseIds(this.subQueryResults); }
        set { this.subQueryResults = IdListConverter.FormatIds(value); }
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Reset()
    {
        // Clears the subject, the value and the prior results, so the next search is no longer
        // limited to the previous matches.
        this.searchSubjectID = null;
        this.searchValueID = null;
        this.subQueryResults = null;
    }

    /// <summary>
    /// Loads the ids of the matching substances.
    /// </summary>
    /// <returns></returns>
    public ArrayList LoadSubstanceIds()
    {
        ArrayList results = new ArrayList();
        // The query is built outside the try block, so a missing subject throws ChartException
        // from GetResultQuery before any connection is taken.
        string query = this.GetResultQuery();

        IDataReader reader = null;
        System.Data.IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            while (reader.Read())
            {
                int substanceID = (int)reader[SUBSTANCE_ID];
                results.Add(substanceID);
            }

            // Storing the ids limits the next query to them. An empty result assigns null instead.
            if (results.Count > 0)
            {
                this.SubQueryResults = results;
            }
            else
            {
                this.SubQueryResults = null;
            }

            return results;

        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving counts ", e);
        }
        finally
        {
            // The reader is closed before the connection on every path, including when the wrapped
            // exception is rethrown.
            if (reader != null)
            {
                reader.Close();
            }

            if (connection != null)
            {
                DatabaseConnection.CloseConnection(connection);
            }
        }
    }
    /// <summary>
    /// Loads the search query counts.
    /// </summary>
    /// <returns></returns>
    public ArrayList LoadSearchQueryCounts()
    {
        // This count is fetched first, on its own call, because it is added to every row read
        // below. It also throws when no subject is set.
        int noSubjectCount = this.ExecuteForNoSubjectCount();
        ArrayList queryCounts = new ArrayList();
        string query = this.GetQueryCounts();

        IDataReader reader = null;

        System.Data.IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            while (reader.Read())
            {
                DataAccess.Data.SearchQueryCount queryCount = new DataAccess.Data.SearchQueryCount();
                queryCount.SearchValueName = (string)reader[VALUE];
                queryCount.SearchValueID = (int)reader[SEARCH_VALUE_ID];
                queryCount.SearchSubjectID = (int)this.searchSubjectID;
                // Example: 3 substances in no_subject for the subject and 5 indexed with this
                // value give a count of 8.
                queryCount.Count = noSubjectCount + (int)reader[COUNT];
                queryCounts.Add(queryCount);
            }

            // Values with no indexed substance produce no row in the grouped query, so they are
            // added here carrying only the no_subject count.
            queryCounts = this.GetQueryCountsAddMissing(queryCounts, noSubjectCount);

            return queryCounts;
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving counts ", e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (connection != null)
            {
                DatabaseConnection.CloseConnection(connection);
            }

        }
    }

    /// <summary>
    /// Gets the search subjects and values of a substance.
    /// </summary>
    /// <param name="selectedSubstance">The selected substance.</param>
    /// <returns></returns>
    public System.Collections.Generic.List<SubstanceSearchLink> GetSearchSubjects(DataAccess.Data.Substance selectedSubstance)
    {
        IDataReader reader = null;
        System.Data.IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        System.Collections.Generic.List<SubstanceSearchLink> resultSubstanceSearchInfoList = new System.Collections.Generic.List<SubstanceSearchLink>();

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                // The left outer join keeps index rows that have no matching search_value, which
                // gives a null third column. Ordering by type, then display_order, groups the
                // links by subject type.
                command.CommandText = "SELECT ss.search_subject_type_id, ss.value, sv.value FROM search_index si JOIN search_subject ss ON si.search_subject_id = ss.search_subject_id LEFT OUTER JOIN search_value sv ON si.search_value_id = sv.search_value_id WHERE si.substance_id=" + selectedSubstance.SubstanceID + " ORDER BY ss.search_subject_type_id, ss.display_order";
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            while (reader.Read())
            {
                SubstanceSearchLink substanceSearchInfo = new SubstanceSearchLink();
                DataAccess.Data.SearchSubject searchSubject = new DataAccess.Data.SearchSubject();

                int index = 0;
                // Columns are read by position: 0 is the subject type id, cast to
                // SearchSubjectType; 1 is the subject text; 2 is the value name.
                searchSubject.Type = (DataAccess.Data.SearchSubjectType)reader.GetInt32(index++);
                searchSubject.SearchSubjectValue = reader.GetString(index++);
                substanceSearchInfo.SearchSubject = searchSubject;

                // A null value name leaves SearchValue unset, so the link names only the subject.
                if (!reader.IsDBNull(index))
                {
                    DataAccess.Data.SearchValue searchValue = new DataAccess.Data.SearchValue();
                    searchValue.SearchValueName = reader.GetString(index);
                    substanceSearchInfo.SearchValue = searchValue;
                }
                resultSubstanceSearchInfoList.Add(substanceSearchInfo);
            }

            return resultSubstanceSearchInfoList;
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving search indexes!", e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (connection != null)
            {
                DatabaseConnection.CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Gets the query counts add missing.
    /// </summary>
    /// <param name="queryCounts">The query counts.</param>
    /// <param name="noSubjectCount">The no subject count.</param>
    /// <returns></returns>
    private ArrayList GetQueryCountsAddMissing(ArrayList queryCounts, int noSubjectCount)
    {
        ArrayList values = null;
        DataAccess.Data.SearchSubject searchSubject = new DataAccess.Data.SearchSubject();
        SearchValueDao searchValueDAO = new SearchValueDao();
        searchSubject.SearchSubjectID = (int)this.searchSubjectID;

        values = searchValueDAO.GetSearchValuesBySubject(searchSubject);

        // Merges two lists with one index. values holds every value of the subject, while
        // queryCounts holds only those that have counts. Where the ids differ, the missing value
        // is inserted before the current count, which then lines up with the next value. Example:
        // values 10, 11, 12 and counts for 10, 12. 10 matches, 11 is inserted at index 1, then 12
        // matches at index 2. The merge lines up only when both lists are in the same order.
        int queryCountIndex = 0;
        foreach (DataAccess.Data.SearchValue value in values)
        {
            if (queryCountIndex < queryCounts.Count)
            {
                if (value.SearchValueID != ((DataAccess.Data.SearchQueryCount)queryCounts[queryCountIndex]).SearchValueID)
                {
                    queryCounts.Insert(queryCountIndex, Convert(value, noSubjectCount));
                }
                queryCountIndex++;
            }
            else
            {
                // Values past the end of the counts are appended. With no counts at all, every
                // value is appended with the no_subject count.
                queryCounts.Add(Convert(value, noSubjectCount));

                queryCountIndex++;
            }
        }

        return queryCounts;
    }

    /// <summary>
    /// Converts the search value to query count
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="noSubjectCount">The no subject count.</param>
    /// <returns></returns>
    private DataAccess.Data.SearchQueryCount Convert(DataAccess.Data.SearchValue value, int noSubjectCount)
    {
        DataAccess.Data.SearchQueryCount queryCount = new DataAccess.Data.SearchQueryCount(value);
        // A value with no indexed substance still matches the no_subject substances, so its count
        // is that number alone.
        queryCount.Count = noSubjectCount;
        return queryCount;
    }

    /// <summary>
    /// Gets the no subject substance ids.
    /// </summary>
    /// <param name="subjectID">The subject ID.</param>
    /// <returns></returns>
    public ArrayList GetNoSubjectSubstanceIds(int subjectID)
    {
        IDataReader reader = null;
        System.Data.IDbConnection connection = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                // Uses only the argument, not the stored subject or the prior results.
                command.CommandText = "select substance_id from no_subject where search_subject_id="+subjectID;
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            ArrayList substanceIDs = new ArrayList();

            while (reader.Read())
            {
                int index = (int)reader[SUBSTANCE_ID];
                substanceIDs.Add(index);
            }

            return substanceIDs;

        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving search_values!", e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (connection != null)
            {
                DatabaseConnection.CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Executes for no subject count.
    /// </summary>
    /// <returns></returns>
    private int ExecuteForNoSubjectCount()
    {
        string query = this.GetNoSubjectCount();

        System.Data.IDbConnection connection = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);
                // count(*) yields one scalar, cast to int. The return leaves the using block
                // before the finally block closes the connection.
                return (int)command.ExecuteScalar();
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving count ", e);
        }
        finally
        {
            if (connection != null)
            {
                DatabaseConnection.CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Gets the query counts.
    /// </summary>
    /// <returns></returns>
    private string GetQueryCounts()
    {
        string query = null;

        // Every query needs a subject, so ChartException is thrown before any SQL is built.
        if (this.searchSubjectID == null)
        {
            throw new ChartException("The subject was not set.");
        }
        // When there are prior results, the sub variant limits the counts to those substances.
        if (this.subQueryResults == null)
        {
            query = subjectCountQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
        }
        if (this.subQueryResults != null)
        {
            query = subSubjectCountQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
            query = query.Replace("subQueryResults", this.subQueryResults.ToString());

        }
        return query;
    }

    /// <summary>
    /// Gets the no subject count.
    /// </summary>
    /// <returns></returns>
    private string GetNoSubjectCount()
    {
        string query = null;

        if (this.searchSubjectID == null)
        {
            throw new ChartException("The subject was not set.");
        }

        // Only the presence of prior results chooses the template; the stored value plays no part
        // in the no_subject count.
        if (this.subQueryResults == null)
        {
            query = noSubjectCountQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
        }
        else
        {
            query = subNoSubjectCountQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
            query = query.Replace("subQueryResults", this.subQueryResults.ToString());
        }
        return query;
    }

    /// <summary>
    /// Gets the result query.
    /// </summary>
    /// <returns></returns>
    private string GetResultQuery()
    {
        string query = null;

        if (this.searchSubjectID == null)
        {
            throw new ChartException("The subject was not set.");
        }
        // Chooses among four templates: subject alone or subject plus value, each with or without
        // the prior-result limit. Example: subject 7, value 42 and no prior results give
        // subjectValueResultQuery, with searchSubjectID replaced by 7 and searchValueID by 42.
        if (this.subQueryResults == null)
        {
            if (this.searchValueID == null)
            {
                query = subjectResultQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
            }
            else
            {
                query = subjectValueResultQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
                query = query.Replace("searchValueID", this.searchValueID.ToString());
            }
        }
        else
        {
            if (this.searchValueID == null)
            {
                query = subSubjectResultQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
                query = query.Replace("subQueryResults", this.subQueryResults.ToString());
            }
            else
            {
                query = subSubjectValueResultQuery.Replace("searchSubjectID", this.searchSubjectID.ToString());
                query = query.Replace("searchValueID", this.searchValueID.ToString());
                query = query.Replace("subQueryResults", this.subQueryResults.ToString());
            }
        }

        return query;
    }
}
