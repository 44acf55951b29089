/*
 * Draws a form title in a bold version of the given font, in the active-caption colour, and by
 * default a black horizontal rule under it across the given width. The short overloads supply
 * default positions, with larger ones on VGA screens, and all of them end in the full overload.
 */
using System.Drawing;

namespace LORVIRA.Wiser.GUI.Util
{
	public class FormTitle
	{
		private const int DEFAULT_TEXT_X = 5;
		private const int DEFAULT_TEXT_Y = 5;
		private const int DEFAULT_LINE_Y = 25;

		public FormTitle()
		{
		}

		public static void Draw(string text, Font f, Graphics g, int width)
		{
			Draw(text,f,g,width,Styles.TEXT_AND_HR);
		}

		public static void Draw(string text, Font f, Graphics g, int width, Styles style)
		{
			// On VGA every position is doubled: text at (10,10) and the rule at y=50 instead of
			// (5,5) and y=25.
			if(AppState.IsVga())
				Draw(text, f, g, 10, 10, 50, width, style);
			
			else
				Draw(text, f, g, DEFAULT_TEXT_X, DEFAULT_TEXT_Y, DEFAULT_LINE_Y, width, style);
		}

		public static void Draw(string text, Font font, Graphics g, int xText, int yText, int yLine, int widthLine)
		{
			Draw(text, font, g, xText, yText, yLine, widthLine, Styles.TEXT_AND_HR);
		}
		
		public static void Draw(string text, Font font, Graphics g, int xText, int yText, int yLine, int widthLine, Styles style)
		{
			Font boldFont;
			// A font that is not bold is rebuilt with Bold added to its existing style. An already
			// bold font is used as given.
			if((font.Style & FontStyle.Bold) != FontStyle.Bold) 
				boldFont = new Font(font.Name, font.Size, font.Style | FontStyle.Bold);
			
			else
				boldFont = font;
			using(Brush b = new SolidBrush(SystemColors.ActiveCaption))
				g.DrawString(text, boldFont, b, xText, yText);
			if(boldFont != font)
				boldFont.Dispose();

			// TEXT_ONLY skips the rule. The rule always starts at x=0, whatever xText is.
			if(style == Styles.TEXT_AND_HR)
				using(Pen p = new Pen(Color.Black)) 
					g.DrawLine(p, 0 , yLine, widthLine,	yLine);
		}

		public enum Styles
		{
			TEXT_AND_HR,
			TEXT_ONLY
		}
	}
}
