/*
 * Exercises the main window end to end: each test copies one or more example server files into the
 * fixture's folder under fresh names, opens the window on them through ConsoleHarness, clicks
 * tools, drags or raises day-view events as a user would, and then checks two sides. The server
 * side is read through a separate SMO connection from OnServer, and the view side through the tree
 * nodes and calendar appointments. Edits reach the view only on a later refresh pass, so those
 * checks poll with ConsoleHarness.WaitFor. Unreachable hides a server file during a change to
 * prove that a failing edit leaves refreshing running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTree;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>The jobs of the main window, each through its tool as a user clicks it.</summary>
    [Collection("Servers")]
    public class ConsoleTests
    {
        /// <summary>
        /// Shared by every test of the class and taken with Interlocked, so parallel tests never
        /// build the same server name or the same added job name.
        /// </summary>
        private static int ms_copies;
        /// <summary>
        /// The collection fixture is shared across the "Servers" collection. Its Folder holds the
        /// server files the tests write, rename and restore.
        /// </summary>
        private readonly ServersFixture m_servers;

        public ConsoleTests(ServersFixture servers)
        {
            // xUnit injects the fixture, so this class never creates or disposes it.
            m_servers = servers;
        }

        /// <summary>A fresh copy of an example server under a new name, for one test to change.</summary>
        private string Copy(string file, string nameAndAliases)
        {
            // Each call takes the next counter value, so the first copy in a run is CON1, the next
            // CON2, and so on, whichever example file it comes from.
            string name = "CON" + Interlocked.Increment(ref ms_copies);
            // The example files sit somewhere above the build output. The loop climbs one folder
            // at a time from here until a folder contains stubs/Smo/servers.
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(d, "stubs", "Smo", "servers")))
            {
                // The trailing separator is trimmed first, because otherwise GetDirectoryName
                // would return the same folder and the loop would not climb.
                d = Path.GetDirectoryName(d.TrimEnd(Path.DirectorySeparatorChar));
            }
            // The copy replaces the example's whole name attribute, its aliases included, with the
            // fresh name. Without this, aliases such as "(local)" or "dev" would still resolve to
            // a server other tests change.
            File.WriteAllText(Path.Combine(m_servers.Folder, name + ".xml"),
                File.ReadAllText(Path.Combine(d, "stubs", "Smo", "servers", file)).Replace(nameAndAliases, "name=\"" + name + "\""));
            // Tests pass this name both to the harness and to OnServer, so the view and the direct
            // checks address the same copy.
            return name;
        }

        /// <summary>
        /// The development example holds the three jobs most tests use: "Nightly schema build",
        /// "Refresh SalesDev from production" and "Smoke test".
        /// </summary>
        private string Dev()
        {
            // The search string has to match the example file's attribute text exactly, or Replace
            // leaves the original name in place.
            return Copy("SQLDEV02.xml", "name=\"SQLDEV02\" aliases=\"(local);dev\"");
        }

        /// <summary>
        /// The QA example has two jobs, as RegisterAndUnregisterAServer and ChangeTheLoginOfAServer
        /// count. Its name holds an instance part after a backslash.
        /// </summary>
        private string Qa()
        {
            return Copy("SQLQA03_REPORTS.xml", "name=\"SQLQA03\\REPORTS\" aliases=\"qa\"");
        }

        /// <summary>
        /// The production example is opened with an SQL login in the tests below.
        /// </summary>
        private string Prod()
        {
            return Copy("SQLPROD01.xml", "name=\"SQLPROD01\" aliases=\"prod;sqlprod01.corp.example\"");
        }

        private static JobServer OnServer(string name)
        {
            // A new SMO connection is built on each call. Asserts made through it see what the
            // server holds now, not what the console has cached.
            return new Server(new ServerConnection(name)).JobServer;
        }

        /// <summary>The calendar's appointments of a job that are not removed.</summary>
        private static Appointment[] InCalendar(ConsoleHarness h, JobViewConfiguration jvc)
        {
            // Appointments of every kind are matched here, scheduled, historic and running alike,
            // as long as their tag's job view is this one. Removed ones are left out because the
            // calendar keeps them in its collection.
            return h.Context.m_uci.Appointments.Cast<Appointment>()
                .Where(a => !a.IsRemoved && ((JobContext)a.Tag).m_jvc == jvc).ToArray();
        }

        /// <summary>
        /// The harness constructor only returns once every server is synced. The asserts can
        /// therefore run without waiting.
        /// </summary>
        [Fact]
        public void StartShowsServersJobsAndRuns()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                JobServerViewConfiguration jsvc = h.Server(dev);
                // Node 0 under the root is the first registered server, which is the only one
                // here.
                UltraTreeNode server = h.Tree.Nodes[0].Nodes[0];
                Assert.Equal(dev, server.Text);
                // The tree lists the jobs in the same order as the server view's m_jobViews.
                Assert.Equal(jsvc.m_jobViews.Select(j => j.m_Name), server.Nodes.Cast<UltraTreeNode>().Select(n => n.Text));
                // Status icons and tooltips follow the job status; a failed job marks its server.
                UltraTreeNode nightly = h.Node(jsvc.FindJobViewConfiguration("Nightly schema build"));
                // A node's DataKey holds its status as an int. The node's image index uses the
                // same number, so both compare against the cast enum.
                Assert.Equal((int)JobStatus.Failed, nightly.DataKey);
                Assert.Equal((int)JobStatus.Failed, nightly.Override.NodeAppearance.Image);
                Assert.Equal((int)JobStatus.ServiceFailed, server.DataKey);
                // Each schedule and past run of the job views is in the calendar, in the server's lane.
                JobViewConfiguration refresh = jsvc.FindJobViewConfiguration("Refresh SalesDev from production");
                // Both sides are sorted by context ID, so the check ignores order. Hidden
                // appointments are excluded from the calendar side, and all-day historic ones are
                // not on the left side.
                Assert.Equal(refresh.m_appts.Concat(refresh.m_historicAppts).Select(a => ((JobContext)a.Tag).m_jobContextID).OrderBy(x => x),
                    InCalendar(h, refresh).Where(a => a.Visible).Select(a => ((JobContext)a.Tag).m_jobContextID).OrderBy(x => x));
                // The server's owner is looked up by its name. Owners[dev] is the lane that the
                // harness created for this server.
                Assert.All(InCalendar(h, refresh), a => Assert.Same(h.Context.m_uci.Owners[dev], a.Owner));
            }
        }

        [Fact]
        public void RegisterAndUnregisterAServer()
        {
            string dev = Dev();
            string qa = Qa();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // The duplicate warning's text is captured here and asserted once the click has
                // returned.
                string message = null;
                // Two names, the second the same server again: it is registered once.
                h.Click("Register Server", null, f =>
                {
                    // The same answer serves two dialogs in turn. The wizard gets filled in, and
                    // any other modal form is taken to be the message box about the duplicate.
                    if (f is SQLjm.Wizard_Pages.RegisterServerWizard)
                    {
                        // The second name differs only in case, so the console has to treat server
                        // names without regard to case.
                        ConsoleHarness.Find<TextBox>(f, "tbServers").Text = qa + ";" + qa.ToLower();
                        ConsoleHarness.Find<Button>(f, "bnNext").PerformClick();
                        // Finish opens the duplicate message from inside the wizard. The harness
                        // timer hands that box to this answer as a new form.
                        ConsoleHarness.Find<Button>(f, "bnFinish").PerformClick();
                    }
                    else
                    {
                        message = f.Text;
                        f.DialogResult = DialogResult.OK;
                    }
                });
                Assert.Equal("Server already registered.", message);
                // Only one entry is added for the two names typed, and it goes after the existing
                // server.
                Assert.Equal(new[] { dev, qa }, h.Context.m_settings.GetRegisteredServersList());
                JobServerViewConfiguration jsvc = h.Server(qa);
                ConsoleHarness.WaitFor(() => h.Synced(jsvc), "the new server's jobs");
                // The QA example's two jobs show under the new server node.
                Assert.Equal(2, h.Node(jsvc).Nodes.Count);
                // Runs are grouped by an owner whose key is the server name.
                Assert.NotEmpty(h.Context.m_uci.Appointments.Cast<Appointment>().Where(a => !a.IsRemoved && a.Owner.Key == qa));

                h.Menu(h.Node(jsvc));
                // Unregistering asks for confirmation, and Yes accepts it.
                h.Click("Unregister", null, ConsoleHarness.Yes);
                Assert.Null(h.Node(jsvc));
                Assert.Null(h.Server(qa));
                Assert.Equal(new[] { dev }, h.Context.m_settings.GetRegisteredServersList());
                // What is left of its runs is in its lane, which is hidden.
                Assert.All(h.Context.m_uci.Appointments.Cast<Appointment>().Where(a => !a.IsRemoved && a.Owner.Key == qa),
                    a => Assert.False(a.Owner.Visible));
            }
        }

        [Fact]
        public void ChangeTheLoginOfAServer()
        {
            string qa = Qa();
            // The wrong password means the login fails. The harness still returns, because Synced
            // accepts a ServiceUnknown server without looking at the calendar.
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(qa, "sa", "wrong")))
            {
                JobServerViewConfiguration jsvc = h.Server(qa);
                Assert.Equal(JobStatus.ServiceUnknown, jsvc.GetStatus());
                // A server that can't be reached offers only the login and unregistering.
                h.Menu(h.Node(jsvc));
                // Sorting makes the check independent of menu order, and exactly these two keys
                // must be visible.
                Assert.Equal(new[] { "ChangeLogin", "Unregister" }, h.Shown().OrderBy(k => k));
                h.Click("ChangeLogin", null, f =>
                {
                    // The dialog opens on the registered login's kind, which is an SQL login here,
                    // so only the password needs changing.
                    Assert.True(ConsoleHarness.Find<RadioButton>(f, "rbSqlLogin").Checked);
                    ConsoleHarness.Find<TextBox>(f, "tbPassword").Text = "qa-sa";
                    ConsoleHarness.Find<Button>(f, "bnOK").PerformClick();
                });
                // The new password is saved in the settings before any reload. Index 0 is the only
                // registered server.
                Assert.Equal("qa-sa", h.Context.m_settings.m_serverConfigurations[0].m_login.m_password);
                // The jobs reload with the new login. Waiting for both count and sync ensures that
                // the tree and calendar have caught up as well.
                ConsoleHarness.WaitFor(() => jsvc.m_jobViews.Count == 2 && h.Synced(jsvc), "the jobs with the new login");
                // A reachable server whose agent is not running reports ServiceStopped.
                Assert.Equal(JobStatus.ServiceStopped, jsvc.GetStatus());
            }
        }

        [Fact]
        public void StartAndStopTheAgent()
        {
            string qa = Qa();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(qa)))
            {
                JobServerViewConfiguration jsvc = h.Server(qa);
                UltraTreeNode node = h.Node(jsvc);
                // At the start the QA agent is stopped, which the node draws in red.
                Assert.Equal(Color.Red, node.Override.NodeAppearance.ForeColor);
                h.Menu(node);
                Assert.DoesNotContain("Stop Agent", h.Shown());
                // Start Agent needs no answer. The check right after the click means the agent
                // starts before the click returns.
                h.Click("Start Agent");
                Assert.True(SQLJmSupport.IsAgentRunning(OnServer(qa)));
                Assert.Equal(JobStatus.ServiceSuccess, jsvc.GetStatus());

                h.Menu(node);
                Assert.DoesNotContain("Start Agent", h.Shown());
                // Stopping asks for confirmation first, and Yes confirms.
                h.Click("Stop Agent", null, ConsoleHarness.Yes);
                // Both checks run as soon as the click returns, with no wait. The server is
                // checked through a fresh connection, and the view's status is checked as well.
                Assert.False(SQLJmSupport.IsAgentRunning(OnServer(qa)));
                Assert.Equal(JobStatus.ServiceStopped, jsvc.GetStatus());
            }
        }

        /// <summary>
        /// Returns only the job outcome rows, since step 0 is the outcome in SQL Server Agent
        /// history and the other rows are steps.
        /// </summary>
        private static JobHistoryEntry[] Outcomes(JobViewConfiguration jvc)
        {
            // The lock is taken on the same history object, so a pass holding that lock cannot
            // change the list during the copy.
            JobHistory jh = jvc.GetCompleteJobHistory();
            lock (jh)
            {
                try
                {
                    // ToArray can still throw if the list grows during the copy. The empty result
                    // that comes back then only makes a WaitFor condition false for one more
                    // round.
                    return jh.m_jobHistory.ToArray().Where(e => e.StepID == 0).ToArray();
                }
                catch (ArgumentException)
                {
                    // the refresh thread grew the list meanwhile
                    return new JobHistoryEntry[0];
                }
            }
        }

        [Fact]
        public void StartAJobAndSeeItsRun()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // Smoke test is short, so its run can be waited for.
                JobViewConfiguration smoke = h.Server(dev).FindJobViewConfiguration("Smoke test");
                // A snapshot taken before the click. A new run is then recognised by counts one
                // higher and by the appointment that is not in past.
                int before = Outcomes(smoke).Length;
                Appointment[] past = InCalendar(h, smoke);
                h.Menu(h.Node(smoke));
                // A job that is not running offers Start but not Stop.
                Assert.DoesNotContain("cmStop", h.Shown());
                h.Click("cmStart");
                // The run ends; its outcome comes back as history, a past run in the calendar and the job's status.
                ConsoleHarness.WaitFor(() => Outcomes(smoke).Length == before + 1 && InCalendar(h, smoke).Length == past.Length + 1
                    && Equals(h.Node(smoke).DataKey, (int)JobStatus.Success), "the run's history");
                // The newest outcome has the highest InstanceID. RunStatus 1 means succeeded in
                // SQL Server Agent history.
                JobHistoryEntry last = Outcomes(smoke).OrderBy(e => e.InstanceID).Last();
                Assert.Equal(1, last.RunStatus);
                Assert.True(DateTime.Now - last.RunDate < TimeSpan.FromMinutes(1));
                // Except against the snapshot leaves exactly the appointment that the run added.
                // Single fails if more than one was added or none was.
                Appointment run = InCalendar(h, smoke).Except(past).Single();
                Assert.IsType<HistoricalEvent>(run.Tag);
                // The past run is placed at the time the server recorded for it.
                Assert.Equal(last.RunDate, run.StartDateTime);
                Assert.True(run.Visible);
            }
        }

        [Fact]
        public void StopARunningJob()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // Eight seconds long.
                JobViewConfiguration refresh = h.Server(dev).FindJobViewConfiguration("Refresh SalesDev from production");
                int before = Outcomes(refresh).Length;
                h.Menu(h.Node(refresh));
                h.Click("cmStart");
                // Checked without waiting, so the status must change while the Start click is
                // handled.
                Assert.Equal(JobStatus.Running, refresh.GetStatus());
                // The running bar shows from the run's start.
                Appointment running = refresh.m_currentlyRunningAppt;
                Assert.True(running.Visible);
                Assert.True(DateTime.Now - running.StartDateTime < TimeSpan.FromMinutes(1));
                h.Menu(h.Node(refresh));
                // While the job runs, Start is no longer offered.
                Assert.DoesNotContain("cmStart", h.Shown());
                // Not confirmed: the job keeps running.
                h.Click("cmStop", null, f => f.DialogResult = DialogResult.No);
                // Still executing on the server, as seen through a direct connection.
                Assert.Equal(JobExecutionStatus.Executing, OnServer(dev).Jobs[refresh.m_Name].CurrentRunStatus);
                h.Menu(h.Node(refresh));
                // The menu is opened again because Click closes it after each tool.
                h.Click("cmStop", null, ConsoleHarness.Yes);
                ConsoleHarness.WaitFor(() => Outcomes(refresh).Length == before + 1 && Equals(h.Node(refresh).DataKey, (int)JobStatus.Cancelled),
                    "the cancelled run's history");
                // RunStatus 3 is the cancelled outcome in SQL Server Agent history. The newest
                // outcome is the one picked, by InstanceID.
                Assert.Equal(3, Outcomes(refresh).OrderBy(e => e.InstanceID).Last().RunStatus);
                // The same running bar that was shown at the start is hidden once the cancel is
                // seen.
                Assert.False(running.Visible);
            }
        }

        [Fact]
        public void EditAJobDeletedOnTheServer()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                JobServerViewConfiguration jsvc = h.Server(dev);
                JobViewConfiguration refresh = jsvc.FindJobViewConfiguration("Refresh SalesDev from production");
                // Deleted by another user before the next pass: the edit fails, and refreshing goes on.
                OnServer(dev).Jobs[refresh.m_Name].Drop();
                h.Menu(h.Node(refresh));
                // Record.Exception takes whatever the properties click throws. The test then only
                // asks that refreshing of the server is not left paused.
                Record.Exception(() => h.Click("cmProperties"));
                Assert.False(jsvc.IsPaused());
            }
        }

        [Fact]
        public void DisableAndEnableAJob()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                JobViewConfiguration refresh = h.Server(dev).FindJobViewConfiguration("Refresh SalesDev from production");
                // Before disabling, every past run of the job is visible. The check after the
                // disable compares against this.
                Assert.All(InCalendar(h, refresh).Where(a => a.Tag is HistoricalEvent), a => Assert.True(a.Visible));
                // Disabling asks first; No leaves the job as it was.
                h.Menu(h.Node(refresh));
                // An enabled job offers Disable but not Enable.
                Assert.DoesNotContain("cmEnable", h.Shown());
                h.Click("cmDisable", null, f => f.DialogResult = DialogResult.No);
                // No is answered, and the server still reports the job enabled.
                Assert.True(OnServer(dev).Jobs[refresh.m_Name].IsEnabled);

                h.Menu(h.Node(refresh));
                h.Click("cmDisable", null, ConsoleHarness.Yes);
                Assert.False(OnServer(dev).Jobs[refresh.m_Name].IsEnabled);
                // On the next pass the job shows as disabled and its scheduled runs are hidden; its past runs stay.
                Func<Appointment, bool> scheduled = a => !(a.Tag is HistoricalEvent) && !(a.Tag is RunningEvent);
                // The server changes at once, but the view follows only on a later pass. The flag,
                // the node's status and the hidden runs are therefore awaited together.
                ConsoleHarness.WaitFor(() => !refresh.m_isEnabled && Equals(h.Node(refresh).DataKey, (int)JobStatus.Disabled)
                    && InCalendar(h, refresh).Where(scheduled).All(a => !a.Visible), "the disabled job's runs hidden");
                Assert.All(InCalendar(h, refresh).Where(a => a.Tag is HistoricalEvent), a => Assert.True(a.Visible));

                h.Menu(h.Node(refresh));
                Assert.DoesNotContain("cmDisable", h.Shown());
                h.Click("cmEnable");
                Assert.True(OnServer(dev).Jobs[refresh.m_Name].IsEnabled);
                // Enable needs no confirmation. Waiting for two visible scheduled runs shows that
                // the next pass has put back what the disable hid.
                ConsoleHarness.WaitFor(() => refresh.m_isEnabled && InCalendar(h, refresh).Where(scheduled).Count(a => a.Visible) == 2, "the runs shown again");
            }
        }

        /// <summary>
        /// Runs a change with the server out of reach, as on a network failure: it fails. Once the
        /// server is back, the view follows the server again (a job added there shows).
        /// </summary>
        private void Unreachable(ConsoleHarness h, string server, Action change)
        {
            // the change starts between passes, as a user's click mostly does
            ConsoleHarness.WaitFor(() => !h.Server(server).IsRefreshing(), "the pass ending");
            // The fixture's servers are found by their files. With the file renamed, any call to
            // the server inside change fails.
            string file = Path.Combine(m_servers.Folder, server + ".xml");
            // This waits until the server is not refreshing, so the move cannot break a pass
            // already running. Only change is meant to meet the missing file.
            File.Move(file, file + ".away");
            try
            {
                // ThrowsAny accepts any exception type from the change. It fails if the change
                // returns normally.
                Assert.ThrowsAny<Exception>(change);
            }
            finally
            {
                // The file is restored in finally, so even a failed assert leaves the server in
                // place for the rest of the test.
                File.Move(file + ".away", file);
            }
            // The counter gives a job name that no other test or earlier call has used.
            string added = "Added " + Interlocked.Increment(ref ms_copies);
            // The job is created behind the console's back. Its appearance proves that passes run
            // again after the failure.
            new Job(OnServer(server), added).Create();
            // A 20 s limit, shorter than the default 60 s, because a live refresh shows a new job
            // within a few passes.
            ConsoleHarness.WaitFor(() => h.Server(server).FindJobViewConfiguration(added) != null, "the refresh going on", 20);
        }

        [Fact]
        public void DeleteAJob()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                JobServerViewConfiguration jsvc = h.Server(dev);
                JobViewConfiguration refresh = jsvc.FindJobViewConfiguration("Refresh SalesDev from production");
                h.Menu(h.Node(refresh));
                // Deletion is confirmed with Yes. The checks that follow run without waiting, so
                // the job leaves the server, the view and the tree while the click is handled.
                h.Click("cmDeleteJob", null, ConsoleHarness.Yes);
                Assert.False(OnServer(dev).Jobs.Contains(refresh.m_Name));
                Assert.Null(jsvc.FindJobViewConfiguration(refresh.m_Name));
                Assert.Null(h.Node(refresh));
                // Development had three jobs, so two remain.
                Assert.Equal(2, h.Node(jsvc).Nodes.Count);
                // The calendar's runs of the deleted job are cleared on a later pass.
                ConsoleHarness.WaitFor(() => InCalendar(h, refresh).All(a => !a.Visible), "the deleted job's runs gone");
                // Its schedules were its own: they went with it.
                Assert.Equal(new[] { 2, 4, 5 }, OnServer(dev).SharedSchedules.Cast<JobSchedule>().Select(s => s.ID).OrderBy(x => x));

                // A delete that fails, from the calendar or the tree, leaves refreshing on.
                JobViewConfiguration nightly = jsvc.FindJobViewConfiguration("Nightly schema build");
                // Any appointment of the job will do here, because deleting one deletes the whole
                // job.
                Appointment run = InCalendar(h, nightly).First();
                // The calendar path is called directly on the job manager, with the run and the
                // calendar.
                Unreachable(h, dev, () => h.Context.m_jam.DeleteJob(run, h.Context.m_uci));
                // The menu is opened before Unreachable, so that the click inside runs while the
                // server file is away.
                h.Menu(h.Node(nightly));
                Unreachable(h, dev, () => h.Click("cmDeleteJob", null, ConsoleHarness.Yes));
            }
        }

        [Fact]
        public void ViewAJobsHistory()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                JobViewConfiguration refresh = h.Server(dev).FindJobViewConfiguration("Refresh SalesDev from production");
                // The list is captured inside the answer and checked after the dialog is closed.
                // Its items stay readable after the dialog closes.
                ListView list = null;
                h.Menu(h.Node(refresh));
                h.Click("cmViewHistory", null, f =>
                {
                    list = ConsoleHarness.Find<ListView>(f, "lvHistory");
                    // The title and the count label are read while the dialog is open. A failing
                    // assert here makes Answering cancel the dialog and fail the test after the
                    // click.
                    Assert.Equal("Job History - " + refresh.m_Name, f.Text);
                    Assert.Equal("6 entries", ConsoleHarness.Find<Label>(f, "lbCount").Text);
                    // Close ends the dialog, so Answering does not have to cancel it.
                    f.Close();
                });
                // Newest run first, its outcome before its steps.
                Assert.Equal(new[] { "(Job outcome)", "2 Mask personal data", "1 Restore", "(Job outcome)" },
                    list.Items.Cast<ListViewItem>().Take(4).Select(i => i.SubItems[1].Text));
                // The first row's text is the newest run's date, in the current culture's format.
                // The expected value is formatted the same way.
                Assert.Equal(new DateTime(2026, 12, 11, 7, 30, 0).ToString(), list.Items[0].Text);
            }
        }

        private static bool Checked(ConsoleHarness h, string key)
        {
            // Reads the toolbar tool's checked state as the ribbon shows it. The cast fails if the
            // key is not a state button.
            return ((Infragistics.Win.UltraWinToolbars.StateButtonTool)h.Tools.Tools[key]).Checked;
        }

        [Fact]
        public void FiltersChooseWhichRunsShow()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // The refresh and nightly jobs give the two sides of the filter: successful past
                // runs and failed past runs.
                JobServerViewConfiguration jsvc = h.Server(dev);
                JobViewConfiguration refresh = jsvc.FindJobViewConfiguration("Refresh SalesDev from production");
                JobViewConfiguration nightly = jsvc.FindJobViewConfiguration("Nightly schema build");
                // Each call of shown reads the calendar again, so it reflects the filter chosen by
                // the click before it.
                UltraCalendarInfo uci = h.Context.m_uci;
                // The week of the example history (its runs are on fixed dates).
                DateTime monday = new DateTime(2026, 12, 7);
                // From Monday 00:00 to Saturday 00:00 covers Monday to Friday. An occurrence of a
                // recurring appointment takes its visibility from its root, hence the ?? fallback.
                Func<JobViewConfiguration, Appointment[]> shown = j => SQLJmSupport.GetAppointmentsInRange(uci, monday, monday.AddDays(5))
                    .Where(a => ((JobContext)a.Tag).m_jvc == j && (a.RecurringAppointmentRoot ?? a).Visible).ToArray();
                // The active day is set first, so that the WorkWeek click shows the week around
                // it.
                uci.ActiveDay = uci.GetDay(monday, true);
                h.Click("WorkWeek");
                // Only the failed runs: the nightly build's, none of the refresh's successful ones.
                h.Click("Failed Jobs");
                // Failed Jobs is on and All Jobs is off. The filters act like a radio group.
                Assert.True(Checked(h, "Failed Jobs"));
                Assert.False(Checked(h, "All Jobs"));
                Assert.Empty(shown(refresh));
                Assert.NotEmpty(shown(nightly));
                // Only the successful ones: the other way round. One filter at a time.
                h.Click("Successful Jobs");
                Assert.False(Checked(h, "Failed Jobs"));
                Assert.Empty(shown(nightly));
                // Wednesday and Friday at 07:30: with Monday at day 0, AddDays(2) is Wednesday and
                // AddDays(4) is Friday, each plus 7.5 h.
                Assert.Equal(new[] { monday.AddDays(2).AddHours(7.5), monday.AddDays(4).AddHours(7.5) }, shown(refresh).Select(a => a.StartDateTime));
                // All: both, and the single filters off; clicking All again does not turn it off.
                h.Click("All Jobs");
                // All Jobs is kept in the view settings as well as in the tool's state.
                Assert.True(h.Context.m_settings.m_vs.m_bShowAll);
                Assert.False(Checked(h, "Successful Jobs"));
                Assert.Equal(2, shown(refresh).Length);
                Assert.NotEmpty(shown(nightly));
                // A second click on All Jobs leaves it checked rather than clearing every filter.
                h.Click("All Jobs");
                Assert.True(Checked(h, "All Jobs"));
                Assert.NotEmpty(shown(nightly));

                // Next week: the scheduled runs, Mon, Wed and Fri (and maybe a first weekday of the
                // month), which a single filter hides.
                monday = Monday(DateTime.Today).AddDays(7);
                // Next week is always after today, so the calendar holds only scheduled runs
                // there.
                uci.ActiveDay = uci.GetDay(monday, true);
                h.Click("WorkWeek");
                // The range 3 to 4 allows for the extra first-weekday-of-the-month run that may
                // fall in that week.
                Assert.InRange(shown(refresh).Length, 3, 4);
                h.Click("Failed Jobs");
                // A single filter hides scheduled runs, since they have no outcome yet.
                Assert.Empty(shown(refresh));
            }
        }

        [Fact]
        public void TimeSlots()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // The five time-slot tools. After each click exactly one of them must be checked.
                string[] keys = { "1 Minute", "5 Minute", "15 Minute", "30 Minute", "1 Hour" };
                h.Click("5 Minute");
                // The click sets both the live day view and the saved view settings.
                Assert.Equal(TimeSlotInterval.FiveMinutes, h.Context.m_dayView.TimeSlotInterval);
                Assert.Equal(TimeSlotInterval.FiveMinutes, h.Context.m_settings.m_vs.m_timeSlot);
                Assert.Equal(new[] { "5 Minute" }, keys.Where(k => Checked(h, k)));
                h.Click("1 Hour");
                Assert.Equal(TimeSlotInterval.SixtyMinutes, h.Context.m_dayView.TimeSlotInterval);
                Assert.Equal(new[] { "1 Hour" }, keys.Where(k => Checked(h, k)));
                // also with the root of the tree selected
                h.Click("15 Minute", h.Tree.Nodes[0]);
                Assert.Equal(TimeSlotInterval.FifteenMinutes, h.Context.m_dayView.TimeSlotInterval);
            }
        }

        private static DateTime[] Range(ConsoleHarness h)
        {
            // The calendar must hold exactly one selected range, and only the day part of its ends
            // is compared.
            DateRange r = h.Context.m_uci.AlternateSelectedDateRanges.Cast<DateRange>().Single();
            return new[] { r.StartDate.Date, r.EndDate.Date };
        }

        private static DateTime Monday(DateTime d)
        {
            // Steps back to the Monday of d's week, with Sunday counted last. For a Sunday (0), (0
            // + 6) % 7 = 6 days back. For a Wednesday (3), (3 + 6) % 7 = 2 days back. A Monday
            // stays where it is.
            return d.AddDays(-(((int)d.DayOfWeek + 6) % 7));
        }

        [Fact]
        public void TodayDayAndWorkWeek()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                UltraCalendarInfo uci = h.Context.m_uci;
                // The Monday of this week minus 8 days is the Sunday of two weeks before it, which
                // is safely in the past.
                DateTime sunday = Monday(DateTime.Today).AddDays(-8);
                uci.ActiveDay = uci.GetDay(sunday, true);
                // A week is Monday to Friday; a Sunday belongs to the week before it.
                h.Click("WorkWeek");
                // That Sunday's work week runs from sunday - 6, a Monday, to sunday - 2, a Friday.
                Assert.Equal(new[] { sunday.AddDays(-6), sunday.AddDays(-2) }, Range(h));
                // A work week shows five day columns.
                Assert.Equal(5, h.Context.m_dayView.VisibleDays.Count);
                h.Click("Day");
                Assert.Equal(new[] { sunday, sunday }, Range(h));
                // Today follows the Day / Work week choice.
                h.Click("Today");
                Assert.Equal(new[] { DateTime.Today, DateTime.Today }, Range(h));
                Assert.Equal(DateTime.Today, uci.ActiveDay.Date);
                h.Click("WorkWeek");
                // The active day is moved away again, so the next Today click has to bring it
                // back.
                uci.ActiveDay = uci.GetDay(sunday, true);
                h.Click("Today");
                // In work-week mode, Today selects this week, Monday to Friday.
                Assert.Equal(new[] { Monday(DateTime.Today), Monday(DateTime.Today).AddDays(4) }, Range(h));

                // Days to come have only scheduled runs: showing one turns the filters back to All.
                h.Click("Failed Jobs");
                // A week ahead holds only scheduled runs. Showing it switches the filter back to
                // All, in the tool and in the settings alike.
                uci.ActiveDay = uci.GetDay(DateTime.Today.AddDays(7), true);
                h.Click("Day");
                Assert.True(Checked(h, "All Jobs"));
                Assert.True(h.Context.m_settings.m_vs.m_bShowAll);
                Assert.False(Checked(h, "Failed Jobs"));
            }
        }

        [Fact]
        public void DragAJobToAnotherServer()
        {
            string dev = Dev();
            string qa = Qa();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev), new SQLServerLogin(qa)))
            {
                // Each side's view is held, because both trees have to follow the drop.
                JobServerViewConfiguration source = h.Server(dev);
                JobServerViewConfiguration target = h.Server(qa);
                JobViewConfiguration smoke = source.FindJobViewConfiguration("Smoke test");
                JobViewConfiguration refresh = source.FindJobViewConfiguration("Refresh SalesDev from production");
                // No drop on the job's own server, even on another of its jobs; Shift moves, else it copies.
                Assert.Equal(DragDropEffects.None, h.Drag("DragOver", smoke, h.Node(refresh), false));
                Assert.Equal(DragDropEffects.Copy, h.Drag("DragOver", smoke, h.Node(target), false));
                // Shift is passed as key state 4 by the harness. Over any node of the other
                // server, that chooses Move.
                Assert.Equal(DragDropEffects.Move, h.Drag("DragOver", smoke, h.Node(target.m_jobViews[0]), true));

                // Not confirmed: nothing happens.
                h.Drag("DragDrop", smoke, h.Node(target), false, f => f.DialogResult = DialogResult.No);
                Assert.False(OnServer(qa).Jobs.Contains("Smoke test"));

                h.Drag("DragDrop", smoke, h.Node(target), false, ConsoleHarness.Yes);
                // Without Shift the drop copies. The job's step reaches the target, and the job
                // stays at the source.
                Assert.Equal("Ping", OnServer(qa).Jobs["Smoke test"].JobSteps[0].Name);
                Assert.True(OnServer(dev).Jobs.Contains("Smoke test"));

                // With Shift the drop moves. Steps and both schedules go to the target, and the
                // source loses the job.
                h.Drag("DragDrop", refresh, h.Node(target), true, ConsoleHarness.Yes);
                Job moved = OnServer(qa).Jobs[refresh.m_Name];
                Assert.Equal(new[] { "Mask personal data", "Restore" }, moved.JobSteps.Cast<JobStep>().Select(st => st.Name).OrderBy(n => n));
                Assert.Equal(2, moved.JobSchedules.Count);
                Assert.False(OnServer(dev).Jobs.Contains(refresh.m_Name));
                // Both trees follow.
                ConsoleHarness.WaitFor(() => target.FindJobViewConfiguration(refresh.m_Name) != null && target.FindJobViewConfiguration("Smoke test") != null
                    && source.FindJobViewConfiguration(refresh.m_Name) == null && h.Synced(target) && h.Synced(source), "the moved job in the tree");
                // QA's two jobs plus the copied and the moved one make four. Development's three
                // jobs minus the moved one leave two.
                Assert.Equal(4, h.Node(target).Nodes.Count);
                Assert.Equal(2, h.Node(source).Nodes.Count);
            }
        }

        [Fact]
        public void DragARunToAnotherTime()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // The next Mon/Wed/Fri 07:30 run, moved as the day view moves it to 10:00 the same day.
                DateTime day = RefreshDay(DateTime.Today);
                DateTime next = RefreshDay(day);
                // The run is taken while still at 07:30. Its start is changed first and the old
                // start is passed along, as the view does.
                Appointment run = Run(h, REFRESH, day.AddHours(7.5));
                run.StartDateTime = day.AddHours(10);
                // The job manager is called directly with the old start, the moved run and the
                // calendar.
                h.Context.m_jam.AppointmentMoved(day.AddHours(7.5), run, h.Context.m_uci);

                // That day's run is at 10:00 on the server and in the calendar; the others stay at 07:30.
                ConsoleHarness.WaitFor(() => Runs(h, REFRESH, day).SequenceEqual(new[] { day.AddHours(10) })
                    && Runs(h, REFRESH, next).SequenceEqual(new[] { next.AddHours(7.5) }), "the run at its new time");
                // A one-time schedule for that day at 10:00 now exists on the server.
                Assert.Contains(OnServer(dev).Jobs[REFRESH].JobSchedules.Cast<JobSchedule>(),
                    js => js.FrequencyTypes == FrequencyTypes.OneTime && js.ActiveStartDate.Date.Add(js.ActiveStartTimeOfDay) == day.AddHours(10));

                // A move that fails leaves refreshing on.
                run = Run(h, REFRESH, next.AddHours(7.5));
                run.StartDateTime = next.AddHours(10);
                // The next day's run is moved with the server out of reach. Unreachable then
                // checks that passes go on.
                Unreachable(h, dev, () => h.Context.m_jam.AppointmentMoved(next.AddHours(7.5), run, h.Context.m_uci));
            }
        }

        [Fact]
        public void DragAOneTimeRunToAnotherDay()
        {
            string prod = Prod();
            // Three days ahead at 19:00. The assert at the start of the harness block expects the
            // one-off run exactly there.
            DateTime at = DateTime.Today.AddDays(3).AddHours(19);
            // Only the schedule's date is changed, before the window opens, so the harness loads
            // the run already on that day.
            JobSchedule once = OnServer(prod).Jobs["Data migration (one-off)"].JobSchedules[0];
            once.ActiveStartDate = at.Date;
            once.Alter();
            // The production example is opened with an SQL login.
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(prod, "sa", "Pr0d-sa!2026")))
            {
                UltraCalendarInfo uci = h.Context.m_uci;
                JobViewConfiguration migration = h.Server(prod).FindJobViewConfiguration("Data migration (one-off)");
                // Only plain JobContext tags are matched here, so subclassed tags such as past
                // runs are left out.
                Func<DateTime[]> runs = () => InCalendar(h, migration).Where(a => a.Tag.GetType() == typeof(JobContext) && a.Visible)
                    .Select(a => a.StartDateTime).ToArray();
                Assert.Equal(new[] { at }, runs());
                Appointment run = InCalendar(h, migration).Single(a => a.StartDateTime == at);
                // 19:00 on the next day minus 11 h is 08:00 on the day after at.
                run.StartDateTime = at.AddDays(1).AddHours(-11);
                h.Context.m_jam.AppointmentMoved(at, run, uci);

                // The schedule is rewritten in place, so the job still has exactly one schedule,
                // now at the new moment.
                once = OnServer(prod).Jobs[migration.m_Name].JobSchedules.Cast<JobSchedule>().Single();
                Assert.Equal(at.AddDays(1).AddHours(-11), once.ActiveStartDate.Date.Add(once.ActiveStartTimeOfDay));
                ConsoleHarness.WaitFor(() => runs().SequenceEqual(new[] { at.AddDays(1).AddHours(-11) }), "the run on its new day");
            }
        }

        [Fact]
        public void DragAOneTimeRunToAnotherServerAndBack()
        {
            string prod = Prod();
            string dev = Dev();
            DateTime at = DateTime.Today.AddDays(3).AddHours(19);
            JobSchedule once = OnServer(prod).Jobs["Data migration (one-off)"].JobSchedules[0];
            once.ActiveStartDate = at.Date;
            once.Alter();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(prod, "sa", "Pr0d-sa!2026"), new SQLServerLogin(dev)))
            {
                // Each server's lane, used both as the drag target and as the filter in shown.
                Owner prodOwner = h.Server(prod).m_jobOwner, devOwner = h.Server(dev).m_jobOwner;
                // The run's day is made the shown day before dragging.
                ShowDay(h, at.Date);
                // The range ends one second before midnight, so runs of the next day are excluded.
                // All-day entries are excluded too.
                Func<Owner, Appointment[]> shown = o => SQLJmSupport.GetAppointmentsInRange(h.Context.m_uci, at.Date, at.Date.AddDays(1).AddSeconds(-1))
                    .Where(a => ((JobContext)a.Tag).m_jvc.m_Name == "Data migration (one-off)" && a.Visible && !a.AllDayEvent && a.Owner == o).ToArray();
                Func<Owner, DateTime[]> runs = o => shown(o).Select(a => a.StartDateTime).OrderBy(t => t).ToArray();
                // Copied to a server without the job: it gets the job and one run there.
                Assert.True(Drag(h, Run(h, "Data migration (one-off)", at), at, true, devOwner, ConsoleHarness.Yes));
                // The copy keeps its original in the production lane.
                ConsoleHarness.WaitFor(() => runs(devOwner).SequenceEqual(new[] { at }) && runs(prodOwner).SequenceEqual(new[] { at }), "the run copied");
                // and only one after a refresh pass
                ConsoleHarness.Pump(4000);
                Assert.Equal(new[] { at }, runs(devOwner));

                // Moved back half an hour later to the server that has the job: it shows there.
                Assert.True(Drag(h, shown(devOwner).Single(), at.AddMinutes(30), false, prodOwner, ConsoleHarness.Yes));
                // Production then has the original and the moved run, and development has none.
                ConsoleHarness.WaitFor(() => runs(prodOwner).SequenceEqual(new[] { at, at.AddMinutes(30) }) && runs(devOwner).Length == 0, "the run moved back");
            }
        }

        /// <summary>
        /// The Mon/Wed/Fri 07:30 job of the development example.
        /// </summary>
        private const string REFRESH = "Refresh SalesDev from production";

        /// <summary>The first day after the given one with a run of REFRESH (Mon, Wed and Fri at 07:30).</summary>
        private static DateTime RefreshDay(DateTime after)
        {
            // Checks the next seven days in order, so one of the three days is always found. For a
            // Friday it gives the Monday three days on; for a Monday it gives the Wednesday.
            return Enumerable.Range(1, 7).Select(i => after.AddDays(i))
                .First(d => d.DayOfWeek == DayOfWeek.Monday || d.DayOfWeek == DayOfWeek.Wednesday || d.DayOfWeek == DayOfWeek.Friday);
        }

        /// <summary>The day's visible runs of the job (not its all-day entry), as the day view shows them.</summary>
        private static DateTime[] Runs(ConsoleHarness h, string job, DateTime day)
        {
            // Runs of the job from the start of the day up to one second before midnight, sorted
            // by start.
            return SQLJmSupport.GetAppointmentsInRange(h.Context.m_uci, day, day.AddDays(1).AddSeconds(-1))
                .Where(a => ((JobContext)a.Tag).m_jvc.m_Name == job && !a.AllDayEvent && a.Visible)
                .Select(a => a.StartDateTime).OrderBy(t => t).ToArray();
        }

        private static Appointment Run(ConsoleHarness h, string job, DateTime at)
        {
            // The first visible timed run of the job that starts exactly at the given time. First
            // throws if there is none.
            return SQLJmSupport.GetAppointmentsInRange(h.Context.m_uci, at.Date, at.Date.AddDays(1).AddSeconds(-1))
                .First(a => ((JobContext)a.Tag).m_jvc.m_Name == job && !a.AllDayEvent && a.Visible && a.StartDateTime == at);
        }

        private static void ShowDay(ConsoleHarness h, DateTime day)
        {
            // The day is made active before the Day click, so the view switches to that day.
            h.Context.m_uci.ActiveDay = h.Context.m_uci.GetDay(day, true);
            h.Click("Day");
        }

        /// <summary>Raises the day view's event as the view raises it.</summary>
        private static void Raise(ConsoleHarness h, string name, EventArgs e)
        {
            ((Delegate)typeof(UltraDayView).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(h.Context.m_dayView))
                .DynamicInvoke(h.Context.m_dayView, e);
        }

        /// <summary>
        /// A drag of the run to a new start in the day view (a copy with Ctrl), into another server's
        /// column if given, as the view raises it on the release: BeforeAppointmentMoved, answering its
        /// question, and unless cancelled the run moved and AfterAppointmentMoved.
        /// </summary>
        private static bool Drag(ConsoleHarness h, Appointment run, DateTime to, bool copy, Owner toOwner = null, Action<Form> answer = null)
        {
            // The event arguments are filled through reflection with the same fields the view
            // would supply.
            AppointmentMoveEventArgs e = new AppointmentMoveEventArgs();
            Action<string, object> set = (name, value) => typeof(AppointmentMoveEventArgs).GetProperty(name).SetValue(e, value);
            set("Appointment", run);
            set("OldStart", run.StartDateTime);
            set("OldOwner", run.Owner);
            set("NewOwner", toOwner ?? run.Owner);
            set("Copy", copy);
            // Only this event is raised inside Answering, because the confirmation it may ask for
            // has to be answered.
            h.Answering(() => Raise(h, "BeforeAppointmentMoved", e), answer);
            // A cancelled move stops here, so the run keeps its start and owner and After is never
            // raised.
            if (e.Cancel) return false;
            // Start and owner change between the two events, as the view moves the appointment
            // before raising After.
            run.StartDateTime = to;
            run.Owner = e.NewOwner;
            // After is raised outside Answering, so a dialog it opened would not be answered.
            Raise(h, "AfterAppointmentMoved", e);
            return true;
        }

        [Fact]
        public void MoveTwoRunsOfOneDayOfAnEveryTwoHoursJob()
        {
            string prod = Prod();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(prod, "sa", "Pr0d-sa!2026")))
            {
                // A job that runs every two hours. The chosen day is in the future and shows only
                // scheduled runs.
                const string PURGE = "Purge staging tables";
                DateTime day = DateTime.Today.AddDays(2);
                ShowDay(h, day);
                // The first move splits the schedule: the day's runs become one-time schedules, which move as well.
                foreach (int hour in new[] { 10, 12 })
                {
                    // The first pass moves 10:00 to 10:30, which splits the schedule. The second
                    // moves 12:00 to 12:30, whose run is already a one-time schedule.
                    Assert.True(Drag(h, Run(h, PURGE, day.AddHours(hour)), day.AddHours(hour + 0.5), false), "the run at " + hour + ":00 moves");
                    // This waits until the old time is gone and the run at the new time is backed
                    // by a one-time schedule.
                    ConsoleHarness.WaitFor(() => !Runs(h, PURGE, day).Contains(day.AddHours(hour))
                        && ((JobContext)Run(h, PURGE, day.AddHours(hour + 0.5)).Tag).m_jobSchedule.FrequencyType == FrequencyTypes.OneTime, "the run at " + hour + ":30");
                }
                // Twelve runs: every even hour, except that 10 and 12 have become 10.5 and 12.5.
                double[] hours = { 0, 2, 4, 6, 8, 10.5, 12.5, 14, 16, 18, 20, 22 };
                // The calendar shows the twelve plus a second run at 02:00, thirteen in all.
                Assert.Equal(hours.Concat(new double[] { 2 }).OrderBy(x => x).Select(x => day.AddHours(x)), Runs(h, PURGE, day));
                // The server holds one one-time schedule for each of the twelve times of that day.
                Assert.Equal(hours.Select(x => TimeSpan.FromHours(x)), OnServer(prod).Jobs[PURGE].JobSchedules.Cast<JobSchedule>()
                    .Where(js => js.FrequencyTypes == FrequencyTypes.OneTime && js.ActiveStartDate == day).Select(js => js.ActiveStartTimeOfDay).OrderBy(t => t));
            }
        }

        [Fact]
        public void CopyAndDeleteOneRun()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // The next Mon/Wed/Fri run day after today.
                DateTime day = RefreshDay(DateTime.Today);
                DateTime next = RefreshDay(day);
                ShowDay(h, day);
                // A Ctrl-drag to 10:00 adds a one-time schedule; the run itself stays.
                Assert.True(Drag(h, Run(h, REFRESH, day.AddHours(7.5)), day.AddHours(10), true));
                ConsoleHarness.WaitFor(() => Runs(h, REFRESH, day).SequenceEqual(new[] { day.AddHours(7.5), day.AddHours(10) }), "the copied run");
                Assert.Contains(OnServer(dev).Jobs[REFRESH].JobSchedules.Cast<JobSchedule>(),
                    js => js.FrequencyTypes == FrequencyTypes.OneTime && js.ActiveStartDate == day && js.ActiveStartTimeOfDay == TimeSpan.FromHours(10));

                // Delete on the 07:30 run, confirmed: the copy and the next day's run stay.
                h.Answering(() => Raise(h, "BeforeAppointmentsDeleted", new CancelableAppointmentEventArgs(Run(h, REFRESH, day.AddHours(7.5)))), ConsoleHarness.Yes);
                ConsoleHarness.WaitFor(() => Runs(h, REFRESH, day).SequenceEqual(new[] { day.AddHours(10) }), "the run deleted");
                ShowDay(h, next);
                // The next run day still has its 07:30 run, so only one occurrence was removed.
                Assert.Equal(new[] { next.AddHours(7.5) }, Runs(h, REFRESH, next));
                // Removing the first occurrence moved the recurring schedule's start date past
                // that day.
                Assert.True(OnServer(dev).Jobs[REFRESH].JobSchedules["Mon, Wed, Fri at 07:30"].ActiveStartDate > day);

                // A delete or a copy that fails leaves refreshing on.
                Unreachable(h, dev, () => h.Context.m_jam.DeleteAppointmentInstance(Run(h, REFRESH, next.AddHours(7.5)), h.Context.m_uci));
                // The run is fetched again after the first Unreachable, since passes have run in
                // the meantime.
                Appointment run = Run(h, REFRESH, next.AddHours(7.5));
                run.StartDateTime = next.AddHours(10);
                // The copy path gets the old start and the run already moved to 10:00.
                Unreachable(h, dev, () => h.Context.m_jam.CopyAppointmentInstance(next.AddHours(7.5), run, h.Context.m_uci));
            }
        }

        [Fact]
        public void ConfigureTheAutoHideOfFastSchedules()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                DateTime day = DateTime.Today.AddDays(1);
                // Counts tomorrow's runs of the nightly job that come from a sub-day schedule.
                Func<int> hourly = () => SQLJmSupport.GetAppointmentsInRange(h.Context.m_uci, day, day.AddDays(1).AddSeconds(-1))
                    .Count(a => a.Tag is SubDayContext && ((JobContext)a.Tag).m_jvc.m_Name == "Nightly schema build");
                ShowDay(h, day);
                // At first these hourly runs are shown.
                Assert.True(hourly() > 0);
                // Hourly runs are hidden once the limit is over an hour; Cancel keeps the value.
                Action<string, bool> configure = (minutes, ok) => h.Click("Configure", null, f =>
                {
                    ConsoleHarness.Find<Control>(f, "umeAutoHide").Text = minutes;
                    // OK applies the value, while Cancel leaves the dialog by its result alone.
                    if (ok) Drive.Click(f, "bnOK_Click"); else f.DialogResult = DialogResult.Cancel;
                });
                configure("90", true);
                // The limit is kept in minutes in the view settings.
                Assert.Equal(90, h.Context.m_settings.m_vs.m_hideRecurringFasterThanMin);
                configure("10", false);
                // A cancelled edit leaves the stored value at 90.
                Assert.Equal(90, h.Context.m_settings.m_vs.m_hideRecurringFasterThanMin);
                // The day is shown again, so the view rebuilds with the new limit. At 90 min the
                // hourly schedule is faster than the limit.
                ShowDay(h, day);
                Assert.Equal(0, hourly());
            }
        }

        [Fact]
        public void UncheckAndCheckAJobInTheTree()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                JobViewConfiguration refresh = h.Server(dev).FindJobViewConfiguration("Refresh SalesDev from production");
                // Counted before unchecking, so re-checking must bring back exactly as many runs.
                int shown = InCalendar(h, refresh).Count(a => a.Visible);
                Assert.True(shown > 0);
                // Setting the node's check state directly has the effect of the user's tick.
                h.Node(refresh).CheckedState = CheckState.Unchecked;
                Assert.Empty(InCalendar(h, refresh).Where(a => a.Visible));
                h.Node(refresh).CheckedState = CheckState.Checked;
                Assert.Equal(shown, InCalendar(h, refresh).Count(a => a.Visible));
            }
        }

        /// <summary>The report calendar of the Print dialog's preview of the days from first to last.</summary>
        private static UltraCalendarInfo Print(ConsoleHarness h, DateTime first, DateTime last)
        {
            // The dialog is captured, so its print document can be read after the click returns.
            SQLjm.Printing.PrintSettingsDlg dlg = null;
            h.Click("Print", null, f =>
            {
                // Any other modal form is closed, and the answer returns early for it.
                if (!(f is SQLjm.Printing.PrintSettingsDlg))
                {
                    f.Close();
                    return;
                }
                dlg = (SQLjm.Printing.PrintSettingsDlg)f;
                // The date pickers set the days that the report covers.
                ConsoleHarness.Find<DateTimePicker>(f, "dtStartDate").Value = first;
                ConsoleHarness.Find<DateTimePicker>(f, "dtEndDate").Value = last;
                // Preview, in the dialog's own loop; this answer closes the preview too.
                f.BeginInvoke((Action)delegate
                {
                    Drive.Click(f, "btnPrintPreview_Click");
                    f.Close();
                });
            });
            // After the click returns, the dialog's print document still holds the report calendar
            // that the preview built.
            return Drive.Get<UltraSchedulePrintDocument>(dlg, "uspdJobs").CalendarInfo;
        }

        [Fact]
        public void PrintTheRunsOfEveryDayOfTheRange()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                // Tomorrow and the day after, so only scheduled runs are in the report.
                DateTime first = DateTime.Today.AddDays(1);
                // A two-day range, from first to first + 1.
                UltraCalendarInfo report = Print(h, first, first.AddDays(1));
                // The hourly runs of each day of the range, the last day's included.
                Assert.Equal(new[] { first, first.AddDays(1) }.SelectMany(d => Enumerable.Range(9, 8).Select(x => d.AddHours(x))),
                    report.Appointments.Cast<Appointment>().Where(a => a.Subject == "Nightly schema build").Select(a => a.StartDateTime).OrderBy(t => t));
            }
        }

        [Fact]
        public void PrintAScheduleOfEveryThirtySeconds()
        {
            string dev = Dev();
            // A schedule of every 30 seconds all day is added to Smoke test before the window
            // opens. That makes 2880 runs a day.
            JobSchedule js = new JobSchedule(OnServer(dev).Jobs["Smoke test"], "Every 30 seconds");
            js.FrequencyTypes = FrequencyTypes.Daily;
            js.FrequencyInterval = 1;
            js.FrequencySubDayTypes = FrequencySubDayTypes.Second;
            js.FrequencySubDayInterval = 30;
            // It starts yesterday, so today falls inside its active range.
            js.ActiveStartDate = DateTime.Today.AddDays(-1);
            js.ActiveEndTimeOfDay = new TimeSpan(23, 59, 59);
            js.Create();
            // Today's report, bounded: one that never ends building fails.
            Appointment[] report = null;
            // The whole harness runs on a pool thread, which becomes its UI thread. Wait bounds it
            // to 120 s instead of letting a report that never ends hold up the run.
            Assert.True(Task.Run(() =>
            {
                using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
                {
                    // The report array is filled inside the task and read after Wait returns true.
                    report = Print(h, DateTime.Today, DateTime.Today).Appointments.Cast<Appointment>().ToArray();
                }
            }).Wait(120000), "today's report within 2 minutes");
            // Too fast to draw, as in the day view: its all-day entry alone.
            Assert.Equal(new[] { "Recurring: Smoke test" }, report.Select(a => a.Subject).Where(n => n.EndsWith("Smoke test")));
        }
    }
}
