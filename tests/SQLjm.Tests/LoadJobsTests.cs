/*
 * Registers servers through the shared fixture and checks what the job manager builds from them:
 * job views, an appointment per schedule and per past run, day summaries for busy jobs, statuses,
 * and how refresh passes follow server changes and pausing. ServersFixture.NewContext gives each
 * test its own context, and Register adds a login to it and returns that server's view
 * configuration. The tests that pass false to Register call RefreshNow themselves and stop loading
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Infragistics.Win.UltraWinSchedule;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, which these need as
    /// they share the fixture's servers, one changes SCRATCH and one writes into the servers
    /// folder.
    /// </summary>
    [Collection("Servers")]
    public class LoadJobsTests
    {
        [Fact]
        public void RegisteredServerShowsItsJobsSchedulesAndPastRuns()
        {
            SQLjmContext c = ServersFixture.NewContext();
            // SQLDEV02 by its alias, with a SQL login.
            SQLServerLogin sl = new SQLServerLogin("dev", "dev", "dev123");
            Assert.Equal("SQLDEV02", sl.GetRealName());
            JobServerViewConfiguration jsvc = ServersFixture.Register(c, sl);

            // Single fails unless exactly one server is registered; the pair holds the alias as
            // typed and the real name it resolved to.
            TwoStrings pair = c.m_settings.GetRegisteredServersPairList().Single();
            Assert.Equal("dev", pair.m_str1);
            Assert.Equal("SQLDEV02", pair.m_str2);
            // Same, not Equal: the manager must hand back the very configuration Register returned
            // when asked by the alias.
            Assert.Same(jsvc, c.m_jam.FindServerByName("dev"));
            Assert.Equal(new[] { "Nightly schema build", "Refresh SalesDev from production", "Smoke test" },
                jsvc.m_jobViews.Select(j => j.m_Name).OrderBy(n => n).ToArray());

            // Schedules: one appointment per enabled schedule, in the server's owner lane.
            JobViewConfiguration refresh = jsvc.FindJobViewConfiguration("Refresh SalesDev from production");
            JobViewConfiguration nightly = jsvc.FindJobViewConfiguration("Nightly schema build");
            Assert.Equal(2, refresh.m_appts.Count);
            Assert.Equal(3, nightly.m_appts.Count);
            Assert.Empty(jsvc.FindJobViewConfiguration("Smoke test").m_appts);
            Owner owner = c.m_uci.Owners["dev"];
            Assert.All(refresh.m_appts.Concat(nightly.m_appts), a => Assert.Same(owner, a.Owner));
            Appointment hourly = nightly.m_appts.Single(a => a.AllDayEvent);
            Assert.Equal(JobContextTypes.RecurrentEventWithSubDay, ((JobContext)hourly.Tag).m_contextType);

            // Placed in the calendar as the console's sync does, the Mon/Wed/Fri 07:30 schedule
            // gives one run on each of those days of the next two weeks, as long as an average run.
            foreach (Appointment a in refresh.m_appts)
            {
                // GetAppointmentsInRange reads the calendar, not the job view, so without these
                // copies it would find no runs.
                c.m_uci.Appointments.Add(SQLJmSupport.CloneAppointment(a));
            }
            // For example, from a Friday the fourteen days hold six matching days: Fri, Mon, Wed,
            // Fri, Mon, Wed.
            DateTime from = DateTime.Today.AddDays(1);
            // Filtered to 07:30 so the job's second schedule, also copied into the calendar, does
            // not add to the runs.
            List<Appointment> runs = SQLJmSupport.GetAppointmentsInRange(c.m_uci, from, from.AddDays(14))
                .Where(a => a.StartDateTime.TimeOfDay == new TimeSpan(7, 30, 0)).ToList();
            List<DateTime> days = Enumerable.Range(0, 14).Select(i => from.AddDays(i))
                .Where(d => d.DayOfWeek == DayOfWeek.Monday || d.DayOfWeek == DayOfWeek.Wednesday || d.DayOfWeek == DayOfWeek.Friday).ToList();
            // Compared as ordered lists, so the runs must also come back in date order.
            Assert.Equal(days, runs.Select(a => a.StartDateTime.Date).ToList());
            Assert.All(runs, a => Assert.Equal(refresh.AverageExecutionTime(), a.EndDateTime - a.StartDateTime));

            // History: each job outcome row is a past run as long as it ran, red when it failed.
            Assert.Equal(new[] { new DateTime(2026, 12, 9, 7, 30, 0), new DateTime(2026, 12, 11, 7, 30, 0) },
                refresh.m_historicAppts.Select(a => a.StartDateTime).OrderBy(d => d).ToArray());
            Assert.All(refresh.m_historicAppts, a => Assert.Equal(TimeSpan.FromSeconds(8), a.EndDateTime - a.StartDateTime));
            Assert.All(refresh.m_historicAppts, a => Assert.Equal(Color.Blue, a.BarColor));
            // Checked first so the colour check below cannot pass on an empty list.
            Assert.NotEmpty(nightly.m_historicAppts);
            Assert.All(nightly.m_historicAppts, a => Assert.Equal(Color.Red, a.BarColor));

            // Status: from the last run; a failed watched job marks the server failed.
            Assert.Equal(JobStatus.Success, refresh.GetStatus());
            Assert.Equal(JobStatus.Failed, nightly.GetStatus());
            Assert.Equal(JobStatus.ServiceFailed, jsvc.GetStatus());
        }

        [Fact]
        public void PastRunsLoadWhenTheOperatorTheyNotifiedIsGone()
        {
            // A copy of SQLQA03\REPORTS whose job outcomes e-mailed an operator since deleted.
            string folder = Environment.GetEnvironmentVariable("SQLJM_SERVERS");
            // The copy gets its own name and no alias, so it registers as a separate server, and
            // every step 0 row gains an operatorEmailed attribute.
            File.WriteAllText(Path.Combine(folder, "ORPHANS.xml"), File.ReadAllText(Path.Combine(folder, "SQLQA03_REPORTS.xml"))
                .Replace("name=\"SQLQA03\\REPORTS\" aliases=\"qa\"", "name=\"ORPHANS\"").Replace("stepID=\"0\"", "operatorEmailed=\"4\" stepID=\"0\""));
            JobServerViewConfiguration jsvc = ServersFixture.Register(ServersFixture.NewContext(), new SQLServerLogin("ORPHANS"));
            // Only step 0 rows are kept: they are the job's own outcomes, the other rows being its
            // steps.
            List<JobHistoryEntry> runs = jsvc.FindJobViewConfiguration("Reports snapshot").GetCompleteJobHistory().m_jobHistory
                .Where(h => h.StepID == 0).ToList();
            Assert.Equal(3, runs.Count);
            // The operator that cannot be found reads as an empty string instead of stopping the
            // load.
            Assert.All(runs, h => Assert.Equal("", h.OperatorEmailed));
        }

        [Fact]
        public void BusyJobsShowOneSummaryADay()
        {
            SQLjmContext c = ServersFixture.NewContext();
            // With the limit at 2, the nightly build's three runs a day are over it and the
            // refresh job's one a day stays under.
            c.m_settings.m_vs.m_hideHistoryAverage = 2;
            JobServerViewConfiguration jsvc = ServersFixture.Register(c, new SQLServerLogin("SQLDEV02"));

            // Three failed runs a day for five days: one all-day summary a day instead of bars.
            JobViewConfiguration nightly = jsvc.FindJobViewConfiguration("Nightly schema build");
            Assert.Empty(nightly.m_historicAppts);
            // Range(8, 5) gives the 8th to the 12th of December, one summary each.
            Assert.Equal(Enumerable.Range(8, 5).Select(d => new DateTime(2026, 12, d)),
                nightly.m_allDayHistoricAppts.Select(a => a.StartDateTime).OrderBy(d => d));
            Assert.All(nightly.m_allDayHistoricAppts, a =>
            {
                AllDayHistoricalEvent e = (AllDayHistoricalEvent)a.Tag;
                Assert.True(a.AllDayEvent);
                Assert.Equal(new[] { 0, 3, 3 }, new[] { e.m_iSuccessfulCount, e.m_iFailureCount, e.m_iTotalCount });
            });
            // One run a day stays below the setting: a bar per run.
            Assert.Equal(2, jsvc.FindJobViewConfiguration("Refresh SalesDev from production").m_historicAppts.Count);
        }

        [Fact]
        public void RefreshFollowsChangesMadeOnTheServer()
        {
            SQLjmContext c = ServersFixture.NewContext();
            JobServerViewConfiguration jsvc = ServersFixture.Register(c, new SQLServerLogin("SCRATCH"), false);
            try
            {
                ManualResetEvent done = new ManualResetEvent(false);
                // The handler runs after every pass; it sets done only once all three changes
                // show, so passes that ran before the changes reached the server are ignored.
                c.m_jam.m_refreshCompleted += delegate(JobServerViewConfiguration s)
                {
                    JobViewConfiguration snapshot = s.FindJobViewConfiguration("Reports snapshot");
                    if (s.FindJobViewConfiguration("Rebuild cache") != null && s.FindJobViewConfiguration("Clean temp files") == null
                        && snapshot.m_appts.Count == 1 && snapshot.m_appts[0].StartDateTime.TimeOfDay == new TimeSpan(7, 0, 0))
                    {
                        done.Set();
                    }
                };
                // Elsewhere: a schedule moves from 06:00 to 07:00, a job goes and another comes.
                JobServer js = new Server(new ServerConnection("SCRATCH")).JobServer;
                JobSchedule daily = js.Jobs["Reports snapshot"].JobSchedules[0];
                daily.ActiveStartTimeOfDay = new TimeSpan(7, 0, 0);
                daily.Alter();
                js.Jobs["Clean temp files"].Drop();
                new Job(js, "Rebuild cache").Create();
                jsvc.RefreshNow();
                Assert.True(done.WaitOne(60000), "the refresh did not follow the changes");
            }
            finally
            {
                jsvc.StopLoading();
            }
        }

        [Fact]
        public void PauseAskedDuringAPassHoldsTheNextOne()
        {
            SQLjmContext c = ServersFixture.NewContext();
            JobServerViewConfiguration jsvc = ServersFixture.Register(c, new SQLServerLogin("SQLDEV02"), false);
            try
            {
                // The jobs' histories are held elsewhere for 2 s, so the pass reading them is slow.
                ManualResetEvent held = new ManualResetEvent(false);
                // A mutex may only be released by the thread that took it, so one thread takes
                // every history's mutex, signals, then releases them all after 2 s.
                new Thread(delegate()
                {
                    JobHistory[] hs = jsvc.m_jobViews.Select(j => j.GetCompleteJobHistory()).ToArray();
                    Array.ForEach(hs, h => h.m_editingHistory.WaitOne());
                    held.Set();
                    Thread.Sleep(2000);
                    Array.ForEach(hs, h => h.m_editingHistory.ReleaseMutex());
                }).Start();
                // RefreshNow only after every mutex is held, so the pass it starts is sure to
                // block on them.
                held.WaitOne();
                jsvc.RefreshNow();
                Assert.True(SpinWait.SpinUntil(jsvc.IsRefreshing, 2000), "no pass started");
                // Asked while that pass is blocked; once it returns, the pass count read next must
                // not change while paused.
                jsvc.PauseRefreshingAndWait();
                int passes = jsvc.m_iRefreshCount;
                jsvc.RefreshNow();
                Thread.Sleep(1500);
                Assert.True(jsvc.IsPaused());
                Assert.Equal(passes, jsvc.m_iRefreshCount);
            }
            finally
            {
                jsvc.ReleasePausedRefreshing();
                jsvc.StopLoading();
            }
        }

        [Fact]
        public void UnknownServerIsRegisteredAsNotFound()
        {
            SQLjmContext c = ServersFixture.NewContext();
            SQLServerLogin sl = new SQLServerLogin("NOSUCHSERVER");
            // GetRealName gives an empty string for a name it cannot resolve.
            Assert.Equal("", sl.GetRealName());
            JobServerViewConfiguration jsvc = ServersFixture.Register(c, sl);

            Assert.Equal(JobStatus.ServiceUnknown, jsvc.GetStatus());
            Assert.Empty(jsvc.m_jobViews);
            Assert.False(jsvc.IsHistoryLoaded());
            // The server stays registered, with the empty real name kept as its pair's second
            // string.
            Assert.Equal("", c.m_settings.GetRegisteredServersPairList().Single().m_str2);
        }
    }
}
