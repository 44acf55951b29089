/*
 * Reads element rows for a substance from the database. FindBySubstance gathers the element
 * category ids present for it, and FindElementData fetches and decompresses the stored data blobs
 * for one substance and category. Both get a connection from DbConnectionFactory before the try
 * block, open it just before executing, and close reader and connection in finally. Any failure
 * inside the try is wrapped in a DataAccessException.
 */
using System;
using System.Data;
using System.Collections;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Common.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    public class ElementDAO
    {
        /// <summary>
        /// Column name reused for every row read in FindBySubstance.
        /// </summary>
        private static string ELEMENT_CATEGORY_ID = "element_category_id"; //for efficiency

        public ElementDAO() { }

        public IntBinaryTree FindBySubstance(Data.Substance substance)
        {
            IDataReader reader = null;
            // A failure in GetConnection here happens outside the try, so it is not wrapped.
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand queryCommand = conn.CreateCommand())
                {
                    queryCommand.CommandText = "Select element_category_id from element where substance_id=@substanceId";
                    queryCommand.CommandType = CommandType.Text;

                    IDbDataParameter param = queryCommand.CreateParameter();
                    param.ParameterName = "@substanceId";
                    param.Direction = ParameterDirection.Input;
                    // No DbType is set for the substance id, so the provider takes the type from
                    // the value.
                    param.Value = substance.SubstanceID;
                    queryCommand.Parameters.Add(param);

                    DbConnectionFactory.Open(conn);
                    reader = queryCommand.ExecuteReader();

                    IntBinaryTree categoryIds = new IntBinaryTree();
                    while (reader.Read())
                    {
                        categoryIds.Insert((int)reader[ELEMENT_CATEGORY_ID]);
                    }
                    // Returning from inside the using and try blocks still runs the finally block,
                    // so reader and connection are closed after the tree is filled.
                    return categoryIds;
                }
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving elements for substance id " + substance.SubstanceID, e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    DbConnectionFactory.Close(conn);
            }
        }
            
        /// <summary>
        /// Find the data for an element given the substance and element category.
        /// </summary>
        public ArrayList FindElementData(Data.Substance substance, int elementCatId)
        {
            ArrayList list = new ArrayList();
            IDataReader reader = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();
            try
            {
                using (IDbCommand queryCommand = conn.CreateCommand())
                {
                    // A row is returned only when both the category and the substance match.
                    queryCommand.CommandText = "Select wiser_data from element where element_category_id=@elementCatId" +
                        " and substance_id=@substanceId";
                    queryCommand.CommandType = CommandType.Text;

                    IDbDataParameter catParam = queryCommand.CreateParameter();
                    catParam.ParameterName = "@elementCatId";
                    catParam.DbType = DbType.Int32;
                    catParam.Direction = ParameterDirection.Input;
                    catParam.Value = elementCatId;
                    queryCommand.Parameters.Add(catParam);

                    IDbDataParameter subParam = queryCommand.CreateParameter();
                    subParam.ParameterName = "@substanceId";
                    subParam.Direction = ParameterDirection.Input;
                    subParam.Value = substance.SubstanceID;
                    queryCommand.Parameters.Add(subParam);

                    DbConnectionFactory.Open(conn);

                    reader = queryCommand.ExecuteReader();
                }
                // Adds one entry per matching row; no rows give an empty list.
                while (reader.Read())
                {
                    long availSize;
                    byte[] buffer;
                    // With a null buffer, GetBytes returns the field's length, which sizes the
                    // buffer before the second call copies the bytes. For example, a 1200-byte
                    // blob gives a 1200-byte array filled from offset 0.
                    availSize = reader.GetBytes(0, 0, null, 0, 0);
                    buffer = new byte[availSize];
                    reader.GetBytes(0, 0, buffer, 0, buffer.Length);

                    // The list holds the decompressed results, not the raw bytes.
                    list.Add(ZipUtility.DecompressData(buffer));
                }

            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving data for element data", e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    DbConnectionFactory.Close(conn);
            }

            return list;
        }
    }
}
