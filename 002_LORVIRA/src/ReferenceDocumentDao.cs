/// <summary>
/// Looks up reference documents and their images, returning metadata records, decompressed document
/// text, image lists or raw image bytes. Every method follows one pattern: take a connection from
/// the DatabaseConnection singleton, build a command with one named input parameter, open the
/// connection just before executing, read the rows, then close the reader and connection in
/// finally. Any failure is rethrown as a ChartException naming the key that was looked up. The
/// parameter types chain the calls: a ContentItem found by file name supplies the Id for the
/// content and image-list queries, and each ImageRecord, whether from that list or from the image
/// file-name lookup, supplies the Id for fetching image bytes.
/// </summary>
public class ReferenceDocumentDao
{
	public static ContentItem FindReferenceDocumentByFileName(string fileName)
	{
		// Stays null when no row has this file name, so callers must check for null rather than
		// expect an exception.
		ContentItem refDoc = null;
		
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				dbcmd.CommandText = "SELECT reference_document_id, title FROM " +
					"reference_document WHERE file_name = @typeName";
				dbcmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = dbcmd.CreateParameter();
				param.ParameterName = "@typeName";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = fileName;
				dbcmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbCon);
				
				reader = dbcmd.ExecuteReader();
			}
			// Only the first matching row is used; if several rows share a file name, the rest are
			// ignored.
			if(reader.Read())
			{
				// The record keeps the caller's fileName instead of reading it back from the
				// table.
				refDoc = new ContentItem(reader.GetInt32(0), reader.GetString(1), fileName);
			}
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving reference document for file name " + fileName, e);
		}
		finally
		{
			// The reader is closed before its connection is handed back, and this runs the same
			// way on success, on no match and after an exception.
			if(reader != null)
				reader.Close();
			
			if(dbCon != null)
				DatabaseConnection.CloseConnection(dbCon);
		}
		
		return refDoc;
	}
	
	public static string GetReferenceDocumentContent(ContentItem refDoc)
	{
		// Returned unchanged when no row has this id, so a missing document looks the same as
		// empty content.
		string content = string.Empty;
		
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				dbcmd.CommandText = "SELECT content FROM reference_document WHERE reference_document_id = @docIdName";
				dbcmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = dbcmd.CreateParameter();
				param.ParameterName = "@docIdName";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = refDoc.Id;
				dbcmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbCon);
				
				reader = dbcmd.ExecuteReader();
			}
			if(reader.Read())
			{
				// The content column holds compressed binary data: DbHelper.GetBytes reads column
				// 0 as bytes and BinaryDataConverter.Decompress turns them into the string. A
				// decompression error is wrapped in ChartException like a database error.
				content = BinaryDataConverter.Decompress(DbHelper.GetBytes(reader, 0));
			}
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving reference document content for ID " + refDoc.Id, e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbCon != null)
				DatabaseConnection.CloseConnection(dbCon);
		}
		
		return content;
	}
	
	public static System.Collections.Generic.List<IImageSource> GetReferenceDocumentImages(ContentItem refDoc)
	{
		// Left empty when the document has no images.
		System.Collections.Generic.List<IImageSource> imageFilesList = new System.Collections.Generic.List<IImageSource>();
		
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				dbcmd.CommandText = "SELECT reference_document_image_id, file_name FROM reference_document_image WHERE reference_document_id = @docIdName";
				dbcmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = dbcmd.CreateParameter();
				param.ParameterName = "@docIdName";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = refDoc.Id;
				dbcmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbCon);
				
				reader = dbcmd.ExecuteReader();
			}
			
			// Every matching row is read, in whatever order the database returns them, because the
			// query has no ORDER BY.
			while(reader.Read())
			{
				// Only the id and file name are loaded here; the image bytes are fetched one at a
				// time through GetReferenceDocumentImageData.
				ImageRecord imageFile = new ImageRecord(reader.GetInt32(0), reader.GetString(1));
				imageFilesList.Add(imageFile);
			}
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving reference document image list for Id " + refDoc.Id, e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbCon != null)
				DatabaseConnection.CloseConnection(dbCon);
		}
		
		return imageFilesList;
	}
	
	public static byte[] GetReferenceDocumentImageData(ImageRecord refDocImg)
	{
		// Stays null when no image row has this id.
		byte[] imageData = null;
		
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				dbcmd.CommandText = "SELECT image FROM reference_document_image WHERE reference_document_image_id = @imageIdName";
				dbcmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = dbcmd.CreateParameter();
				param.ParameterName = "@imageIdName";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = refDocImg.Id;
				dbcmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbCon);
				
				reader = dbcmd.ExecuteReader();
			}
			if(reader.Read())
			{
				// The bytes are returned exactly as stored, unlike document content, which is
				// decompressed.
				imageData = DbHelper.GetBytes(reader, 0);
			}
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving reference document image for  reference document image file " +
				refDocImg.ImageFileName, e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbCon != null)
				DatabaseConnection.CloseConnection(dbCon);
		}
		
		return imageData;
	}
	
	public static ImageRecord FindReferenceDocumentImageByFileName(string imageFileName)
	{
		// Stays null when no image has this file name.
		ImageRecord refDocImg = null;
		
		System.Data.IDataReader reader = null;
		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				dbcmd.CommandText = "SELECT reference_document_image_id, file_name FROM reference_document_image WHERE file_name = @fileName";
				dbcmd.CommandType = System.Data.CommandType.Text;
				System.Data.IDbDataParameter param = dbcmd.CreateParameter();
				param.ParameterName = "@fileName";
				param.DbType = System.Data.DbType.String;
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = imageFileName;
				dbcmd.Parameters.Add(param);
				DatabaseConnection.OpenConnection(dbCon);
				
				reader = dbcmd.ExecuteReader();
			}
			// Only the first row matching the file name is used.
			if(reader.Read())
			{
				refDocImg = new ImageRecord(reader.GetInt32(0), reader.GetString(1));
			}
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving reference document image for  reference document image file " +
				imageFileName, e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
			
			if(dbCon != null)
				DatabaseConnection.CloseConnection(dbCon);
		}
		
		return refDocImg;
	}
}
