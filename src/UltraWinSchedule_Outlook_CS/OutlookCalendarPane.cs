/*
 * Draws a six-week month grid with Monday as the first column and turns presses and drags on it
 * into a selected span of days. While the mouse is held, only this pane's own selection fields
 * change and repaint. On release, the span is written to the calendar as its active day and as its
 * single alternate selected range. When those ranges change from outside, the handler copies their
 * overall span back into the same fields and scrolls the month so the span's first day is visible.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace UltraWinSchedule_Outlook_CS
{
    /// <summary>
    /// Month navigator of the left pane. A day the user clicks (or the days dragged over) become
    /// the calendar's active day and its alternate selected date ranges, which the day view shows;
    /// a change made elsewhere (Today, Day, Work week) is shown as the selection here. The month
    /// is drawn by the pane itself, with Monday as the first day of the week.
    /// </summary>
    public class OutlookCalendarPane : UserControl
    {
        /// <summary>
        /// Six rows of seven cells, the most days the grid can show.
        /// </summary>
        private const int MAXDAYS = 42;

        private UltraCalendarInfo m_calendarInfo;
        /// <summary>
        /// Always the first of a month, since it is only set here, by AddMonths, and at the foot of
        /// the range handler.
        /// </summary>
        private DateTime m_month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        /// <summary>
        /// Inclusive bounds of the highlighted days, kept with start on or before end.
        /// </summary>
        private DateTime m_selStart = DateTime.Today;
        private DateTime m_selEnd = DateTime.Today;
        private DateTime m_dragAnchor;
        private bool m_bDragging = false;

        public OutlookCalendarPane()
        {
            InitializeComponent();
        }

        public UltraCalendarInfo CalendarInfo
        {
            get { return m_calendarInfo; }
            // Unhooking the old calendar first means a replaced calendar no longer updates this
            // pane, and assigning the same one twice leaves a single subscription.
            set
            {
                if (m_calendarInfo != null)
                {
                    m_calendarInfo.AfterAlternateSelectedDateRangeChange -= new EventHandler(CalendarInfo_AfterAlternateSelectedDateRangeChange);
                }
                m_calendarInfo = value;
                if (m_calendarInfo != null)
                {
                    m_calendarInfo.AfterAlternateSelectedDateRangeChange += new EventHandler(CalendarInfo_AfterAlternateSelectedDateRangeChange);
                }
            }
        }

        int HeaderHeight { get { return Font.Height + 6; } }
        int DayNamesHeight { get { return Font.Height + 2; } }
        float CellWidth { get { return ClientSize.Width / 7f; } }
        /// <summary>
        /// The Math.Max keeps rows at least a sixth of a pixel high when the pane is shorter than
        /// its header and day names, so DateFromPoint never divides by zero.
        /// </summary>
        float CellHeight { get { return Math.Max(1, ClientSize.Height - HeaderHeight - DayNamesHeight) / 6f; } }

        /// <summary>
        /// The date in the first cell: the Monday on or before the first of the month.
        /// </summary>
        DateTime FirstCell()
        {
            // DayOfWeek counts from Sunday as 0; a Wednesday first (3) gives (3+6)%7 = 2 days
            // back, and a Sunday first (0) gives 6 days back to the Monday before.
            return m_month.AddDays(-(((int)m_month.DayOfWeek + 6) % 7));
        }

        bool DateFromPoint(Point p, out DateTime date)
        {
            date = DateTime.MinValue;
            int top = HeaderHeight + DayNamesHeight;
            if (p.Y < top || p.X < 0 || p.X >= ClientSize.Width)
            {
                return false;
            }
            // The clamps keep points on the right edge or below the last row inside the grid; with
            // a width of 140 each cell is 20, so x = 139 gives column 6.
            int col = Math.Min(6, (int)(p.X / CellWidth));
            int row = Math.Min(5, (int)((p.Y - top) / CellHeight));
            date = FirstCell().AddDays(row * 7 + col);
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int hh = HeaderHeight;
            int dh = DayNamesHeight;
            float cw = CellWidth;
            float ch = CellHeight;
            StringFormat center = new StringFormat();
            center.Alignment = StringAlignment.Center;
            center.LineAlignment = StringAlignment.Center;

            g.Clear(BackColor);
            g.FillRectangle(SystemBrushes.ActiveCaption, 0, 0, ClientSize.Width, hh);
            g.DrawString("<", Font, SystemBrushes.ActiveCaptionText, new RectangleF(0, 0, cw, hh), center);
            g.DrawString(">", Font, SystemBrushes.ActiveCaptionText, new RectangleF(ClientSize.Width - cw, 0, cw, hh), center);
            g.DrawString(m_month.ToString("MMMM yyyy"), Font, SystemBrushes.ActiveCaptionText, new RectangleF(cw, 0, ClientSize.Width - 2 * cw, hh), center);

            string[] dayNames = CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames;
            for (int col = 0; col < 7; col++)
            {
                // ShortestDayNames starts at Sunday, so (col+1)%7 puts Monday in column 0 and
                // Sunday in column 6.
                g.DrawString(dayNames[(col + 1) % 7], Font, SystemBrushes.GrayText, new RectangleF(col * cw, hh, cw, dh), center);
            }
            g.DrawLine(SystemPens.GrayText, 0, hh + dh - 1, ClientSize.Width, hh + dh - 1);

            DateTime date = FirstCell();
            for (int row = 0; row < 6; row++)
            {
                for (int col = 0; col < 7; col++, date = date.AddDays(1))
                {
                    RectangleF cell = new RectangleF(col * cw, hh + dh + row * ch, cw, ch);
                    bool bSelected = date >= m_selStart && date <= m_selEnd;
                    if (bSelected)
                    {
                        g.FillRectangle(SystemBrushes.Highlight, cell);
                    }
                    // Days from the months before and after are drawn in gray.
                    Brush b = bSelected ? SystemBrushes.HighlightText : (date.Month == m_month.Month ? SystemBrushes.ControlText : SystemBrushes.GrayText);
                    g.DrawString(date.Day.ToString(), Font, b, cell, center);
                    if (date == DateTime.Today)
                    {
                        // One is taken off the width and height so the red frame stays inside its
                        // cell.
                        g.DrawRectangle(Pens.Red, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Only the cell-wide arrow areas at each end change the month; a click on the title
            // between them just repaints.
            if (e.Y < HeaderHeight)
            {
                // the arrows at either end of the title change the month shown
                if (e.X < CellWidth)
                {
                    m_month = m_month.AddMonths(-1);
                }
                else if (e.X >= ClientSize.Width - CellWidth)
                {
                    m_month = m_month.AddMonths(1);
                }
                Invalidate();
                return;
            }

            DateTime date;
            if (DateFromPoint(e.Location, out date))
            {
                m_bDragging = true;
                // A press starts a one-day selection and fixes the anchor that the drag extends
                // from.
                m_dragAnchor = m_selStart = m_selEnd = date;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            DateTime date;
            if (m_bDragging && DateFromPoint(e.Location, out date))
            {
                // Either side of the anchor can be the start, so dragging backwards still gives
                // start on or before end.
                m_selStart = date < m_dragAnchor ? date : m_dragAnchor;
                m_selEnd = date < m_dragAnchor ? m_dragAnchor : date;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!m_bDragging)
            {
                return;
            }
            m_bDragging = false;

            // Without a calendar, the drag changes only what this pane draws.
            if (m_calendarInfo == null)
            {
                return;
            }

            DateTime start = m_selStart;
            DateTime end = m_selEnd;
            m_calendarInfo.ActiveDay = m_calendarInfo.GetDay(start, true);
            m_calendarInfo.AlternateSelectedDateRanges.Clear();
            m_calendarInfo.AlternateSelectedDateRanges.Add(start, end);
        }

        /// <summary>
        /// The change can be raised off the UI thread, so it is posted back to the control's thread
        /// before any field is touched.
        /// </summary>
        private void CalendarInfo_AfterAlternateSelectedDateRangeChange(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(CalendarInfo_AfterAlternateSelectedDateRangeChange), sender, e);
                return;
            }

            SelectedDateRanges ranges = m_calendarInfo.AlternateSelectedDateRanges;
            // A selection in progress is not overwritten by changes made elsewhere.
            if (ranges.Count == 0 || m_bDragging)
            {
                return;
            }

            // Several ranges are shown as one block from the earliest start to the latest end;
            // ranges of the 3rd–4th and the 10th highlight the 3rd to the 10th.
            m_selStart = ranges[0].StartDate;
            m_selEnd = ranges[0].EndDate;
            foreach (DateRange dr in ranges)
            {
                if (dr.StartDate < m_selStart) m_selStart = dr.StartDate;
                if (dr.EndDate > m_selEnd) m_selEnd = dr.EndDate;
            }

            // the month of a selection out of view is brought into view
            if (m_selStart < FirstCell() || m_selStart >= FirstCell().AddDays(MAXDAYS))
            {
                m_month = new DateTime(m_selStart.Year, m_selStart.Month, 1);
            }
            Invalidate();
        }

        #region Component Designer generated code
        /// <summary>
        /// Double buffering stops the hand-drawn grid from flickering, and ResizeRedraw repaints
        /// the whole grid on resize because every cell size comes from ClientSize.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OutlookCalendarPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "OutlookCalendarPane";
            this.ResizeRedraw = true;
            this.Size = new System.Drawing.Size(160, 145);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
