// Stand-in for Infragistics UltraWinSchedule UltraSchedulePrintDocument (and the .Printing event types): a
// PrintDocument that draws its own pages from an UltraCalendarInfo - a day per page (Daily, the day-view
// grid of each visible owner) or a week per page (Weekly, owners by days) - with header and footer text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Infragistics.Win.UltraWinSchedule.Printing;

namespace Infragistics.Win.UltraWinSchedule.Printing
{
    public class InitializeDayViewEventArgs : EventArgs
    {
        internal InitializeDayViewEventArgs(UltraDayView control) { Control = control; }
        public UltraDayView Control { get; private set; }
    }
    public delegate void InitializeDayViewEventHandler(object sender, InitializeDayViewEventArgs e);

    public class InitializeWeekViewEventArgs : EventArgs
    {
        internal InitializeWeekViewEventArgs(UltraWeekView control) { Control = control; }
        public UltraWeekView Control { get; private set; }
    }
    public delegate void InitializeWeekViewEventHandler(object sender, InitializeWeekViewEventArgs e);
}

namespace Infragistics.Win.UltraWinSchedule
{
    public class PageHeaderFooter
    {
        public PageHeaderFooter()
        {
            Appearance = new Appearance();
            Margins = new Margins(0, 0, 0, 0);
        }
        public int Height { get; set; }
        public string TextLeft { get; set; }
        public string TextCenter { get; set; }
        public string TextRight { get; set; }
        public bool ReverseTextOnEvenPages { get; set; }
        public Appearance Appearance { get; set; }
        public Margins Margins { get; private set; }
    }

    public class UltraSchedulePrintDocument : PrintDocument
    {
        private readonly List<DateTime[]> m_pages = new List<DateTime[]>();
        private int m_page;

        public UltraSchedulePrintDocument(IContainer container)
        {
            container.Add(this);
            Header = new PageHeaderFooter();
            Footer = new PageHeaderFooter();
            StartDate = EndDate = DateTime.Today;
            EndTime = new TimeSpan(23, 59, 59);
        }

