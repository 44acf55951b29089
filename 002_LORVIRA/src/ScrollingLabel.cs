/*
 * Owner-drawn one-line label. When its text is wider than the control, the Left and Right keys
 * slide the text by whole characters and arrow buttons are drawn at both ends. m_scrollPos is the
 * index of the first shown character; setting Text or resizing remeasures the text and resets it
 * to zero. Up and Down move focus to the neighbouring control, and painting goes through an
 * off-screen bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ScrollingLabel : Control
{
    public ScrollingLabel()
	{
        InitializeComponent();
    }

	private int m_scrollPos;

	public bool IsScrolling
	{
		get { return m_scrollingFlag; }
	}

	private bool m_scrollingFlag;

	private const int BUTTON_WIDTH = 14;

	private Point[] m_leftArrow;

	private Point[] m_rightArrow;

	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Stays in range because scrolling right stops once the rest of the text fits.
	/// </summary>
	private String substring()
	{
		return Text.Substring(m_scrollPos);
	}

	public override string Text
	{
		get { return base.Text; }
		set 
		{ 
			base.Text = value;
			CalculateSize();
			Invalidate();
		}
	}

	/// <summary>
	/// Scrolling is needed when the measured text is wider than Width minus 2; for example, text
	/// measuring 300 in a 207-wide label sets the flag.
	/// </summary>
	private void CalculateSize()
	{
		using (Graphics gr = CreateGraphics())
			m_scrollingFlag = (gr.MeasureString(Text, Font)).Width > (Width-2);
		m_scrollPos = 0;
	}

	private void ScrollStringRight()
	{
		SizeF size2;
		using (Graphics gr = CreateGraphics())
			size2 = gr.MeasureString(substring(), Font);

		// Advances only while the remaining text is wider than the space between the two buttons;
		// for Width 207 that space is 207 - 28 = 179.
		if ( m_scrollingFlag && size2.Width > (Width - (BUTTON_WIDTH + BUTTON_WIDTH)) )
		{
			m_scrollPos++;
			Invalidate();
		}
	}

	private void ScrollStringLeft()
	{
		if ( m_scrollingFlag && m_scrollPos > 0 )
		{
			m_scrollPos--;
			Invalidate();
		}
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);

		// Triangles for the buttons: with Height 30 the left one is (2,15), (10,24), (10,6),
		// pointing left, and the right one mirrors it from Width.
		m_leftArrow = new Point[] { new Point( 2, Height/2 ),
									new Point( 10, Height-(Height/5) ),
									new Point( 10, Height/ 5 )};
		m_rightArrow = new Point[] { new Point( Width-2, Height/2 ),
									new Point( Width-10, Height-(Height/5) ),
									new Point( Width-10, Height/ 5 )};
		CalculateSize();
	}

	protected override void OnPaint(PaintEventArgs pe)
	{
		Bitmap b = new Bitmap(Width, Height);
		Graphics g = Graphics.FromImage(b);
		Font font = Font;
		SolidBrush brush = new SolidBrush(ForeColor);
		SolidBrush backBrush = new SolidBrush(BackColor);
		g.FillRectangle(backBrush, 0, 0, Width, Height);

		if ( IsScrolling == true )
		{
			// Text starts after the width of the left button.
			g.DrawString( substring(), font, brush, BUTTON_WIDTH, 1);

			if ( Focused )
			{
				SizeF size2 = g.MeasureString(substring(), this.Font);

				// The left arrow is black when there is text to scroll back to, and the right
				// arrow is black when more text lies past the right edge.
				g.FillPolygon(m_scrollPos > 0 ? Brushes.Black : Brushes.Gray, m_leftArrow);

				// Blanks the right button strip so that text running under it is hidden before its
				// arrow is drawn.
				g.FillRectangle(backBrush, Width-BUTTON_WIDTH, 1, Width-2, Height-2);

				g.FillPolygon(size2.Width > (Width - (BUTTON_WIDTH + BUTTON_WIDTH)) ? Brushes.Black : Brushes.Gray, m_rightArrow);

				g.DrawRectangle(Pens.Black, 0, 0, Width-1, Height-1);
			}
			else
			{
				g.FillPolygon(Brushes.Gray, m_leftArrow);

				g.FillRectangle(backBrush, Width-BUTTON_WIDTH, 1, Width-2, Height-2);

				g.FillPolygon(Brushes.Gray, m_rightArrow);

				g.DrawRectangle(Pens.White, 0, 0, Width-1, Height-1);
			}
		}
		else
		{
			g.DrawString( substring(), font, brush, 1, 1);

			if ( Focused )
				g.DrawRectangle(Pens.Black, 0, 0, Width-1, Height-1);
			else
				g.DrawRectangle(Pens.White, 0, 0, Width-1, Height-1);

		}

		pe.Graphics.DrawImage(b, 0, 0);
		g.Dispose();
		b.Dispose();
		brush.Dispose();
		backBrush.Dispose();
	}

	/// <summary>
	/// Repaints so that the arrows and border follow the focus change.
	/// </summary>
	protected override void OnGotFocus(EventArgs e)
	{
		Invalidate();
		base.OnGotFocus(e);
	}

	protected override void OnLostFocus(EventArgs e)
	{
		Invalidate();
		base.OnLostFocus(e);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		if ( e.KeyCode == Keys.Left )
		{
			ScrollStringLeft();
			e.Handled = true;
		}
		if ( e.KeyCode == Keys.Right )
		{
			ScrollStringRight();
			e.Handled = true;
		}
		if ( e.KeyCode == Keys.Down )
		{
			// Down and Up move to the next or previous tab stop, wrapping around; Parent must be
			// set.
			Parent.SelectNextControl(this, true, true, true, true);
			e.Handled = true;
		}
		if ( e.KeyCode == Keys.Up )
		{
			Parent.SelectNextControl(this, false, true, true, true);
			e.Handled = true;
		}
			
		base.OnKeyDown (e);
	}

	#region Designer generated Code

	/// <summary>Clean up any resources being used.</summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	private void InitializeComponent()
	{
		SuspendLayout();
		this.Size = new System.Drawing.Size(207, 30);
		ResumeLayout(false);
	}
	#endregion

	#endregion
}
