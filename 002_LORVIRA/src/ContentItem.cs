/*
 * Models one reference document as an id, a title and a file name. The fields can be set through
 * the constructors or the Set methods. The file-name constructor fills all three fields from the
 * row that ReferenceDocumentDao finds for that name. Content and Images are not stored in the
 * object: each read passes this item to ReferenceDocumentDao and returns that result.
 */
using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic.Formatters;

public class  ContentItem
{
    private int mId;
    private String mTitle;
    private String mFileName;

    public ContentItem() { }

    /// <summary>
    /// Chains to the (id, title) constructor first, then adds the file name.
    /// </summary>
    public ContentItem( int id, String title, String fileName ) : this(id, title)
    {
        mFileName = fileName;
    }

    public ContentItem( int id, String title)
    {
        mId = id;
        mTitle = title;
    }

    /// <summary>
    /// The document is looked up by file name alone; the returned item's id, title and file name
    /// are copied into this instance.
    /// </summary>
    public ContentItem(String fileName)
    {
        ContentItem dr = ReferenceDocumentDao.FindReferenceDocumentByFileName(fileName);
        mId = dr.Id;
        mTitle = dr.Title;
        mFileName = dr.FileName;
    }

    public int Id
    {
        get
        {
            return mId;
        }
    }

    public void SetId(int id)
    {
        mId = id;
    }

    public String Title
    {
        get
        {
            return mTitle;
        }
    }

    public void SetTitle(String title)
    {
        mTitle = title;
    }

    public String FileName
    {
        get
        {
            return mFileName;
        }
    }

    public void SetFileName(String fileName)
    {
        mFileName = fileName;
    }

    public String Content
    {
        get
        {
            // Queried again on every read, because no content is cached in the object.
            return ReferenceDocumentDao.GetReferenceDocumentContent(this);
        }
    }

    public void SetContent(String content)
    {
    }

    /// <summary>
    /// Get the list of images for the requested object.
    /// </summary>
    /// <returns>List of images</returns>
    public List<IImageSource> Images
    {
        get
        {
            // Like Content, this asks the DAO again on each access.
            return ReferenceDocumentDao.GetReferenceDocumentImages(this);
        }
    }
}
