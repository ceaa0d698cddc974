/*
 * Paints a caption, then an etched line from just after it to the right edge, vertically centred;
 * each setter invalidates, so a change repaints at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// A separator: a caption followed by an etched line to the right edge.
	/// </summary>
	public class Niceline : Control
	{
		private string m_caption = "";
		private int m_captionMarginSpace;
		private int m_captionPadding = 2;

		public Niceline()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			TabStop = false;
		}

		public string Caption
		{
			get { return m_caption; }
			// Null is stored as empty, so OnPaint can read Length without a check.
			set { m_caption = value ?? ""; Invalidate(); }
		}

		/// <summary>Space left of the caption.</summary>
		public int CaptionMarginSpace
		{
			get { return m_captionMarginSpace; }
			set { m_captionMarginSpace = value; Invalidate(); }
		}

		/// <summary>Space between the caption and the line.</summary>
		public int CaptionPadding
		{
			get { return m_captionPadding; }
			set { m_captionPadding = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int x = m_captionMarginSpace;
			if (m_caption.Length > 0)
			{
				Size sz = TextRenderer.MeasureText(e.Graphics, m_caption, Font);
				TextRenderer.DrawText(e.Graphics, m_caption, Font, new Point(x, (Height - sz.Height) / 2), ForeColor);
				// The line starts after the caption: with margin 4, a caption 50 pixels wide and
				// padding 2, it starts at x = 56.
				x += sz.Width + m_captionPadding;
			}
			int y = Height / 2;
			if (x < Width)
			{
				e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
				// The light line one pixel below the dark one gives the etched look.
				e.Graphics.DrawLine(SystemPens.ControlLightLight, x, y + 1, Width, y + 1);
			}
		}
	}
}
