/*
 * Reads the hazardous-materials reference tables and turns their rows into ErgMaterial,
 * ErgDistance and Tiipad objects. Every query method follows the same shape: it gets a connection
 * from DbConnectionFactory, builds and runs one command, reads the rows, wraps any failure in a
 * DataAccessException, and in finally closes the reader and returns the connection through
 * DbConnectionFactory.Close. The paging and counting methods build their SQL from a sort choice,
 * and that choice picks both the ORDER BY column and the column matched by a prefix search.
 * Distance lookups load the distance rows first, then read each row's linked toxic-gas ids and
 * load each gas as a full material through FindMaterialByID.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class ErgMaterialDAO
	{
		/// <summary>
		/// Selects the sixteen distance columns in the order the readers index them: id and note,
		/// then the six *_m columns, then the same six columns without the suffix, then the two
		/// flags.
		/// </summary>
		private const string FIND_DISTANCE = "SELECT ergDistance.erg_distances_id, ergDistance.note, "
			+ "ergDistance.small_iso_m, ergDistance.small_protd_day_m, ergDistance.small_protd_night_m, "
			+ "ergDistance.large_iso_m, ergDistance.large_protd_day_m, ergDistance.large_protd_night_m, "
			+ "ergDistance.small_iso, ergDistance.small_protd_day, ergDistance.small_protd_night, "
			+ "ergDistance.large_iso, ergDistance.large_protd_day, ergDistance.large_protd_night, "
			+ "ergDistance.is_ship_hazard, ergDistance.is_water_reactive "
			+ "FROM erg_distances ergDistance ";
		/// <summary>
		/// Ends with "= " so the caller appends a material id; the columns match FIND_DISTANCE, so
		/// FindDistancesByMaterialId reads them as indexes 0 to 15.
		/// </summary>
		private const string FIND_DISTANCE_BY_MATERIAL_ID = "SELECT ergDistance.erg_distances_id, ergDistance.note, "
			+ "ergDistance.small_iso_m, ergDistance.small_protd_day_m, ergDistance.small_protd_night_m, "
			+ "ergDistance.large_iso_m, ergDistance.large_protd_day_m, ergDistance.large_protd_night_m, "
			+ "ergDistance.small_iso, ergDistance.small_protd_day, ergDistance.small_protd_night, "
			+ "ergDistance.large_iso, ergDistance.large_protd_day, ergDistance.large_protd_night, "
			+ "ergDistance.is_ship_hazard, ergDistance.is_water_reactive "
			+ "FROM erg_distances ergDistance "
			+ " WHERE ergDistance.erg_material_id = ";
		/// <summary>
		/// Joins each distance to its material and to the substance key table, so each row also
		/// carries the material's name, UN number and id ahead of the distance columns, which
		/// shifts the distance indexes by three.
		/// </summary>
		private const string FIND_ALL = "SELECT ergMaterial.name, ergMaterial.un_number, "
			+ "ergDistance.erg_distances_id, ergDistance.erg_material_id, "
			+ "ergDistance.note, "
			+ "ergDistance.small_iso_m, ergDistance.small_protd_day_m, ergDistance.small_protd_night_m, "
			+ "ergDistance.large_iso_m, ergDistance.large_protd_day_m, ergDistance.large_protd_night_m, "
			+ "ergDistance.small_iso, ergDistance.small_protd_day, ergDistance.small_protd_night, "
			+ "ergDistance.large_iso, ergDistance.large_protd_day, ergDistance.large_protd_night, "
			+ "ergDistance.is_ship_hazard, ergDistance.is_water_reactive "
			+ "FROM erg_distances ergDistance INNER JOIN erg_material ergMaterial "
			+ "ON ergDistance.erg_material_id = ergMaterial.erg_material_id "
			+ "INNER JOIN substance_erg_material_key subErgKey "
			+ "ON subErgKey.erg_material_id = ergMaterial.erg_material_id ";
		/// <summary>
		/// Same joins and columns as FIND_ALL, ending in "= " so the caller appends a substance id;
		/// a distance appears once for every key row that links its material to that substance.
		/// </summary>
		private const string FIND_ALL_BY_SUBSTANCE_QUERY = "SELECT ergMaterial.name, ergMaterial.un_number, "
			+ "ergDistance.erg_distances_id, ergDistance.erg_material_id, "
			+ "ergDistance.note, "
			+ "ergDistance.small_iso_m, ergDistance.small_protd_day_m, ergDistance.small_protd_night_m, "
			+ "ergDistance.large_iso_m, ergDistance.large_protd_day_m, ergDistance.large_protd_night_m, "
			+ "ergDistance.small_iso, ergDistance.small_protd_day, ergDistance.small_protd_night, "
			+ "ergDistance.large_iso, ergDistance.large_protd_day, ergDistance.large_protd_night, "
			+ "ergDistance.is_ship_hazard, ergDistance.is_water_reactive "
			+ "FROM erg_distances ergDistance INNER JOIN erg_material ergMaterial "
			+ "ON ergDistance.erg_material_id = ergMaterial.erg_material_id "
			+ "INNER JOIN substance_erg_material_key subErgKey "
			+ "ON subErgKey.erg_material_id = ergMaterial.erg_material_id "
			+ "WHERE subErgKey.substance_id = ";

		/// <summary>
		/// Default constructor
		/// </summary>
		public ErgMaterialDAO()
		{

        }

        /// <summary>
        /// Retrieves a list of ERG materials
        /// </summary>
        /// <param name="startIx"> the index to start the retrieval</param>
        /// <param name="numSubs"> the number of records to retrieve</param>
        /// <param name="searchText"> the text to use in the search</param>
        /// <param name="sortOrder"> the column to sort by if any</param>
        /// <returns>an ArrayList of ERG material objects</returns>
        public static List<ErgMaterial> FindGuideLines(int startIx
            , int numSubs, string searchText, MaterialSortOrder sortOrder)
        {
            // Fills one page of materials for a list view; pair it with FindNumSearchMaterials,
            // given the same sort and text, to know how many pages exist.
            List<ErgMaterial> retMatList = new List<ErgMaterial>();
            IDataReader rd = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            // UN_NUMBER maps to numeric_sort_order and NAME to alpha_sort_order, so the order
            // comes from precomputed columns rather than from the displayed values.
            string column = GetColumnToSort(sortOrder);

            try
            {
                // The reader is created inside this block but is read after it ends, and it is
                // closed only in finally.
                using( IDbCommand cmd = conn.CreateCommand() )
                {
                    //construct the query string
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT erg_material_id, "
                        + "name, un_number, guide_number, is_water_reactive, is_tih, "
                        + "is_chem_weapon, may_polymerize "
                        + "FROM erg_material ");


                    // A null or empty search text adds no WHERE clause, so the whole table is
                    // paged.
                    if (searchText != null && searchText.Length > 0)
                    {
                        // The searched column follows the sort choice: a UN-number sort matches on
                        // un_number and a name sort matches on name.
                        string columnName = GetColumnToQuery(sortOrder);
                        sql.Append(" WHERE " + columnName + " LIKE @searchText");
                        IDbDataParameter searchParam = cmd.CreateParameter();
                        searchParam.ParameterName = "@searchText";
                        // The trailing % makes this a prefix match; for example "chl" becomes
                        // "chl%" and matches any value that starts with those letters.
                        searchParam.Value = searchText + "%";
                        cmd.Parameters.Add(searchParam);
                    }

                    // SQLite reads LIMIT a, b as an offset of a rows followed by at most b rows;
                    // for example startIx 40 and numSubs 20 give "LIMIT 40, 20", which is rows 41
                    // to 60 in sort order.
                    sql.Append(" ORDER BY " + column + " LIMIT " + startIx + ", " + numSubs);

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();
                    // The connection is opened only after the command text and parameter are
                    // complete.
                    DbConnectionFactory.Open(conn);
                    rd = cmd.ExecuteReader();
                }

                while (rd.Read())
                {
                    ErgMaterial mat = new ErgMaterial();

                    mat.MaterialId = rd.GetInt32(0);
                    mat.Name = rd.GetString(1);
                    // un_number is read as text and parsed, so a value that is not a number throws
                    // here, and the catch below wraps that error.
                    mat.UnNumber = int.Parse(rd.GetString(2));
                    mat.GuidePage.GuidePageNumber = rd.GetInt32(3);
                    // The flags are stored as integers, and any nonzero value counts as true.
                    mat.IsWaterReactive = (rd.GetInt32(4) == 0 ? false : true);
                    mat.IsTih = (rd.GetInt32(5) == 0 ? false : true);
                    mat.IsChemWeapon = (rd.GetInt32(6) == 0 ? false : true);
                    mat.MayPolymerize = (rd.GetInt32(7) == 0 ? false : true);
                    // The polymerize flag is copied onto the guide page as well, so both objects
                    // report the same value.
                    mat.GuidePage.MayPolymerize = mat.MayPolymerize;
                    retMatList.Add(mat);
                }
            }
            catch (Exception exc)
            {
                // Every failure, including parse errors on rows, reaches the caller as a
                // DataAccessException with the original error as its inner exception.
                throw new DataAccessException(
                    "Error retrieving finding material guidelines", exc);
            }
            finally
            {
                // The reader is closed before the connection is given back, whether the read
                // succeeded or failed.
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
            // The list is empty when no row falls inside the requested window.
            return retMatList;
        }

        /// <summary>
        /// Retrieves the number of ERG materials in database
        /// </summary>
        /// <returns>an number of materials</returns>
        public static int FindNumSearchMaterials(
            MaterialSortOrder sortOrder, string searchText)
        {
            // Counts the materials that the same sort and search text would page through in
            // FindGuideLines.
            IDataReader rd = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    //construct the query string
                    StringBuilder sql = new StringBuilder();
                    // The WHERE clause is built exactly as in FindGuideLines, so the total agrees
                    // with the pages that method returns.
                    sql.Append("SELECT count(erg_material_id) FROM erg_material ");

                    if (searchText != null && searchText.Length > 0)
                    {
                        string columnName = GetColumnToQuery(sortOrder);
                        sql.Append(" WHERE " + columnName + " LIKE @searchText");
                        IDbDataParameter searchParam = cmd.CreateParameter();
                        searchParam.ParameterName = "@searchText";
                        searchParam.Value = searchText + "%";
                        cmd.Parameters.Add(searchParam);
                    }

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();
                    DbConnectionFactory.Open(conn);
                    rd = cmd.ExecuteReader();
                }

                // A COUNT query yields one row; returning from inside try still runs the finally
                // block, so the reader and connection are released.
                if (rd.Read())
                {
                    return rd.GetInt32(0);
                }
            }
            catch (Exception exc)
            {
                throw new DataAccessException(
                    "Error retrieving ERG material list count", exc);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
            // This line is reached only if the reader returns no row.
            return 0;
        }

        /// <summary>
        /// Retrieves a material by id
        /// </summary>
        /// <returns>an ErgMaterial</returns>
        public static ErgMaterial FindMaterialByID(int materialId)
        {
            IDataReader rd = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();
            // The material is created before the query runs, so an id with no row returns an
            // object with its default values instead of null.
            ErgMaterial mat = new ErgMaterial();
            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    //construct the query string
                    StringBuilder sql = new StringBuilder();
                    // This query adds formula as column 2, so every later column sits one index
                    // higher than in FindGuideLines; for example guide_number is at 4 here and at
                    // 3 there.
                    sql.Append("SELECT erg_material_id, "
                        + "name, formula, un_number, guide_number, is_water_reactive, is_tih, "
                        + "is_chem_weapon, may_polymerize "
                        + "FROM erg_material WHERE erg_material_id = " + materialId);

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();
                    DbConnectionFactory.Open(conn);
                    rd = cmd.ExecuteReader();
                }

                if (rd.Read())
                {
                    mat.MaterialId = rd.GetInt32(0);
                    mat.Name = rd.GetString(1);
                    mat.Formula = rd.GetString(2);
                    mat.UnNumber = int.Parse(rd.GetString(3));
                    mat.GuidePage.GuidePageNumber = rd.GetInt32(4);
                    mat.IsWaterReactive = (rd.GetInt32(5) == 0 ? false : true);
                    mat.IsTih = (rd.GetInt32(6) == 0 ? false : true);
                    mat.IsChemWeapon = (rd.GetInt32(7) == 0 ? false : true);
                    mat.MayPolymerize = (rd.GetInt32(8) == 0 ? false : true);
                    mat.GuidePage.MayPolymerize = mat.MayPolymerize;
                }
            }
            catch (Exception exc)
            {
                throw new DataAccessException(
                    "Error retrieving ERG material by id", exc);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
            return mat;
        }

        /// <summary>
        /// Retrieves the distances by material id
        /// </summary>
        /// <returns>a list of erg distance</returns>
        public static List<ErgDistance> FindDistances(int materialId)
        {
            IDataReader rd = null;
            // This connection serves only the toxic-gas queries; FindDistancesByMaterialId and
            // FindMaterialByID each get their own connection from the factory.
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                //find all the distances by material id
                List<ErgDistance> retList = 
                    ErgMaterialDAO.FindDistancesByMaterialId(materialId);

                List<int> toxicGasesList = new List<int>();
                foreach (ErgDistance dist in retList)
                {
                    // A new list for each distance keeps one distance's gas ids from being added
                    // to the next.
                    toxicGasesList = new List<int>();
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        // erg_toxic_gases_key links a distance id to the material ids of its
                        // gases.
                        cmd.CommandText = "SELECT erg_material_id "
                            + "FROM erg_toxic_gases_key e where e.erg_distances_id = "
                            + dist.ErgDistancesId;
                        // Open is called again for every distance, just before that distance's gas
                        // query runs.
                        DbConnectionFactory.Open(conn);
                        rd = cmd.ExecuteReader();

                        while (rd.Read())
                        {
                            toxicGasesList.Add(rd.GetInt32(0));
                        }
                        rd.Close();
                        rd = null;
                    }

                    // Each gas id becomes a full material; for example a material with two
                    // distances that have three gases each runs 1 + 2 + 6 = 9 queries.
                    foreach (int gas in toxicGasesList)
                    {
                        ErgMaterial mat = ErgMaterialDAO.FindMaterialByID(gas);
                        dist.TihGases.Add(mat);
                    }
                }

                return retList;
            }
            catch (Exception exc)
            {
                // The failing material id is added to the message to help trace the error.
                throw new DataAccessException("Error retrieving distances for material id " 
                    + materialId, exc);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
        }

        /// <summary>
        /// Retrieves the distances by material id
        /// </summary>
        /// <returns>a list of erg distance</returns>
        private static List<ErgDistance> FindDistancesByMaterialId(int materialId)
        {
            List<ErgDistance> retList = new List<ErgDistance>();
            ErgDistance dist = null;
            IDataReader rd = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // The material id is appended directly to the constant, which ends in "= ".
                    cmd.CommandText = FIND_DISTANCE_BY_MATERIAL_ID + materialId;
                    cmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(conn);
                    rd = cmd.ExecuteReader();
                }

                while (rd.Read())
                {
                    dist = new ErgDistance();

                    dist.ErgDistancesId = rd.GetInt32(0);
                    // The note is optional; when the column is null, Note keeps the default value
                    // from ErgDistance.
                    if (!rd.IsDBNull(1))
                    {
                        dist.Note = rd.GetString(1);
                    }
                    // Columns 2 to 7 (the *_m columns) fill the Meter distance objects, and
                    // columns 8 to 13 fill the plain ones, in the order isolation, day, night,
                    // small before large.
                    dist.SmallDistancesMeter.Isolation = rd.GetString(2);
                    dist.SmallDistancesMeter.ProtectiveDistanceDay = rd.GetString(3);
                    dist.SmallDistancesMeter.ProtectiveDistanceNight = rd.GetString(4);
                    dist.LargeDistancesMeter.Isolation = rd.GetString(5);
                    dist.LargeDistancesMeter.ProtectiveDistanceDay = rd.GetString(6);
                    dist.LargeDistancesMeter.ProtectiveDistanceNight = rd.GetString(7);
                    dist.SmallDistances.Isolation = rd.GetString(8);
                    dist.SmallDistances.ProtectiveDistanceDay = rd.GetString(9);
                    dist.SmallDistances.ProtectiveDistanceNight = rd.GetString(10);
                    dist.LargeDistances.Isolation = rd.GetString(11);
                    dist.LargeDistances.ProtectiveDistanceDay = rd.GetString(12);
                    dist.LargeDistances.ProtectiveDistanceNight = rd.GetString(13);
                    // Unlike the material flags, these two flags are stored as their Int16 values
                    // and are not converted to booleans.
                    dist.IsShipHazard = rd.GetInt16(14);
                    dist.IsWaterReactive = rd.GetInt16(15); 
                    retList.Add(dist);
                }

                return retList;
            }
            catch (Exception exc)
            {
                throw new DataAccessException(
                    "Error retrieving iso for distanceId " + materialId, exc);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
        }

        /// <summary>
        /// Retrieves the distances by material id
        /// </summary>
        /// <returns>an ErgDistance</returns>
        public List<Tiipad> FindBySubstance(Substance substance)
        {
            // An instance method that does for a substance's Tiipad rows what FindDistances does
            // for one material's distances.
            IDataReader rd = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                //find all the distances by material id
                List<Tiipad> retList = FindTiipadBySubstance(substance);

                List<int> toxicGasesList = new List<int>();
                foreach (Tiipad dist in retList)
                {
                    //find the toxic gases
                    toxicGasesList = new List<int>();
                    // The gas ids are collected per row into a fresh list, then loaded as full
                    // materials through FindMaterialByID.
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "SELECT erg_material_id "
                            + "FROM erg_toxic_gases_key e where e.erg_distances_id = "
                            + dist.ErgDistancesId;
                        DbConnectionFactory.Open(conn);
                        rd = cmd.ExecuteReader();

                        while (rd.Read())
                        {
                            toxicGasesList.Add(rd.GetInt32(0));
                        }
                        rd.Close();
                        rd = null;
                    }

                    foreach (int gas in toxicGasesList)
                    {
                        ErgMaterial mat = ErgMaterialDAO.FindMaterialByID(gas);
                        dist.TihGases.Add(mat);
                    }
                }

                return retList;
            }
            catch (Exception exc)
            {
                throw new DataAccessException(
                    "Error retrieving tiipad for substance id "
                    + substance.SubstanceID, exc);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
        }

        /// <summary>
        /// Retrieves the list of tiipads for a substance
        /// </summary>
        /// <returns></returns>
        private List<Tiipad> FindTiipadBySubstance(Substance substance)
        {
            List<Tiipad> retList = new List<Tiipad>();
            Tiipad dist = null;
            IDataReader rd = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // The substance id is appended directly to the query constant.
                    cmd.CommandText = FIND_ALL_BY_SUBSTANCE_QUERY
                        + substance.SubstanceID;
                    cmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(conn);
                    rd = cmd.ExecuteReader();
                }

                while (rd.Read())
                {
                    dist = new Tiipad();

                    // Name and UN number come from the joined material row; the UN number is
                    // parsed from text as in the other readers.
                    dist.Name = rd.GetString(0);
                    dist.UnNumber = int.Parse(rd.GetString(1));

                    dist.ErgDistancesId = rd.GetInt32(2);
                    dist.MaterialId = rd.GetInt32(3);
                    if (!rd.IsDBNull(4))
                    {
                        dist.Note = rd.GetString(4);
                    }
                    // Only the small isolation distance in meters is checked for null here; when
                    // it is null, that one value is left unset.
                    if (!rd.IsDBNull(5))
                    {
                        dist.SmallDistancesMeter.Isolation = rd.GetString(5);
                    }
                    dist.SmallDistancesMeter.ProtectiveDistanceDay = rd.GetString(6);
                    dist.SmallDistancesMeter.ProtectiveDistanceNight = rd.GetString(7);
                    dist.LargeDistancesMeter.Isolation = rd.GetString(8);
                    dist.LargeDistancesMeter.ProtectiveDistanceDay = rd.GetString(9);
                    dist.LargeDistancesMeter.ProtectiveDistanceNight = rd.GetString(10);
                    dist.SmallDistances.Isolation = rd.GetString(11);
                    dist.SmallDistances.ProtectiveDistanceDay = rd.GetString(12);
                    dist.SmallDistances.ProtectiveDistanceNight = rd.GetString(13);
                    dist.LargeDistances.Isolation = rd.GetString(14);
                    dist.LargeDistances.ProtectiveDistanceDay = rd.GetString(15);
                    dist.LargeDistances.ProtectiveDistanceNight = rd.GetString(16);
                    // Columns 17 and 18 hold the two flags, which are kept as Int16 values.
                    dist.IsShipHazard = rd.GetInt16(17);
                    dist.IsWaterReactive = rd.GetInt16(18);
                    retList.Add(dist);
                }

                return retList;
            }
            catch (Exception exc)
            {
                throw new DataAccessException("Error retrieving tiipad for substance id "
                    + substance.SubstanceID, exc);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    DbConnectionFactory.Close(conn);
                }
            }
        }

        /// <summary>
        /// Retrieves the column to sort by
        /// </summary>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        private static string GetColumnToSort(MaterialSortOrder sortOrder)
        {
            // Any sort value other than the two cases returns null.
            switch (sortOrder)
            {
                case MaterialSortOrder.UN_NUMBER:
                    return "numeric_sort_order";
                case MaterialSortOrder.NAME:
                    return "alpha_sort_order";
            }
            return null;
        }

        /// <summary>
        /// Retrieves the column to query
        /// </summary>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        private static string GetColumnToQuery(MaterialSortOrder sortOrder)
        {
            // Maps the sort choice to the column that the prefix search is matched against; any
            // other value returns null.
            switch (sortOrder)
            {
                case MaterialSortOrder.UN_NUMBER:
                    return "un_number";
                case MaterialSortOrder.NAME:
                    return "name";
            }
            return null;
        }
    }
}
