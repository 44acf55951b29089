using System.Drawing;
using System.Globalization;
using System.Resources;

namespace LORVIRA.Wiser.Properties
{
    /// <summary>
    /// Strongly-typed resource class for looking up localized strings and images.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager GetResourceManager()
        {
            // The manager is created on first use and then cached. The check is not locked, so two
            // threads arriving together may each build one, and the last assignment is kept.
            if (object.ReferenceEquals(resourceMan, null))
            {
                // The base name must match the name of the embedded resources, or lookups will not
                // find the images.
                ResourceManager temp = new ResourceManager("LORVIRA.Wiser.Properties.Resources", typeof(Resources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }

        /// <summary>
        /// Returns the culture used for resource lookups.
        /// </summary>
        internal static CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        /// <summary>
        /// Overrides the current thread's culture for resource lookups.
        /// </summary>
        internal static void SetCulture(CultureInfo culture)
        {
            // When the culture is null, lookups fall back to the current UI culture.
            resourceCulture = culture;
        }

        /// <summary>
        /// Looks up the "no image selected" bitmap.
        /// </summary>
        internal static Bitmap GetNoImageSelected()
        {
            object obj = GetResourceManager().GetObject("noImageSelected", resourceCulture);
            // The cast gives null when the resource is absent, and throws InvalidCastException if
            // the stored object is not a Bitmap.
            return (Bitmap)obj;
        }

        /// <summary>
        /// Looks up the toolbox header bitmap.
        /// </summary>
        internal static Bitmap GetToolboxHeader()
        {
            object obj = GetResourceManager().GetObject("ToolboxHeader", resourceCulture);
            return (Bitmap)obj;
        }
    }
}
