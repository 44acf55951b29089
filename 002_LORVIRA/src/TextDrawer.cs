/// <summary>
/// Draws a heading string in bold, in the system active-caption color, onto a Graphics object. With
/// the TEXT_AND_HR style it also draws a black horizontal rule below the text, from x 0 to the
/// given section width. DrawTitle and DrawTitleWithStyle choose fixed positions depending on
/// AppState.IsHighResolution, and DrawTextAt takes explicit positions. All three pass the work to
/// DrawStyledText.
/// </summary>
public class TextDrawer
{
	private const int DEFAULT_TEXT_X = 5;
	private const int DEFAULT_TEXT_Y = 5;
	private const int DEFAULT_LINE_Y = 25;
	
	public enum Styles {TEXT_AND_HR, TEXT_ONLY}
	
	public static void DrawTitle(string text, System.Drawing.Font type, System.Drawing.Graphics g,
		int x)
	{
		// The parameter x is passed on as the rule's width, not as a horizontal position.
		DrawTitleWithStyle(text, type, g, x, Styles.TEXT_AND_HR);
	}
	
	public static void DrawTitleWithStyle(string text, System.Drawing.Font type, System.Drawing.Graphics g,
		int x, Styles style)
	{
		if (AppState.IsHighResolution())
		{
			// In high resolution every value doubles: the text moves from 5,5 to 10,10 and the
			// rule from y 25 to y 50.
			DrawStyledText(text, type, g, 10, 10, 50, x,  style);
		}
		else
		{
			DrawStyledText(text, type, g, DEFAULT_TEXT_X, DEFAULT_TEXT_Y, DEFAULT_LINE_Y, x, style);
		}
	}
	
	public static void DrawTextAt(string text, System.Drawing.Font type, System.Drawing.Graphics g,
		int topLeftX, int topLeftY, int lineY, int sectionWidth)
	{
		DrawStyledText(text, type, g, topLeftX, topLeftY, lineY, sectionWidth, Styles.TEXT_AND_HR);
	}

	public static void DrawStyledText(string text, System.Drawing.Font type, System.Drawing.Graphics g,
		int topLeftX, int topLeftY, int lineY, int sectionWidth, Styles style)
	{
		System.Drawing.Font font;
		// Make font for section head bold
		if( ! ((type.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold))
		{
			// This new font is disposed after drawing; when the caller's font is already bold it is reused
			// as is.
			font = new System.Drawing.Font(type.Name, (float) type.Size, type.Style | System.Drawing.FontStyle.Bold);
		}
		else
		{
			font = type;
		}

		// heading text in the active caption color
		using(System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ActiveCaption))
		{
			g.DrawString(text, font, brush, topLeftX, topLeftY);
		}

		if(style == Styles.TEXT_AND_HR)
		{
			// line under heading text
			using(System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black))
			{
				// The rule always starts at x 0, whatever topLeftX is. For example, text at x 20
				// with a sectionWidth of 200 gets a line from 0 to 200.
				g.DrawLine(pen, 0, lineY, sectionWidth, lineY);
			}
		}

		if(font != type)
		{
			font.Dispose();
		}
	}
}
