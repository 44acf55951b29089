/*
 * Declares the Win32 tree-view hit-test structure, message ids and hit-test flags for use with
 * native tree-view messages.
 */
using System;
using System.Runtime.CompilerServices;

namespace LORVIRA.Wiser.GUI.Util
{
	public class Win32TreeView
	{
        #region TreeView Hit Testing

        public struct TVHITTESTINFO
        {
            public System.Drawing.Point pt;
            public TVHT flags;
            public IntPtr hItem;
        }

        public enum TVMessage : uint
        {
            /// <summary>
            /// Message ids are offsets from TV_FIRST; for example, TVM_HITTEST is 0x1100 + 17 =
            /// 0x1111.
            /// </summary>
            TV_FIRST = 0x1100,
            TVM_GETITEMRECT = TV_FIRST + 4,
            TVM_HITTEST = TV_FIRST + 17,
        }

        [Flags]
        public enum TVHT : int
        {
           TVHT_NOWHERE=0x0001,
           TVHT_ONITEMICON=0x0002,
           TVHT_ONITEMLABEL=0x0004,
           /// <summary>
           /// Combined flag: 0x0002 | 0x0004 | 0x0040 = 0x0046, so test it with a bitwise and, not
           /// with equality.
           /// </summary>
           TVHT_ONITEM=TVHT_ONITEMICON | TVHT_ONITEMLABEL | TVHT_ONITEMSTATEICON,
           TVHT_ONITEMINDENT=0x0008,
           TVHT_ONITEMBUTTON=0x0010,
           TVHT_ONITEMRIGHT=0x0020,
           TVHT_ONITEMSTATEICON=0x0040,
           TVHT_ABOVE=0x0100,
           TVHT_BELOW=0x0200,
           TVHT_TORIGHT=0x0400,
           TVHT_TOLEFT=0x0800,
        }

        #endregion
    }
}