        public UltraCalendarInfo CalendarInfo { get; set; }
        public UltraCalendarLook CalendarLook { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public bool ExcludeNonWorkingDays { get; set; }
        /// <summary>
        /// IncludeBlankNotesArea, IncludeCalendarInfoNotesArea and IncludeLinedNotesArea are only
        /// stored here, so no notes area is printed, whereas the library adds those areas to the
        /// page.
        /// </summary>
        public bool IncludeBlankNotesArea { get; set; }
        public bool IncludeCalendarInfoNotesArea { get; set; }
        public bool IncludeDateHeaderArea { get; set; }
        public bool IncludeLinedNotesArea { get; set; }
        public PageHeaderFooter Header { get; private set; }
        public PageHeaderFooter Footer { get; private set; }
        /// <summary>
        /// PrintColorStyle, PrintRange and CalendarLook are only stored here and never change the
        /// printed output, unlike in the library.
        /// </summary>
        public ColorRenderMode PrintColorStyle { get; set; }
        public SchedulePrintRange PrintRange { get; set; }
        public SchedulePrintStyle PrintStyle { get; set; }

        public event InitializeDayViewEventHandler InitializeDayView;
        public event InitializeWeekViewEventHandler InitializeWeekView;

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_page = 0;
            m_pages.Clear();
            List<DateTime> days = new List<DateTime>();
            // ExcludeNonWorkingDays drops only Saturdays and Sundays here, not the working days
            // that the library takes from the calendar's settings.
            for (DateTime d = StartDate.Date; d <= EndDate.Date; d = d.AddDays(1))
                if (!ExcludeNonWorkingDays || (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday))
                    days.Add(d);
            if (PrintStyle == SchedulePrintStyle.Daily)
            {
                // The view handed to InitializeDayView or InitializeWeekView is disposed as soon
                // as the handler returns, and the pages are drawn without it. Any settings a
                // handler makes therefore have no effect here, whereas the library uses that
                // control to render the printout.
                using (UltraDayView v = new UltraDayView())
                    if (InitializeDayView != null) InitializeDayView(this, new InitializeDayViewEventArgs(v));
                m_pages.AddRange(days.Select(d => new[] { d }));
            }
            else
            {
                using (UltraWeekView v = new UltraWeekView())
                    if (InitializeWeekView != null) InitializeWeekView(this, new InitializeWeekViewEventArgs(v));
                // Weeks run Monday to Sunday.
                m_pages.AddRange(days.GroupBy(d => d.AddDays(-(((int)d.DayOfWeek + 6) % 7))).Select(w => w.ToArray()));
            }
            if (m_pages.Count == 0) m_pages.Add(new DateTime[0]);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics g = e.Graphics;
            Rectangle m = e.MarginBounds;
            DateTime[] days = m_pages[m_page];
            int page = m_page + 1;
            // Only the header's font size and bold flag are taken from its Appearance. The footer
            // always uses a 7-point font, and no colours are applied.
            FontData hf = Header.Appearance != null ? Header.Appearance.FontData : null;
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
            using (Font bold = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
            using (Font headFont = new Font(FontFamily.GenericSansSerif, hf != null && hf.SizeInPoints > 0 ? hf.SizeInPoints : 10f,
                hf != null && string.Equals(hf.BoldAsString, "True", StringComparison.OrdinalIgnoreCase) ? FontStyle.Bold : FontStyle.Regular))
            {
                int y = m.Top;
                if (!string.IsNullOrEmpty(Header.TextLeft + Header.TextCenter + Header.TextRight))
                {
                    y += Line(g, headFont, m, y, Header.TextLeft, Header.TextCenter, Header.TextRight, page, false) + Header.Margins.Bottom;
                }
                if (IncludeDateHeaderArea && days.Length > 0)
                {
                    string title = days.Length == 1 ? days[0].ToString("D") : days[0].ToString("D") + " - " + days[days.Length - 1].ToString("D");
                    y += Line(g, bold, m, y, null, title, null, page, false) + 4;
                }
                int footerH = font.Height + 4;
                Line(g, font, m, m.Bottom - footerH, Footer.TextLeft, Footer.TextCenter, Footer.TextRight, page, Footer.ReverseTextOnEvenPages && page % 2 == 0);
                Rectangle body = new Rectangle(m.Left, y, m.Width, m.Bottom - footerH - Footer.Margins.Top - 4 - y);
                if (CalendarInfo != null && days.Length > 0)
                {
                    if (PrintStyle == SchedulePrintStyle.Daily) PrintDays(g, font, body, days);
                    else PrintWeek(g, font, bold, body, days);
                }
            }
            e.HasMorePages = ++m_page < m_pages.Count;
        }

        // Draws one line of left, centre and right text and gives its height.
        private static int Line(Graphics g, Font f, Rectangle m, int y, string left, string center, string right, int page, bool swap)
        {
            if (swap) { string t = left; left = right; right = t; }
            RectangleF r = new RectangleF(m.Left, y, m.Width, f.Height * 1.5f);
            StringAlignment[] align = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
            string[] texts = { left, center, right };
            for (int i = 0; i < 3; i++)
                if (!string.IsNullOrEmpty(texts[i]))
                    g.DrawString(texts[i].Replace("[Page #]", page.ToString()).Replace("[Date Printed]", DateTime.Now.ToShortDateString()),
                        f, Brushes.Black, r, new StringFormat { Alignment = align[i] });
            return f.Height + 2;
        }

        private void PrintDays(Graphics g, Font font, Rectangle body, DateTime[] days)
        {
            DayLayout l = new DayLayout
            {
                Calendar = CalendarInfo, Days = days.ToList(), From = (int)StartTime.TotalMinutes, Font = font, Bounds = body, FitRows = true,
                To = Math.Min(1440, (int)Math.Ceiling(EndTime.TotalMinutes)), Slot = 30
            };
            l.Compute();
            if (l.RowH < font.Height + 2)
            {
                l.Slot = 60;
                l.Compute();
            }
            l.Paint(g, null, false);
        }

        // Owners down, days across; each cell lists the owner's appointments of the day inside the time span.
        private void PrintWeek(Graphics g, Font font, Font bold, Rectangle body, DateTime[] days)
        {
            List<Owner> owners = DayLayout.VisibleOwners(CalendarInfo);
            int nameW = 90, headH = bold.Height + 4;
            int colW = (body.Width - nameW) / days.Length;
            int rowH = owners.Count == 0 ? 0 : (body.Height - headH) / owners.Count;
            for (int i = 0; i < days.Length; i++)
            {
                Rectangle h = new Rectangle(body.Left + nameW + i * colW, body.Top, colW, headH);
                g.FillRectangle(Brushes.Gainsboro, h);
                g.DrawString(days[i].ToString("ddd M/d"), bold, Brushes.Black, h, new StringFormat { Alignment = StringAlignment.Center });
                g.DrawRectangle(Pens.Gray, h);
            }
            for (int o = 0; o < owners.Count; o++)
            {
                int top = body.Top + headH + o * rowH;
                g.DrawRectangle(Pens.Gray, body.Left, top, nameW, rowH);
                g.DrawString(owners[o].Name, bold, Brushes.Black, new RectangleF(body.Left + 2, top + 2, nameW - 4, rowH - 4));
                for (int i = 0; i < days.Length; i++)
                {
                    Rectangle cell = new Rectangle(body.Left + nameW + i * colW, top, colW, rowH);
                    g.DrawRectangle(Pens.Gray, cell);
                    DateTime from = days[i] + StartTime, to = days[i] + EndTime;
                    int y = cell.Top + 2;
                    foreach (Appointment a in CalendarInfo.GetAppointmentsInRange(days[i], days[i].AddDays(1))
                        .Where(a => a.Visible && a.OwnerIn(CalendarInfo) == owners[o])
                        .OrderBy(a => !a.AllDayEvent).ThenBy(a => a.StartDateTime))
                    {
                        if (!a.AllDayEvent && (a.StartDateTime > to || (a.EndDateTime <= from && a.StartDateTime < from))) continue;
                        string text = (a.AllDayEvent ? "" : a.StartDateTime.ToString("t") + " ") + a.Subject;
                        int h = (int)Math.Ceiling(g.MeasureString(text, font, colW - 9).Height);
                        if (y + h > cell.Bottom) break;
                        using (SolidBrush b = new SolidBrush(a.BarColor.IsEmpty ? Color.RoyalBlue : a.BarColor))
                            g.FillRectangle(b, cell.Left + 2, y + 1, 3, h - 2);
                        g.DrawString(text, font, Brushes.Black, new RectangleF(cell.Left + 7, y, colW - 9, h));
                        y += h + 1;
                    }
                }
            }
        }
    }
}
