// Stand-in for OpenNETCF.Drawing (OpenNETCF Smart Device Framework, not available here): only the
// alignment values the project uses. Each value equals the System.Drawing.ContentAlignment value of
// the same name, so Button2 maps it onto the WinForms button with a cast.
using System;

namespace OpenNETCF.Drawing
{
	/// <summary>
	/// Stand-in for OpenNETCF.Drawing.ContentAlignment2 (text and image alignment of Button2).
	/// </summary>
	public enum ContentAlignment2
	{
		TopCenter = (int)System.Drawing.ContentAlignment.TopCenter,
		MiddleLeft = (int)System.Drawing.ContentAlignment.MiddleLeft,
		MiddleRight = (int)System.Drawing.ContentAlignment.MiddleRight,
		BottomCenter = (int)System.Drawing.ContentAlignment.BottomCenter
	}
}
