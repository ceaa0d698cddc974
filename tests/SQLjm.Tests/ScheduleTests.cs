using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinSchedule;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// Each kind of agent schedule turned into calendar appointments by the job view, placed in the
    /// calendar as the console's sync places them, and read back as the day view reads them.
    /// </summary>
    [Collection("Servers")]
    public class ScheduleTests
    {
        private static readonly DateTime T = DateTime.Today;
        private readonly SQLjmContext m_c = ServersFixture.NewContext();
        private readonly JobViewConfiguration m_jvc;

        public ScheduleTests()
        {
            // A job without history: every run is drawn one minute long.
            m_jvc = View("SQLDEV02", "Smoke test");
        }

        private JobViewConfiguration View(string server, string job)
        {
            JobServerViewConfiguration jsvc = new JobServerViewConfiguration(new SQLServerLogin(server), m_c.m_uci.Owners.Add(server));
            JobViewConfiguration jvc = new JobViewConfiguration(jsvc, jsvc.m_server.JobServer.Jobs[job]);
            // As a refresh pass does: the job is enabled, so its runs are shown.
            jvc.UpdateStatus();
            return jvc;
        }

        private JobSchedule Schedule(FrequencyTypes f, int interval, int factor, DateTime start, TimeSpan at)
        {
            JobSchedule js = new JobSchedule(m_jvc.m_parent.m_server.JobServer.Jobs["Smoke test"], "s");
            js.FrequencyTypes = f;
            js.FrequencyInterval = interval;
            js.FrequencyRecurrenceFactor = factor;
            js.FrequencySubDayTypes = FrequencySubDayTypes.Once;
            js.ActiveStartDate = start;
            js.ActiveStartTimeOfDay = at;
            return js;
        }

        private Appointment Show(JobSchedule js, JobViewConfiguration jvc = null)
        {
            jvc = jvc ?? m_jvc;
            Appointment a = jvc.HandleJobSchedule(js, m_c.m_settings);
            // RefreshSchedules gives it the server's owner; the sync puts a copy in the calendar.
            a.Owner = jvc.m_parent.m_jobOwner;
            m_c.m_uci.Appointments.Add(SQLJmSupport.CloneAppointment(a));
            return a;
        }

        private List<Appointment> InCalendar(DateTime from, int days)
        {
            return SQLJmSupport.GetAppointmentsInRange(m_c.m_uci, from, from.AddDays(days).AddSeconds(-1)).ToList();
        }

        private static List<DateTime> At(IEnumerable<Appointment> appts, TimeSpan time)
        {
            return appts.Where(a => !a.AllDayEvent && a.StartDateTime.TimeOfDay == time).Select(a => a.StartDateTime).ToList();
        }

        private static DateTime Next(DateTime from, DayOfWeek d)
        {
            while (from.DayOfWeek != d) from = from.AddDays(1);
            return from;
        }

        [Fact]
        public void OneTimeAndAgentStartSchedules()
        {
            TimeSpan at = new TimeSpan(14, 30, 0);
            Appointment once = Show(Schedule(FrequencyTypes.OneTime, 0, 0, T.AddDays(5), at));
            Appointment auto = Show(Schedule(FrequencyTypes.AutoStart, 0, 0, T.AddDays(-3), TimeSpan.Zero));

            List<Appointment> appts = InCalendar(T, 10);
            Appointment run = appts.Single(a => !a.AllDayEvent);
            Assert.Equal(T.AddDays(5) + at, run.StartDateTime);
            Assert.Equal(TimeSpan.FromMinutes(1), run.EndDateTime - run.StartDateTime);
            Assert.Equal("Smoke test", once.Subject);
            Assert.Equal(JobContextTypes.OneTimeEvent, ((JobContext)once.Tag).m_contextType);

            // Agent start: a locked all-day entry on every day.
            Assert.Equal(Enumerable.Range(0, 10).Select(i => T.AddDays(i)),
                appts.Where(a => a.AllDayEvent).Select(a => a.StartDateTime.Date));
            Assert.True(auto.Locked);
            Assert.Equal("Auto start: Smoke test", auto.Subject);
        }

        [Fact]
        public void DailyAndWeeklySchedules()
        {
            TimeSpan daily = new TimeSpan(23, 15, 0), weekly = new TimeSpan(1, 0, 0);
            // Every 3 days from 10 days ago; Sundays and Mondays of every other week from three
            // weeks ago: the runs keep the phase of the schedule's start.
            Show(Schedule(FrequencyTypes.Daily, 3, 0, T.AddDays(-10), daily));
            DateTime sunday = Next(T.AddDays(-21), DayOfWeek.Sunday);
            Show(Schedule(FrequencyTypes.Weekly, (int)(WeekDays.Sunday | WeekDays.Monday), 2, sunday, weekly));

            List<Appointment> appts = InCalendar(T, 28);
            Assert.Equal(Enumerable.Range(0, 9).Select(i => T.AddDays(2 + 3 * i) + daily), At(appts, daily));
            Assert.Equal(new[] { 0, 1, 14, 15, 28, 29, 42, 43 }.Select(i => sunday.AddDays(i) + weekly).Where(d => d >= T && d < T.AddDays(28)),
                At(appts, weekly));
        }

        [Fact]
        public void MonthlySchedules()
        {
            TimeSpan fifteenth = new TimeSpan(5, 0, 0), lastFriday = new TimeSpan(22, 0, 0),
                lastDay = new TimeSpan(23, 0, 0), firstWeekday = new TimeSpan(6, 15, 0);
            // Day 15 every 2 months, from three months ago.
            Show(Schedule(FrequencyTypes.Monthly, 15, 2, T.AddMonths(-3), fifteenth));
            // The last Friday, the last day and the first weekday of every month.
            foreach (KeyValuePair<SQLDMOMonthDay, FrequencyRelativeIntervals> p in new Dictionary<SQLDMOMonthDay, FrequencyRelativeIntervals>
                { { SQLDMOMonthDay.Friday, FrequencyRelativeIntervals.Last }, { SQLDMOMonthDay.Day, FrequencyRelativeIntervals.Last },
                  { SQLDMOMonthDay.WeekDays, FrequencyRelativeIntervals.First } })
            {
                JobSchedule js = Schedule(FrequencyTypes.MonthlyRelative, (int)p.Key, 1, T.AddDays(-40),
                    p.Key == SQLDMOMonthDay.Friday ? lastFriday : p.Key == SQLDMOMonthDay.Day ? lastDay : firstWeekday);
                js.FrequencyRelativeIntervals = p.Value;
                Show(js);
            }

            DateTime end = T.AddMonths(6);
            List<Appointment> appts = InCalendar(T, (end - T).Days);
            // This month is three months on, so not one of them.
            Assert.Equal(new[] { 1, 3, 5 }.Select(i => new DateTime(T.Year, T.Month, 15).AddMonths(i) + fifteenth), At(appts, fifteenth));

            List<DateTime> fridays = new List<DateTime>(), lastDays = new List<DateTime>(), weekdays = new List<DateTime>();
            for (DateTime m = new DateTime(T.Year, T.Month, 1); m < end; m = m.AddMonths(1))
            {
                DateTime last = m.AddMonths(1).AddDays(-1);
                lastDays.Add(last + lastDay);
                while (last.DayOfWeek != DayOfWeek.Friday) last = last.AddDays(-1);
                fridays.Add(last + lastFriday);
                DateTime wd = m;
                while (wd.DayOfWeek == DayOfWeek.Saturday || wd.DayOfWeek == DayOfWeek.Sunday) wd = wd.AddDays(1);
                weekdays.Add(wd + firstWeekday);
            }
            Assert.Equal(fridays.Where(d => d >= T && d < end), At(appts, lastFriday));
            Assert.Equal(lastDays.Where(d => d >= T && d < end), At(appts, lastDay));
            Assert.Equal(weekdays.Where(d => d >= T && d < end), At(appts, firstWeekday));
        }

        [Fact]
        public void SchedulesWithinADayShowTheirRunsWhenTheDayIsShown()
        {
            JobSchedule hours = Schedule(FrequencyTypes.Daily, 1, 0, T.AddDays(-3), new TimeSpan(8, 0, 0));
            hours.FrequencySubDayTypes = FrequencySubDayTypes.Hour;
            hours.FrequencySubDayInterval = 2;
            hours.ActiveEndTimeOfDay = new TimeSpan(18, 0, 0);
            JobSchedule minutes = Schedule(FrequencyTypes.Daily, 1, 0, T.AddDays(-3), new TimeSpan(20, 0, 0));
            minutes.FrequencySubDayTypes = FrequencySubDayTypes.Minute;
            minutes.FrequencySubDayInterval = 15;
            minutes.ActiveEndTimeOfDay = new TimeSpan(21, 0, 0);
            Appointment a = Show(hours);
            Show(minutes);
            Assert.True(a.AllDayEvent && a.Locked);
            Assert.Equal(JobContextTypes.RecurrentEventWithSubDay, ((JobContext)a.Tag).m_contextType);

            // The day view shows tomorrow: runs of the 2-hourly schedule up to its end time; the
            // 15-minute one is faster than the 30-minute slots and the hiding setting.
            DateTime day = T.AddDays(1);
            m_c.m_uci.AlternateSelectedDateRanges.Add(day);
            using (UltraDayView dv = new UltraDayView())
            {
                dv.CalendarInfo = m_c.m_uci;
                m_c.m_jam.InitializeDayAppointments(dv, day, m_c.m_uci);
                m_c.m_jam.InitializeDayAppointments(dv, day, m_c.m_uci);
                List<Appointment> runs = InCalendar(day, 1).Where(r => !r.AllDayEvent).ToList();
                Assert.Equal(new[] { 8, 10, 12, 14, 16 }.Select(h => day.AddHours(h)), runs.Select(r => r.StartDateTime));
                Assert.All(runs, r => Assert.Equal(JobContextTypes.SubDayEvent, ((JobContext)r.Tag).m_contextType));
                Assert.All(runs, r => Assert.Same(a.Owner, r.Owner));

                dv.TimeSlotInterval = TimeSlotInterval.FifteenMinutes;
                m_c.m_settings.m_vs.m_hideRecurringFasterThanMin = 15;
                m_c.m_jam.InitializeDayAppointments(dv, day, m_c.m_uci);
                Assert.Equal(9, InCalendar(day, 1).Count(r => !r.AllDayEvent));

                // Every 30 seconds today, with nothing hidden by the setting: too fast for any slot,
                // it shows its all-day entry alone. Bounded, as a day that never ends showing fails.
                JobSchedule seconds = Schedule(FrequencyTypes.Daily, 1, 0, T.AddDays(-3), TimeSpan.Zero);
                seconds.FrequencySubDayTypes = FrequencySubDayTypes.Second;
                seconds.FrequencySubDayInterval = 30;
                seconds.ActiveEndTimeOfDay = new TimeSpan(23, 59, 59);
                ulong id = ((JobContext)Show(seconds).Tag).m_jobContextID;
                m_c.m_settings.m_vs.m_hideRecurringFasterThanMin = 0;
                Assert.True(Task.Run(() => m_c.m_jam.InitializeDayAppointments(dv, T, m_c.m_uci)).Wait(30000), "today shown within 30 s");
                Assert.DoesNotContain(InCalendar(T, 1), r => r.Tag is SubDayContext && ((SubDayContext)r.Tag).m_parent.m_jobContextID == id);
            }
        }

        [Fact]
        public void CopyAScheduleToAJobWithoutIt()
        {
            // The schema build's hourly schedule copied to the smoke test, which has no schedule of
            // that name: the copy is made there alone and returned.
            JobServer server = m_jvc.m_parent.m_server.JobServer;
            ControlledJobSchedule copy = new ControlledJobSchedule(server.Jobs["Nightly schema build"].JobSchedules["Hourly, working hours"])
                .Copy(m_jvc, "Hourly copy");
            try
            {
                Assert.Equal("Hourly copy", copy.Name);
                JobScheduleCollection after = new Server(new ServerConnection("SQLDEV02")).JobServer.Jobs["Smoke test"].JobSchedules;
                Assert.Equal(new[] { "Hourly copy" }, after.Cast<JobSchedule>().Select(js => js.Name));
                Assert.Equal(1, after[0].JobCount);
            }
            finally
            {
                copy?.Drop();
            }
        }

        [Fact]
        public void RunsOfOneServerThatOverlapAreMarkedAsConflicts()
        {
            DateTime day = T.AddDays(2);
            // On SQLDEV02 runs of a minute at 10:00, 10:01 (touching) and 12:00; on SQLPROD01 at 10:00.
            foreach (int m in new[] { 600, 601, 720 })
            {
                Show(Schedule(FrequencyTypes.OneTime, 0, 0, day, TimeSpan.FromMinutes(m)));
            }
            Show(Schedule(FrequencyTypes.OneTime, 0, 0, day, TimeSpan.FromMinutes(600)), View("SQLPROD01", "Export orders"));

            m_c.m_jam.IndentifyConflicts(day, m_c.m_uci);
            Assert.Equal(new[] { "SQLDEV02 10:00 0", "SQLPROD01 10:00 70", "SQLDEV02 10:01 0", "SQLDEV02 12:00 70" },
                InCalendar(day, 1).Select(a => a.OwnerKey + " " + a.StartDateTime.ToString("HH:mm") + " " + a.Appearance.AlphaLevel));
        }
    }
}
