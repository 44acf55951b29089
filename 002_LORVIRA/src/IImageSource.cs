/// <summary>
/// Denotes that an object is an image.
/// </summary>
public interface IImageSource
{
    /// <summary>
    /// Gets the name of the image file.
    /// </summary>
    /// <value>The name of the image file.</value>
    string ImageFileName { get;}

    /// <summary>
    /// Gets the image data.
    /// </summary>
    /// <value>The image data.</value>
    byte[] Image { get;}
}
