/*
 * Reads ERG images from the erg_image and erg_image_type tables. FindImageType finds an image type
 * by name, FindImages lists that type's image details in display order, and FindImageByImageId
 * fetches one image's bytes on demand. Each method opens its own connection, closes the reader and
 * then the connection in finally, and wraps any failure in DataAccessException.
 */
using System;
using System.Data;

using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    public class ImageDAO
    {
        /// <summary>
        /// Returns an empty list when the type has no images. imageType must not be null, because
        /// its id is read to build the query.
        /// </summary>
        public static System.Collections.Generic.List<ErgImage> FindImages(ErgImageType imageType)
        {
            IDataReader reader = null;
            IDbConnection cn = DbConnectionFactory.Instance.GetConnection();
            try
            {
                System.Collections.Generic.List<ErgImage> images = new System.Collections.Generic.List<ErgImage>();

                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    // The type id is an int, so only digits are joined into the SQL.
                    cmd.CommandText = "SELECT erg_image_id, title, display_order, guide_number, image" +
                        " FROM erg_image e where e.erg_image_type_id = " + imageType.ErgImageTypeId +
                        " ORDER BY e.display_order";
                    DbConnectionFactory.Open(cn);

                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        ErgImage img = new ErgImage();
                        img.ErgImageId = reader.GetInt32(0);
                        img.Title = reader.GetString(1);
                        img.DisplayOrder = reader.GetInt32(2);
                        // guide_number may be null. In that case the GuidePage number is left as
                        // the ErgImage built it.
                        if (!reader.IsDBNull(3))
                        {
                            img.GuidePage.GuidePageNumber = reader.GetInt32(3);
                        }

                        images.Add(img);
                    }
                }
                return images;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving Images for image type "
                    + imageType.ErgImageTypeId, e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (cn != null)
                {
                    DbConnectionFactory.Close(cn);
                }
            }
        }

        public static byte[] FindImageByImageId(int imageId)
        {
            IDataReader reader = null;
            IDbConnection cn = DbConnectionFactory.Instance.GetConnection();
            try
            {
                // If no row has that id, an empty array is returned rather than null.
                byte[] imageByte = new byte[0];

                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT image" +
                        " FROM erg_image e where e.erg_image_id = " + imageId;
                    DbConnectionFactory.Open(cn);

                    reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
						// Calling GetBytes with a null buffer returns the field's total length.
						// That length sizes the buffer for the second call, which copies the data.
						long size = reader.GetBytes(0, 0L, null, 0, 0);

						imageByte = new byte[size]; //create buffer
						reader.GetBytes(0, 0L, imageByte, 0, imageByte.Length);
                    }
                }
                return imageByte;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving Image data for image id "
                    + imageId, e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (cn != null)
                {
                    DbConnectionFactory.Close(cn);
                }
            }
        }

        public static ErgImageType FindImageType(string imageType)
        {
            IDataReader reader = null;
            IDbConnection cn = DbConnectionFactory.Instance.GetConnection();
            try
            {
                ErgImageType type = null;

                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT erg_image_type_id, name, title " +
                        " FROM erg_image_type e where e.name like @imageType";
                    // The name is bound as a parameter and used as a LIKE pattern, so % and _ in
                    // it act as wildcards. A null name becomes DBNull, and LIKE against NULL
                    // matches no row.
                    IDbDataParameter param = cmd.CreateParameter();
                    param.ParameterName = "@imageType";
                    param.Value = (object)imageType ?? DBNull.Value;
                    cmd.Parameters.Add(param);
                    DbConnectionFactory.Open(cn);

                    reader = cmd.ExecuteReader();
                    // Only the first matching row is used. Null is returned when no row matches.
                    if (reader.Read())
                    {
                        type = new  ErgImageType();
                        type.ErgImageTypeId = reader.GetInt32(0);
                        type.Name = reader.GetString(1);
                        type.Title = reader.GetString(2);
                    }
                }
                return type;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ImageType for image type " + imageType, e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (cn != null)
                {
                    DbConnectionFactory.Close(cn);
                }
            }
        }
    }

}
