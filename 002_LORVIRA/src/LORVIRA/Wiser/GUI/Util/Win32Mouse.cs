/*
 * Reads the latest pen position from the Windows CE GetMouseMovePoints call and converts it to
 * whole-pixel coordinates. If the call fails, the caller gets (0, 0).
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace LORVIRA.Wiser.GUI.Util
{
	/// <summary>
	/// A managed wrapper for the GetMouseMovePoints Win32 API call.
	/// </summary>
	public class Win32Mouse
	{
		public const int WM_LBUTTONUP = 0x0202;

		/// <summary>
		/// Gets the current mouse pointer our mouse prev pointer info
		/// </summary>
		/// <returns>mouse pointer coordinates</returns>
		public static Point GetMousePosition()
		{
			Point current = new Point(0, 0);
				

			// NOTE: The three sample coordinates are used
			// purposely to ensure we get a sample.  Scrolling
			// with a fast double-tap will result in a one-sample
			// array which doesn't include the current mouse point,
			POINT[] ppts = new POINT[3];
			uint nPointsRetrieved = 0;
			uint nSizePoints = (uint)ppts.Length;

			// query for mouse pointer
			if (GetMouseMovePoints(ppts, nSizePoints, ref nPointsRetrieved))
			{
				// Only the first returned sample is used. Its coordinates are divided by 4 with
				// integer division, so a raw sample of (403, 802) becomes (100, 200).
				current.X = ppts[0].x / 4;
				current.Y = ppts[0].y / 4;
			}

			return current;
		}
		
		/// <summary>
        /// Win32 P/Invoke GetMouseMovePoints function call. This function fills a buffer with the last mouse points. 
        /// You can retrieve up to 64 mouse points. 
        /// </summary>
        [DllImport("coredll.dll")]
        static extern private bool GetMouseMovePoints(POINT[] pptBuf, uint nBufPoints, ref uint pnPointsRetrieved);
 
        /// <summary>
        /// The field order and int types give the x-then-y layout that the native call fills into
        /// the buffer.
        /// </summary>
        public struct POINT
        {
            public int x;
            public int y;
        }
  
	}

}
