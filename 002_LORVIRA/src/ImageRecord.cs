/// <summary>
/// Identifies a reference-document image by id and file name. The file-name constructor copies both
/// values from a ReferenceDocumentDao lookup, and Image fetches the bytes through that DAO again on
/// every read, without caching them.
/// </summary>
public class ImageRecord : IImageSource
{
    private int mId;
    private string mFileName;

    public ImageRecord()
    {
    }

    public ImageRecord(int id, string fileName)
    {
        mId = id;
        mFileName = fileName;
    }

    public ImageRecord(string fileName)
    {
        ImageRecord record = ReferenceDocumentDao.FindReferenceDocumentImageByFileName(fileName);
        mId = record.Id;
        mFileName = record.ImageFileName;
    }

    public int Id
    {
        get { return mId; }
        set { mId = value; }
    }

    public string ImageFileName
    {
        get { return mFileName; }
        set { mFileName = value; }
    }

    public byte[] Image
    {
        get { return ReferenceDocumentDao.GetReferenceDocumentImageData(this); }
        set { }
    }
}
