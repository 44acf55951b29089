using System.Collections.Generic;

/// <summary>
/// Denotes that an object has html content.
/// </summary>
public interface IHtmlContent
{
    /// <summary>
    /// Gets or sets the HTML.
    /// </summary>
    /// <value>The HTML.</value>
    string Html { get; set; }

    /// <summary>
    /// Gets the image list.
    /// </summary>
    /// <value>The image list.</value>
    [System.Xml.Serialization.XmlIgnore]
    System.Collections.Generic.List<IImageSource> ImageList { get; }
}
