/*
 * Creates native GDI font handles from a family name, point size and style through
 * CreateFontIndirect, and keeps every handle in a process-wide cache so later requests for the
 * same combination return the same handle. A lookup walks three levels: family name to a
 * FontFamilyItem, size to a FontVariation, then style to a slot in a fixed array. Each level adds
 * an empty entry the first time it is reached. A zero slot means no handle has been created yet,
 * and Dispose walks the same tree and deletes every non-zero handle.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace LORVIRA.Wiser.GUI.Util
{
    /// <summary>
    /// Cache CreateFontIndirect results
    /// </summary>
    public class FontCache : IDisposable
    {
        /// <summary>
        /// Holds one handle per style combination, indexed by the numeric FontStyle value; for
        /// example, Bold (1) with Italic (2) uses slot 3.
        /// </summary>
        public class FontVariation
        {
            private const int MaxSize = 16;
            internal IntPtr[] Fonts = new IntPtr[MaxSize];
            public IntPtr this[FontStyle style]
            {
                get { return Fonts[(int)style]; }
                set { Fonts[(int)style] = value; }
            }
        }
        public class FontFamilyItem
        {
            internal Hashtable SizeList = new Hashtable();
            /// <summary>
            /// Sizes are boxed float keys compared by value, and a size not seen before gets a
            /// fresh FontVariation whose slots are all zero.
            /// </summary>
            public FontVariation this[float val]
            {
                get
                {
                    if (!SizeList.ContainsKey(val))
                        SizeList.Add(val, new FontVariation());
                    return (FontVariation)SizeList[val];
                }
            }
        }

        /// <summary>
        /// The only instance, used by the static CreateFont to reach the instance indexer; the
        /// family table itself is static, so all callers share one cache.
        /// </summary>
        static FontCache Cache = new FontCache();
        static Hashtable FontFamilies = new Hashtable();
        FontFamilyItem this[string Family]
        {
            get
            {
                if (!FontFamilies.ContainsKey(Family))
                    FontFamilies.Add(Family, new FontFamilyItem());
                return (FontFamilyItem)FontFamilies[Family];
            }
        }

        public static IntPtr CreateFont(string Family, float Size, FontStyle Style)
        {
            IntPtr ptr = Cache[Family][Size][Style];
            if (ptr != IntPtr.Zero)
                return ptr;

            Win32.LOGFONT lfont = new Win32.LOGFONT();
            lfont.lfCharSet = 0;
            lfont.lfClipPrecision = 0;
            lfont.lfEscapement = 0;
            // The height scales the size by 13/8 and truncates: a size of 8 gives 13, and a size
            // of 10 gives 16.25, so 16.
            lfont.lfHeight = (int)((Size / 8) * 13);
            lfont.lfItalic = ((Style & FontStyle.Italic) == FontStyle.Italic) ? (byte)1 : (byte)0;
            lfont.lfOrientation = 0;
            lfont.lfOutPrecision = 0;
            lfont.lfPitchAndFamily = 0;
            lfont.lfQuality = 0;
            lfont.lfStrikeOut = ((Style & FontStyle.Strikeout) == FontStyle.Strikeout) ? (byte)1 : (byte)0;
            lfont.lfUnderline = ((Style & FontStyle.Underline) == FontStyle.Underline) ? (byte)1 : (byte)0;
            lfont.lfWeight = ((Style & FontStyle.Bold) == FontStyle.Bold) ? 700 : 400;
            lfont.lfWidth = 0;

            // LPTR asks for a zero-filled buffer, so the bytes after the copied name stay zero.
            IntPtr lfPtr = Win32.LocalAlloc(64 /* LPTR */, 92 /* sizeof LOGFONT */);
            Marshal.StructureToPtr(lfont, lfPtr, false);

            //set the name
            string faceName = Family;
            if (faceName.Length > 31)
                faceName = faceName.Substring(0, 31); //shorten it if too long
            // Copies the name as two-byte characters starting at byte offset 28 of the buffer,
            // after the structure written above.
            Marshal.Copy(faceName.ToCharArray(), 0, (IntPtr)((int)lfPtr + 28), faceName.Length);

            //create the font
            ptr = Win32.CreateFontIndirect(lfPtr);
            Marshal.PtrToStructure(lfPtr, lfont);
            Win32.LocalFree(lfPtr);

            Cache[Family][Size][Style] = ptr;
            return ptr;
        }

        public static IntPtr CreateFont(Font fromFont)
        {
            return CreateFont(fromFont.Name, fromFont.Size, fromFont.Style);
        }

        ~FontCache()
        {
        }

        public void Dispose()
        {
            IDictionaryEnumerator T = FontFamilies.GetEnumerator();
            while (T.MoveNext())
            {
                FontFamilyItem fi = (FontFamilyItem)T.Value;
                foreach (FontVariation vari in fi.SizeList.Values)
                {
                    IntPtr[] fonts = vari.Fonts;
                    foreach (IntPtr ptr in fonts)
                    {
                        if (ptr != IntPtr.Zero)
                            Win32.DeleteObject(ptr);
                    }
                }
            }
            FontFamilies.Clear();
        }
    }
}
