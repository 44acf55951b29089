/*
 * Reads, from the shared database connection, the multiples linked to one radiation unit. It joins
 * the multiple table with its key table on the multiple id and filters by the unit's id. A single,
 * eagerly created instance serves all callers. Each call opens the connection, reads every
 * matching row into a new list and closes the reader and the connection again, wrapping any
 * failure in a ChartException.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;

using LORVIRA.Wiser.DataAccess.Data;

public class RadiationUnitMultipleRepository
{
    /// <summary>
    /// Column names read from the SELECT rum.* result; they must match the radiation_unit_multiple
    /// table.
    /// </summary>
    private const string RADIATION_UNIT_MULTIPLE_ID = "radiation_unit_multiple_id";
    private const string PREFIX = "prefix";
    private const string ABBREVIATION = "abbreviation";
    private const string VALUE = "value";

    private static RadiationUnitMultipleRepository instance = new RadiationUnitMultipleRepository();

    public static RadiationUnitMultipleRepository Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Private, so Instance is the only way to get a repository.
    /// </summary>
    private RadiationUnitMultipleRepository() { }

    public List<RadiationUnitMultiple> GetMultiplesByUnit(RadiationUnit radiationUnit)
    {
        List<RadiationUnitMultiple> multipleList = new List<RadiationUnitMultiple>();
        IDataReader reader = null;
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT rum.* " +
                                  "FROM radiation_unit_multiple rum " +
                                  "INNER JOIN radiation_unit_multiple_key rumk ON rum.radiation_unit_multiple_id = rumk.radiation_unit_multiple_id " +
                                  "WHERE rumk.radiation_unit_id = @radiationUnitId";
                cmd.CommandType = CommandType.Text;

                IDataParameter param = cmd.CreateParameter();
                param.ParameterName = "@radiationUnitId";
                // Bound as a parameter rather than concatenated into the SQL text.
                param.Value = radiationUnit.RadiationUnitId;
                cmd.Parameters.Add(param);

                DatabaseConnection.OpenConnection(conn);
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // Direct casts need each column's runtime type to be exactly int, string or
                    // double; a different type or a DBNull value throws, and the catch below wraps
                    // it.
                    multipleList.Add(new RadiationUnitMultiple((int)reader[RADIATION_UNIT_MULTIPLE_ID],
                                                               (string)reader[PREFIX],
                                                               (string)reader[ABBREVIATION],
                                                               (double)reader[VALUE]));
                }

                // An empty list is returned when the unit has no linked multiples; the finally
                // block still runs after this return.
                return multipleList;
            }
        }
        catch (Exception ex)
        {
            // Every failure, including a failed open or cast, surfaces as a ChartException
            // carrying the original as its inner exception.
            throw new ChartException("Error retrieving radiation unit multiples by unit!", ex);
        }
        finally
        {
            // Closes the reader before the connection it reads from.
            if (reader != null)
            {
                reader.Close();
            }
            if(conn != null)
            {
                DatabaseConnection.CloseConnection(conn);
            }
        }
    }
}
