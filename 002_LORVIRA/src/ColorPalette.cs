/*
 * Shared read-only colors, two built from RGB triples and two taken from named colors.
 */
using System.Drawing;

public class ColorPalette {
    public static readonly Color YELLOW = Color.FromArgb(255, 255, 128);
    public static readonly Color BLUE = Color.LightSkyBlue;
    public static readonly Color ORANGE = Color.FromArgb(253, 175, 51);
    public static readonly Color GREEN = Color.DarkSeaGreen;
}
