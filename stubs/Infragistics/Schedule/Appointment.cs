// Stand-in for Infragistics UltraWinSchedule: Appointment (single, recurring root or occurrence) and
// AppointmentRecurrence, whose pattern is expanded into cached occurrence objects.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// Appointment plays three roles: a plain appointment, a recurring root holding an
    /// AppointmentRecurrence, and an occurrence for one pattern date. Occurrences are made by the
    /// root's OccurrencesIn and cached per date. An occurrence reads each property from its root
    /// until a setter marks that property as its own in m_own, which also makes it a variance.
    /// Setters then notify the calendar, if any. IsPatternDate picks dates: daily and weekly
    /// patterns count intervals from RangeStartDate, using Sunday-started weeks; monthly patterns
    /// count months and match either a day number or the Nth or last matching weekday.
    /// </summary>
    public class AppointmentRecurrence
    {
        public AppointmentRecurrence()
        {
            PatternInterval = 1;
            RangeStartDate = DateTime.Today;
            RangeEndDate = DateTime.MaxValue.Date;
        }

        public TimeSpan OccurrenceDuration { get; set; }
        public DateTime RangeStartDate { get; set; }
        public DateTime RangeEndDate { get; set; }
        public RecurrenceRangeLimit RangeLimit { get; set; }
        public RecurrencePatternFrequency PatternFrequency { get; set; }
        // Monthly with Generic: the Nth (or last) day in PatternDaysOfWeek; otherwise PatternDayOfMonth.
        public RecurrencePatternType PatternType { get; set; }
        public int PatternInterval { get; set; }
        public int PatternDayOfMonth { get; set; }
        public RecurrencePatternOccurrenceOfDayInMonth PatternOccurrenceOfDayInMonth { get; set; }
        public RecurrencePatternDaysOfWeek PatternDaysOfWeek { get; set; }

        internal bool IsPatternDate(DateTime d)
        {
            DateTime rs = RangeStartDate.Date;
            if (d < rs || (RangeLimit == RecurrenceRangeLimit.LimitByDate && d > RangeEndDate.Date)) return false;
            int n = Math.Max(PatternInterval, 1);
            switch (PatternFrequency)
            {
                case RecurrencePatternFrequency.Daily:
                    return (d - rs).Days % n == 0;
                case RecurrencePatternFrequency.Weekly:
                    int weeks = (d.AddDays(-(int)d.DayOfWeek) - rs.AddDays(-(int)rs.DayOfWeek)).Days / 7;
                    return weeks % n == 0 && HasDay(d);
                default:
                    if (((d.Year - rs.Year) * 12 + d.Month - rs.Month) % n != 0) return false;
                    if (PatternType != RecurrencePatternType.Generic)
                        return d.Day == (PatternDayOfMonth > 0 ? PatternDayOfMonth : rs.Day);
                    List<DateTime> matching = new List<DateTime>();
                    for (DateTime m = new DateTime(d.Year, d.Month, 1); m.Month == d.Month; m = m.AddDays(1))
                        if (HasDay(m)) matching.Add(m);
                    int i = (int)PatternOccurrenceOfDayInMonth;
                    if (PatternOccurrenceOfDayInMonth == RecurrencePatternOccurrenceOfDayInMonth.Last) i = matching.Count - 1;
                    return i >= 0 && i < matching.Count && matching[i] == d;
            }
        }

        private bool HasDay(DateTime d)
        {
            return ((int)PatternDaysOfWeek & (1 << (int)d.DayOfWeek)) != 0;
        }
    }

    public class Appointment
    {
        // What an occurrence has set itself instead of taking it from its root.
        [Flags]
        private enum Own { Times = 1, Subject = 2, Description = 4, Tag = 8, Visible = 16, AllDay = 32, Locked = 64, Removed = 128, Owner = 256, BarColor = 512 }

        internal UltraCalendarInfo m_calendar;
        private readonly Appointment m_root;
        private readonly DateTime m_occurrenceDate;
        private Own m_own;
        private Dictionary<DateTime, Appointment> m_occurrences;

        private DateTime m_start, m_end;
        private string m_subject, m_description, m_ownerKey;
        private object m_tag;
        private bool m_visible = true, m_allDay, m_locked, m_removed;
        internal bool m_selected;
        private Owner m_owner;
        private Color m_barColor;
        private Appearance m_appearance;
        private AppointmentRecurrence m_recurrence;

        public Appointment(DateTime startDateTime, DateTime endDateTime)
        {
            m_start = startDateTime;
            m_end = endDateTime;
        }

        private Appointment(Appointment root, DateTime date)
        {
            m_root = root;
            m_occurrenceDate = date;
        }

        private UltraCalendarInfo Calendar { get { return m_root != null ? m_root.m_calendar : m_calendar; } }

        private bool Inherits(Own f) { return m_root != null && (m_own & f) == 0; }

        // Where a value is kept: the root's unless this occurrence has set its own.
        private Appointment Src(Own f) { return Inherits(f) ? m_root : this; }

        private void Changed(Own f)
        {
            if (m_root != null) m_own |= f;
            UltraCalendarInfo c = Calendar;
            if (c != null) c.NotifyChanged();
        }

        public DateTime StartDateTime
        {
            get
            {
                if (!Inherits(Own.Times)) return m_start;
                return m_occurrenceDate + m_root.m_start.TimeOfDay;
            }
            // The duration is kept: the end moves with the start.
            set
            {
                TimeSpan d = EndDateTime - StartDateTime;
                m_start = value;
                m_end = value + d;
                Changed(Own.Times);
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                if (!Inherits(Own.Times)) return m_end;
                TimeSpan d = m_root.m_recurrence != null ? m_root.m_recurrence.OccurrenceDuration : TimeSpan.Zero;
                if (d <= TimeSpan.Zero) d = m_root.m_end - m_root.m_start;
                return StartDateTime + d;
            }
            set
            {
                if (Inherits(Own.Times)) m_start = StartDateTime;
                m_end = value;
                Changed(Own.Times);
            }
        }

        public string Subject { get { return Src(Own.Subject).m_subject; } set { m_subject = value; Changed(Own.Subject); } }
        public string Description { get { return Src(Own.Description).m_description; } set { m_description = value; Changed(Own.Description); } }
        public object Tag { get { return Src(Own.Tag).m_tag; } set { m_tag = value; Changed(Own.Tag); } }
        public bool Visible { get { return Src(Own.Visible).m_visible; } set { m_visible = value; Changed(Own.Visible); } }
        public bool AllDayEvent { get { return Src(Own.AllDay).m_allDay; } set { m_allDay = value; Changed(Own.AllDay); } }
        public bool Locked { get { return Src(Own.Locked).m_locked; } set { m_locked = value; Changed(Own.Locked); } }
        public bool IsRemoved { get { return Src(Own.Removed).m_removed; } set { m_removed = value; Changed(Own.Removed); } }
        public Color BarColor { get { return Src(Own.BarColor).m_barColor; } set { m_barColor = value; Changed(Own.BarColor); } }

        public Owner Owner
        {
            get
            {
                if (Inherits(Own.Owner)) return m_root.Owner;
                UltraCalendarInfo c = Calendar;
                return m_owner ?? (m_ownerKey != null && c != null ? c.Owners[m_ownerKey] : null);
            }
            set
            {
                m_owner = value;
                m_ownerKey = value != null && !value.IsUnassigned ? value.Key : null;
                Changed(Own.Owner);
            }
        }

        public string OwnerKey
        {
            get { return Src(Own.Owner).m_ownerKey; }
            set
            {
                UltraCalendarInfo c = Calendar;
                if (m_owner == null || !string.Equals(m_owner.Key, value, StringComparison.OrdinalIgnoreCase))
                    m_owner = c != null && value != null ? c.Owners[value] : null;
                m_ownerKey = value;
                Changed(Own.Owner);
            }
        }

        public bool Selected
        {
            get { return m_selected; }
            set
            {
                if (m_selected == value) return;
                m_selected = value;
                UltraCalendarInfo c = Calendar;
                if (c != null) c.SelectedAppointments.Set(this, value);
            }
        }

        // An occurrence has its own appearance once asked for it; until then it draws with its root's.
        public Appearance Appearance
        {
            get
            {
                if (m_appearance == null) m_appearance = new Appearance();
                return m_appearance;
            }
        }

        internal Appearance DrawAppearance
        {
            get { return m_appearance ?? (m_root != null ? m_root.m_appearance : null); }
        }

        public AppointmentRecurrence Recurrence
        {
            get { return m_root != null ? m_root.m_recurrence : m_recurrence; }
            set
            {
                if (m_root != null) return;
                m_recurrence = value;
                Changed(0);
            }
        }

        public bool IsRecurringAppointmentRoot { get { return m_root == null && m_recurrence != null; } }
        public Appointment RecurringAppointmentRoot { get { return m_root; } }
        public bool IsVariance { get { return m_root != null && m_own != 0; } }

        // The time the appointment covers; an all-day one covers its whole days.
        internal void Span(out DateTime start, out DateTime end)
        {
            start = StartDateTime;
            end = EndDateTime;
            if (end < start) end = start;
            if (AllDayEvent)
            {
                DateTime last = end > start ? end.AddTicks(-1).Date : start.Date;
                start = start.Date;
                end = last.AddDays(1);
            }
        }

        // A zero-length range is an instant; a zero-length appointment counts when it lies in the range.
        internal bool Overlaps(DateTime from, DateTime to)
        {
            DateTime s, e;
            Span(out s, out e);
            if (from == to) return s <= from && (from < e || s == e);
            if (s == e) return s >= from && s < to;
            return s < to && e > from;
        }

        // This root's occurrences that may touch the range, created once per date and kept.
        internal List<Appointment> OccurrencesIn(DateTime from, DateTime to)
        {
            List<Appointment> list = new List<Appointment>();
            AppointmentRecurrence r = m_recurrence;
            if (r == null) return list;
            if (m_occurrences == null) m_occurrences = new Dictionary<DateTime, Appointment>();
            TimeSpan length = r.OccurrenceDuration > m_end - m_start ? r.OccurrenceDuration : m_end - m_start;
            double back = Math.Min(Math.Ceiling(length.TotalDays), 366) + 1;
            DateTime first = r.RangeStartDate.Date, last = to.Date;
            if ((from.Date - first).TotalDays > back) first = from.Date.AddDays(-back);
            if (r.RangeLimit == RecurrenceRangeLimit.LimitByDate && r.RangeEndDate.Date < last) last = r.RangeEndDate.Date;
            for (DateTime d = first; d <= last; d = d.AddDays(1))
            {
                if (!r.IsPatternDate(d)) continue;
                Appointment o;
                if (!m_occurrences.TryGetValue(d, out o)) m_occurrences[d] = o = new Appointment(this, d);
                list.Add(o);
            }
            // Occurrences moved in from other dates.
            foreach (KeyValuePair<DateTime, Appointment> p in m_occurrences)
                if ((p.Value.m_own & Own.Times) != 0 && (p.Key < first || p.Key > last) && r.IsPatternDate(p.Key))
                    list.Add(p.Value);
            return list;
        }

        // The owner column this appointment belongs to in a calendar, found by key.
        internal Owner OwnerIn(UltraCalendarInfo c)
        {
            string k = OwnerKey;
            return (k != null ? c.Owners[k] : null) ?? c.Owners.UnassignedOwner;
        }
    }
}
