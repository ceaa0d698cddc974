// Stand-in for Infragistics UltraWinSchedule day-view drawing: lays out days side by side (a column per
// visible owner in each day, an all-day band and time slots) and draws them, for UltraDayView and for
// the daily pages of UltraSchedulePrintDocument.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    public class AppointmentUIElement : UIElement
    {
        internal AppointmentUIElement(Appointment appointment) : base(null, appointment) { }
    }
}

namespace Infragistics.Win.UltraWinSchedule
{
    internal class DayLayout
    {
        internal class Col { public DateTime Date; public Owner Owner; public int X, W; }
        internal class Item { public Appointment A; public Rectangle R; public bool AllDay; }
        private class Span { public Appointment A; public int S, E, Lane; }

        public const int Gutter = 48, AllDayRow = 18;
        public UltraCalendarInfo Calendar;
        public List<DateTime> Days;
        public int Slot = 30, RowH = 20, Scroll, From = 0, To = 1440; // From/To: minutes of the day shown
        public bool FitRows; // rows share the height (printing) instead of scrolling
        public Rectangle Bounds;
        public Font Font;
        public int HeaderH, TimeTop;
        public readonly List<Col> Cols = new List<Col>();
        public readonly List<Item> Items = new List<Item>();

        public int Rows { get { return (To - From + Slot - 1) / Slot; } }
        public int Y(int minute) { return TimeTop + (minute - From) * RowH / Slot - Scroll; }

        public static List<Owner> VisibleOwners(UltraCalendarInfo c)
        {
            List<Owner> l = c.Owners.Snapshot().Where(o => o.Visible).ToList();
            if (c.Owners.UnassignedOwner.Visible) l.Add(c.Owners.UnassignedOwner);
            return l;
        }

        // Shown: visible, not removed, of a visible owner; timed ones must touch From..To.
        public void Compute()
        {
            Cols.Clear();
            Items.Clear();
            List<Owner> owners = Calendar != null ? VisibleOwners(Calendar) : new List<Owner>();
            bool ownerRow = owners.Count > 1 || (owners.Count == 1 && !owners[0].IsUnassigned);
            if (owners.Count == 0) owners.Add(null);
            HeaderH = (Font.Height + 4) * (ownerRow ? 2 : 1);
            int w = Math.Max(1, (Bounds.Width - Gutter) / Math.Max(1, Days.Count * owners.Count));
            List<List<Appointment>> allDay = new List<List<Appointment>>();
            List<List<Span>> timed = new List<List<Span>>();
            foreach (DateTime d in Days)
            {
                List<Appointment> appts = Calendar == null ? new List<Appointment>()
                    : Calendar.GetAppointmentsInRange(d, d.AddDays(1)).Where(a => a.Visible).ToList();
                foreach (Owner o in owners)
                {
                    Cols.Add(new Col { Date = d, Owner = o, X = Bounds.X + Gutter + (Cols.Count * w), W = w });
                    List<Appointment> mine = appts.Where(a => o != null && a.OwnerIn(Calendar) == o).ToList();
                    allDay.Add(mine.Where(a => a.AllDayEvent).ToList());
                    List<Span> spans = new List<Span>();
                    foreach (Appointment a in mine.Where(a => !a.AllDayEvent))
                    {
                        int s = (int)Math.Max(0, (a.StartDateTime - d).TotalMinutes);
                        int e = (int)Math.Min(1440, Math.Ceiling((a.EndDateTime - d).TotalMinutes));
                        if (e < s) e = s;
                        if (e <= From && s < From || s >= To) continue;
                        s = Math.Max(s, From) / Slot * Slot;
                        e = Math.Max((Math.Min(e, To) + Slot - 1) / Slot * Slot, s + Slot);
                        spans.Add(new Span { A = a, S = s, E = e });
                    }
                    timed.Add(spans.OrderBy(x => x.S).ThenByDescending(x => x.E).ToList());
                }
            }
            int stack = Math.Max(1, allDay.Count == 0 ? 0 : allDay.Max(l => l.Count));
            TimeTop = Bounds.Y + HeaderH + stack * AllDayRow + 4;
            if (FitRows) RowH = Math.Max(1, (Bounds.Bottom - TimeTop) / Math.Max(1, Rows));
            for (int i = 0; i < Cols.Count; i++)
            {
                Col c = Cols[i];
                for (int k = 0; k < allDay[i].Count; k++)
                    Items.Add(new Item { A = allDay[i][k], AllDay = true, R = new Rectangle(c.X + 2, Bounds.Y + HeaderH + 2 + k * AllDayRow, c.W - 4, AllDayRow - 2) });
                // Overlapping appointments share the column in lanes.
                List<Span> group = new List<Span>();
                List<int> laneEnds = new List<int>();
                int groupEnd = int.MinValue;
                foreach (Span s in timed[i])
                {
                    if (s.S >= groupEnd)
                    {
                        Place(c, group, laneEnds.Count);
                        laneEnds.Clear();
                    }
                    int lane = laneEnds.FindIndex(end => end <= s.S);
                    if (lane < 0) { lane = laneEnds.Count; laneEnds.Add(s.E); } else laneEnds[lane] = s.E;
                    s.Lane = lane;
                    group.Add(s);
                    groupEnd = Math.Max(s.S >= groupEnd ? s.E : groupEnd, s.E);
                }
                Place(c, group, laneEnds.Count);
            }
        }

