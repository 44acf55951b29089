/*
 * Loads ERG image metadata and image bytes from the erg_image and erg_image_type tables. Every
 * metadata query starts with the shared SELECT prefix, so LoadFillWithRow can read each row by the
 * fixed column positions. Each method gets a connection from DatabaseConnection, opens it just
 * before executing, and closes the reader and connection in finally. Failures are rethrown as
 * ChartException. Lookups that find nothing return null, an empty list, or an empty byte array,
 * depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using log4net;
using LORVIRA.Wiser.DataAccess.Data;

public class  ErgImageRepository
{
	/// <summary>
	/// The column order here must match the *_COL indexes below; reordering one without the other
	/// shifts every field LoadFillWithRow reads.
	/// </summary>
	private const string SELECT = "SELECT erg_image_id, erg_image_type_id, title, short_title, display_order, guide_number, image_width, image_height, search_value_id ";

	private const int ID_COL = 0;
	private const int TYPE_ID_COL = 1;
	private const int TITLE_COL = 2;
	private const int SHORT_TITLE_COL = 3;
	private const int DISPLAY_ORDER_COL = 4;
	private const int GUIDE_NUMBER_COL = 5;
	private const int IMAGE_WIDTH_COL = 6;
	private const int IMAGE_HEIGHT_COL = 7;
	private const int SERACH_VALUE_ID_COL = 8;

	public static List<ErgImage> GetImagesByType(ErgImageType type, bool hasSearchTerm)
	{
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			List<ErgImage> images = new List<ErgImage>();

			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandType = CommandType.Text;
                // With hasSearchTerm true, only images linked to a search value are returned.
                // Either way the rows come back in display_order.
                selectCmd.CommandText = SELECT +
				                        "FROM erg_image e where e.erg_image_type_id = @ergImageTypeId" +
				                        (hasSearchTerm ? " AND e.search_value_id IS NOT NULL" : string.Empty) +
				                        " ORDER BY e.display_order";

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@ergImageTypeId";
				param.DbType = DbType.String;
				param.Direction = ParameterDirection.Input;
				param.Value = type.ErgImageTypeId;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = selectCmd.ExecuteReader();
				while (reader.Read())
				{
					images.Add(LoadFillWithRow(reader));
				}
			}

			// Returns an empty list, never null, when no image has this type.
			return images;
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving Images for image type " + type.ErgImageTypeId, e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}
	}

	public static ErgImage GetImageById(int id)
	{
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			ErgImage erg = null;

			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandType = CommandType.Text;
                selectCmd.CommandText = SELECT +
                                        "FROM erg_image e where e.erg_image_id = @imageId";

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@imageId";
				param.DbType = DbType.UInt32;
				param.Direction = ParameterDirection.Input;
				param.Value = id;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = selectCmd.ExecuteReader();
				if (reader.Read())
				{
                    erg = LoadFillWithRow(reader);
				}
			}

			// Null when no image has this id.
			return erg;
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving ERG image for ID " + id, e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}
	}

    public static ErgImage GetImageBySearchValue(SearchValue searchValue)
    {
        // Throws NullReferenceException if searchValue is null, because SearchValueID is read
        // before any query runs.
        return GetImageBySearchValueId(searchValue.SearchValueID);
    }

	public static ErgImage GetImageBySearchValueId(int searchValueId)
	{
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			ErgImage erg = null;

			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandType = CommandType.Text;
			    selectCmd.CommandText = SELECT +
			                            "FROM erg_image e where e.search_value_id = @searchValueId";

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@searchValueId";
				param.DbType = DbType.String;
				param.Direction = ParameterDirection.Input;
				param.Value = searchValueId;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = selectCmd.ExecuteReader();
				if (reader.Read())
				{
                    erg = LoadFillWithRow(reader);
				}
			}

			// Only the first matching row is used; null when none matches.
			return erg;
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving ERG image for value ID " + searchValueId, e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}
	}

	public static byte[] GetImageData(int id)
	{
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			// Starts as an empty array so a missing row returns zero bytes instead of null.
			byte[] img = new byte[0];
			
			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandType = CommandType.Text;
				selectCmd.CommandText = "SELECT image " +
										"FROM erg_image e where e.erg_image_id = @imageId";

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@imageId";
				param.DbType = DbType.Int32;
				param.Direction = ParameterDirection.Input;
				param.Value = id;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = selectCmd.ExecuteReader();
				if (reader.Read())
				{
					// Calling GetBytes with a null buffer returns the total length of the blob.
					// The array is sized from that length, and the second call fills it. ID_COL is
					// 0, the position of the single selected image column.
					long numParm = reader.GetBytes(ID_COL, 0, null, 0, 0);
					img = new byte[numParm];

					reader.GetBytes(ID_COL, 0, img, 0, img.Length);
				}
			}

			return img;
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving Image data for image id " + id, e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}
	}

	public static ErgImageType GetImageTypeByName(string name)
	{
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			ErgImageType type = null;

			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandType = CommandType.Text;
				selectCmd.CommandText = "SELECT erg_image_type_id, name, title " +
										"FROM erg_image_type e where e.name like @name";

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@name";
				param.DbType = DbType.String;
				param.Direction = ParameterDirection.Input;
				param.Value = name ?? string.Empty;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = selectCmd.ExecuteReader();
				if (reader.Read())
				{
					type = new ErgImageType();
					type.ErgImageTypeId = reader.GetInt32(0);
					type.Name = reader.GetString(1);
					type.Title = reader.GetString(2);
				}
			}

			return type;
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving ImageType for image type " + name, e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}
	}
	
	/// <summary>
	/// Builds an ErgImage from a row laid out by SELECT. GetInt32 is used on the id, type, order,
	/// width and height columns, so a NULL in any of them throws.
	/// </summary>
	private static ErgImage LoadFillWithRow(IDataReader reader)
	{
		ErgImage img = new ErgImage();
	    img.ErgImageId = reader.GetInt32(ID_COL);
	    img.ErgImageTypeId = reader.GetInt32(TYPE_ID_COL);
	    img.Title = DbHelper.GetString(reader, TITLE_COL);
	    img.ShortTitle = DbHelper.GetString(reader, SHORT_TITLE_COL);
	    img.DisplayOrder = reader.GetInt32(DISPLAY_ORDER_COL);

        // guide_number and search_value_id may be NULL; when they are, the related properties keep
        // whatever ErgImage sets by default.
        if (!reader.IsDBNull(GUIDE_NUMBER_COL))
        {
            img.GuidePage.GuidePageNumber = reader.GetInt32(GUIDE_NUMBER_COL);
        }

	    img.ImageWidth = reader.GetInt32(IMAGE_WIDTH_COL);
	    img.ImageHeight = reader.GetInt32(IMAGE_HEIGHT_COL);

	    if (!reader.IsDBNull(SERACH_VALUE_ID_COL))
        {
            img.SearchValueId = reader.GetInt32(SERACH_VALUE_ID_COL);
        }

		return img;
	}
}
