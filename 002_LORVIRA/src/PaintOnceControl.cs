/*
 * Paints in two passes so that text is drawn over the parent's pixels. The first pass hides the
 * control, makes the parent repaint the area beneath it at once, and shows the control again. The
 * second pass draws the text.
 */
using System.Drawing;
using System.Windows.Forms;

public class PaintOnceControl : Control {
	private bool bPaintOnce;

	/// <summary>
	/// Left empty so the parent's background is not painted over.
	/// </summary>
	protected override void OnPaintBackground(PaintEventArgs e) {
	}

	protected override void OnPaint(PaintEventArgs e) {
		Graphics graphics;
		Font font;
        SolidBrush brush;

		// The flag switches on every call, so the passes alternate.
		if (bPaintOnce == false) {
			bPaintOnce = true;

			this.Visible = false;

			Parent.Invalidate(Bounds);
			Parent.Update();

			this.Visible = true;
		}
		else {
			bPaintOnce = false;

			graphics = e.Graphics;
			font = Font;
			brush = new SolidBrush(ForeColor);
			graphics.DrawString(Text, font, brush, 1, 1);
			brush.Dispose();
		}
	}
}
