/*
 * Reads substance categories from the substance_category table: all of them, those linked to a
 * substance or to a mode, those with given ids, or the children of a category, with root
 * categories returned when the parent is null. Each public method builds a command on the shared
 * connection and passes it to FindSubstanceCategories, which opens the connection, maps each row
 * to a SubstanceCategory, and closes the reader and the connection whether or not the query
 * succeeds. Any failure while running the query or mapping a row is rethrown as ChartException
 * carrying the SQL text. Results are ordered by display_order except in GetByMode and GetByIds,
 * which add no ORDER BY.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using LORVIRA.Wiser.DataAccess.Data;

public class SubstanceCategoryDao
{
    public const string CHEMICAL_CATEGORY_NAME = "Chemical";

    private const string FIELD_ID = "substance_category_id";
    private const string FIELD_NAME = "name";
    private const string FIELD_PARENT_ID = "parent_id";
    private const string FIELD_SEARCH_VALUE_ID = "search_value_id";

    /// <summary>
    /// Groups categories by parent, then orders them within each parent by display_order.
    /// </summary>
    private const string PARENT_SORTED_QUERY = "SELECT * FROM substance_category ORDER BY parent_id, display_order";
    private const string FIND_ROOT_CATEGORIES_QUERY = "SELECT * FROM substance_category "
                        + " WHERE parent_id IS NULL ORDER BY display_order";
    private const string FIND_CATEGORIES_BY_ID_QUERY = "SELECT * FROM substance_category "
                        + " WHERE substance_category_id IN (@substanceCategoryIDs) ORDER BY display_order";
    /// <summary>
    /// This positional index is used only for the IsDBNull check, while the value itself is read by
    /// column name. If the table's column order changes, this index must change with it, or the two
    /// reads will look at different columns.
    /// </summary>
    private const int FIELD_PARENT_ID_INDEX = 2;  //parent id is the 3rd element in each row

    public SubstanceCategoryDao()
    {
    }

    public List<SubstanceCategory> GetAll()
    {
        return FindSubstanceCategories(PARENT_SORTED_QUERY);
    }

    public List<SubstanceCategory> GetBySubstance(Substance substance)
    {
        // The using block disposes the command, while the connection is closed inside
        // FindSubstanceCategories.
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
        using (IDbCommand cmd = conn.CreateCommand())
        {
            cmd.CommandText = "SELECT sc.* FROM substance_category sc "
                + "INNER JOIN substance_category_key sck ON sc.substance_category_id = sck.substance_category_id "
                + "WHERE sck.substance_id = @substanceId ORDER BY display_order";
            cmd.CommandType = CommandType.Text;

            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = "@substanceId";
            param.DbType = DbType.String;
            param.Direction = ParameterDirection.Input;
            param.Value = substance.SubstanceID;
            cmd.Parameters.Add(param);

            return FindSubstanceCategories(conn, cmd);
        }
    }

    public List<SubstanceCategory> GetByMode(AppModeTdc mode)
    {
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
        using (IDbCommand cmd = conn.CreateCommand())
        {
            // This query has no ORDER BY, so rows come back in whatever order the database returns
            // them.
            cmd.CommandText = "SELECT sc.* FROM substance_category sc "
                + "INNER JOIN mode_category mc ON sc.substance_category_id = mc.substance_category_id "
                + "WHERE mc.mode_id = @modeId";
            cmd.CommandType = CommandType.Text;

            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = "@modeId";
            param.DbType = DbType.String;
            param.Direction = ParameterDirection.Input;
            param.Value = mode.Id;
            cmd.Parameters.Add(param);

            return FindSubstanceCategories(conn, cmd);
        }
    }

    public List<SubstanceCategory> GetByIds(List<int> subCatIds)
    {
        // A null or empty list returns an empty list without touching the database, which also
        // avoids building an empty IN () clause.
        if (subCatIds != null && subCatIds.Count > 0)
        {
            IDbConnection conn = DatabaseConnection.Instance.GetConnection();
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;


                StringBuilder queryBuilder = new StringBuilder();
                queryBuilder.Append("SELECT * FROM substance_category WHERE substance_category_id in (");

                bool needComma = false;
                foreach (int substanceCategoryID in subCatIds)
                {
                    if (needComma)
                    {
                        queryBuilder.Append(", ");
                    }
                    // Each id gets its own placeholder and parameter, named after its value. For
                    // example, ids [3, 7] give "IN (@substanceCategoryID3,
                    // @substanceCategoryID7)".
                    queryBuilder.Append("@substanceCategoryID" + substanceCategoryID);
                    IDbDataParameter paramCategId = cmd.CreateParameter();
                    paramCategId.ParameterName = "substanceCategoryID" + substanceCategoryID;
                    paramCategId.Value = substanceCategoryID;
                    paramCategId.DbType = DbType.Int32;
                    cmd.Parameters.Add(paramCategId);

                    needComma = true;
                }
                queryBuilder.Append(")");

                cmd.CommandText = queryBuilder.ToString();

                return FindSubstanceCategories(conn, cmd);
            }
        }
        else
        {
            return new List<SubstanceCategory>();
        }
    }

    public List<SubstanceCategory> GetChildren(SubstanceCategory parent)
    {
        // A null parent is taken as a request for the top level, so the root-category query is
        // used instead.
        if (parent != null)
        {
            IDbConnection conn = DatabaseConnection.Instance.GetConnection();
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM substance_category WHERE parent_id = @parentId ORDER BY display_order";
                cmd.CommandType = CommandType.Text;

                IDbDataParameter param = cmd.CreateParameter();
                param.ParameterName = "@parentId";
                param.DbType = DbType.String;
                param.Direction = ParameterDirection.Input;
                param.Value = parent.SubstanceCategoryId;
                cmd.Parameters.Add(param);

                return FindSubstanceCategories(conn, cmd);
            }
        }
        else
        {
            return FindSubstanceCategories(FIND_ROOT_CATEGORIES_QUERY);
        }
    }

    /// <summary>
    /// Wraps a fixed, parameterless query in a command and runs it through the shared mapping
    /// routine.
    /// </summary>
    private List<SubstanceCategory> FindSubstanceCategories(string query)
    {
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
        using (IDbCommand cmd = conn.CreateCommand())
        {
            cmd.CommandText = query;
            cmd.CommandType = CommandType.Text;

            return FindSubstanceCategories(conn, cmd);
        }
    }

    private List<SubstanceCategory> FindSubstanceCategories(IDbConnection conn, IDbCommand cmd)
    {
        List<SubstanceCategory> retList = new List<SubstanceCategory>();
        IDataReader resultReader = null;
        try
        {
            // The connection is opened here and closed in finally, so each query opens and closes
            // the shared connection once.
            DatabaseConnection.OpenConnection(conn);
            resultReader = cmd.ExecuteReader();
            while (resultReader.Read())
            {
                SubstanceCategory category = new SubstanceCategory();
                // These casts expect an integer id and a non-null name. A DBNull name fails the
                // cast and surfaces as ChartException.
                category.SubstanceCategoryId = (int)resultReader[FIELD_ID];
                category.Name = (string)resultReader[FIELD_NAME];
                // parent_id may be null. In that case ParentId keeps its default value.
                if (!resultReader.IsDBNull(FIELD_PARENT_ID_INDEX))
                {
                    category.ParentId = (int)resultReader[FIELD_PARENT_ID];
                }
                // search_value_id is also optional. The DBNull test leaves SearchValueId at its
                // default when the column is null.
                if (resultReader[FIELD_SEARCH_VALUE_ID] != DBNull.Value)
                {
                    category.SearchValueId = (int)resultReader[FIELD_SEARCH_VALUE_ID];
                }
                retList.Add(category);
            }
        }
        catch (Exception e)
        {
            // The message includes the SQL text but not the parameter values.
            throw new ChartException("Error retrieving substance categories for query='" + cmd.CommandText + "'", e);
        }
        finally
        {
            // The reader is closed before the connection, and both steps run whether the read
            // succeeded or threw.
            if (resultReader != null)
            {
                resultReader.Close();
            }
            if (conn != null)
            {
                DatabaseConnection.CloseConnection(conn);
            }
        }
        return retList;
    }
}
