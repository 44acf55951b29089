/*
 * Reads substance image rows through the shared DatabaseConnection. It can list a substance's
 * images in display order, fetch one image by id, find one by full or thumbnail file name, or load
 * the full image bytes. Each query method builds a parameterized command, opens the connection,
 * and turns each row into a SubstanceDetail through PopulateImageInformation. Failures inside the
 * try are rethrown as ChartException with the original as the inner exception. The finally block
 * closes the reader first and then the connection.
 */
using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;

public class SubstanceImageDAO {
	/// <summary>
	/// One loader, shared by all instances, resolves the biblio id of every row read.
	/// </summary>
	private static BiblioLoader sBiblioDAO = new BiblioLoader();

	/// <summary>
	/// These ordinals must match the column order in SUB_IMAGE_SELECT_FROM. Reordering that select
	/// means updating these too.
	/// </summary>
	private const int ID_COL = 0;
	private const int TITLE_COL = 1;
	private const int DESCRIPTION_COL = 2;
	private const int IMAGE_THUMB_COL = 3;
	private const int IMAGE_THUMB_FILE_NAME_COL = 4;
	private const int IMAGE_THUMB_WIDTH = 5;
	private const int IMAGE_THUMB_HEIGHT = 6;
	private const int IMAGE_FILE_NAME_COL = 7;
	private const int BIBLIO_ID_COL = 8;

	/// <summary>
	/// The trailing space lets each method append its own where clause.
	/// </summary>
	private const string SUB_IMAGE_SELECT_FROM = "select substance_image_id, title, description, image_thumb, image_thumb_file_name, image_thumb_width, image_thumb_height, image_file_name, biblio_id " +
		"from substance_image ";

	public List<SubstanceDetail> GetImagesForSubstance(Substance substance) {
		System.Data.IDbConnection conn = null;
		System.Data.IDataReader reader = null;
		System.Data.IDbDataParameter param;
		List<SubstanceDetail> imageList = new List<SubstanceDetail>();

		try {
			conn = DatabaseConnection.Instance.GetConnection();

			using (System.Data.IDbCommand cmd = conn.CreateCommand()) {
				// Sorting by display_order sets the order of the returned list.
				cmd.CommandText = SUB_IMAGE_SELECT_FROM +
					"where substance_id = @substanceId order by display_order";
				cmd.CommandType = System.Data.CommandType.Text;
				param = cmd.CreateParameter();
				param.ParameterName = "@substanceId";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = substance.SubstanceID;
				cmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				// The reader outlives the using block that disposes the command, and the finally
				// block closes it.
				reader = cmd.ExecuteReader();
			}
			// Each row becomes one entry. A substance with no images gives an empty list, not
			// null.
			while(reader.Read()) {
				imageList.Add(PopulateImageInformation(reader));
			}
		}
		catch(Exception e) {
			throw new ChartException("Error retrieving substance image information.", e);
		}
		finally {
			if(reader != null) {
				reader.Close();
			}

			if(conn != null) {
				DatabaseConnection.CloseConnection(conn);
			}
		}

		return imageList;
	}

	/// <summary>
	/// Returns null when no row has this id.
	/// </summary>
	public SubstanceDetail GetImage(int imageIdName) {
		System.Data.IDbConnection conn = null;
		System.Data.IDataReader reader = null;
		System.Data.IDbDataParameter param;
		SubstanceDetail image = null;

		try {
			conn = DatabaseConnection.Instance.GetConnection();

			using (System.Data.IDbCommand cmd = conn.CreateCommand()) {
				cmd.CommandText = SUB_IMAGE_SELECT_FROM +
					"where substance_image_id = @imageId";
				cmd.CommandType = System.Data.CommandType.Text;
				param = cmd.CreateParameter();
				param.ParameterName = "@imageId";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = imageIdName;
				cmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = cmd.ExecuteReader();
			}

			// Only the first matching row is used.
			if (reader.Read()) {
				image = PopulateImageInformation(reader);
			}
		}
		catch (Exception e) {
			throw new ChartException("Error retrieving substance image information.", e);
		}
		finally {
			if (reader != null) {
				reader.Close();
			}

			if (conn != null) {
				DatabaseConnection.CloseConnection(conn);
			}
		}

		return image;
	}

