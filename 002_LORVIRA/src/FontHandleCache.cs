/*
 * Creates native font handles from a family name, size and style, and memoizes them in a static
 * three-level table: family name, then size, then one slot per style. GetFontHandle checks that
 * slot first. Only on a miss does it fill a LogFont, write it and the face name into an unmanaged
 * block, create a handle and store it. Dispose walks the same table, deletes each non-zero handle
 * and empties it.
 */
using System;
using System.Collections;
using System.Drawing;

public class FontHandleCache : IDisposable {
    private static FontHandleCache Cache = new FontHandleCache();
    private static Hashtable FontFamilies = new Hashtable();

    /// <summary>
    /// Missing entries are created on demand, so a read never yields null and a later write through
    /// the chain lands in the stored table.
    /// </summary>
    private FontFamilyEntry this[string family]
    {
        get
        {
            if (! FontFamilies.ContainsKey(family))
                FontFamilies.Add(family, new FontFamilyEntry());

            return ((FontFamilyEntry) FontFamilies[family]);
        }
    }

    public class FontSizeEntry
    {
        /// <summary>
        /// FontStyle flags Bold 1, Italic 2, Underline 4 and Strikeout 8 combine to at most 15, so
        /// 16 slots cover every combination; Bold with Underline uses slot 5.
        /// </summary>
        private const int MaxSize = 16;
        internal IntPtr[] Fonts = new IntPtr[MaxSize];

        public IntPtr this[FontStyle style]
        {
            get
            {
                return this.Fonts[(int) style];
            }
            set
            {
                this.Fonts[(int) style] = value;
            }
        }
    }

    public class FontFamilyEntry
    {
        internal Hashtable SizeList = new Hashtable();

        /// <summary>
        /// Keyed by the float size itself, so 8 and 8.0001 get separate entries.
        /// </summary>
        public FontHandleCache.FontSizeEntry this[float size]
        {
            get
            {
                if (! this.SizeList.ContainsKey(size))
                    this.SizeList.Add(size, new FontSizeEntry());

                return ((FontHandleCache.FontSizeEntry) this.SizeList[size]);
            }
        }
    }

    /// <summary>
    /// Get the native handle for the font family with the given size and style
    /// </summary>
    /// <param name="family">Font family name</param>
    /// <param name="size">Pixel size</param>
    /// <param name="style">Style flags</param>
    /// <returns>Native font handle</returns>
    public static IntPtr GetFontHandle(string family, float size, FontStyle style)
    {
        IntPtr ptr1 = Cache[family][size][style];
        // A zero slot means no handle has been created yet for this combination.
        if (IntPtr.Zero != ptr1)
            return ptr1;

        NativeFontMethods.LogFont logFont = new NativeFontMethods.LogFont();
        logFont.lfCharSet = 0;
        logFont.lfClipPrecision = 0;
        logFont.lfEscapement = 0;
        // Integer-truncated scaling: size 8 gives 13, and size 12 gives 19.5, stored as 19.
        logFont.lfHeight = (int)((size / 8) * 13);
        logFont.lfItalic = (style & FontStyle.Italic) == FontStyle.Italic ? (byte)1 : (byte)0;
        logFont.lfOrientation = 0;
        logFont.lfOutPrecision = 0;
        logFont.lfPitchAndFamily = 0;
        logFont.lfQuality = 0;
        logFont.lfStrikeOut = (style & FontStyle.Strikeout) == FontStyle.Strikeout ? (byte)1 : (byte)0;
        logFont.lfUnderline = (style & FontStyle.Underline) == FontStyle.Underline ? (byte)1 : (byte)0;
        logFont.lfWeight = (style & FontStyle.Bold) == FontStyle.Bold ? 700 : 400;
        logFont.lfWidth = 0;

        IntPtr nativeFontPtr = NativeFontMethods.AllocMemory(64, 92);
        System.Runtime.InteropServices.Marshal.StructureToPtr(logFont, nativeFontPtr, false);

        // The face name is copied as chars into a fixed slot of 32 at offset 28 of the native
        // block, so it is capped at 31 characters, leaving the last one for the terminating null.
        string requestedFamily = family;
        if (family.Length > 31)
            family = family.Substring(0, 31);

        System.Runtime.InteropServices.Marshal.Copy(family.ToCharArray(), 0, (IntPtr)((int)nativeFontPtr + 28), family.Length);
        // The unmanaged block holds both the struct and the face name when the handle is created;
        // it is freed right after, and only the handle is cached.
        ptr1 = NativeFontMethods.CreateFontHandle(nativeFontPtr);
        System.Runtime.InteropServices.Marshal.PtrToStructure(nativeFontPtr, logFont);

        NativeFontMethods.FreeMemory(nativeFontPtr);
        // Stored under the untruncated name, so a repeat request with the same long name hits the
        // cache.
        Cache[requestedFamily][size][style] = ptr1;
        return ptr1;
    }

    public static IntPtr GetFontHandle(Font font) {
        return GetFontHandle(font.Name, font.Size, font.Style);
    }

    ~FontHandleCache() {
    }

    public void Dispose() {

        // Iterates the static table, so disposing releases every cached handle, not only ones tied
        // to this instance.
        foreach (FontFamilyEntry family in FontFamilies.Values) {
            foreach (FontSizeEntry pair in family.SizeList.Values) {
                foreach (IntPtr ptr in pair.Fonts) {
                    if (ptr != IntPtr.Zero)
                        NativeFontMethods.DeleteFontHandle(ptr);
                }
            }
        }
        FontFamilies.Clear();
    }
}
