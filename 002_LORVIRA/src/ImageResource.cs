using System;
using LORVIRA.Wiser.Logic.Formatters;

/// <summary>
/// Image source that exposes the file name and data of an image.
/// </summary>
public class  ImageResource : IImageSource
{
    /// <summary>
    /// Image objects.
    /// </summary>
    private SubstanceDetail mImage;


    /// <summary>
    /// Adapts a SubstanceDetail so it can be used as an image source.
    /// </summary>
    public ImageResource(SubstanceDetail image)
	{
        mImage = image;
	}

    public String ImageFileName
    {
        get
        {
            return mImage.ImageFileName;
        }
    }

    public byte[] Image
    {
        get
        {
            return mImage.Image;
        }
    }
}
