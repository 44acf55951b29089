/// <summary>
/// Declares the native tree-view message ids, hit-test flags and hit-test struct needed to send
/// TVM_HITTEST and TVM_GETITEMRECT to a native tree view. TVHT_ONITEM combines the icon, label and
/// state-icon bits: 0x02 | 0x04 | 0x40 = 0x46.
/// </summary>
public class TreeViewNative {
	public enum TVMessage : uint {
		TV_FIRST = 0x1100U,
		TVM_GETITEMRECT = TV_FIRST + 4,
		TVM_HITTEST = TV_FIRST + 17,
	}

	[System.Flags]
	public enum TVHT : int {
		TVHT_NOWHERE = 0x0001,
		TVHT_ONITEMICON = 0x0002,
		TVHT_ONITEMLABEL = 0x0004,
		TVHT_ONITEM = (TVHT_ONITEMICON | TVHT_ONITEMLABEL | TVHT_ONITEMSTATEICON),
		TVHT_ONITEMINDENT = 0x0008,
		TVHT_ONITEMBUTTON = 0x0010,
		TVHT_ONITEMRIGHT = 0x0020,
		TVHT_ONITEMSTATEICON = 0x0040,

		TVHT_ABOVE = 0x0100,
		TVHT_BELOW = 0x0200,
		TVHT_TORIGHT = 0x0400,
		TVHT_TOLEFT = 0x0800
	}

	public struct HitTestInfo {
		public System.Drawing.Point pt;
		public TVHT flags;
		public System.IntPtr hItem;
	}
}
