/*
 * Loads bibliography citations from the database. LoadBiblio reads one biblio row joined to its
 * biblio_resource row and, while that reader is still open, calls LoadBiblioAuthors with the
 * resource id to fill the author list. Both methods follow the same sequence: get a connection,
 * bind one Int32 parameter, open the connection just before executing, then close the reader and
 * the connection in finally. Any failure, including a missing row, reaches the caller as a
 * ChartException that wraps the cause.
 */
using System;
using System.Collections.Generic;
using System.Data;

public class BiblioLoader
{
    /// <summary>
    /// Retrieves a single biblio row.
    /// </summary>
    /// <param name="biblioId">Biblio id to retrieve</param>
    /// <returns>Biblio object</returns>
    /// <exception cref="ChartException">Thrown when error occurs</exception>
    public Citation LoadBiblio(int biblioId)
    {
        IDbConnection conn=null;
        IDataReader reader=null;
        Citation biblio=null;

        // Ids of zero or below return null without touching the database, unlike an unknown
        // positive id, which throws.
        if (biblioId <= 0)
            return biblio;

        try
        {
            conn = DatabaseConnection.Instance.GetConnection();
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText="select br.title, br.url, br.date_last_accessed, br.publisher_name, br.publisher_location, br.publish_year, br.edition, br.disclaimer, br.biblio_resource_type_id, b.biblio_resource_id, b.pages from biblio b inner join biblio_resource br on b.biblio_resource_id = br.biblio_resource_id where biblio_id = @biblioId";
                cmd.CommandType = CommandType.Text;

                IDbDataParameter parm = cmd.CreateParameter();
                parm.ParameterName = "@biblioId";
                parm.DbType = DbType.Int32;
                parm.Direction = ParameterDirection.Input;
                parm.Value = biblioId;

                cmd.Parameters.Add(parm);

                // Open connection and data reader just before we actually will use it
                DatabaseConnection.OpenConnection(conn);
                // Execute and return the data reader
                reader = cmd.ExecuteReader();
            }

            // Only the first row is used, since the query filters on a single biblio_id.
            if (reader.Read())
            {
                // Arguments do not follow the select order: pages (column 10) is passed before
                // disclaimer (column 7), and the resource type in column 8 is cast to
                // Citation.BiblioType last. Authors are looked up by biblio_resource_id (column
                // 9), not by biblio id, so biblios sharing a resource share authors.
                biblio = new Citation(DbHelper.GetString(reader,0),DbHelper.GetString(reader,1),
                    DbHelper.GetDate(reader,2), DbHelper.GetString(reader,3),
                    DbHelper.GetString(reader,4), DbHelper.GetString(reader,5),
                    DbHelper.GetString(reader,6), LoadBiblioAuthors((int)reader[9]),
                    DbHelper.GetString(reader,10), DbHelper.GetString(reader, 7),
					(Citation.BiblioType)reader[8]);
            }
            else
            {
                // This throw is caught by the catch below, so callers receive "Error retrieving
                // bibliography." with this not-found message as its inner exception.
                throw new ChartException("The requested bibliography (" + biblioId + ") does not exist.");
            }
        }
        catch (Exception e)
        {
            // Errors from LoadBiblioAuthors arrive here already as ChartException and are wrapped
            // a second time.
            throw new ChartException("Error retrieving bibliography.", e);
        }
        finally
        {
            // The reader is closed before the connection is released. Both are null-checked
            // because an earlier step may have failed before they were assigned.
            if (reader != null)
                reader.Close();

            if (conn != null)
                DatabaseConnection.CloseConnection(conn);
        }
        return biblio;
    }

    public List<Citation.Author> LoadBiblioAuthors(int resourceId)
    {
        IDbConnection conn=null;
        IDataReader reader=null;
        List<Citation.Author> authors = new List<Citation.Author>();

        try
        {
            conn = DatabaseConnection.Instance.GetConnection();
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText="select author_first, author_middle, author_last from biblio_author where biblio_resource_id = @resourceId";
                cmd.CommandType = CommandType.Text;

                IDbDataParameter parm = cmd.CreateParameter();
                parm.ParameterName = "@resourceId";
                parm.DbType = DbType.Int32;
                parm.Direction = ParameterDirection.Input;
                parm.Value = resourceId;

                cmd.Parameters.Add(parm);

                // Open connection and data reader just before we actually will use it
                DatabaseConnection.OpenConnection(conn);
                // Execute and return the data reader
                reader = cmd.ExecuteReader();
            }

            // There is no ORDER BY, so authors come back in whatever order the database returns. A
            // resource with no authors yields an empty list, not null.
            while (reader.Read())
            {
                authors.Add(new Citation.Author(DbHelper.GetString(reader,0),DbHelper.GetString(reader,1),
                    DbHelper.GetString(reader,2)));
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving bibliography authors.", e);
        }
        finally
        {
            if (reader != null)
                reader.Close();

            if (conn != null)
                DatabaseConnection.CloseConnection(conn);
        }
        return authors;
    }
}
