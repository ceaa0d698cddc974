// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridPrintDocument: prints the grid's visible columns and rows
// as a plain table, page after page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Each print run starts again at the first row; each page draws the document name, then the
    /// header row, then as many rows as fit inside the margins. HasMorePages stays true while rows
    /// remain. Columns share the page width in proportion to their Width, with each counted as at
    /// least 1.
    /// </summary>
    public class UltraGridPrintDocument : PrintDocument
    {
        private int m_nextRow;

        public UltraGridPrintDocument(IContainer container)
        {
            container.Add(this);
        }

        public UltraGrid Grid { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_nextRow = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Rectangle area = e.MarginBounds;
            Graphics g = e.Graphics;
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            if (Grid != null)
                foreach (DataGridViewColumn c in Grid.Columns)
                    if (c.Visible)
                        cols.Add(c);
            cols.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            int total = 0;
            foreach (DataGridViewColumn c in cols)
                total += Math.Max(1, c.Width);
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
            using (Font bold = new Font(font, FontStyle.Bold))
            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
            {
                int lineHeight = (int)Math.Ceiling(font.GetHeight(g)) + 6;
                int y = area.Top;
                g.DrawString(DocumentName, bold, Brushes.Black, area.Left, y);
                y += lineHeight * 2;
                DrawRow(g, bold, sf, cols, total, area, y, lineHeight, c => c.HeaderText, Brushes.LightGray);
                y += lineHeight;
                int rowCount = Grid == null ? 0 : Grid.Rows.Count;
                while (m_nextRow < rowCount && y + lineHeight <= area.Bottom)
                {
                    DataGridViewRow row = Grid.Rows[m_nextRow++];
                    DrawRow(g, font, sf, cols, total, area, y, lineHeight, c => Convert.ToString(row.Cells[c.Index].FormattedValue), null);
                    y += lineHeight;
                }
                e.HasMorePages = m_nextRow < rowCount;
            }
        }

        private static void DrawRow(Graphics g, Font font, StringFormat sf, List<DataGridViewColumn> cols, int total, Rectangle area,
            int y, int height, Func<DataGridViewColumn, string> text, Brush back)
        {
            float x = area.Left;
            foreach (DataGridViewColumn c in cols)
            {
                float w = area.Width * (float)Math.Max(1, c.Width) / total;
                RectangleF cell = new RectangleF(x, y, w, height);
                if (back != null)
                    g.FillRectangle(back, cell);
                g.DrawRectangle(Pens.Gray, x, y, w, height);
                g.DrawString(text(c), font, Brushes.Black, new RectangleF(x + 3, y + 3, w - 6, height - 3), sf);
                x += w;
            }
        }
    }
}
