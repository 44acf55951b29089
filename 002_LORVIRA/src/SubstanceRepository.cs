/*
 * Reads substances from a relational database through ADO.NET interfaces and returns them as
 * untyped ArrayLists of Substance, DisplaySubstance, SubstancePair, SubstanceIdentifier or boxed
 * int values. A SubstanceSortOrder picks one of four sorted lookup tables through getTableName,
 * and that choice decides which columns are selected, which column a search matches and how
 * getDisplaySubstance reads each row. Search and count queries are built from the same FROM and
 * WHERE builders, and the user's text is bound as the single @SearchText parameter after '*' is
 * turned into the SQL '%' wildcard. Each querying method takes a connection from
 * DatabaseConnection.Instance, opens it just before executing, closes the reader and connection in
 * a finally block, and rethrows execution and reading failures wrapped in a ChartException.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;

using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Holds no instance fields, only constants, so every public method builds its own SQL text and
/// shares nothing with other calls except the DatabaseConnection singleton.
/// </summary>
public class SubstanceRepository
{
    public SubstanceRepository()
    {
    }

    /// <summary>
    /// Wildcard that callers type in search text; CreateSearchParameter replaces each '*' with
    /// WILDCARD_SQL before binding, so "ab*" is sent to the database as "ab%".
    /// </summary>
    public const char WILDCARD_APP = '*';
    private const char WILDCARD_SQL = '%';

    // Substance field names.
    private const string FLD_DISPLAY_ID     = "display_id";
    private const string FLD_PREFIX         = "prefix";
    private const string FLD_NAME           = "name";
    private const string FLD_BASE_NAME      = "base_name";
    private const string FLD_DISPLAY_NAME   = "display_name";
    private const string FLD_SUBSTANCE_ID   = "substance_id";
    private const string FLD_CAS_NUMBER     = "cas_number";
    private const string FLD_IDENTIFIER     = "identifier";

    // Names of tables involved in substance retrieval.
    private const string ALIAS_TABLE = "sorted_alias";
    private const string CAS_TABLE   = "sorted_cas";
    private const string UNNA_TABLE  = "sorted_unna";
    private const string STCC_TABLE  = "sorted_stcc";
    private const string SUBSTANCE_TABLE = "substance";

    // Query-related members.
    private const string SORTED_TABLE_ALIAS = "sortedTable";
    /// <summary>
    /// Counts distinct display_id values because the category filter join adds one row per matching
    /// substance_category_key entry, so a substance in two selected categories would otherwise be
    /// counted twice.
    /// </summary>
    private const string SELECT_COUNT_DATA = "COUNT(DISTINCT sortedTable.display_id)";
    /// <summary>
    /// Added only when the filter is active; it links each sorted row to its category keys so that
    /// FILTER_SET_PREFIX can restrict rows by category id.
    /// </summary>
    private const string FILTER_JOIN_CONDITION = " INNER JOIN substance_category_key sck ON sortedTable.substance_id = sck.substance_id ";
    /// <summary>
    /// Followed directly by filter.ToSetString(), so that text has to be the value list the SQL IN
    /// operator expects.
    /// </summary>
    private const string FILTER_SET_PREFIX = " sck.substance_category_id in ";
    /// <summary>
    /// The one named placeholder shared by every search query; CreateSearchParameter binds its
    /// value under this same name, so the placeholder text and the parameter name must stay
    /// identical.
    /// </summary>
    private const string SEARCH_PARAM_NAME = "@SearchText";

    private const string FROM_SEARCHABLE_SUBSTANCES_QUERY_CLAUSE = " FROM substance s JOIN substance_category_key k ON s.substance_id=k.substance_id JOIN substance_category c ON k.substance_category_id=c.substance_category_id WHERE c.name='Chemical'";

    // Get the substances for the specified substance IDs.
    public System.Collections.ArrayList FindSubstancesInSortedTable(System.Collections.ArrayList parms, LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder order)
    {
        // Create a string holding the substance ids for the SQL 'where' clause.
        string substanceIDs = IdListConverter.FormatIds(parms).ToString();


        // A sort order outside the four mapped values gives null here, and the query text then
        // contains no table name.
        string tableName = getTableName(order);

        // The ids are spliced into the IN list as text, not bound as parameters; each matching row
        // of the sorted table becomes one DisplaySubstance, so a substance with several rows there
        // appears several times.
        string query = "select * from " + tableName + " as sortedTable where substance_id in (" + substanceIDs + ")";
        return getSubstanceResult(query, tableName);
    }


    // Get basic substance listing information for the list of substance specified.
    public System.Collections.ArrayList GetSubstancesByIds(System.Collections.ArrayList substanceIDs)
    {
        IDataReader reader = null;
        // The formatted id list goes straight into the IN clause of the command text.
        System.Text.StringBuilder substSB = IdListConverter.FormatIds(substanceIDs);

        // The connection is fetched outside the try so the finally block can close it; it is
        // opened only right before ExecuteReader.
        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        try
        {
            // Get a command object with the query set on it.
            using (IDbCommand dbcmd = dbCon.CreateCommand())
            {
                dbcmd.CommandText = "select * from substance where substance_id in (" + substSB + ")";
                dbcmd.CommandType = CommandType.Text;

                // Open the database connection.
                DatabaseConnection.OpenConnection(dbCon);

                // Execute the command.
                reader = dbcmd.ExecuteReader();
            }

            // The reader is consumed after the using block has disposed the command; rows are read
            // until exhausted and the reader is closed in finally.
            System.Collections.ArrayList substances = new System.Collections.ArrayList();

            // Read each result returned.
            while (reader.Read())
            {
                // Unlike GetAllSubstances and GetSearchableSubstances, this method does not set
                // ShowInResults.
                substances.Add(getSubstance(reader));
            }

            return substances;
        }
        catch (System.Exception e)
        {
            // Any failure, including a cast error in getSubstance on a null column, is rethrown as
            // ChartException with the original as the inner exception.
            throw new ChartException("Error retrieving substance for substance list", e);
        }
        finally
        {
            // Close the database reader.
            if (reader != null)
            {
                reader.Close();
            }

            // Close the database connection.
            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }


    // Get all substances from the substance table.
    public System.Collections.ArrayList GetAllSubstances()
    {
        LORVIRA.Wiser.DataAccess.Data.Substance substance = null;
        IDataReader reader = null;

        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        try
        {
            // Get a command object with the query set on it.
            using (IDbCommand dbcmd = dbCon.CreateCommand())
            {
                dbcmd.CommandText = "select * from substance";
                dbcmd.CommandType = CommandType.Text;

                // Open the database connection.
                DatabaseConnection.OpenConnection(dbCon);

                // Execute the command.
                reader = dbcmd.ExecuteReader();
            }

            System.Collections.ArrayList substances = new System.Collections.ArrayList();

            // Read each result returned.
            while (reader.Read())
            {
                substance = getSubstance(reader);
                // Every substance from the full table is marked ShowInResults = true before it is
                // returned.
                substance.ShowInResults = true;
                substances.Add(substance);
            }

            return substances;
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving substance for substance list", e);
        }
        finally
        {
            // Close the database reader.
            if (reader != null)
            {
                reader.Close();
            }

            // Close the database connection.
            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }


    /// <summary>
    /// Returns only substances linked through substance_category_key to a category named
    /// 'Chemical'; CountSearchableSubstances counts the rows of this same join.
    /// </summary>
    public System.Collections.ArrayList GetSearchableSubstances()
    {
        LORVIRA.Wiser.DataAccess.Data.Substance substance = null;
        IDataReader reader = null;

        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        try
        {
            // Get a command object with the query set on it.
            using (IDbCommand dbcmd = dbCon.CreateCommand())
            {
                dbcmd.CommandText = "SELECT * FROM substance s JOIN substance_category_key k ON s.substance_id=k.substance_id JOIN substance_category c ON k.substance_category_id=c.substance_category_id WHERE c.name='Chemical'";
                dbcmd.CommandType = CommandType.Text;

                // Open the database connection.
                DatabaseConnection.OpenConnection(dbCon);

                // Execute the command.
                reader = dbcmd.ExecuteReader();
            }

            System.Collections.ArrayList substances = new System.Collections.ArrayList();

            // Read each result returned.
            while (reader.Read())
            {
                substance = getSubstance(reader);
                substance.ShowInResults = true;
                substances.Add(substance);
            }

            return substances;
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving substance for searchable substance list", e);
        }
        finally
        {
            // Close the database reader.
            if (reader != null)
            {
                reader.Close();
            }

            // Close the database connection.
            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }


    public System.Collections.ArrayList SearchSubstances(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, SubstanceCategorySelection filter, string searchParam)
    {
        // Passing -1 for both offset and count fails the paging test in SearchSubstancesPage, so
        // all matching rows are returned.
        return SearchSubstancesPage(-1, -1, sortOrder, filter, searchParam);
    }


    /// <summary>
    /// recordOffset is the number of rows to skip and limitCount the page size; neither is checked
    /// beyond the sign test below.
    /// </summary>
    public System.Collections.ArrayList SearchSubstancesPage(int recordOffset, int limitCount, LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, SubstanceCategorySelection filter, string searchParam)
    {
        string tableName;

        tableName = getTableName(sortOrder);

        // Set up a string to build the query.
        System.Text.StringBuilder queryString = new System.Text.StringBuilder();
        // The query takes the form SELECT DISTINCT <columns for the sort order> FROM <sorted
        // table> [category join] [WHERE ...] [LIMIT]; DISTINCT removes the repeats the category
        // join produces when a substance matches several selected categories.
        queryString.Append("SELECT DISTINCT ");
        queryString.Append(getSelectColumns(sortOrder));
        queryString.Append(getFromClause(filter, tableName));
        queryString.Append(getWhereClause(sortOrder, filter, searchParam));

        // check if we should be limiting the results
        if ((recordOffset >= 0) && (limitCount > 0))
        {
            // Paging applies only when offset >= 0 and count > 0. For example, offset 20 and count
            // 10 append " LIMIT 20,10", which skips 20 rows and returns up to 10, while count 0
            // returns every row.
            queryString.Append(" LIMIT ");
            queryString.Append(recordOffset);
            queryString.Append(",");
            queryString.Append(limitCount);
        }

        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        using (IDbCommand dbCmd = dbCon.CreateCommand())
        {
            dbCmd.CommandText = queryString.ToString();
            dbCmd.CommandType = CommandType.Text;

            // The parameter is added under the same non-empty test that getWhereClause uses, so
            // the placeholder and its value are either both present or both absent.
            if (searchParam != null && searchParam.Length > 0)
            {
                dbCmd.Parameters.Add(CreateSearchParameter(dbCmd, searchParam));
            }

            // getSubstanceResult opens and closes dbCon itself, so the connection is opened only
            // after the command text and parameter are complete.
            return getSubstanceResult(dbCon, dbCmd, tableName);
        }
    }


    // Get a single substance.
    public LORVIRA.Wiser.DataAccess.Data.Substance GetSubstanceById(int substanceID)
    {
        LORVIRA.Wiser.DataAccess.Data.Substance substance = null;
        IDataReader reader = null;

        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        try
        {
            // Get a command object with the query set on it.
            using (IDbCommand dbcmd = dbCon.CreateCommand())
            {
                // The integer id is appended as text; only the first returned row is read, and
                // null is returned when no row matches.
                dbcmd.CommandText = "select * from substance where substance_id=" + substanceID;
                dbcmd.CommandType = CommandType.Text;

                // Open the database connection.
                DatabaseConnection.OpenConnection(dbCon);

                // Execute the command.
                reader = dbcmd.ExecuteReader();
            }

            if (reader.Read())
            {
                substance = getSubstance(reader);
            }

            return substance;
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving substance for substance_id=" + substanceID, e);
        }
        finally
        {
            // Close the database reader.
            if (reader != null)
            {
                reader.Close();
            }

            // Close the database connection.
            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }

    // Get the ids of the given substances that have no value for the search subject.
    public System.Collections.ArrayList GetSubstanceIdsWithoutSubject(System.Collections.ArrayList validIDs, int searchSubjectID)
    {
        System.Collections.ArrayList substanceList = new System.Collections.ArrayList();

        IDataReader reader = null;
        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand cmd = dbCon.CreateCommand())
            {
                // Selects ids from no_subject that both belong to searchSubjectID and are in
                // validIDs, so the result is a subset of validIDs in the order the database
                // returns them.
                cmd.CommandText = "select substance_id from no_subject where search_subject_id=" + searchSubjectID + " and substance_id in (" + IdListConverter.FormatIds(validIDs) + ")";
                cmd.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(dbCon);

                reader = cmd.ExecuteReader();
            }

            while (reader.Read())
            {
                // A direct (int) cast unboxes the value, so the provider has to return
                // substance_id as a 32-bit integer; any other type throws and is wrapped in
                // ChartException.
                int substanceID = (int)reader[FLD_SUBSTANCE_ID];
                substanceList.Add(substanceID);
            }

            return substanceList;
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving substance ids without search  values for search subject " + searchSubjectID, e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }

    }

    /// <summary>
    /// Has the same shape as GetSubstanceIdsWithoutSubject but reads search_index: it returns the
    /// ids in validIDs that carry the given search_value_id.
    /// </summary>
    public System.Collections.ArrayList GetSubstanceIdsBySearchValue(System.Collections.ArrayList validIDs, int searchValueID)
    {
        System.Collections.ArrayList substanceList = new System.Collections.ArrayList();

        IDataReader reader = null;
        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand cmd = dbCon.CreateCommand())
            {
                cmd.CommandText = "select substance_id from search_index where search_value_id=" + searchValueID + " and substance_id in (" + IdListConverter.FormatIds(validIDs) + ")";
                cmd.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(dbCon);

                reader = cmd.ExecuteReader();
            }

            while (reader.Read())
            {
                int substanceID = (int)reader[FLD_SUBSTANCE_ID];
                substanceList.Add(substanceID);
            }

            return substanceList;
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving substance ids for search valud=" + searchValueID, e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }


    // Get a count of all searchable substances.
    public int CountSearchableSubstances()
    {
        // Counts the same three-table join that GetSearchableSubstances reads, so both agree on
        // the size of a full searchable listing.
        return getCountWithoutFilter("SELECT COUNT(*) FROM substance s JOIN substance_category_key k ON s.substance_id=k.substance_id JOIN substance_category c ON k.substance_category_id=c.substance_category_id WHERE c.name='Chemical'");
    }


    // Get a count of all substances that match the given criteria for searching.
    public int CountSearchResults(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, SubstanceCategorySelection filter, string searchParam)
    {
        // Uses the same FROM and WHERE builders as SearchSubstancesPage, so the count covers the
        // same filtered rows without any paging.
        return getCountWithFilter(sortOrder, filter, searchParam);
    }


    // Get a count of all substances.
    public int CountAllSubstances()
    {
        return getCountWithoutFilter("SELECT COUNT(*) FROM substance");
    }

    /// <summary>
    /// Returns one SubstanceIdentifier for each row of the sorted table whose substance_id is in
    /// substIds, ordered by identifier text.
    /// </summary>
    public System.Collections.ArrayList GetSubstanceIdentifiers(System.Collections.ArrayList substIds, LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder)
    {
        System.Collections.ArrayList identifiersList = new System.Collections.ArrayList();

        // Ensure we have at least some ids to look for.
        if (substIds.Count == 0)
        {
            // An empty id list returns at once, before any connection is taken.
            return identifiersList;
        }

        IDataReader reader = null;
        System.Text.StringBuilder substSB = IdListConverter.FormatIds(substIds);

        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        try
        {
            using (IDbCommand cmd = dbCon.CreateCommand())
            {
                // Get the name of the table relevant for the sort order.
                string tableName = getTableName(sortOrder);

                // A substance with several rows in the sorted table yields several entries, one
                // per identifier.
                cmd.CommandText = "select substance_id, identifier from " + tableName + " WHERE substance_id IN (" + substSB + ") ORDER BY identifier";
                cmd.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(dbCon);

                reader = cmd.ExecuteReader();
            }

            while (reader.Read())
            {
                SubstanceIdentifier descr = new SubstanceIdentifier();
                // The (string) cast throws on a null identifier column, and that error surfaces as
                // ChartException.
                descr.Identifier = (string)reader[FLD_IDENTIFIER];
                descr.SubstanceID = (int)reader[FLD_SUBSTANCE_ID];
                identifiersList.Add(descr);
            }

            return identifiersList;
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving identifier for substances", e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }


    /// <summary>
    /// Reads the identifier column from the table chosen by sortOrder and returns the first row's
    /// value, or null when the substance has no row there.
    /// </summary>
    public string GetIdentifierById(int substanceID, LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder)
    {
        IDataReader reader = null;
        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand cmd = dbCon.CreateCommand())
            {
                // Get the name of the table relevant for the sort order.
                string tableName = getTableName(sortOrder);

                cmd.CommandText = "select identifier from " + tableName + " WHERE substance_id=" + substanceID;
                cmd.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(dbCon);

                reader = cmd.ExecuteReader();
            }

            if (reader.Read())
            {
                string identifier = (string)reader[FLD_IDENTIFIER];
                return identifier;
            }
            else
            {
                return null;
            }
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving identifier for substance_id=" + substanceID, e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }


    /// <summary>
    /// Matches text against the sorted table joined to substance and returns SubstancePair objects.
    /// Unlike getWhereClause, the Name order matches prefix concatenated with base_name, which is
    /// the same full name that getDisplaySubstance builds.
    /// </summary>
    public System.Collections.ArrayList SearchByText(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, string searchValue)
    {
        string tableName = getTableName(sortOrder);

        System.Text.StringBuilder query = new System.Text.StringBuilder(getSimpleSelectClause(tableName)).Append(" AND ");
        if (sortOrder.Equals(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.Name))
        {
            // In SQL, || concatenates strings, so with prefix "x-" and base_name "Foo" the
            // compared text is "x-Foo".
            query.Append("(").Append(FLD_PREFIX).Append(" || ").Append(FLD_BASE_NAME).Append(")");
        }
        else
        {
            if (sortOrder.Equals(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.STCC))
            {
                // For the STCC case bring the search value into the grouped STCC format.
                searchValue = FormatSTCCValue(searchValue);
            }
            query.Append(FLD_IDENTIFIER);
        }
        // The value is bound later in ExecuteSubstanceQuery, where '*' becomes '%'; without a '*',
        // LIKE compares the whole text, so "ab" matches only "ab".
        query.Append(" LIKE ").Append(SEARCH_PARAM_NAME);

        return ExecuteSubstanceQuery(query.ToString(), tableName, searchValue);
    }

    /// <summary>
    /// Looks up rows by display_id in the sorted table joined to substance; null is passed so no
    /// search parameter is bound, and the first pair or null is returned.
    /// </summary>
    public SubstancePair GetSearchResultByDisplayId(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, int displayID)
    {
        string tableName = getTableName(sortOrder);

        System.Text.StringBuilder whereWord = new System.Text.StringBuilder(getSimpleSelectClause(tableName)).Append(" AND ")
            .Append(FLD_DISPLAY_ID).Append("=").Append(displayID);

        System.Collections.ArrayList displayResults = ExecuteSubstanceQuery(whereWord.ToString(), tableName, null);
        if (displayResults.Count > 0)
            return (SubstancePair)displayResults[0];

        return null;
    }

    /// <summary>
    /// Returns the first pair from SearchByText, or null when nothing matches; which pair is first
    /// depends on the database, since SearchByText adds no ORDER BY.
    /// </summary>
    public SubstancePair GetFirstSearchResult(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, string searchTerm)
    {
        System.Collections.ArrayList displayResults = SearchByText(sortOrder, searchTerm);
        if (displayResults.Count > 0)
            return (SubstancePair)displayResults[0];

        return null;
    }


    /// <summary>
    /// Runs a SELECT * over the sorted table joined to substance and builds one SubstancePair per
    /// row from the same reader: getSubstance reads the substance columns and getDisplaySubstance
    /// reads the sorted-table columns.
    /// </summary>
    private System.Collections.ArrayList ExecuteSubstanceQuery(string query, string tableName, string searchParameterValue)
    {
        IDataReader reader = null;
        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();

        try
        {
            // Get a command object with the query set on it.
            using (IDbCommand dbcmd = dbCon.CreateCommand())
            {
                dbcmd.CommandText = query;
                dbcmd.CommandType = CommandType.Text;

                // A null value means the query has no @SearchText placeholder; an empty string is
                // still bound.
                if (searchParameterValue != null)
                {
                    dbcmd.Parameters.Add(CreateSearchParameter(dbcmd, searchParameterValue));
                }

                // Open the database connection.
                DatabaseConnection.OpenConnection(dbCon);

                // Execute the command.
                reader = dbcmd.ExecuteReader();
            }

            System.Collections.ArrayList substances = new System.Collections.ArrayList();

            // Read each result returned.
            while (reader.Read())
            {
                SubstancePair displaySubst = new SubstancePair();
                displaySubst.Substance = getSubstance(reader);
                // false is passed because this query selects * rather than alias-qualified
                // columns, so column names are looked up without the "sortedTable." prefix.
                displaySubst.DisplaySubstance = getDisplaySubstance(tableName, reader, false);

                substances.Add(displaySubst);
            }

            return substances;
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving substance", e);
        }
        finally
        {
            // Close the database reader.
            if (reader != null)
            {
                reader.Close();
            }

            // Close the database connection.
            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }


    private int getCountWithFilter(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, SubstanceCategorySelection filter, string searchText)
    {
        string tableName;

        tableName = getTableName(sortOrder);

        StringBuilder queryString = new StringBuilder();
        // Counts with SELECT_COUNT_DATA in place of the column list, over the same FROM and WHERE
        // text that the page query uses.
        queryString.Append("SELECT ");
        queryString.Append(SELECT_COUNT_DATA);
        queryString.Append(getFromClause(filter, tableName));
        queryString.Append(getWhereClause(sortOrder, filter, searchText));

        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        using (IDbCommand dbCmd = dbCon.CreateCommand())
        {
            dbCmd.CommandText = queryString.ToString();
            dbCmd.CommandType = CommandType.Text;

            if (searchText != null && searchText.Length > 0)
            {
                dbCmd.Parameters.Add(CreateSearchParameter(dbCmd, searchText));
            }

            return getSubstanceCountResult(dbCon, dbCmd);
        }
    }

    /// <summary>
    /// Runs a fixed count query with no parameters; the text must return one numeric column in its
    /// first row.
    /// </summary>
    private int getCountWithoutFilter(string queryStr)
    {
        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        using (IDbCommand dbCmd = dbCon.CreateCommand())
        {
            dbCmd.CommandText = queryStr;
            dbCmd.CommandType = CommandType.Text;

            return getSubstanceCountResult(dbCon, dbCmd);
        }
    }

    /// <summary>
    /// Opens the connection, reads one value from the first row and closes everything in finally;
    /// if no row comes back, the count stays 0.
    /// </summary>
    private int getSubstanceCountResult(IDbConnection dbCon, IDbCommand dbCmd)
    {
        long count = 0;
        IDataReader reader = null;
        try
        {
            DatabaseConnection.OpenConnection(dbCon);

            reader = dbCmd.ExecuteReader(CommandBehavior.SingleRow);

            if (reader.Read())
            {
                // The cast unboxes to long, so the provider must return COUNT as a 64-bit integer;
                // any other boxed type throws InvalidCastException.
                count = (long)reader[0];
            }
            // Convert.ToInt32 throws OverflowException above int.MaxValue (2147483647), and that
            // exception is also wrapped as ChartException.
            return Convert.ToInt32(count);
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving count for query '" + dbCmd.CommandText + "'", e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }
    }

    /// <summary>
    /// Wraps a plain query string in a command and passes it to the overload that runs it.
    /// </summary>
    private System.Collections.ArrayList getSubstanceResult(string queryStr, string tableName)
    {
        IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
        using (IDbCommand dbCmd = dbCon.CreateCommand())
        {
            dbCmd.CommandText = queryStr;
            dbCmd.CommandType = CommandType.Text;

            return getSubstanceResult(dbCon, dbCmd, tableName);
        }
    }


    /// <summary>
    /// Takes charge of dbCon: it opens the connection, reads every row as a DisplaySubstance and
    /// closes both reader and connection, so callers must not use dbCon afterwards.
    /// </summary>
    private System.Collections.ArrayList getSubstanceResult(IDbConnection dbCon, IDbCommand dbCmd, string tableName)
    {
        System.Collections.ArrayList substanceList = new System.Collections.ArrayList();

        IDataReader reader = null;
        try
        {
            // Open the database connection.
            DatabaseConnection.OpenConnection(dbCon);
            reader = dbCmd.ExecuteReader();

            // Read each result returned.
            while (reader.Read())
            {
                // The two-argument getDisplaySubstance reads "sortedTable."-prefixed column names,
                // which are the names getSelectColumns puts in the select list.
                substanceList.Add(getDisplaySubstance(tableName, reader));
            }
        }
        catch (System.Exception e)
        {
            throw new ChartException("Error retrieving substances in the table " + tableName, e);
        }
        finally
        {
            // Close the database reader.
            if (reader != null)
            {
                reader.Close();
            }

            // Close the database connection.
            if (dbCon != null)
            {
                DatabaseConnection.CloseConnection(dbCon);
            }
        }

        return substanceList;
    }


    private string getSimpleSelectClause(string tableName)
    {
        // The WHERE is already open after the join condition, so callers append " AND ..." for
        // further conditions.
        return "SELECT * FROM " + tableName + " AS sortedTable, substance WHERE sortedTable.substance_id=substance.substance_id";
    }

    /// <summary>
    /// Maps each sort order to its sorted lookup table: Name to sorted_alias, CAS_RN to sorted_cas,
    /// STCC to sorted_stcc and UN_NA to sorted_unna; any other value gives null.
    /// </summary>
    private string getTableName(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder)
    {
        string tableName;

        switch (sortOrder)
        {
            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.Name:
                tableName = ALIAS_TABLE;
                break;

            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.CAS_RN:
                tableName = CAS_TABLE;
                break;

            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.STCC:
                tableName = STCC_TABLE;
                break;

            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.UN_NA:
                tableName = UNNA_TABLE;
                break;

            default:
                tableName = null;
                break;
        }

        return tableName;
    }

    /// <summary>
    /// Gives the column that getWhereClause applies LIKE to: base_name for Name, and identifier for
    /// every other order, STCC included through the default branch.
    /// </summary>
    private string getIdentifierColumn(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder)
    {
        switch (sortOrder)
        {
            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.Name:
                return FLD_BASE_NAME;

            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.CAS_RN:
            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.UN_NA:
            default:
                return FLD_IDENTIFIER;
        }
    }

    /// <summary>
    /// Builds the alias-qualified select list: Name reads base_name and prefix, the three code
    /// orders read display_name and identifier, and any other value returns an empty string.
    /// </summary>
    private string getSelectColumns(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder)
    {
        string selectClauses = "";

        switch (sortOrder)
        {
            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.Name:
                // These are the fields for the alias_table.
                selectClauses = SORTED_TABLE_ALIAS + ".display_id," + SORTED_TABLE_ALIAS + ".substance_id," +
                    SORTED_TABLE_ALIAS + "." + FLD_BASE_NAME + "," + SORTED_TABLE_ALIAS + ".prefix";
                break;

            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.CAS_RN:
            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.STCC:
            case LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder.UN_NA:
                // These are the fields for the cas_table, unna_table, stcc_table.
                selectClauses = SORTED_TABLE_ALIAS + ".display_id," + SORTED_TABLE_ALIAS + ".substance_id," +
                    SORTED_TABLE_ALIAS + "." + FLD_DISPLAY_NAME + "," + SORTED_TABLE_ALIAS + "." + FLD_IDENTIFIER;
                break;
        }

        return selectClauses;
    }

    /// <summary>
    /// For example, sorted_cas with an active filter gives " FROM sorted_cas AS sortedTable INNER
    /// JOIN substance_category_key sck ON ..."; a null or inactive filter leaves the join out.
    /// </summary>
    private string getFromClause(SubstanceCategorySelection filter, string tableName)
    {
        StringBuilder from = new StringBuilder();
        from.Append(" FROM ");
        from.Append(tableName);
        from.Append(" AS ");
        from.Append(SORTED_TABLE_ALIAS);

        if (filter != null && filter.IsActive)
        {
            from.Append(FILTER_JOIN_CONDITION);
        }

        return from.ToString();
    }

    private string getWhereClause(LORVIRA.Wiser.DataAccess.Data.SubstanceSortOrder sortOrder, SubstanceCategorySelection filter, string searchText)
    {
        StringBuilder where = new StringBuilder();
        bool hasFilter = (filter != null && filter.IsActive);
        bool hasSearch = (searchText != null && searchText.Length > 0);

        if (hasFilter || hasSearch)
        {
            bool hasClause = false;
            where.Append(" WHERE ");

            if (hasFilter)
            {
                where.Append(FILTER_SET_PREFIX);
                where.Append(filter.ToSetString());
                hasClause = true;
            }

            if (hasSearch)
            {
                if (hasClause)
                {
                    where.Append(" AND ");
                }

                where.Append(getIdentifierColumn(sortOrder));
                where.Append(" LIKE ");
                where.Append(SEARCH_PARAM_NAME);
                hasClause = true;
            }
        }

        return where.ToString();
    }

    /// <summary>
    /// Turns each '*' into '%' and passes the result on, so "*acid*" becomes "%acid%"; any other
    /// characters, '%' and '_' included, are passed through unchanged.
    /// </summary>
    private System.Data.IDbDataParameter CreateSearchParameter(System.Data.IDbCommand cmd, string value)
    {
        value = value.Replace('*', WILDCARD_SQL);
        return CreateInputTextParameter(cmd, SEARCH_PARAM_NAME, value);
    }

    /// <summary>
    /// Removes spaces and then regroups the text as two characters, three characters and the rest:
    /// "1234567" becomes "12 345 67", "12345" becomes "12 345", and two or fewer characters come
    /// back without spaces.
    /// </summary>
    private string FormatSTCCValue(string stccValue)
    {
        stccValue = stccValue.Replace(" ", "");
        if (stccValue.Length > 5)
        {
            stccValue = stccValue.Substring(0, 2) + " " + stccValue.Substring(2, 3) + " " + stccValue.Substring(5);
        }
        else if (stccValue.Length > 2)
        {
            stccValue = stccValue.Substring(0, 2) + " " + stccValue.Substring(2);
        }

        return stccValue;
    }


    /// <summary>
    /// Strips every '[' from the value before binding it as an input string parameter, so "[ab]" is
    /// bound as "ab]".
    /// </summary>
    private System.Data.IDbDataParameter CreateInputTextParameter(System.Data.IDbCommand cmd, string name, string value)
    {
        value = value.Replace("[", "");
        System.Data.IDbDataParameter param = cmd.CreateParameter();
        param.ParameterName = name;
        param.DbType = System.Data.DbType.String;
        param.Direction = System.Data.ParameterDirection.Input;

        param.Value = value;

        return param;
    }

    /// <summary>
    /// Reads substance_id, name and cas_number from the current row; the direct casts need an int
    /// and two non-null strings, otherwise InvalidCastException is thrown and each caller wraps it
    /// in ChartException.
    /// </summary>
    private LORVIRA.Wiser.DataAccess.Data.Substance getSubstance(IDataReader reader)
    {
        LORVIRA.Wiser.DataAccess.Data.Substance substance = new LORVIRA.Wiser.DataAccess.Data.Substance();
        string flddata = FLD_SUBSTANCE_ID;
        substance.SubstanceID = (int)reader[flddata];
        substance.Name = (string)reader[FLD_NAME];
        substance.CASNumber = (string)reader[FLD_CAS_NUMBER];
        return substance;
    }

    private DisplaySubstance getDisplaySubstance(string tableName, IDataReader reader)
    {
        return getDisplaySubstance(tableName, reader, true);
    }

    /// <summary>
    /// Chooses between the alias layout and the code-table layout by comparing tableName with
    /// sorted_alias; useTableAlias decides whether column names carry the "sortedTable." prefix.
    /// </summary>
    private DisplaySubstance getDisplaySubstance(string tableName, IDataReader reader, bool useTableAlias)
    {
        string tableSpecific = useTableAlias ? SORTED_TABLE_ALIAS + "." : "";
        DisplaySubstance displaySubst = new DisplaySubstance();
        displaySubst.DisplayID = (int)reader[tableSpecific + FLD_DISPLAY_ID];
        displaySubst.SubstanceID = (int)reader[tableSpecific + FLD_SUBSTANCE_ID];

        if (ALIAS_TABLE.Equals(tableName))
        {
            displaySubst.Identifier = (string)reader[tableSpecific + FLD_PREFIX];
            // With a non-empty prefix, Name becomes prefix + base_name and Identifier is cleared,
            // so "x-" and "Foo" give Name "x-Foo"; with an empty prefix, Identifier keeps the
            // empty string and Name is base_name alone.
            if (displaySubst.Identifier != null && !displaySubst.Identifier.Equals(""))
            {
                displaySubst.Name = displaySubst.Identifier + (string)reader[tableSpecific + FLD_BASE_NAME];
                displaySubst.Identifier = null;
            }
            else
            {
                displaySubst.Name = (string)reader[tableSpecific + FLD_BASE_NAME];
            }
        }
        else
        {
            // The other tables supply a ready display_name, plus the code that is shown as
            // Identifier.
            displaySubst.Name = (string)reader[tableSpecific + FLD_DISPLAY_NAME];
            displaySubst.Identifier = (string)reader[tableSpecific + FLD_IDENTIFIER];
        }
        return displaySubst;
    }

    /// <summary>
    /// Pairs a substance id with one identifier text; GetSubstanceIdentifiers returns a list of
    /// these, one per sorted-table row.
    /// </summary>
    public class SubstanceIdentifier
    {
        private int substanceID;
        private string identifier;

        public int SubstanceID
        {
            get
            {
                return substanceID;
            }
            set
            {
                substanceID = value;
            }
        }

        public string Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }
    }

}
