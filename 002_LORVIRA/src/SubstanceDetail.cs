/*
 * Describes a substance image record: identity, title, description, an optional thumbnail with its
 * size, the full image file name and a citation. Records come from a static SubstanceImageDAO,
 * either through the id constructor or by name through GetByName. When no thumbnail bytes are
 * stored, the thumbnail and path accessors fall back to the full image.
 */
using System;

public class SubstanceDetail : IImageSource
{
    int mId;
    String mTitle;
    String mDescription;
    byte[] mImageThumb;
    String mImageThumbFileName;
    int mImageThumbWidth;
    int mImageThumbHeight;
    String mImageFileName;
    Citation mBibliography;

    /// <summary>
    /// Shared by the id constructor and GetByName. The Image property creates its own DAO instead.
    /// </summary>
    static SubstanceImageDAO sDao = new SubstanceImageDAO();

    public static ImageCopy GetByName(String name)
    {
        return sDao.GetImageByFileName(name);
    }

    public SubstanceDetail(int id, String title, String description, byte[] imageThumb, String imageThumbFileName, int imageThumbWidth, int imageThumbHeight, String imageFileName, Citation bibliography)
    {
        mId = id;
        mTitle = title;
        mDescription = description;
        mImageThumb = imageThumb;
        mImageThumbFileName = imageThumbFileName;
        mImageThumbWidth = imageThumbWidth;
        mImageThumbHeight = imageThumbHeight;
        mImageFileName = imageFileName;
        mBibliography = bibliography;
    }

    public SubstanceDetail(int id)
    {
        // The loaded record's fields are copied into this instance. A null result makes init throw
        // ArgumentException.
        SubstanceDetail si = sDao.GetImage(id);

        init(si);
    }

    public int GetId()
    {
        return mId;
    }

    public String GetTitle()
    {
        return mTitle;
    }

    public String GetDescription()
    {
        return mDescription;
    }

    public byte[] GetImageThumb()
    {
        // Without stored thumbnail bytes, the full image bytes are returned instead, read through
        // Image.
        if (mImageThumb == null)
        {
            return Image;
        }

        return mImageThumb;
    }

    public String GetImagePath()
    {
        // The choice follows the thumbnail bytes, not the file name. With no bytes, the full image
        // file name is returned unchanged. Otherwise the thumbnail name gets the "images/" prefix.
        if (mImageThumb == null)
        {
            return ImageFileName;
        }

        return "images/" + mImageThumbFileName;
    }

    public int GetImageThumbWidth()
    {
        return mImageThumbWidth;
    }

    public int GetImageThumbHeight()
    {
        return mImageThumbHeight;
    }

    public byte[] Image
    {
        get
        {
            // A new DAO is created on every read, and the bytes are fetched each time rather than
            // cached on this object.
            SubstanceImageDAO siDao = new SubstanceImageDAO();

            return siDao.GetImageBytes(this);
        }
    }

    public String ImageFileName
    {
        get { return mImageFileName; }
    }

    public Citation GetBibliography()
    {
        return mBibliography;
    }


    /// <summary>
    /// Copies the loaded record's fields, including thumbnail width and height.
    /// </summary>
    void init(SubstanceDetail si)
    {
        if (si != null)
        {
            mId = si.GetId();
            mTitle = si.GetTitle();
            mDescription = si.GetDescription();
            mImageThumb = si.mImageThumb;
            // GetImagePath adds "images/" when a thumbnail exists, so the stored thumbnail
            // name is copied without that prefix.
            mImageThumbFileName = si.mImageThumbFileName;
            mImageThumbWidth = si.GetImageThumbWidth();
            mImageThumbHeight = si.GetImageThumbHeight();
            mImageFileName = si.ImageFileName;
            mBibliography = si.GetBibliography();
        }
        else
        {
            // Reached when the id constructor's lookup finds no record, so that constructor never
            // yields an empty object.
            throw new ArgumentException("No substance image exists");
        }
    }
}