        private void Place(Col c, List<Span> group, int lanes)
        {
            int lw = Math.Max(1, (c.W - 8) / Math.Max(1, lanes));
            foreach (Span s in group)
                Items.Add(new Item { A = s.A, R = new Rectangle(c.X + 1 + s.Lane * lw, Y(s.S), lw - 1, Y(s.E) - Y(s.S) - 1) });
            group.Clear();
        }

        public Item ItemAt(Point p)
        {
            for (int i = Items.Count - 1; i >= 0; i--)
                if (Items[i].R.Contains(p) && (Items[i].AllDay || p.Y >= TimeTop))
                    return Items[i];
            return null;
        }

        public Col ColAt(Point p)
        {
            return Cols.FirstOrDefault(c => p.X >= c.X && p.X < c.X + c.W);
        }

        private bool IsWork(DateTime d, int minute)
        {
            // Saturday and Sunday always count as non-working in this stub, whatever the
            // calendar's day-of-week settings say, while Infragistics takes each day's work-day
            // flag from its CalendarDayOfWeek; on other days only the work start and end times are
            // read.
            if (d.DayOfWeek == System.DayOfWeek.Saturday || d.DayOfWeek == System.DayOfWeek.Sunday) return false;
            CalendarDayOfWeek w = Calendar != null ? Calendar.DaysOfWeek[(DayOfWeekEnum)(int)d.DayOfWeek] : null;
            return w == null || (minute >= w.WorkDayStartTime.TimeOfDay.TotalMinutes && minute < w.WorkDayEndTime.TimeOfDay.TotalMinutes);
        }

