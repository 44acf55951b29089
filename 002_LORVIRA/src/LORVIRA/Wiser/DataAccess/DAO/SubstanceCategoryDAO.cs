/*
 * Reads substance_category rows into an ArrayList of SubstanceCategoryTdc objects. Each public
 * method picks a query: three append an id to fixed SQL text, and RetrieveForMode binds the mode
 * id as a parameter. All of them end in the two-argument RetrieveCategories, which opens the
 * shared factory connection, reads every row, and always closes the connection again. Any failure
 * is rethrown as a DataAccessException that includes the query text.
 */
using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO 
{
    public class SubstanceCategoryDAO
    {

        #region Constants

        private const string FIELD_ID = "substance_category_id";
        private const string FIELD_NAME = "name";
        private const string FIELD_PARENT_ID = "parent_id";

        /// <summary>
        /// Null is tested by column position but read by name, so parent_id must stay the third
        /// column of substance_category for SELECT * and sc.*.
        /// </summary>
        private const int FIELD_PARENT_ID_INDEX = 2;

        /// <summary>
        /// In SQLite, NULL sorts before all values, so root categories without a parent come first.
        /// </summary>
        private const string PARENT_SORTED_QUERY = "SELECT * FROM substance_category ORDER BY parent_id";
        private const string FIND_BY_SUBSTANCE_QUERY = "SELECT sc.* FROM substance_category sc " +
                                                       "INNER JOIN substance_category_key sck " +
                                                       "ON sc.substance_category_id=sck.substance_category_id " +
                                                       "WHERE sck.substance_id=";
        private const string FIND_CHILDREN_QUERY = "SELECT * FROM substance_category  WHERE parent_id=";

        #endregion

        public SubstanceCategoryDAO() {}

        public ArrayList RetrieveParentSorted()
        {
            return RetrieveCategories(PARENT_SORTED_QUERY);
        }

        public ArrayList RetrieveForSubstance(Substance substance)
        {
            return RetrieveCategories(FIND_BY_SUBSTANCE_QUERY + substance.SubstanceID);
        }

        public ArrayList RetrieveForMode(AppModeTdc modeTdc)
        {
            IDbConnection dbConn = DbConnectionFactory.Instance.GetConnection();
            using (IDbCommand dbCmd = dbConn.CreateCommand())
            {
                dbCmd.CommandText = "SELECT sc.* FROM substance_category sc INNER JOIN mode_category mc ON sc.substance_category_id = mc.substance_category_id WHERE mc.mode_id = @modeId";
                dbCmd.CommandType = CommandType.Text;
                IDbDataParameter param = dbCmd.CreateParameter();
                param.ParameterName = "@modeId";
                param.DbType = DbType.String;
                param.Direction = ParameterDirection.Input;
                param.Value = modeTdc.Id;
                dbCmd.Parameters.Add(param);
                // The command belongs to the using block and is disposed only after the list has
                // been fully built.
                return RetrieveCategories(dbConn, dbCmd);
            }
        }

        public ArrayList FindChildren(SubstanceCategoryTdc parentCat)
        {
            return RetrieveCategories(FIND_CHILDREN_QUERY + parentCat.SubstanceCategoryId);
        }

        private ArrayList RetrieveCategories(string query)
        {
            IDbConnection dbConn = DbConnectionFactory.Instance.GetConnection();
            using (IDbCommand dbCmd = dbConn.CreateCommand())
            {
                dbCmd.CommandText = query;
                dbCmd.CommandType = CommandType.Text;
                return RetrieveCategories(dbConn, dbCmd);
            }
        }

        /// <summary>
        /// Casts require the provider to return the id as an int and the name as a string; a null
        /// name or a different type throws and is wrapped. The reader is closed before the
        /// connection, on success and on failure alike.
        /// </summary>
        private ArrayList RetrieveCategories(IDbConnection dbConn, IDbCommand dbCmd)
        {
            ArrayList categoryList = new ArrayList();
            IDataReader rs = null;
            try
            {
                DbConnectionFactory.Open(dbConn);
                rs = dbCmd.ExecuteReader();
                while (rs.Read())
                {
                    SubstanceCategoryTdc category = new SubstanceCategoryTdc();
                    category.SubstanceCategoryId = (int)rs[FIELD_ID];
                    category.Name = (string)rs[FIELD_NAME];
                    // A root category leaves ParentId at its default value.
                    if (!rs.IsDBNull(FIELD_PARENT_ID_INDEX))
                    {
                        category.ParentId = (int)rs[FIELD_PARENT_ID];
                    }
                    categoryList.Add(category);
                }
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving substance categories for query='"
                                              + dbCmd.CommandText + "'", e);
            }
            finally
            {
                if (rs != null)
                {
                    rs.Close();
                }
                if (dbConn != null)
                {
                    DbConnectionFactory.Close(dbConn);
                }
            }
            return categoryList;
        }
    }
}
