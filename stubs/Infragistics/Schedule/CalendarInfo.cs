// Stand-in for Infragistics UltraWinSchedule: the calendar model (UltraCalendarInfo with its owners,
// appointments, selections, date ranges and days) and the schedule enums the program uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// UltraCalendarInfo holds owners, appointments and selected appointments in collections that
    /// lock its m_lock and copy their lists when enumerated. It raises the internal Changed event
    /// after most edits so views can redraw. GetAppointmentsInRange expands recurring roots into
    /// occurrences and returns a copy sorted by start. Adding an appointment first raises
    /// BeforeAppointmentAdded, which can cancel the add; removing one also drops it and its
    /// occurrences from the selection. Days are created on demand and cached per date.
    /// </summary>
    public enum TimeSlotInterval { None = 0, OneMinute = 1, FiveMinutes = 5, FifteenMinutes = 15, ThirtyMinutes = 30, SixtyMinutes = 60 }
    public enum RecurrenceRangeLimit { NoLimit, LimitByDate }
    public enum RecurrencePatternFrequency { Daily, Weekly, Monthly }
    public enum RecurrencePatternType { Calculated, Generic }
    public enum RecurrencePatternOccurrenceOfDayInMonth { First, Second, Third, Fourth, Last }
    [Flags]
    public enum RecurrencePatternDaysOfWeek
    {
        None = 0, Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64,
        Weekdays = Monday | Tuesday | Wednesday | Thursday | Friday, WeekendDays = Sunday | Saturday, AllDays = Weekdays | WeekendDays
    }
    public enum DayOfWeekEnum { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }
    public enum ViewStyle { Standard, Office2003 }
    public enum DayViewGroupingStyle { OwnerWithinDate }
    public enum OwnerDisplayStyle { Separate }
    public enum SchedulePrintStyle { Daily, Weekly }
    public enum SchedulePrintRange { SpecifiedDateRange }

    public class CancelableAppointmentEventArgs : CancelEventArgs
    {
        public CancelableAppointmentEventArgs(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; private set; }
    }
    public delegate void CancelableAppointmentEventHandler(object sender, CancelableAppointmentEventArgs e);

    /// <summary>
    /// Only BindingContextControl is kept here; the real binding object also maps a data source
    /// onto appointments or owners, which this stub never does.
    /// </summary>
    public class CalendarInfoDataBinding
    {
        public object BindingContextControl { get; set; }
    }

    public class UltraCalendarInfo : Component
    {
        internal readonly object m_lock = new object();
        private readonly Dictionary<DateTime, Day> m_days = new Dictionary<DateTime, Day>();

        public UltraCalendarInfo()
        {
            Owners = new OwnersCollection(this);
            Appointments = new AppointmentsCollection(this);
            SelectedAppointments = new SelectedAppointmentsCollection(this);
            SelectedDateRanges = new SelectedDateRanges(this, false);
            AlternateSelectedDateRanges = new SelectedDateRanges(this, true);
            DaysOfWeek = new DaysOfWeekCollection();
            DataBindingsForAppointments = new CalendarInfoDataBinding();
            DataBindingsForOwners = new CalendarInfoDataBinding();
        }
        public UltraCalendarInfo(IContainer container) : this() { container.Add(this); }

        public bool AllowAllDayEvents { get; set; }
        public bool AllowRecurringAppointments { get; set; }
        public OwnersCollection Owners { get; private set; }
        public AppointmentsCollection Appointments { get; private set; }
        public SelectedAppointmentsCollection SelectedAppointments { get; private set; }
        public SelectedDateRanges SelectedDateRanges { get; private set; }
        public SelectedDateRanges AlternateSelectedDateRanges { get; private set; }
        public DaysOfWeekCollection DaysOfWeek { get; private set; }
        public CalendarInfoDataBinding DataBindingsForAppointments { get; private set; }
        public CalendarInfoDataBinding DataBindingsForOwners { get; private set; }

        public event CancelableAppointmentEventHandler BeforeAppointmentAdded;
        public event EventHandler AfterAlternateSelectedDateRangeChange;
        // Raised (on any thread) whenever something a view draws has changed.
        internal event EventHandler Changed;

        private Day m_activeDay;
        public Day ActiveDay
        {
            get { return m_activeDay; }
            set { m_activeDay = value; NotifyChanged(); }
        }

        public Day GetDay(DateTime date, bool create)
        {
            lock (m_lock)
            {
                Day d;
                if (!m_days.TryGetValue(date.Date, out d) && create)
                    m_days[date.Date] = d = new Day(date.Date);
                return d;
            }
        }

        /// <summary>Appointments and occurrences (not roots) overlapping the range, without removed
        /// ones, sorted by start. All-day ones cover whole days.</summary>
        public AppointmentsSubsetCollection GetAppointmentsInRange(DateTime start, DateTime end)
        {
            List<Appointment> found = new List<Appointment>();
            lock (m_lock)
            {
                foreach (Appointment a in Appointments.m_list)
                {
                    if (a.Recurrence == null)
                    {
                        if (!a.IsRemoved && a.Overlaps(start, end))
                            found.Add(a);
                    }
                    else
                    {
                        foreach (Appointment o in a.OccurrencesIn(start, end))
                            if (!o.IsRemoved && o.Overlaps(start, end))
                                found.Add(o);
                    }
                }
            }
            return new AppointmentsSubsetCollection(found.OrderBy(a => a.StartDateTime).ToList());
        }

        internal void NotifyChanged()
        {
            EventHandler h = Changed;
            if (h != null) h(this, EventArgs.Empty);
        }

        internal bool FireBeforeAdded(Appointment a)
        {
            CancelableAppointmentEventHandler h = BeforeAppointmentAdded;
            if (h == null) return true;
            CancelableAppointmentEventArgs e = new CancelableAppointmentEventArgs(a);
            h(this, e);
            return !e.Cancel;
        }

        internal void OnRangesChanged(bool alternate)
        {
            EventHandler h = AfterAlternateSelectedDateRangeChange;
            if (alternate && h != null) h(this, EventArgs.Empty);
            NotifyChanged();
        }
    }

    public class Owner
    {
        internal UltraCalendarInfo m_calendar;
        private bool m_visible = true;

        internal Owner(UltraCalendarInfo calendar, string key, string name, bool unassigned)
        {
            m_calendar = calendar;
            Key = key;
            Name = name;
            IsUnassigned = unassigned;
        }

        public string Key { get; private set; }
        public string Name { get; set; }
        public bool IsUnassigned { get; private set; }
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value) return;
                m_visible = value;
                m_calendar.NotifyChanged();
            }
        }
        public override string ToString() { return Name; }
    }

    public class OwnersCollection : IEnumerable
    {
        private readonly UltraCalendarInfo m_calendar;
        private readonly List<Owner> m_list = new List<Owner>();

        internal OwnersCollection(UltraCalendarInfo calendar)
        {
            m_calendar = calendar;
            UnassignedOwner = new Owner(calendar, "", "(Unassigned)", true);
        }

        public Owner UnassignedOwner { get; private set; }

        // Keys compare without case; an unknown key gives null.
        public Owner this[string key]
        {
            get
            {
                lock (m_calendar.m_lock)
                    return m_list.FirstOrDefault(o => string.Equals(o.Key, key, StringComparison.OrdinalIgnoreCase));
            }
        }

        public Owner Add(string key) { return Add(key, key); }

        public Owner Add(string key, string name)
        {
            if (key == null) throw new ArgumentNullException("key");
            Owner o;
            lock (m_calendar.m_lock)
            {
                if (this[key] != null) throw new ArgumentException("An owner with the key '" + key + "' already exists.");
                o = new Owner(m_calendar, key, name, false);
                m_list.Add(o);
            }
            m_calendar.NotifyChanged();
            return o;
        }

        public bool Exists(string key) { return this[key] != null; }

        public void Clear()
        {
            lock (m_calendar.m_lock) m_list.Clear();
            m_calendar.NotifyChanged();
        }

        internal List<Owner> Snapshot() { lock (m_calendar.m_lock) return new List<Owner>(m_list); }

        public IEnumerator GetEnumerator() { return Snapshot().GetEnumerator(); }
    }

    public class AppointmentsCollection : IEnumerable
    {
        private readonly UltraCalendarInfo m_calendar;
        internal readonly List<Appointment> m_list = new List<Appointment>();

        internal AppointmentsCollection(UltraCalendarInfo calendar) { m_calendar = calendar; }

        public int Count { get { lock (m_calendar.m_lock) return m_list.Count; } }

        public void Add(Appointment appointment)
        {
            if (appointment == null) throw new ArgumentNullException("appointment");
            if (!m_calendar.FireBeforeAdded(appointment)) return;
            lock (m_calendar.m_lock)
            {
                if (m_list.Contains(appointment)) return;
                m_list.Add(appointment);
                appointment.m_calendar = m_calendar;
            }
            if (appointment.Selected) m_calendar.SelectedAppointments.Set(appointment, true);
            m_calendar.NotifyChanged();
        }

        // Removing an appointment that is not in the collection does nothing.
        public void Remove(Appointment appointment)
        {
            lock (m_calendar.m_lock)
            {
                if (appointment == null || !m_list.Remove(appointment)) return;
            }
            m_calendar.SelectedAppointments.RemoveOf(appointment);
            appointment.m_calendar = null;
            m_calendar.NotifyChanged();
        }

        public IEnumerator GetEnumerator() { lock (m_calendar.m_lock) return new List<Appointment>(m_list).GetEnumerator(); }
    }

    public class AppointmentsSubsetCollection : ReadOnlyCollection<Appointment>
    {
        internal AppointmentsSubsetCollection(IList<Appointment> list) : base(list) { }
    }

    /// <summary>Kept in step with Appointment.Selected.</summary>
    public class SelectedAppointmentsCollection : IEnumerable
    {
        private readonly UltraCalendarInfo m_calendar;
        private readonly List<Appointment> m_list = new List<Appointment>();

        internal SelectedAppointmentsCollection(UltraCalendarInfo calendar) { m_calendar = calendar; }

        public int Count { get { lock (m_calendar.m_lock) return m_list.Count; } }
        public Appointment this[int index] { get { lock (m_calendar.m_lock) return m_list[index]; } }

        public void Clear()
        {
            List<Appointment> old;
            lock (m_calendar.m_lock)
            {
                old = new List<Appointment>(m_list);
                m_list.Clear();
            }
            if (old.Count == 0) return;
            foreach (Appointment a in old) a.m_selected = false;
            m_calendar.NotifyChanged();
        }

        internal void Set(Appointment a, bool selected)
        {
            lock (m_calendar.m_lock)
            {
                if (m_list.Contains(a) == selected) return;
                if (selected) m_list.Add(a); else m_list.Remove(a);
            }
            m_calendar.NotifyChanged();
        }

        // Drops an appointment (or a root's occurrences) that left the calendar.
        internal void RemoveOf(Appointment root)
        {
            int n;
            lock (m_calendar.m_lock) n = m_list.RemoveAll(a => a == root || a.RecurringAppointmentRoot == root);
            if (n > 0) m_calendar.NotifyChanged();
        }

        public IEnumerator GetEnumerator() { lock (m_calendar.m_lock) return new List<Appointment>(m_list).GetEnumerator(); }
    }

    public class SelectedDateRanges : IEnumerable
    {
        private readonly UltraCalendarInfo m_calendar;
        private readonly bool m_alternate;
        private readonly List<DateRange> m_list = new List<DateRange>();

        internal SelectedDateRanges(UltraCalendarInfo calendar, bool alternate)
        {
            m_calendar = calendar;
            m_alternate = alternate;
        }

        public int Count { get { return m_list.Count; } }
        public DateRange this[int index] { get { return m_list[index]; } }

        public void Clear()
        {
            if (m_list.Count == 0) return;
            m_list.Clear();
            m_calendar.OnRangesChanged(m_alternate);
        }

        public void Add(DateTime date) { Add(date, date); }

        // numberOfDays counts the start day; anything below 2 selects one day.
        public void Add(DateTime date, int numberOfDays) { Add(date, date.AddDays(Math.Max(numberOfDays, 1) - 1)); }

        public void Add(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate) { DateTime t = startDate; startDate = endDate; endDate = t; }
            m_list.Add(new DateRange(m_calendar, startDate.Date, endDate.Date));
            m_calendar.OnRangesChanged(m_alternate);
        }

        // The selected dates, each once, in order.
        internal List<DateTime> Dates()
        {
            SortedSet<DateTime> set = new SortedSet<DateTime>();
            foreach (DateRange r in m_list)
                for (DateTime d = r.StartDate; d <= r.EndDate; d = d.AddDays(1)) set.Add(d);
            return set.ToList();
        }

        public IEnumerator GetEnumerator() { return new List<DateRange>(m_list).GetEnumerator(); }
    }

    public class DateRange
    {
        private readonly UltraCalendarInfo m_calendar;

        internal DateRange(UltraCalendarInfo calendar, DateTime start, DateTime end)
        {
            m_calendar = calendar;
            StartDate = start;
            EndDate = end;
        }

        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }

        public Day[] Days
        {
            get
            {
                List<Day> days = new List<Day>();
                for (DateTime d = StartDate; d <= EndDate; d = d.AddDays(1)) days.Add(m_calendar.GetDay(d, true));
                return days.ToArray();
            }
        }
    }

    public class Day
    {
        internal Day(DateTime date) { Date = date; }
        public DateTime Date { get; private set; }
    }

    // Named so as not to hide System.DayOfWeek in the program's files.
    public class CalendarDayOfWeek
    {
        public DateTime WorkDayStartTime { get; set; }
        public DateTime WorkDayEndTime { get; set; }
    }

    public class DaysOfWeekCollection
    {
        private readonly CalendarDayOfWeek[] m_days = new CalendarDayOfWeek[7];

        internal DaysOfWeekCollection()
        {
            for (int i = 0; i < 7; i++)
                m_days[i] = new CalendarDayOfWeek { WorkDayStartTime = DateTime.MinValue.AddHours(8), WorkDayEndTime = DateTime.MinValue.AddHours(17) };
        }

        public CalendarDayOfWeek this[DayOfWeekEnum day] { get { return m_days[(int)day]; } }
    }
}