        public void Paint(Graphics g, IUIElementDrawFilter filter, bool interactive)
        {
            Color line = Color.FromArgb(200, 205, 215), head = Color.FromArgb(221, 229, 242);
            using (Pen slotPen = new Pen(Color.FromArgb(232, 234, 240)))
            using (Pen hourPen = new Pen(line))
            using (Font small = new Font(Font.FontFamily, Font.Size * 0.8f))
            {
                int right = Cols.Count == 0 ? Bounds.Right : Cols[Cols.Count - 1].X + Cols[Cols.Count - 1].W;
                Rectangle timeArea = new Rectangle(Bounds.X, TimeTop, Bounds.Width, Math.Max(0, Bounds.Bottom - TimeTop));
                g.SetClip(timeArea);
                for (int r = 0; r < Rows; r++)
                {
                    int m = From + r * Slot, y = Y(m);
                    if (y > Bounds.Bottom) break;
                    if (y + RowH < TimeTop) continue;
                    foreach (Col c in Cols)
                        using (SolidBrush b = new SolidBrush(IsWork(c.Date, m) ? Color.White : Color.FromArgb(238, 241, 247)))
                            g.FillRectangle(b, c.X, y, c.W, RowH);
                    g.DrawLine(m % 60 == 0 ? hourPen : slotPen, Bounds.X + (m % 60 == 0 ? 2 : Gutter), y, right, y);
                    if (m % 60 == 0)
                        g.DrawString((m / 60) + ":00", Font, Brushes.Black, Bounds.X + 2, y + 1);
                    else if (RowH >= small.Height)
                        g.DrawString(":" + (m % 60).ToString("00"), small, Brushes.DimGray, Bounds.X + Gutter - 22, y + 1);
                }
                g.ResetClip();
                g.FillRectangle(Brushes.WhiteSmoke, Bounds.X, Bounds.Y + HeaderH, Bounds.Width, TimeTop - Bounds.Y - HeaderH);
                g.DrawLine(Pens.Gray, Bounds.X, TimeTop - 1, right, TimeTop - 1);
                for (int i = 0; i < Cols.Count; i++)
                {
                    Col c = Cols[i];
                    bool dayStart = i == 0 || Cols[i - 1].Date != c.Date;
                    g.DrawLine(dayStart ? Pens.Gray : hourPen, c.X, Bounds.Y, c.X, Bounds.Bottom);
                }
                g.DrawLine(Pens.Gray, right, Bounds.Y, right, Bounds.Bottom);
                // Headers: the date over its owners' columns, then the owners.
                int lineH = Font.Height + 4;
                StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
                foreach (IGrouping<DateTime, Col> day in Cols.GroupBy(c => c.Date))
                {
                    Col first = day.First();
                    Rectangle r = new Rectangle(first.X, Bounds.Y, day.Sum(c => c.W), lineH);
                    using (SolidBrush b = new SolidBrush(day.Key == DateTime.Today ? Color.FromArgb(250, 218, 142) : head))
                        g.FillRectangle(b, r);
                    string text = day.Key.ToString("dddd, MMMM d");
                    if (g.MeasureString(text, Font).Width > r.Width) text = day.Key.ToString("ddd M/d");
                    g.DrawString(text, Font, Brushes.Black, r, center);
                    g.DrawRectangle(Pens.Gray, r);
                    if (HeaderH > lineH)
                        foreach (Col c in day)
                        {
                            Rectangle o = new Rectangle(c.X, Bounds.Y + lineH, c.W, lineH);
                            g.FillRectangle(Brushes.AliceBlue, o);
                            g.DrawString(c.Owner == null ? "" : c.Owner.Name, Font, Brushes.Black, o, center);
                            g.DrawRectangle(Pens.Gray, o);
                        }
                }
                if (interactive)
                    foreach (Col c in Cols.Where(c => c.Date == DateTime.Today))
                    {
                        int y = Y((int)DateTime.Now.TimeOfDay.TotalMinutes);
                        if (y >= TimeTop) g.DrawLine(Pens.OrangeRed, c.X, y, c.X + c.W, y);
                    }
                foreach (Item it in Items)
                {
                    g.SetClip(it.AllDay ? new Rectangle(Bounds.X, Bounds.Y + HeaderH, Bounds.Width, TimeTop - Bounds.Y - HeaderH) : timeArea);
                    DrawItem(g, it, filter, interactive);
                }
                g.ResetClip();
            }
        }

        private void DrawItem(Graphics g, Item it, IUIElementDrawFilter filter, bool interactive)
        {
            Appointment a = it.A;
            Rectangle r = it.R;
            Color bar = a.BarColor.IsEmpty ? Color.RoyalBlue : a.BarColor;
            Appearance ap = a.DrawAppearance;
            bool selected = interactive && a.Selected;
            Color body = selected ? Color.FromArgb(255, 236, 150)
                : ap != null && ap.AlphaLevel == 0 ? Color.FromArgb(255 - (255 - bar.R) / 4, 255 - (255 - bar.G) / 4, 255 - (255 - bar.B) / 4)
                : Color.White;
            using (SolidBrush b = new SolidBrush(body)) g.FillRectangle(b, r);
            using (SolidBrush b = new SolidBrush(bar)) g.FillRectangle(b, r.X, r.Y, 5, r.Height);
            using (Pen p = new Pen(selected ? Color.Black : Color.DimGray, selected ? 2 : 1)) g.DrawRectangle(p, r);
            // The draw filter may change the text before the child elements (the text) are drawn.
            AppointmentUIElement el = new AppointmentUIElement(a);
            el.Rect = r;
            TextUIElement text = new TextUIElement(new EditorWithTextUIElement(el), a.Subject);
            if (filter != null)
            {
                UIElementDrawParams p = new UIElementDrawParams(el, g);
                // Only the BeforeDrawChildElements phase of each appointment element reaches the
                // draw filter in this stub, and returning true skips just the subject text. In
                // Infragistics the filter is offered its phases for every UI element the control
                // draws.
                if ((filter.GetPhasesToFilter(ref p) & DrawPhase.BeforeDrawChildElements) != 0
                    && filter.DrawElement(DrawPhase.BeforeDrawChildElements, ref p))
                    return;
            }
            StringFormat f = new StringFormat { Trimming = StringTrimming.EllipsisCharacter };
            if (r.Height < 2 * Font.Height) f.FormatFlags = StringFormatFlags.NoWrap;
            g.DrawString(text.Text ?? "", Font, Brushes.Black, new RectangleF(r.X + 7, r.Y + 1, r.Width - 8, r.Height - 1), f);
        }
    }
}
