using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Represents a browser document and all associated CSS and event names.
/// </summary>
public class ContentFormatter
{
  //==========================================================================
  // <summary>
  // Define the events that are defined for this class.
  // </summary>
  //==========================================================================

  /// <summary>
  /// Event fired when the user clicks on the caption/banner of the image in
  /// the browser view.
  /// </summary>
  public const String VIEW_BROWSER_EVT     = "ViewBrowser";

  /// <summary>
  /// Event fired when the user clicks on a thumb nail to see the larger
  /// version of the image.
  /// </summary>
  public const String VIEW_THUMB_EVT       = "ViewSubImage";

  /// <summary>
  /// Name of the argument that identifies the image in the thumb nail link.
  /// </summary>
  public const String VIEW_THUMB_IMG_ARG   = "image";

  /// <summary>
  /// Text displayed for the backlink when viewing an image full size.
  /// </summary>
  private const string RETURN_TO_BROWSER_TEXT  = "Return to the Image Browser";

  /// <summary>
  /// Text displayed in browser view telling user how to see a larger image.
  /// </summary>
  private const string BROWSER_HELP_TEXT      = "Click an image to see a larger version.";

  /// <summary>
  /// CSS applied to the element containing the thumb image, title.
  /// </summary>
  private const string CSS_THUMB           = "subImgThumb";

  /// <summary>
  /// CSS applied to the title of the thumb image.
  /// </summary>
  private const string CSS_THUMB_TITLE     = "subImgThumbDesc";

  /// <summary>
  /// CSS applied to the text which instructs user on how to see the 
  /// larger images.
  /// </summary>
  private const string CSS_THUMB_HELP      = "subImgThumbHelp";

  /// <summary>
  /// CSS applied to the thumb image.
  /// </summary>
  private const string CSS_THUMB_IMG       = "subImgThumbImg";

  /// <summary>
  /// CSS applied to the title of the larger version of the image.
  /// </summary>
  private const string CSS_FULL_TITLE      = "subImgFullTitle";

  /// <summary>
  /// CSS applied to the larger version of the image.
  /// </summary>
  private const string CSS_FULL_IMG        = "subImagFullImg";

  /// <summary>
  /// CSS applied to the description of the larger version of the image.
  /// </summary>
  private const string CSS_FULL_DESC       = "subImgFullDesc";

  /// <summary>
  /// CSS applied to the backlink to back to the image browser view.
  /// </summary>
  private const string CSS_FULL_BACKLINK   = "subImgFullBackLink";

  /// <summary>
  /// The maximum dimension to appear in the thumb nails.
  /// </summary>
  private const int THUMB_SIZE_MAX = 100;

  /// <summary>
  /// Format the given list of images into an HTML sring the represents a
  /// "browser" of the images.
  /// </summary>
  /// <param name="images">
  /// The list of images to be displayed.
  /// </param>
  /// <returns>
  /// An string which represents the formatted list of images.
  /// </returns>
  public static string BuildBrowserHtml( List<SubstanceDetail> images )
  {
    StringBuilder html = new StringBuilder();
    // Add the help text at the top.
    LinkBuilder.AppendWrappedContent( html, BROWSER_HELP_TEXT, CSS_THUMB_HELP );

    // Add each image.
    foreach( SubstanceDetail image in images )
    {
      LinkBuilder.AppendWrappedContent( html, format( image ), CSS_THUMB );
    }

    // Return the result.
    return html.ToString();
  }

  /// <summary>
  /// Format an HTML inline image (&lt;img/&gt;) so that it fits within the specified
  /// constraints while maintaining the aspect ratio.
  /// </summary>
  /// <param name="image">
  /// The image to be formatted.
  /// </param>
  /// <returns>
  /// A string containing the formatted inline image.
  /// </returns>
  private static string format( SubstanceDetail image )
  {
    StringBuilder html = new StringBuilder();
    int width  = image.GetImageThumbWidth();
    int height = image.GetImageThumbHeight();

    // Make sure we resize the image based on the biggest dimension.
    if( width > height && width > THUMB_SIZE_MAX )
    {
      width  = THUMB_SIZE_MAX;
      height = (int)((100.0 / image.GetImageThumbWidth()) * image.GetImageThumbHeight());
    }
    else if( height > THUMB_SIZE_MAX )
    {
      height = THUMB_SIZE_MAX;
      width  = (int)((double)(100.0 / image.GetImageThumbHeight()) * image.GetImageThumbWidth());
    }

    // Format the image into an inline image.
    string html_image = LinkBuilder.BuildLinkWithDimensions( image.GetImagePath(), null, image.GetTitle(), width, height );

    // Add the image, caption, and callback link.
    LinkBuilder.AppendWrappedContent( html, html_image, CSS_THUMB_IMG );
    LinkBuilder.AppendWrappedContent( html, image.GetTitle(), CSS_THUMB_TITLE );

    return LinkBuilder.BuildUrlWithParam( VIEW_THUMB_EVT, 
                                          VIEW_THUMB_IMG_ARG, image.GetId().ToString(),
                                          null, html.ToString() );
  }

  /// <summary>
  /// Format the given image for viewing at full size.
  /// </summary>
  /// <param name="image">
  /// The image to view at full size.
  /// </param>
  /// <returns>
  /// A string that represents the image for a full size view.
  /// </returns>
  public static StringBuilder BuildFullImageHtml( SubstanceDetail image )
  {
    StringBuilder result     = new StringBuilder();
    string        resource   = LinkBuilder.BuildLink( image.ImageFileName, null, image.GetTitle() );
    string        backlink   = LinkBuilder.BuildWiserUrl( VIEW_BROWSER_EVT, null, RETURN_TO_BROWSER_TEXT );

    // Add the back link to the parent view.
    LinkBuilder.AppendWrappedContent( result, backlink,       CSS_FULL_BACKLINK );

    // Add the image, description and overlay.
    LinkBuilder.AppendWrappedContent( result, image.GetTitle(), CSS_FULL_TITLE );
    LinkBuilder.AppendWrappedContent( result, resource,       CSS_FULL_IMG );
    LinkBuilder.AppendWrappedContent( result, image.GetDescription(), CSS_FULL_DESC );
    LinkBuilder.AppendWrappedContent( result, backlink,       CSS_FULL_BACKLINK );

    return result;
  }
}
