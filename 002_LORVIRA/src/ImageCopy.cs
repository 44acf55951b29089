/// <summary>
/// Copy of an image's file name and data.
/// </summary>
public class ImageCopy : IImageSource
{
    #region Attributes
    /// <summary>
    /// Both stay null after the empty constructor until set through the properties.
    /// </summary>
    private string mImageFileName;
    private byte[] mImage;
    #endregion

    #region Constructors
    public ImageCopy()
    {
    }

    /// <summary>
    /// Takes the file name and image data from another image source; a null argument throws
    /// NullReferenceException.
    /// </summary>
    public ImageCopy (IImageSource img)
    {
        mImageFileName = img.ImageFileName;
        mImage = img.Image;
    }
    #endregion

    #region Getters and Setters
    public string ImageFileName
    {
        get
        {
            return mImageFileName;
        }
        set
        {
            mImageFileName = value;
        }
    }
    public byte[] Image
    {
        get
        {
            return mImage;
        }
        set
        {
            mImage = value;
        }
    }
    #endregion
}
