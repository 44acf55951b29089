/*
 * Reads ERG materials and their isolation and protection distance records from the database and
 * maps them into HazardMaterial, HazardRecord and MaterialRecord objects. Each method that queries
 * takes a connection from DatabaseConnection.Instance, opens it, runs a text command, maps the
 * rows, and in a finally block closes the reader and then the connection; a failure inside the try
 * is rethrown wrapped in a ChartException. Distance lookups run in two stages: first the distance
 * rows, then, for each row, the linked gas material ids from erg_toxic_gases_key, each of which is
 * loaded with GetMaterialById. FindMaterials and CountMaterials share the same search-column and
 * sort-column mapping, so a page and its total use the same filter. MergeDuplicateEntries then
 * folds neighbouring equal records from the substance query into one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Most members are static, but GetDistancesBySubstance, GetGroupedDistancesBySubstance and FindAll
/// are instance members, so the substance distance lookups need an instance of this class.
/// </summary>
public class ErgMaterialDao
{
    #region SQL Constants
    /// <summary>
    /// Selects the same fifteen distance columns as FIND_DISTANCE_BY_MATERIAL_ID, in the same
    /// order, but without any filter.
    /// </summary>
    private const string FIND_DISTANCE =
        "SELECT " +
        "  tiipad.erg_tiipad_distances_id, " +
        "  tiipad.note, " +
        "  tiipad.small_iso_m, " +
        "  tiipad.small_protd_day_m, " +
        "  tiipad.small_protd_night_m," +
        "  tiipad.large_iso_m, " +
        "  tiipad.large_protd_day_m, " +
        "  tiipad.large_protd_night_m, " +
        "  tiipad.small_iso, " +
        "  tiipad.small_protd_day, " +
        "  tiipad.small_protd_night," +
        "  tiipad.large_iso, " +
        "  tiipad.large_protd_day," +
        "  tiipad.large_protd_night," +
        "  tiipad.is_water_reactive " +
        "FROM erg_tiipad_distances tiipad " ;

    /// <summary>
    /// Ends with "= " so the caller can append the numeric material id. buildTiipadDistance reads
    /// the columns by position 0 to 14 in exactly this order, so reordering the list changes what
    /// each GetString call reads.
    /// </summary>
    private const string FIND_DISTANCE_BY_MATERIAL_ID =
        "SELECT " +
        "  tiipad.erg_tiipad_distances_id, " +
        "  tiipad.note, " +
        "  tiipad.small_iso_m, " +
        "  tiipad.small_protd_day_m, " +
        "  tiipad.small_protd_night_m," +
        "  tiipad.large_iso_m, " +
        "  tiipad.large_protd_day_m, " +
        "  tiipad.large_protd_night_m, " +
        "  tiipad.small_iso, " +
        "  tiipad.small_protd_day, " +
        "  tiipad.small_protd_night," +
        "  tiipad.large_iso, " +
        "  tiipad.large_protd_day," +
        "  tiipad.large_protd_night," +
        "  tiipad.is_water_reactive " +
        "FROM erg_tiipad_distances tiipad " +
        " WHERE tiipad.erg_material_id = " ;

    /// <summary>
    /// Puts the material name, UN number and material id ahead of the distance columns, which moves
    /// every distance column three positions later than in FIND_DISTANCE. The join through
    /// substance_erg_material_key returns a distance row once for each substance link of its
    /// material.
    /// </summary>
    private const string FIND_ALL =
        "SELECT ergMaterial.name, " +
        "  ergMaterial.un_number, " +
        "  tiipad.erg_tiipad_distances_id, " +
        "  tiipad.erg_material_id, " +
        "  tiipad.note, " +
        "  tiipad.small_iso_m, " +
        "  tiipad.small_protd_day_m, " +
        "  tiipad.small_protd_night_m," +
        "  tiipad.large_iso_m, " +
        "  tiipad.large_protd_day_m, " +
        "  tiipad.large_protd_night_m, " +
        "  tiipad.small_iso, " +
        "  tiipad.small_protd_day, " +
        "  tiipad.small_protd_night," +
        "  tiipad.large_iso, " +
        "  tiipad.large_protd_day," +
        "  tiipad.large_protd_night," +
        "  tiipad.is_water_reactive " +
        "FROM erg_tiipad_distances tiipad " +
        "INNER JOIN erg_material ergMaterial " +
        "  ON tiipad.erg_material_id = ergMaterial.erg_material_id " +
        "INNER JOIN substance_erg_material_key subErgKey " +
        "  ON subErgKey.erg_material_id = ergMaterial.erg_material_id " ;
    
    /// <summary>
    /// Selects only distance ids for a substance, with the substance id appended by the caller.
    /// HasDistanceForSubstance checks just that a first row exists.
    /// </summary>
    private const string FIND_ALL_ID = 
        "SELECT dist.erg_tiipad_distances_id FROM erg_tiipad_distances dist " +
        "INNER JOIN erg_material mat ON dist.erg_material_id = mat.erg_material_id " +
        "INNER JOIN substance_erg_material_key key ON key.erg_material_id = mat.erg_material_id " +
        "WHERE key.substance_id=";

    /// <summary>
    /// FindAll appends the substance id and an ORDER BY, then reads the columns by position: 0
    /// name, 1 un_number, 2 distance id, 3 material id, 4 note, 5 to 10 the meter columns, 11 to 16
    /// the plain columns and 17 is_water_reactive.
    /// </summary>
    private const string FIND_ALL_BY_SUBSTANCE_QUERY =
        "SELECT ergMaterial.name, " +
        "  ergMaterial.un_number, " +
        "  tiipad.erg_tiipad_distances_id, " +
        "  tiipad.erg_material_id, " +
        "  tiipad.note, " +
        "  tiipad.small_iso_m, " +
        "  tiipad.small_protd_day_m, " +
        "  tiipad.small_protd_night_m," +
        "  tiipad.large_iso_m, " +
        "  tiipad.large_protd_day_m, " +
        "  tiipad.large_protd_night_m, " +
        "  tiipad.small_iso, " +
        "  tiipad.small_protd_day, " +
        "  tiipad.small_protd_night," +
        "  tiipad.large_iso, " +
        "  tiipad.large_protd_day," +
        "  tiipad.large_protd_night," +
        "  tiipad.is_water_reactive " +
        "FROM erg_tiipad_distances tiipad " +
        "INNER JOIN erg_material ergMaterial " +
        "  ON tiipad.erg_material_id = ergMaterial.erg_material_id " +
        "INNER JOIN substance_erg_material_key subErgKey " +
        "  ON subErgKey.erg_material_id = ergMaterial.erg_material_id " +
        "WHERE subErgKey.substance_id = " ;
    #endregion

    /// <summary>
    /// Reports whether any distance row is reachable from the substance through its ERG materials.
    /// A single successful Read is enough, so only the first matching row is fetched, however many
    /// match.
    /// </summary>
    public static bool HasDistanceForSubstance(Substance sub)
    {
        bool result = false;

        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                // The id is appended as text, so SubstanceID 42 gives "... WHERE
                // key.substance_id=42".
                command.CommandText = FIND_ALL_ID + sub.SubstanceID;
                command.CommandType = CommandType.Text;

                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();

                if (reader.Read())
                {
                    result = true;
                }
            }
        } catch (Exception e)
        {
            // A failure while opening, executing or reading is rethrown as a ChartException that
            // carries the substance id.
            throw new ChartException("Error retrieving tiipad for substance id " + sub.SubstanceID, e);
        } finally 
        {
            // The reader is closed before the connection on every exit. Both null checks allow for
            // a failure that happens before the reader was created.
            if (reader != null)
            {
                reader.Close();
            }

            if (connection != null)
            {
                DatabaseConnection.CloseConnection(connection);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns one page of erg_material rows. startingRow is the offset and totalRows the page size
    /// in the LIMIT clause; for example, 20 and 10 return the 21st to 30th rows in the chosen
    /// order. A null or empty searchText applies no filter.
    /// </summary>
    public static List<HazardMaterial> FindMaterials(int startingRow, int totalRows, string searchText, MaterialSortOrder sortOrder)
    {
        List<HazardMaterial> results = new List<HazardMaterial>();

        IDbConnection connection = null;
        IDataReader reader = null;

        try
        {
            connection = DatabaseConnection.Instance.GetConnection();

            using (IDbCommand command = connection.CreateCommand())
            {
                StringBuilder sqlQuery = new StringBuilder("SELECT * FROM erg_material");
                
                if (searchText != null && searchText.Length > 0)
                {
                    // The sort order also picks the column that is searched. Only the search value
                    // is bound as a parameter; the column name is placed directly into the SQL
                    // text.
                    sqlQuery.Append(" WHERE " + GetColumnNameForSearch(sortOrder) + " LIKE @searchText");
                }

                // Ordering uses the sort columns from GetColumnForSort, not the searched column.
                // GUIDE_NUMBER produces a two-column sort.
                sqlQuery.Append(" ORDER BY " + GetColumnForSort(sortOrder) + " LIMIT " + startingRow + ", " + totalRows);

                command.CommandType = CommandType.Text;
                command.CommandText = sqlQuery.ToString();
                // The parameter is added even when searchText is empty and the query has no WHERE
                // clause; DbHelper.CreateLikeParameter decides the bound value.
                command.Parameters.Add(DbHelper.CreateLikeParameter(command, "@searchText", searchText));

                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            // Rows are read after the command's using block has ended; the reader stays open until
            // the finally block closes it.
            while (reader.Read())
            {
                // BuildErgMaterial reads columns by name, so the SELECT * must return every column
                // it uses.
                results.Add(BuildErgMaterial(reader));
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving finding material guidelines", e);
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

        return results;
    }

    /// <summary>
    /// Maps the current row by column name, so it serves any query that returns erg_material's
    /// columns, including the join in GetMaterialsBySubstance. un_number is stored as text and
    /// parsed, so "1005" becomes 1005 and non-numeric text throws. The four flag columns are read
    /// as bytes, and any nonzero value counts as true, so 2 gives true.
    /// </summary>
    private static HazardMaterial BuildErgMaterial(IDataReader reader)
    {
        HazardMaterial material = new HazardMaterial();

        material.SetMaterialId((int)reader["erg_material_id"]);
        material.SetName((string)reader["name"]);
        
        // When formula is NULL, SetFormula is not called and the material keeps whatever formula
        // it had after construction.
        if (reader["formula"] != DBNull.Value)
        {
            material.SetFormula((string)reader["formula"]);
        }

        material.SetUnNumber(int.Parse((string)reader["un_number"]));
        material.GetGuidePage().GuidePageNumber = (int)reader["guide_number"];
        material.SetIsWaterReactive(((byte)reader["is_water_reactive"]) == 0 ? false : true);
        material.SetIsTih(((byte)reader["is_tih"]) == 0 ? false : true);
        material.SetIsChemWeapon(((byte)reader["is_chem_weapon"]) == 0 ? false : true);
        material.SetMayPolymerize(((byte)reader["may_polymerize"]) == 0 ? false : true);
        // The guide page keeps its own copy of the polymerize flag, so it is set after the
        // material's flag.
        material.GetGuidePage().MayPolymerize = material.MayPolymerize();

        return material;
    }

    /// <summary>
    /// Counts erg_material rows using the same filter FindMaterials applies for the same sort order
    /// and search text, which gives the total for paging through FindMaterials. Returns 0 if the
    /// count query returns no row.
    /// </summary>
    public static int CountMaterials(MaterialSortOrder mss, string searchText)
    {
        IDbConnection connection = null;
        IDataReader reader = null;

        try
        {
            connection = DatabaseConnection.Instance.GetConnection();

            using (IDbCommand command = connection.CreateCommand())
            {
                
                StringBuilder sqlQuery = new StringBuilder("SELECT count(erg_material_id) FROM erg_material");

                if (searchText != null && searchText.Length > 0)
                {
                    sqlQuery.Append(" WHERE " + GetColumnNameForSearch(mss) + " LIKE @searchText");
                }

                command.CommandType = CommandType.Text;
                command.CommandText = sqlQuery.ToString();
                command.Parameters.Add(DbHelper.CreateLikeParameter(command, "@searchText", searchText));

                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            if (reader.Read())
            {
                // Returning here still runs the finally block, so the reader and the connection
                // are closed.
                return reader.GetInt32(0);
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving ERG material list count", e);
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
        
        return 0;
    }

    /// <summary>
    /// Loads every ERG material linked to the substance through substance_erg_material_key. The key
    /// table's columns come along in SELECT *, but BuildErgMaterial reads only the material columns
    /// by name. A substance with no links gives an empty list.
    /// </summary>
    public static List<HazardMaterial> GetMaterialsBySubstance(Substance substance)
    {
        List<HazardMaterial> results = new List<HazardMaterial>();

        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append(
                    "SELECT * FROM erg_material m " +
                        "INNER JOIN substance_erg_material_key k ON m.erg_material_id = k.erg_material_id " +
                        "WHERE k.substance_id=");
                sqlQuery.Append(substance.SubstanceID);

                command.CommandType = CommandType.Text;
                command.CommandText = sqlQuery.ToString();

                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            while (reader.Read())
            {
                results.Add(ErgMaterialDao.BuildErgMaterial(reader));
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving ERG materials by substance", e);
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

        return results;
    }

    /// <summary>
    /// Returns null when no material has the id, rather than throwing. The int id is appended into
    /// the SQL text.
    /// </summary>
    public static HazardMaterial GetMaterialById(int ergMaterialId)
    {
        
        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        HazardMaterial result = null;

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                StringBuilder sqlQueryStr = new StringBuilder();
                sqlQueryStr.Append("SELECT * FROM erg_material WHERE erg_material_id = ");
                sqlQueryStr.Append(ergMaterialId);

                command.CommandType = CommandType.Text;
                command.CommandText = sqlQueryStr.ToString();
                DatabaseConnection.OpenConnection(connection);

                reader = command.ExecuteReader();
            }

            if (reader.Read())
            {
                result = BuildErgMaterial(reader);
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving ERG material by id", e);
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
        
        return result;
    }


    /// <summary>
    /// Returns a list of distance entities with all of their child material entities populated.
    /// </summary>
    /// <param name="materialId">The primary key for the material in which to retrieve the tiipad inforamtion for.</param>
    /// <returns>A list of distance entities with their child material entities populated.</returns>
    public static List<HazardRecord> GetDistancesByMaterialId(int materialId)
    {
        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        List<int> materialIdList = new List<int>();

        try
        {
            // First build up the list of distance entities
            List<HazardRecord> dists = buildTiipadDistance(materialId);

            // For each distance entity, collect the child material materials and add them to the distance entity.
            foreach (HazardRecord dist in dists)
            {
                // A fresh id list for each distance record keeps each record's gases apart.
                materialIdList = new List<int>();

                // Get list of material ids for this distance entity
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = "SELECT erg_material_id FROM erg_toxic_gases_key e where e.erg_tiipad_distances_id = " + dist.ErgTiipadDistancesId;

                    DatabaseConnection.OpenConnection(connection);
                    // Each distance record gets its own command and reader on the connection taken
                    // at the start. buildTiipadDistance and GetMaterialById each get their
                    // connections from DatabaseConnection.Instance separately.
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        materialIdList.Add(reader.GetInt32(0));
                    }
                    // Closing the reader here ends this query before any GetMaterialById lookup
                    // runs. Setting it to null stops the finally block from closing it a second
                    // time.
                    reader.Close();
                    reader = null;
                }

                foreach (int id in materialIdList)
                {
                    // One query runs per gas id. An id with no material row makes GetMaterialById
                    // return null, and that null is added to TihGases.
                    dist.TihGases.Add(GetMaterialById(id));
                }
            }

            return dists;
        }
        catch (Exception e)
        {
            // A ChartException thrown by buildTiipadDistance or GetMaterialById is wrapped again
            // here.
            throw new ChartException("Error retrieving distances for material id " + materialId, e);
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
    /// Reads one material's distance rows by column position in FIND_DISTANCE_BY_MATERIAL_ID order.
    /// Only note is checked for NULL; the twelve distance columns are read with GetString and
    /// is_water_reactive with GetInt16, with no null check. A material with no rows gives an empty
    /// list.
    /// </summary>
    private static List<HazardRecord> buildTiipadDistance(int materialId)
    {
        List<HazardRecord> dists = new List<HazardRecord>();
        
        HazardRecord dist = null;

        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = FIND_DISTANCE_BY_MATERIAL_ID + materialId;
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);

                reader = command.ExecuteReader();
            }

            while (reader.Read())
            {
                dist = new HazardRecord();
                
                dist.ErgTiipadDistancesId = reader.GetInt32(0);
                if (!reader.IsDBNull(1))
                {
                    dist.Note = reader.GetString(1);
                }
                
                // Indexes 2 to 7 are the _m columns and fill the Meter objects; indexes 8 to 13
                // fill the plain SmallDistance and LargeDistance objects.
                dist.SmallDistanceMeter.Isolation = reader.GetString(2);
                dist.SmallDistanceMeter.ProtectionDay = reader.GetString(3);
                dist.SmallDistanceMeter.ProtectionNight = reader.GetString(4);

                dist.LargeDistanceMeter.Isolation = reader.GetString(5);
                dist.LargeDistanceMeter.ProtectionDay = reader.GetString(6);
                dist.LargeDistanceMeter.ProtectionNight = reader.GetString(7);

                dist.SmallDistance.Isolation = reader.GetString(8);
                dist.SmallDistance.ProtectionDay = reader.GetString(9);
                dist.SmallDistance.ProtectionNight = reader.GetString(10);

                dist.LargeDistance.Isolation = reader.GetString(11);
                dist.LargeDistance.ProtectionDay = reader.GetString(12);
                dist.LargeDistance.ProtectionNight = reader.GetString(13);

                dist.IsWaterReactive = reader.GetInt16(14);

                dists.Add(dist);
            }

            return dists;
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving iso for distanceId " + materialId, e);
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
    /// Loads the substance's distance records through FindAll and fills each record's TihGases the
    /// same way GetDistancesByMaterialId does: it collects the ids from erg_toxic_gases_key, closes
    /// the reader, then calls GetMaterialById for each id. The list keeps FindAll's
    /// UN-number-then-name order.
    /// </summary>
    public List<MaterialRecord> GetDistancesBySubstance(Substance substance)
    {
        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();

        // Query for materials that are stored inside of each distance entity
        List<int> materialIdList = new List<int>();

        try
        {
            List<MaterialRecord> list = FindAll(substance);

            // For each distance entity, collect the child material materials and add them to the distance entity.
            foreach (MaterialRecord sgo in list)
            {
                materialIdList = new List<int>();

                // Get list of material ids for this distance entity
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = "SELECT erg_material_id FROM erg_toxic_gases_key e where e.erg_tiipad_distances_id = " + sgo.ErgTiipadDistancesId;

                    DatabaseConnection.OpenConnection(connection);
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        materialIdList.Add(reader.GetInt32(0));
                    }
                    // The reader is cleared for the same reason as in GetDistancesByMaterialId,
                    // before this record's gas lookups begin.
                    reader.Close();
                    reader = null;
                }

                foreach (int id in materialIdList)
                {
                    sgo.TihGases.Add(GetMaterialById(id));
                }

            }
            return list;
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving tiipad for substance id " + substance.SubstanceID, e);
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
    /// Depends on FindAll's ORDER BY un_number, name to put records with equal names side by side.
    /// MergeDuplicateEntries changes the Name and TihGases of the records it receives.
    /// </summary>
    public List<MaterialRecord> GetGroupedDistancesBySubstance(Substance substance)
    {
        return MergeDuplicateEntries(GetDistancesBySubstance(substance));
    }

    /// <summary>
    /// Only neighbouring records are merged, so the input must already keep equal entries next to
    /// each other, as FindAll's ordering does. A record's note is first appended to its name. When
    /// a record has the same name and all twelve distance values as the one before it, the two
    /// names are joined by a newline and only the later record is kept, with its own id, and it
    /// takes over the earlier record's toxic gases. For example, A, A, B with matching distances on
    /// both A records gives two records, "A\nA" and "B". An empty list gives an empty list.
    /// </summary>
    public static List<MaterialRecord> MergeDuplicateEntries(List<MaterialRecord> list)
    {
        List<MaterialRecord> finalList = new List<MaterialRecord>();
        // Set when the current record has absorbed the prior one, which keeps the prior record out
        // of the result.
        bool fixToxicGases = false;
        MaterialRecord prior = null;

        foreach (MaterialRecord curr in list)
        {
            // The note is appended before names are compared, so records that share a name but
            // have different notes never merge. For example, name A with note N becomes "A N".
            if (curr.Note.Length > 0)
            {
                curr.Name = curr.Name + " " + curr.Note;
            }

            if (prior != null)
            {
                // Entries with the same name and the same distances are combined into one.
                if (curr.Name != prior.Name || AreDistinctEntries(curr, prior))
                {
                    fixToxicGases = false;
                }
                else
                {
                    // Only pairs merge. The combined name "A\nA" no longer equals a following
                    // plain "A", so A, A, A with equal distances yields "A\nA" and "A".
                    curr.Name = prior.Name + "\n" + curr.Name;
                    curr.TihGases.AddRange(prior.TihGases);

                    fixToxicGases = true;
                }

                // A prior record that was not absorbed is emitted when the next record is
                // examined. An absorbed prior is dropped, because the current record now carries
                // its name and gases.
                if (!fixToxicGases)
                {
                    finalList.Add(prior);
                }
            }

            prior = curr;
        }
        
        // The last record is never emitted inside the loop, so it is added here. prior is null
        // only when the input list is empty.
        if (prior != null)
        {
            finalList.Add(prior);
        }
        
        return finalList;
    }

    /// <summary>
    /// Returns true as soon as any one of the twelve distance strings differs, covering both the
    /// plain and the Meter sets. The string comparison is ordinal, so "100" and "100 " count as
    /// different.
    /// </summary>
    public static bool AreDistinctEntries(MaterialRecord first, MaterialRecord second)
    {
        return first.LargeDistance.Isolation != second.LargeDistance.Isolation ||
            first.LargeDistanceMeter.Isolation != second.LargeDistanceMeter.Isolation ||
            first.LargeDistance.ProtectionDay != second.LargeDistance.ProtectionDay ||
            first.LargeDistanceMeter.ProtectionDay != second.LargeDistanceMeter.ProtectionDay ||
            first.LargeDistance.ProtectionNight != second.LargeDistance.ProtectionNight ||
            first.LargeDistanceMeter.ProtectionNight != second.LargeDistanceMeter.ProtectionNight ||
            first.SmallDistance.Isolation != second.SmallDistance.Isolation ||
            first.SmallDistanceMeter.Isolation != second.SmallDistanceMeter.Isolation ||
            first.SmallDistance.ProtectionDay != second.SmallDistance.ProtectionDay ||
            first.SmallDistanceMeter.ProtectionDay != second.SmallDistanceMeter.ProtectionDay ||
            first.SmallDistance.ProtectionNight != second.SmallDistance.ProtectionNight ||
            first.SmallDistanceMeter.ProtectionNight != second.SmallDistanceMeter.ProtectionNight;
    }

    /// <summary>
    /// Builds one MaterialRecord per row of FIND_ALL_BY_SUBSTANCE_QUERY. Unlike
    /// buildTiipadDistance, it also checks small_iso_m for NULL and leaves
    /// SmallDistanceMeter.Isolation unchanged in that case.
    /// </summary>
    private List<MaterialRecord> FindAll(Substance substance)
    {
        List<MaterialRecord> results = new List<MaterialRecord>();
        MaterialRecord sgo = null;
        
        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        
        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                // The appended text gives, for substance 7, "... WHERE subErgKey.substance_id = 7
                // ORDER BY un_number, name".
                command.CommandText = FIND_ALL_BY_SUBSTANCE_QUERY + substance.SubstanceID + " ORDER BY un_number, name";
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);

                reader = command.ExecuteReader();
            }

            while (reader.Read())
            {
                sgo = new MaterialRecord();
                sgo.Name = reader.GetString(0);
                // The UN number column is text and is parsed here; non-numeric text throws, and
                // the whole call fails with a ChartException.
                sgo.UnNumber = int.Parse(reader.GetString(1));
                sgo.ErgTiipadDistancesId = reader.GetInt32(2);
                sgo.MaterialId = reader.GetInt32(3);

                if (!reader.IsDBNull(4))
                {
                    sgo.Note = reader.GetString(4);
                }

                if (!reader.IsDBNull(5))
                {
                    sgo.SmallDistanceMeter.Isolation = reader.GetString(5);
                }

                sgo.SmallDistanceMeter.ProtectionDay = reader.GetString(6);
                sgo.SmallDistanceMeter.ProtectionNight = reader.GetString(7);

                sgo.LargeDistanceMeter.Isolation = reader.GetString(8);
                sgo.LargeDistanceMeter.ProtectionDay = reader.GetString(9);
                sgo.LargeDistanceMeter.ProtectionNight = reader.GetString(10);

                sgo.SmallDistance.Isolation = reader.GetString(11);
                sgo.SmallDistance.ProtectionDay = reader.GetString(12);
                sgo.SmallDistance.ProtectionNight = reader.GetString(13);

                sgo.LargeDistance.Isolation = reader.GetString(14);
                sgo.LargeDistance.ProtectionDay = reader.GetString(15);
                sgo.LargeDistance.ProtectionNight = reader.GetString(16);

                sgo.IsWaterReactive = reader.GetInt16(17);

                results.Add(sgo);
            }

            return results;
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving tiipad for substance id " + substance.SubstanceID, e);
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

    /**
     * Determine the column name to use for searching the erg material list.
     *
     * @param mss - materialSortOrder enumertion.
     * @return the column name to search on.
     */
    private static string GetColumnNameForSearch(MaterialSortOrder mss)
    {
        // Maps the sort order to the column that the LIKE filter uses; any other value returns
        // null.
        switch (mss)
        {
            case MaterialSortOrder.UN_NUMBER: return "un_number";
            case MaterialSortOrder.NAME: return "name";
            case MaterialSortOrder.GUIDE_NUMBER: return "guide_number";
        }
        
        return null;
    }

    /// <summary>
    /// UN number and name sort on separate sort columns rather than the displayed ones, and guide
    /// number ties are broken by numeric_sort_order.
    /// </summary>
    private static string GetColumnForSort(MaterialSortOrder mss)
    {
        switch (mss)
        {
            case MaterialSortOrder.UN_NUMBER: return "numeric_sort_order";
            case MaterialSortOrder.NAME: return "alpha_sort_order";
            case MaterialSortOrder.GUIDE_NUMBER: return "guide_number, numeric_sort_order";
        }

        return null;
    }
}