	/**
	 * This method looks up the substance image by its image file name or its
	 * thumb file name. The thumb is returned when the thumb file name matched.
	 */
	public ImageCopy GetImageByFileName(string fileName) {
		System.Data.IDbConnection conn = null;
		System.Data.IDataReader reader = null;
		System.Data.IDbDataParameter param;
		ImageCopy foundImage = null;

		try {
			conn = DatabaseConnection.Instance.GetConnection();

			using (System.Data.IDbCommand cmd = conn.CreateCommand()) {
				cmd.CommandText = SUB_IMAGE_SELECT_FROM +
					"where image_file_name = @fileName or image_thumb_file_name = @fileName";
				cmd.CommandType = System.Data.CommandType.Text;
				param = cmd.CreateParameter();
				param.ParameterName = "@fileName";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = fileName;
				cmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = cmd.ExecuteReader();
			}
			if (reader.Read()) {
				SubstanceDetail substanceImage =
					PopulateImageInformation(reader);

				if (substanceImage != null) {
					// If the row's full image name equals the argument, the full image is wrapped.
					// Otherwise only the thumbnail name matched, and an ImageResource built from
					// the detail is wrapped. A null ImageFileName throws here and is rethrown as
					// ChartException.
					foundImage = 
						substanceImage.ImageFileName.Equals(fileName) ?
							new ImageCopy(substanceImage)
						:
						new ImageCopy(new ImageResource(substanceImage));
				}
			}	
		}
		catch (Exception e) {
			throw new ChartException("Error retrieving substance image information.", e);
		}
		finally {
			if (reader != null) {
				reader.Close();
			}

			if (conn != null) {
				DatabaseConnection.CloseConnection(conn);
			}
		}

		return foundImage;
	}

	/**
	 * This method retrieves the substance image binary data
	 */
	public byte[] GetImageBytes(SubstanceDetail image) {
		// Only the image column is selected, so it is read back at ordinal 0.
		const string SUBSTANCE_THUMB_UPDATE_STMT =
			"SELECT image" +
			" FROM substance_image" +
			" WHERE substance_image_id = @imageIdName";

		byte[] imageBytes = null;
		System.Data.IDbConnection dbConn = null;
		System.Data.IDataReader dataReader = null;
		System.Data.IDbDataParameter param;

		// This call is outside the try, so a failure to get the connection reaches the caller
		// unwrapped.
		dbConn = DatabaseConnection.Instance.GetConnection();

		try {
			using (System.Data.IDbCommand cmd = dbConn.CreateCommand()) {
				cmd.CommandText = SUBSTANCE_THUMB_UPDATE_STMT;
				cmd.CommandType = System.Data.CommandType.Text;
				param = cmd.CreateParameter();
				param.ParameterName = "@imageIdName";
				param.DbType = System.Data.DbType.Int32;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = image.GetId();
				cmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(dbConn);
				dataReader = cmd.ExecuteReader();
			}

			if (dataReader.Read()) {
				// Returns null when no row matches the id.
				imageBytes = DbHelper.GetBytes(dataReader, 0);
			}
		}
		catch (Exception e) {
			// The message includes the image title so that the failing image can be identified.
			throw new ChartException("Error retrieving the substance image titled " + image.GetTitle(), e);
		}
		finally {
			if (dataReader != null) {
				dataReader.Close();
			}

			if (dbConn != null) {
				DatabaseConnection.CloseConnection(dbConn);
			}
		}

		return imageBytes;
	}

	/// <summary>
	/// Maps the current row by ordinal. The three int casts need those columns to be non-null
	/// integers. Each row also triggers a biblio lookup through the shared loader.
	/// </summary>
	private SubstanceDetail PopulateImageInformation(System.Data.IDataReader reader) {
		return new SubstanceDetail(
			(int)reader[ID_COL],
			DbHelper.GetString(reader, TITLE_COL),
			DbHelper.GetString(reader, DESCRIPTION_COL),
			DbHelper.GetBytes(reader, IMAGE_THUMB_COL),
			DbHelper.GetString(reader, IMAGE_THUMB_FILE_NAME_COL),
			(int)reader[IMAGE_THUMB_WIDTH],
			(int)reader[IMAGE_THUMB_HEIGHT],
			DbHelper.GetString(reader, IMAGE_FILE_NAME_COL),
			sBiblioDAO.LoadBiblio((int)reader[BIBLIO_ID_COL]));
	}
}
