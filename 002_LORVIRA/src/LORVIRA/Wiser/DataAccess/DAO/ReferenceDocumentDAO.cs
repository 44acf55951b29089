/*
 * Reads reference documents and their images from the reference_document and
 * reference_document_image tables through static methods. Each method takes a connection from
 * DbConnectionFactory, builds one SELECT, opens the connection and runs a reader. It then copies
 * the first row, or every row for image lists, into data objects. The reader and then the
 * connection are closed in finally, and any exception inside the try is rethrown as
 * DataAccessException with the lookup key. Document text is stored compressed and is decompressed
 * on read; image bytes are returned as read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    public class ReferenceDocumentDAO
    {
        /// <summary>
        /// Looks up the row by the ID already set on the argument and writes the results back into
        /// it.
        /// </summary>
        public static void FindReferenceDocument(ReferenceDocument referenceDocument)
        {
            IDataReader reader = null;

            // The connection is requested before the try, so a failure here propagates unwrapped
            // and the finally block does not run.
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT title, file_name ");
                    sql.Append("FROM reference_document ");
                    sql.Append("WHERE reference_document_id = " + referenceDocument.ReferenceDocumentId);

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();

                    DbConnectionFactory.Open(conn);
                    reader = cmd.ExecuteReader();
                }

                // Fills the caller's object in place. When no row matches, Title and FileName keep
                // their earlier values. A NULL column makes GetString throw, which surfaces as
                // DataAccessException.
                if (reader.Read())
                {
                    referenceDocument.Title = reader.GetString(0);
                    referenceDocument.FileName = reader.GetString(1);
                }

            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ERG Reference document for reference document id " + referenceDocument.ReferenceDocumentId, e);
            }
            finally
            {
                // The reader is closed before the connection is released; every method here uses
                // the same order.
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    DbConnectionFactory.Close(conn);
            }
        }

        public static ReferenceDocument FindReferenceDocumentByFileName(String fileName)
        {
            IDataReader reader = null;

            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT reference_document_id, title ");
                    sql.Append("FROM reference_document ");
                    sql.Append("WHERE file_name = @fileName");

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();

                    IDbDataParameter fileNameParam = cmd.CreateParameter();
                    fileNameParam.ParameterName = "@fileName";
                    // A null name is bound as an empty string, so the query still runs and matches
                    // only a row whose file_name is empty.
                    fileNameParam.Value = fileName ?? String.Empty;
                    cmd.Parameters.Add(fileNameParam);

                    DbConnectionFactory.Open(conn);

                    reader = cmd.ExecuteReader();
                }

                // Stays null when no row matches. FileName is taken from the argument, not read
                // back from the row.
                ReferenceDocument referenceDocument = null;

                if (reader.Read())
                {
                    referenceDocument = new ReferenceDocument();
                    referenceDocument.ReferenceDocumentId = reader.GetInt32(0);
                    referenceDocument.Title = reader.GetString(1);
                    referenceDocument.FileName = fileName;
                }

                return referenceDocument;

            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ERG Reference document for file name " + fileName, e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    DbConnectionFactory.Close(conn);
            }
        }

        public static String FindReferenceDocumentContent(ReferenceDocument referenceDocument)
        {
            IDataReader reader = null;

            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT content ");
                    sql.Append("FROM reference_document ");
                    sql.Append("WHERE reference_document_id = " + referenceDocument.ReferenceDocumentId);

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();

                    DbConnectionFactory.Open(conn);
                    reader = cmd.ExecuteReader();
                }

                // Stays empty when no row matches, and that empty array is still passed to
                // DecompressData.
                byte[] content = new byte[0];

                if (reader.Read())
                {
                    // Calling GetBytes with a null buffer returns the blob's length. The array is
                    // then sized to that length and filled in one read from offset 0. Example: a
                    // 1500-byte blob gives a contentSize of 1500, and the second call copies all
                    // 1500 bytes.
                    long contentSize = reader.GetBytes(0, (long)0, null, 0, 0);
                    content = new byte[contentSize];
                    reader.GetBytes(0, (long)0, content, 0, content.Length);
                }

                // The stored blob is compressed, so the returned string comes from
                // ZipUtility.DecompressData and not from the raw bytes.
                return ZipUtility.DecompressData (content);

            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ERG Reference document content for referenceDocId " + referenceDocument.ReferenceDocumentId, e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    DbConnectionFactory.Close(conn);
            }
        }

        public static List<ReferenceDocumentImage> FindReferenceDocumentImages(ReferenceDocument referenceDocument)
        {
            // Created before the query, so a document with no images gives an empty list rather
            // than null.
            List<ReferenceDocumentImage> images = new List<ReferenceDocumentImage>();

            IDataReader reader = null;

            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT reference_document_image_id, file_name ");
                    sql.Append("FROM reference_document_image ");
                    sql.Append("WHERE reference_document_id = " + referenceDocument.ReferenceDocumentId);

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();

                    DbConnectionFactory.Open(conn);

                    reader = cmd.ExecuteReader();
                }

                // Each matching row becomes one ReferenceDocumentImage holding only its ID and
                // file name; FindReferenceDocumentImage fetches each image's bytes separately.
                while (reader.Read())
                {
                    ReferenceDocumentImage referenceDocumentImage = new ReferenceDocumentImage();
                    referenceDocumentImage.ReferenceDocumentImageId = reader.GetInt32(0);
                    referenceDocumentImage.FileName = reader.GetString(1);
                    images.Add (referenceDocumentImage);
                }

                return images;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ERG Reference document image list for referenceDocId " + referenceDocument.ReferenceDocumentId, e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    DbConnectionFactory.Close(conn);
            }
        }

        public static byte[] FindReferenceDocumentImage(ReferenceDocumentImage referenceDocumentImage)
        {
            IDataReader reader = null;

            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT image ");
                    sql.Append("FROM reference_document_image ");
                    sql.Append("WHERE reference_document_image_id = " + referenceDocumentImage.ReferenceDocumentImageId);

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql.ToString();

                    DbConnectionFactory.Open(conn);
                    reader = cmd.ExecuteReader();
                }

                // This empty array, not null, is returned when no image row matches the ID.
                byte[] content = new byte[0];

                if (reader.Read())
                {
                    // Uses the same two-step GetBytes read as the document content, but the bytes
                    // are returned without decompression.
                    long contentSize = reader.GetBytes(0, (long)0, null, 0, 0);
                    content = new byte[contentSize];
                    reader.GetBytes(0, (long)0, content, 0, content.Length);
                }

                return content;

            }
            catch (Exception e)
            {
                // The error message names the image file rather than its ID.
                throw new DataAccessException("Error retrieving ERG Reference document image for  reference document image file " + referenceDocumentImage.FileName, e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    DbConnectionFactory.Close(conn);
            }
        }
    }
}
