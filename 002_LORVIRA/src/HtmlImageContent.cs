/*
 * Pairs an HTML string with a list of image sources. Only Html has a setter; the list comes only
 * from the two-argument constructor, and XmlIgnore keeps XmlSerializer from writing or reading it,
 * so it is null after deserialization.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// HTML content together with the images it refers to.
/// </summary>
public class HtmlImageContent : IHtmlContent
{
    #region Attributes
    private string mHtml;
    private List<IImageSource> mImageList;
    #endregion

    #region Constructors
    public HtmlImageContent()
    {
    }

    public HtmlImageContent(string html)
    {
        mHtml = html;
    }

    public HtmlImageContent(string html, List<IImageSource> imageList)
        : this(html)
    {
        mImageList = imageList;
    }
    #endregion

    #region Getters and Setters
    public string Html
    {
        get
        {
            return mHtml;
        }
        set
        {
            mHtml = value;
        }
    }

    [XmlIgnore]
    public List<IImageSource> ImageList
    {
        get
        {
            return mImageList;
        }
    }
    #endregion
}
