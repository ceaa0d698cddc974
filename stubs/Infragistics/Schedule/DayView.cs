// Stand-in for Infragistics UltraWinSchedule UltraDayView: a self-drawn control showing the selected days of
// an UltraCalendarInfo (a column per visible owner), with selection, hit-testing and dragging appointments
// (move, Ctrl-copy, drag out of the control), plus UltraWeekView (settings only, for printing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
    public class VisibleDay
    {
        internal VisibleDay(DateTime date) { Date = date; }
        public DateTime Date { get; private set; }
    }

    public class VisibleDaysCollection : IEnumerable
    {
        private readonly List<VisibleDay> m_days;
        internal VisibleDaysCollection(IEnumerable<DateTime> dates) { m_days = dates.Select(d => new VisibleDay(d)).ToList(); }
        public int Count { get { return m_days.Count; } }
        public IEnumerator GetEnumerator() { return m_days.GetEnumerator(); }
    }

    public class AppointmentEventArgs : EventArgs
    {
        internal AppointmentEventArgs(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; private set; }
    }
    public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);

    public class AppointmentMoveEventArgs : CancelEventArgs
    {
        public Appointment Appointment { get; internal set; }
        public DateTime OldStart { get; internal set; }
        public Owner OldOwner { get; internal set; }
        public Owner NewOwner { get; internal set; }
        public bool Copy { get; internal set; }
    }
    public delegate void AppointmentMoveEventHandler(object sender, AppointmentMoveEventArgs e);

    public class UltraDayView : Control
    {
        private readonly VScrollBar m_scroll = new VScrollBar();
        private UltraCalendarInfo m_calendar;
        private TimeSlotInterval m_slot = TimeSlotInterval.ThirtyMinutes;
        private bool m_useAlternate, m_scrolledToWork, m_dragging;
        private int m_invalidatePending;
        private Appointment m_dragAppt, m_toggleOnUp;
        private Point m_downPoint;
        private DateTime m_downTime, m_ghostStart;
        private DayLayout.Col m_ghostCol;

        public UltraDayView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            m_scroll.Dock = DockStyle.Right;
            m_scroll.SmallChange = RowHeight;
            m_scroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(m_scroll);
        }

        public event AppointmentEventHandler AppointmentClicked;
        public event AppointmentEventHandler AppointmentDragOut;
        public event AppointmentMoveEventHandler BeforeAppointmentMoved;
        public event AppointmentMoveEventHandler AfterAppointmentMoved;
        public event CancelableAppointmentEventHandler BeforeAppointmentsDeleted;

        public IUIElementDrawFilter DrawFilter { get; set; }
        /// <summary>
        /// This stub stores these two settings and never reads them. The layout always places a
        /// date's visible owners side by side under that date and splits the whole width among all
        /// columns. In Infragistics they choose whether owners or dates form the outer grouping and
        /// how many columns fit in view.
        /// </summary>
        public DayViewGroupingStyle GroupingStyle { get; set; }
        public int PreferredInViewColumnCount { get; set; }
        public bool IsDragging { get { return m_dragging; } }

        public UltraCalendarInfo CalendarInfo
        {
            get { return m_calendar; }
            set
            {
                if (m_calendar != null) m_calendar.Changed -= CalendarChanged;
                m_calendar = value;
                if (m_calendar != null) m_calendar.Changed += CalendarChanged;
                Invalidate();
            }
        }

        public bool UseAlternateSelectedDateRanges
        {
            get { return m_useAlternate; }
            set { m_useAlternate = value; Invalidate(); }
        }

        // The enum values are minutes; the first visible time stays in view.
        public TimeSlotInterval TimeSlotInterval
        {
            get { return m_slot; }
            set
            {
                int top = m_scroll.Value / RowHeight * SlotMinutes;
                m_slot = value;
                ScrollToMinute(top);
                Invalidate();
            }
        }

        public VisibleDaysCollection VisibleDays { get { return new VisibleDaysCollection(Dates()); } }

        private int SlotMinutes { get { return (int)m_slot > 0 ? (int)m_slot : 30; } }
        private int RowHeight { get { return Font.Height + 6; } }

        private void ScrollToMinute(int minute)
        {
            Compute();
            m_scroll.Value = Math.Max(0, Math.Min(minute / SlotMinutes * RowHeight, m_scroll.Maximum - m_scroll.LargeChange + 1));
        }

        private List<DateTime> Dates()
        {
            if (m_calendar == null) return new List<DateTime> { DateTime.Today };
            List<DateTime> d = (m_useAlternate ? m_calendar.AlternateSelectedDateRanges : m_calendar.SelectedDateRanges).Dates();
            if (d.Count == 0) d.Add(m_calendar.ActiveDay != null ? m_calendar.ActiveDay.Date : DateTime.Today);
            return d;
        }

        // The model may change on any thread: repaint once, on the UI thread.
        private void CalendarChanged(object sender, EventArgs e)
        {
            if (!IsHandleCreated || IsDisposed || Interlocked.Exchange(ref m_invalidatePending, 1) == 1) return;
            try
            {
                BeginInvoke((MethodInvoker)delegate { m_invalidatePending = 0; Invalidate(); });
            }
            catch (InvalidOperationException)
            {
                m_invalidatePending = 0;
            }
        }

        private DayLayout Compute()
        {
            DayLayout l = new DayLayout
            {
                Calendar = m_calendar, Days = Dates(), Slot = SlotMinutes, RowH = RowHeight, Scroll = m_scroll.Value, Font = Font,
                Bounds = new Rectangle(0, 0, Math.Max(0, ClientSize.Width - m_scroll.Width), ClientSize.Height)
            };
            l.Compute();
            int content = l.Rows * l.RowH, page = Math.Max(1, ClientSize.Height - l.TimeTop);
            if (m_scroll.Maximum != content || m_scroll.LargeChange != page)
            {
                m_scroll.Maximum = content;
                m_scroll.LargeChange = page;
            }
            if (m_scroll.Value > Math.Max(0, content - page + 1)) m_scroll.Value = Math.Max(0, content - page + 1);
            return l;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!m_scrolledToWork && ClientSize.Height > 0)
            {
                m_scrolledToWork = true;
                CalendarDayOfWeek w = m_calendar != null ? m_calendar.DaysOfWeek[DayOfWeekEnum.Monday] : null;
                ScrollToMinute(w != null ? (int)w.WorkDayStartTime.TimeOfDay.TotalMinutes : 480);
            }
            DayLayout l = Compute();
            l.Paint(e.Graphics, DrawFilter, true);
            if (m_dragging && m_ghostCol != null)
            {
                int s = (int)(m_ghostStart - m_ghostCol.Date).TotalMinutes;
                int len = Math.Max(SlotMinutes, (int)Math.Ceiling((m_dragAppt.EndDateTime - m_dragAppt.StartDateTime).TotalMinutes));
                using (Pen p = new Pen(Color.Black, 2) { DashStyle = DashStyle.Dash })
                    e.Graphics.DrawRectangle(p, m_ghostCol.X + 2, l.Y(s), m_ghostCol.W - 8, Math.Max(l.RowH, len * l.RowH / l.Slot) - 1);
            }
            base.OnPaint(e);
        }

        public Appointment GetAppointmentFromPoint(Point point)
        {
            DayLayout.Item it = Compute().ItemAt(point);
            return it != null ? it.A : null;
        }

        // The slot start under the point (the date itself in the all-day band) and its column.
        private static bool TimeAt(DayLayout l, Point point, out DateTime time, out DayLayout.Col c)
        {
            c = l.ColAt(point);
            time = DateTime.MinValue;
            if (c == null || point.Y < l.Bounds.Y + l.HeaderH || point.Y >= l.Bounds.Bottom) return false;
            time = c.Date;
            if (point.Y >= l.TimeTop)
                time = c.Date.AddMinutes(Math.Min(l.Rows - 1, (point.Y - l.TimeTop + l.Scroll) / l.RowH) * l.Slot);
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            Appointment a = GetAppointmentFromPoint(e.Location);
            if (m_calendar != null)
            {
                bool ctrl = (ModifierKeys & Keys.Control) != 0;
                if (a == null)
                {
                    if (!ctrl) m_calendar.SelectedAppointments.Clear();
                }
                else if (ctrl && e.Button == MouseButtons.Left)
                {
                    // Ctrl adds at once, but removes only on a release without a drag (a Ctrl-drag copies).
                    if (a.Selected) m_toggleOnUp = a; else a.Selected = true;
                }
                else if (!a.Selected)
                {
                    m_calendar.SelectedAppointments.Clear();
                    a.Selected = true;
                }
                if (a != null)
                {
                    AppointmentEventHandler h = AppointmentClicked;
                    if (h != null) h(this, new AppointmentEventArgs(a));
                }
            }
            DayLayout.Col c;
            if (a != null && e.Button == MouseButtons.Left && TimeAt(Compute(), e.Location, out m_downTime, out c))
            {
                m_dragAppt = a;
                m_downPoint = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_dragAppt != null && (e.Button & MouseButtons.Left) != 0)
            {
                if (!m_dragging && (Math.Abs(e.X - m_downPoint.X) > 4 || Math.Abs(e.Y - m_downPoint.Y) > 4))
                {
                    m_dragging = true;
                    m_toggleOnUp = null;
                }
                if (m_dragging)
                {
                    if (!ClientRectangle.Contains(e.Location))
                    {
                        Appointment a = m_dragAppt;
                        EndDrag();
                        AppointmentEventHandler h = AppointmentDragOut;
                        if (h != null) h(this, new AppointmentEventArgs(a));
                    }
                    else
                    {
                        DayLayout.Col old = m_ghostCol;
                        DateTime oldStart = m_ghostStart;
                        m_ghostCol = null;
                        DateTime t;
                        DayLayout.Col col;
                        DayLayout l = Compute();
                        if (!m_dragAppt.Locked && !m_dragAppt.AllDayEvent && e.Y >= l.TimeTop && TimeAt(l, e.Location, out t, out col))
                        {
                            m_ghostCol = col;
                            DateTime s = m_dragAppt.StartDateTime;
                            m_ghostStart = s.Date.AddMinutes((int)s.TimeOfDay.TotalMinutes / SlotMinutes * SlotMinutes) + (t - m_downTime);
                        }
                        if (old != m_ghostCol || oldStart != m_ghostStart) Invalidate();
                    }
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_dragging && m_ghostCol != null && ClientRectangle.Contains(e.Location))
            {
                Appointment a = m_dragAppt;
                DateTime newStart = m_ghostStart;
                AppointmentMoveEventArgs args = new AppointmentMoveEventArgs
                {
                    Appointment = a, OldStart = a.StartDateTime, OldOwner = m_calendar != null ? a.OwnerIn(m_calendar) : a.Owner,
                    NewOwner = m_ghostCol.Owner ?? a.Owner, Copy = (ModifierKeys & Keys.Control) != 0
                };
                EndDrag();
                if (newStart != args.OldStart || args.NewOwner != args.OldOwner)
                {
                    AppointmentMoveEventHandler h = BeforeAppointmentMoved;
                    if (h != null) h(this, args);
                    if (!args.Cancel)
                    {
                        a.StartDateTime = newStart;
                        if (args.NewOwner != args.OldOwner) a.Owner = args.NewOwner != null && args.NewOwner.IsUnassigned ? null : args.NewOwner;
                        h = AfterAppointmentMoved;
                        if (h != null) h(this, args);
                    }
                }
            }
            if (m_toggleOnUp != null) m_toggleOnUp.Selected = false;
            m_toggleOnUp = null;
            EndDrag();
            base.OnMouseUp(e);
        }

        private void EndDrag()
        {
            if (m_dragging) Invalidate();
            m_dragging = false;
            m_dragAppt = null;
            m_ghostCol = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int v = m_scroll.Value - e.Delta / 120 * 3 * RowHeight;
            m_scroll.Value = Math.Max(0, Math.Min(v, Math.Max(0, m_scroll.Maximum - m_scroll.LargeChange + 1)));
            base.OnMouseWheel(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) EndDrag();
            if (e.KeyCode == Keys.Delete && m_calendar != null && m_calendar.SelectedAppointments.Count > 0)
            {
                List<Appointment> selected = m_calendar.SelectedAppointments.Cast<Appointment>().ToList();
                CancelableAppointmentEventArgs args = new CancelableAppointmentEventArgs(selected[0]);
                CancelableAppointmentEventHandler h = BeforeAppointmentsDeleted;
                if (h != null) h(this, args);
                if (!args.Cancel)
                    foreach (Appointment a in selected)
                    {
                        a.Selected = false;
                        a.IsRemoved = true;
                    }
            }
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_calendar != null) m_calendar.Changed -= CalendarChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// This stub only holds these two settings and draws nothing, unlike the Infragistics
    /// UltraWeekView, which is a control that displays a week of appointments.
    /// </summary>
    public class UltraWeekView : Control
    {
        public OwnerDisplayStyle OwnerDisplayStyle { get; set; }
        public int MaximumOwnersInView { get; set; }
    }
}
