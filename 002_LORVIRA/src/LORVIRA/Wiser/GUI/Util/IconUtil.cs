/*
 * Builds Icon objects from raw bytes, embedded resources or streams, always at one size chosen by
 * DeviceInfo.IsVga: 32 pixels on VGA and 16 otherwise, the same size it applies to image lists.
 * Every createIcon overload ends in the Stream overload, and a missing source gives null instead
 * of an exception.
 */
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using OpenNETCF.Reflection;

namespace LORVIRA.Wiser.GUI.Util
{
    /// <summary>
    /// Centralized location for icon related utitlites.
    /// </summary>
    public class IconUtil
    {
        private static int LARGE_ICON_SIZE = 32;
        private static int SMALL_ICON_SIZE = 16;
       
        public static void SetImageListSizeForIcons(ImageList imgList)
        {
            if(DeviceInfo.IsVga())
            {
                imgList.ImageSize = new Size(LARGE_ICON_SIZE, LARGE_ICON_SIZE);
            }
            else
            {
                imgList.ImageSize = new Size(SMALL_ICON_SIZE, SMALL_ICON_SIZE);
            }
        }
        
        /// <summary>
        /// Create an icon from the icon data.
        /// </summary>
        public static Icon createIcon(byte[] iconData)
        {            
            Icon ico = null;            
            if (iconData != null)
            {
                // The new stream is closed by the Stream overload once the icon has been read.
                ico = createIcon(new MemoryStream(iconData));                
            }            
            return ico;
        }
        
        /// <summary>
        /// Create an icon from the icon file.
        /// </summary>
        public static Icon createIcon(string iconName)
        {
            Stream iconStream;

            //search executing assembly (Util.dll)
            Assembly asm = Assembly.GetExecutingAssembly(); //in phone assembly w/ resource, GetExecutingAssembly() search in phone Assembly, not the actual assembly 
            // The name must be the full manifest resource name; the lookups stop at the first
            // assembly that has it.
            iconStream = asm.GetManifestResourceStream(iconName);

            //search calling asseembly (main wiser app)
            if (iconStream == null)
            {
                asm = Assembly.GetCallingAssembly();    //bug in phone, app does not directly call assembly with resource! This is jsut a workaround
                iconStream = asm.GetManifestResourceStream(iconName);

                //search entry assembly (wiser exe)
                if (iconStream == null)
                {
                    asm = Assembly2.GetEntryAssembly();
                    iconStream = asm.GetManifestResourceStream(iconName);
                }
            }

            // If no assembly has the resource, the stream is null and null is returned.
            return createIcon(iconStream);
        }

        public static Icon createIcon(Stream iconStream)
        {
            Icon icon = null;           
            if (iconStream != null)
            {
                int size = GetStandardIconSize();
                // Asks for the standard size from the icon data; the stream is then closed, so
                // callers must not reuse it.
                icon = new Icon(iconStream, size, size);
                iconStream.Close();
            }

            return icon;
        }

        public static int GetStandardIconSize()
        {
            if(DeviceInfo.IsVga())
            {
                return LARGE_ICON_SIZE;
            }
           return SMALL_ICON_SIZE;
        }
    }
}
