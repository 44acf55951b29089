using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Drawing;

/// <summary>
/// Utility class for managing data icons
/// </summary>
public class IconHelper
{
    /// <summary>
    /// Large icon size for VGA (32x32 pixels)
    /// </summary>
    public static int LARGE_ICON_SIZE = 32;

    /// <summary>
    /// Small icon size for QVGA (16x16 pixels)
    /// </summary>
    public static int SMALL_ICON_SIZE = 16;

    /// <summary>
    /// Sets the image size to either LARGE_ICON_SIZE or SMALL_ICON_SIZE,
    /// depending upon the display device.
    /// </summary>
    public static void SetImageListSize(ImageList imgList)
    {
        // IsVga throws until AppState.SetScreenSize has run outside design mode, so these helpers
        // must not be called before the screen size is set.
        if (AppState.IsVga())
            imgList.ImageSize = new Size(LARGE_ICON_SIZE, LARGE_ICON_SIZE);
        else
            imgList.ImageSize = new Size(SMALL_ICON_SIZE, SMALL_ICON_SIZE);
    }

    /// <summary>
    /// Loads an icon from the specified byte array.
    /// </summary>
    /// <param name="bytes">the bytes of the icon</param>
    /// <returns>the icon, an Icon object</returns>
    public static Icon LoadIconFromBytes(Byte[] bytes)
    {
        Icon iconResult = null;

        // Null input gives null; the memory stream is closed by LoadIconFromStream.
        if (bytes != null)
            iconResult = LoadIconFromStream(new MemoryStream(bytes));

        return iconResult;
    }

    /// <summary>
    /// Loads an icon from the specified resource name.
    /// </summary>
    /// <param name="resourceName">the resource name</param>
    /// <returns>the icon, an Icon object, or null if the resource
    /// could not be loaded as an icon</returns>
    public static Icon LoadIconFromResource(String resourceName)
    {
        // GetCallingAssembly here names the assembly that called this method; the search goes
        // executing, then calling, then entry assembly, and stops at the first hit.
        Assembly execAssmbly = Assembly.GetExecutingAssembly();
        Assembly callingAssmbly = Assembly.GetCallingAssembly();
        Stream iconStream = null;

        // first, check the executing assembly
        iconStream =
            execAssmbly.GetManifestResourceStream(resourceName);
        if (iconStream == null)
        {
            // next, check the calling assembly
            iconStream =
                callingAssmbly.GetManifestResourceStream(resourceName);

            // finally, check the 'parent' assembly, since this class could
            // be embedded as a dynamic library
            if (iconStream == null)
            {
                Assembly entryAssmbly = OpenNETCF.Reflection.Assembly2.GetEntryAssembly();
                iconStream =
                    entryAssmbly.GetManifestResourceStream(resourceName);
            }
        }

        // A name found in none of them yields null.
        return LoadIconFromStream(iconStream);
    }

    /// <summary>
    /// Loads an icon from the specified stream.
    /// </summary>
    /// <param name="iconStream">the input stream containing an icon</param>
    /// <returns>the icon, as an Icon object, that was read from the stream,
    /// or null if the icon could not be loaded</returns>
    public static Icon LoadIconFromStream(Stream iconStream)
    {
        Icon iconResult = null;

        // make sure we can read the stream
        if (iconStream != null)
        {
            int iconWidth = GetIconSize();
            // The Icon constructor picks the image matching the requested size from the icon file,
            // 32x32 on VGA and 16x16 otherwise.
            iconResult = new Icon(iconStream, iconWidth, iconWidth);
            iconStream.Close();
        }

        return iconResult;
    }

    /// <summary>
    /// The icon width, in pixels, calculated from the dimensions of
    /// the device's display. Returns either LARGE_ICON_SIZE or 
    /// SMALL_ICON_SIZE
    /// </summary>
    public static int GetIconSize()
    {
        if (!AppState.IsVga())
            return SMALL_ICON_SIZE;
        else
            return LARGE_ICON_SIZE;
    }
}
