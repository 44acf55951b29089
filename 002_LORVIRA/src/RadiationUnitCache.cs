/*
 * Caches RadiationUnit rows from the radiation_unit table in one shared instance, keyed by id.
 * GetUnit returns the cached unit, or else queries the single row for that id and caches it.
 * GetUnitsByType always queries by type id; it reuses cached objects for ids it has already seen
 * and caches new ones, so repeated lookups return the same instances. Both methods open their
 * connection just before executing, close the reader and connection in finally, and rethrow any
 * failure as ChartException.
 */
using System;
using System.Collections.Generic;
using System.Data;

using LORVIRA.Wiser.DataAccess.Data;

public class RadiationUnitCache
{
    private const string RADIATION_UNIT_ID = "radiation_unit_id";
    private const string NAME = "name";
    private const string ABBREVIATION = "abbreviation";

    /// <summary>
    /// Created once when the class is first used. The private constructor leaves Instance() as the
    /// only way to get it.
    /// </summary>
    private static RadiationUnitCache instance = new RadiationUnitCache();

    public static RadiationUnitCache Instance()
    {
        return instance;
    }

    /// <summary>
    /// Entries are only ever added, never removed or refreshed. Database changes made after a unit
    /// is first loaded are not seen.
    /// </summary>
    Dictionary<int, RadiationUnit> unitCache = new Dictionary<int, RadiationUnit>();

    private RadiationUnitCache()
    {
    }

    public RadiationUnit GetUnit(int id)
    {
        RadiationUnit unit = null;
        if (unitCache.ContainsKey(id))
        {
            unit = unitCache[id];
        }
        else
        {

            IDataReader reader = null;
            IDbConnection conn = DatabaseConnection.Instance.GetConnection();
            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM radiation_unit WHERE radiation_unit_id = @radiationUnitId";
                    cmd.CommandType = CommandType.Text;

                    IDataParameter parameter = cmd.CreateParameter();
                    parameter.ParameterName = "@radiationUnitId";
                    parameter.Value = id;
                    cmd.Parameters.Add(parameter);

                    DatabaseConnection.OpenConnection(conn);

                    reader = cmd.ExecuteReader();
                }
                // If no row matches, the method returns null and caches nothing, so a later call
                // queries again.
                if (reader.Read())
                {
                    // Columns are cast directly. A NULL name or abbreviation makes the cast throw,
                    // and that surfaces as ChartException.
                    unit = new RadiationUnit((int)reader[RADIATION_UNIT_ID], (string)reader[NAME], (string)reader[ABBREVIATION]);
                    unitCache.Add(unit.RadiationUnitId, unit);
                }
            }
            catch (System.Exception ex)
            {
                throw new ChartException("Error retrieving radiation units by type!", ex);
            }
            finally
            {
                if (reader != null) reader.Close();
                if (conn != null) DatabaseConnection.CloseConnection(conn);
            }
        }
        return unit;
    }
    public List<RadiationUnit> GetUnitsByType(RadiationUnitType type)
    {
        List<RadiationUnit> rtn = new List<RadiationUnit>();
        IDataReader reader = null;
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
        try
        {
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM radiation_unit WHERE radiation_unit_type_id = @radiationUnitTypeId";
                cmd.CommandType = CommandType.Text;

                IDataParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = "@radiationUnitTypeId";
                parameter.Value = type.RadiationUnitTypeId;
                cmd.Parameters.Add(parameter);

                DatabaseConnection.OpenConnection(conn);

                reader = cmd.ExecuteReader();
            }
            while (reader.Read())
            {
                // For example, if id 3 is already cached and id 7 is new, the result holds the
                // cached object for 3 and a new object for 7, which is then cached.
                if (unitCache.ContainsKey((int)reader[RADIATION_UNIT_ID]))
                {
                    rtn.Add(unitCache[(int)reader[RADIATION_UNIT_ID]]);
                }
                else
                {
                    RadiationUnit ru = new RadiationUnit((int)reader[RADIATION_UNIT_ID], (string)reader[NAME], (string)reader[ABBREVIATION]);
                    rtn.Add(ru);
                    unitCache.Add(ru.RadiationUnitId, ru);
                }
            }

            return rtn;
        }
        catch (System.Exception ex)
        {
            throw new ChartException("Error retrieving radiation units by type!", ex);
        }
        finally
        {
            if (reader != null) reader.Close();
            if (conn != null) DatabaseConnection.CloseConnection(conn);
        }
    }
}
