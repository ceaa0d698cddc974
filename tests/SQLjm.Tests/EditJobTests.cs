/*
 * Tests the job editing dialogs by driving them the way a user would and then checking what the
 * server holds on a fresh connection. Each test first gets its own server name from Drive.Dev,
 * which copies the SQLDEV02 definition under a new name. Drive.Run shows the dialog without a
 * modal loop, and the test sets private controls and calls click handlers by reflection. A timer
 * closes any modal form that opens in the meantime, and the test then fails. Describe turns a job
 * into text, so a job can be compared before and after an OK or a Cancel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using SQLjm.Job_Editing_Dialogs;
using Utility;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// Drives the job editing dialogs as a user does, shown without a modal loop: controls are set
    /// and the buttons' handlers called. A dialog the program would open modally from another one
    /// is driven on the object its caller hands it.
    /// </summary>
    internal static class Drive
    {
        /// <summary>
        /// Counts copies across all tests. It is raised with Interlocked, so tests running at the
        /// same time still get distinct names.
        /// </summary>
        private static int ms_copies;
        /// <summary>
        /// Instance members only, public or not. A static field or handler is not found, so
        /// GetField or GetMethod returns null and the caller throws NullReferenceException.
        /// </summary>
        private const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>A fresh copy of SQLDEV02 under a new name, for one test to change.</summary>
        public static string Dev(ServersFixture servers)
        {
            // The first call gives "ED1", the next "ED2".
            string name = "ED" + Interlocked.Increment(ref ms_copies);
            // The name and its aliases are replaced by the bare new name, so "(local)" and "dev"
            // stay with SQLDEV02 alone. If that exact attribute text is missing, the copy keeps
            // the SQLDEV02 name.
            File.WriteAllText(Path.Combine(servers.Folder, name + ".xml"), File.ReadAllText(Path.Combine(servers.Folder, "SQLDEV02.xml"))
                .Replace("name=\"SQLDEV02\" aliases=\"(local);dev\"", "name=\"" + name + "\""));
            return name;
        }

        /// <summary>What the server holds now, read on a new connection.</summary>
        public static JobServer OnServer(string name)
        {
            // A new Server on every call, so nothing cached in the objects the dialog edited
            // colours the result.
            return new Server(new ServerConnection(name)).JobServer;
        }

        public static T Get<T>(object o, string field)
        {
            // The cast throws InvalidCastException if the field holds another type.
            return (T)o.GetType().GetField(field, ANY).GetValue(o);
        }

        public static void Click(object o, string handler)
        {
            try
            {
                // Calls the handler as a click would, with the form as sender. This needs an
                // (object, EventArgs) signature.
                o.GetType().GetMethod(handler, ANY).Invoke(o, new object[] { o, EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper, so an assertion or exception inside the handler
                // reaches the test as itself.
                throw e.InnerException;
            }
        }

        public static void Pick(ComboBox combo, int value)
        {
            // Matches on m_iValue for the three item types. If no item has the value, First
            // throws. Any item of another type throws InvalidCastException on the last cast.
            combo.SelectedItem = combo.Items.Cast<object>().First(i =>
                i is IntString ? ((IntString)i).m_iValue == value : i is IntObject ? ((IntObject)i).m_iValue == value
                : ((IntStringObject)i).m_iValue == value);
        }

        public static void Pump()
        {
            // Five rounds of DoEvents with 5 ms sleeps, about 25 ms in all, let queued messages
            // and timer ticks run.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Shows the dialog, lets drive work on it and closes it. A message box or other modal
        /// window that opens meanwhile is closed at once and fails the test.
        /// </summary>
        public static void Run(Form f, Action drive)
        {
            List<string> boxes = new List<string>();
            // A Forms timer ticks on the UI thread, so it only fires while messages are pumped:
            // during Pump, or inside the message loop of a form shown modally.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                // Copied first, because ending a modal form can change OpenForms while it is being
                // enumerated.
                foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (o.Modal)
                    {
                        boxes.Add(o.Text);
                        // Setting DialogResult on a modal form ends its ShowDialog, so the handler
                        // that opened it carries on.
                        o.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            t.Start();
            try
            {
                f.Show();
                Pump();
                // Runs on the UI thread, between two pumps, so layout and Shown events have run
                // before and queued follow-ups run after.
                drive();
                Pump();
            }
            finally
            {
                // Both are disposed even when drive throws. The assert below is then skipped, and
                // drive's own exception is the one reported.
                t.Dispose();
                f.Dispose();
            }
            // The titles of any modal forms that were closed show in the failure message.
            Assert.Empty(boxes);
        }

        /// <summary>Brings a page of the dialog to the front, as a click on its tab does.</summary>
        public static void Tab(Form f, string page)
        {
            // Setting SelectedTab raises the same selection events a click on the tab does.
            Get<TabControl>(f, "tabPages").SelectedTab = Get<TabPage>(f, page);
            Pump();
        }

        /// <summary>Makes one step the selected one in the list, as a click on it does.</summary>
        public static void Select(ListView list, int index)
        {
            foreach (ListViewItem i in list.Items)
            {
                // All other items are deselected. An index outside the list leaves nothing
                // selected.
                i.Selected = i.Index == index;
            }
        }

        /// <summary>Makes a grid row the active and selected one, as a click on it does.</summary>
        public static void Select(DataGridView grid, string column, string value)
        {
            // Throws if no row has the value. The cell value must be a string or null.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[column].Value == value);
            // Uses the first visible cell, because CurrentCell cannot be set to a hidden one.
            grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            row.Selected = true;
        }

        /// <summary>A job's steps and schedules as one line each, to compare a job before and after.</summary>
        public static string Describe(Job j)
        {
            // The first line holds name, description and enabled flag. Steps are ordered by ID and
            // show their jumps. Schedules are sorted as text, so collection order does not matter.
            return j.Name + "|" + j.Description + "|" + j.IsEnabled + "\n"
                + string.Join("\n", j.JobSteps.Cast<JobStep>().OrderBy(s => s.ID).Select(s => s.ID + " " + s.Name + " " + s.SubSystem
                    + " " + s.Command + " " + s.OnSuccessAction + s.OnSuccessStep + " " + s.OnFailAction + s.OnFailStep))
                + "\n" + string.Join(",", j.JobSchedules.Cast<JobSchedule>().Select(s => s.ID + " " + s.Name).OrderBy(s => s));
        }
    }

    /// <summary>
    /// xUnit runs tests in this collection one at a time and hands them one shared ServersFixture.
    /// </summary>
    [Collection("Servers")]
    public class EditJobTests
    {
        private readonly ServersFixture m_servers;

        public EditJobTests(ServersFixture servers)
        {
            m_servers = servers;
        }

        [Fact]
        public void AddJob()
        {
            string srv = Drive.Dev(m_servers);
            // As Add Job does: a blank "New Job" made on the server, then its properties dialog.
            Job j = new Job(Drive.OnServer(srv), "New Job");
            j.Create();
            // Targets the job at the local server before the dialog opens.
            j.ApplyToTargetServer("(local)");
            EditJobDlg dlg = new EditJobDlg(j);
            Drive.Run(dlg, delegate
            {
                // The dialog must both rename the job and keep its JobID, as checked below.
                Drive.Get<TextBox>(dlg, "uteName").Text = "Load warehouse";
                // The trailing space must be trimmed on save.
                Drive.Get<TextBox>(dlg, "uteDescription").Text = "Loads the warehouse. ";
                Drive.Get<ComboBox>(dlg, "comboOwner").Text = "dev";
                // Set as text, not as a selected item.
                Drive.Get<ComboBox>(dlg, "comboCategory").Text = "Data Collector";
                Drive.Get<CheckBox>(dlg, "cbEnabled").Checked = false;
                Drive.Get<CheckBox>(dlg, "cbEmail").Checked = true;
                Drive.Get<ComboBox>(dlg, "comboEmailOperator").SelectedItem = "Developers";
                Drive.Pick(Drive.Get<ComboBox>(dlg, "comboEmailWhen"), (int)CompletionAction.Always);
                // Checked without an operator: nobody to page, so it saves as never.
                Drive.Get<CheckBox>(dlg, "cbPage").Checked = true;
                Drive.Get<CheckBox>(dlg, "cbEventLog").Checked = true;
                Drive.Pick(Drive.Get<ComboBox>(dlg, "comboEventLogWhen"), (int)CompletionAction.OnSuccess);
                Drive.Click(dlg, "bnOK_Click");
                // OK leaves a DialogResult of OK only when the save went through.
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            });

            JobServer js = Drive.OnServer(srv);
            // The old name is gone, so the job was renamed, not copied.
            Assert.False(js.Jobs.Contains("New Job"));
            Job added = js.Jobs["Load warehouse"];
            Assert.Equal(j.JobID, added.JobID);
            Assert.Equal("Loads the warehouse.", added.Description);
            Assert.Equal("dev", added.OwnerLoginName);
            Assert.Equal("Data Collector", added.Category);
            Assert.False(added.IsEnabled);
            Assert.Equal("Developers", added.OperatorToEmail);
            Assert.Equal(CompletionAction.Always, added.EmailLevel);
            Assert.Equal(CompletionAction.Never, added.PageLevel);
            Assert.Equal(CompletionAction.OnSuccess, added.EventLogLevel);
        }

        [Fact]
        public void EditJobDropsRemovedStepsAndSchedulesOnOK()
        {
            string srv = Drive.Dev(m_servers);
            Job j = Drive.OnServer(srv).Jobs["Nightly schema build"];
            EditJobDlg dlg = new EditJobDlg(j);
            Drive.Run(dlg, delegate
            {
                Drive.Get<TextBox>(dlg, "uteDescription").Text = "Builds the schema.";
                Drive.Tab(dlg, "tpSteps");
                ListView steps = Drive.Get<ListView>(dlg, "lvSteps");
                Assert.Equal(new[] { "Build", "Deploy" }, steps.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                // Index 1 is "Deploy".
                Drive.Select(steps, 1);
                Drive.Click(dlg, "bnStepDelete_Click");
                Assert.Equal(new[] { "Build" }, steps.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Drive.Tab(dlg, "tpSchedules");
                EditJobSchedulesUC page = Drive.Get<EditJobSchedulesUC>(dlg, "m_schedulesUC");
                Drive.Select(Drive.Get<DataGridView>(page, "ugSchedules"), "Name", "15th of every 2 months");
                Drive.Click(page, "bnDelete_Click");
                // Nothing reaches the server before OK.
                Assert.Equal(2, Drive.OnServer(srv).Jobs["Nightly schema build"].JobSteps.Count);
                Assert.Equal(3, Drive.OnServer(srv).Jobs["Nightly schema build"].JobSchedules.Count);
                Drive.Click(dlg, "bnOK_Click");
            });

            JobServer js = Drive.OnServer(srv);
            Job edited = js.Jobs["Nightly schema build"];
            Assert.Equal("Builds the schema.", edited.Description);
            Assert.Equal(new[] { "Build" }, edited.JobSteps.Cast<JobStep>().Select(s => s.Name));
            // Sorted by name, because the server's schedule order is not fixed.
            Assert.Equal(new[] { "Every other Thursday at 12:00", "Hourly, working hours" },
                edited.JobSchedules.Cast<JobSchedule>().Select(s => s.Name).OrderBy(n => n));
            // No other job used it, so the schedule is gone from the server.
            Assert.DoesNotContain("15th of every 2 months", js.SharedSchedules.Cast<JobSchedule>().Select(s => s.Name));
        }

        [Fact]
        public void RenameJob()
        {
            string srv = Drive.Dev(m_servers);
            Job j = Drive.OnServer(srv).Jobs["Smoke test"];
            string before = Drive.Describe(j);
            RenameJobDlg dlg = new RenameJobDlg(j);
            Drive.Run(dlg, delegate
            {
                // Leading and trailing spaces must be trimmed.
                Drive.Get<TextBox>(dlg, "uteName").Text = "  Smoke test (daily) ";
                Drive.Click(dlg, "bnOK_Click");
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            });
            // The Job object handed to the dialog is renamed as well, not only the server copy.
            Assert.Equal("Smoke test (daily)", j.Name);

            JobServer js = Drive.OnServer(srv);
            Assert.False(js.Jobs.Contains("Smoke test"));
            Job renamed = js.Jobs["Smoke test (daily)"];
            Assert.Equal(j.JobID, renamed.JobID);
            // Only the name changes. Steps, jumps and schedules are left as they were.
            Assert.Equal(before.Replace("Smoke test|", "Smoke test (daily)|"), Drive.Describe(renamed));
        }

        /// <summary>A job whose steps jump to each other: A fails to C, B fails back to A, C succeeds back to A.</summary>
        private static Job JumpingJob(string srv)
        {
            // Step IDs start at 1. A succeeds to B and fails to step 3, C. B succeeds to C and
            // fails to step 1, A. C succeeds to step 1 and otherwise quits with failure.
            Job j = new Job(Drive.OnServer(srv), "Jumps");
            j.Create();
            string[] names = { "A", "B", "C" };
            for (int i = 0; i < 3; i++)
            {
                JobStep s = new JobStep(j, names[i]);
                s.SubSystem = AgentSubSystem.TransactSql;
                s.DatabaseName = "master";
                s.Command = "PRINT '" + names[i] + "'";
                s.OnSuccessAction = i == 2 ? StepCompletionAction.GoToStep : StepCompletionAction.GoToNextStep;
                s.OnSuccessStep = i == 2 ? 1 : 0;
                s.OnFailAction = i == 0 ? StepCompletionAction.GoToStep : i == 1 ? StepCompletionAction.GoToStep : StepCompletionAction.QuitWithFailure;
                s.OnFailStep = i == 0 ? 3 : i == 1 ? 1 : 0;
                s.Create();
            }
            // Read again, so the returned job carries the steps just made.
            return Drive.OnServer(srv).Jobs["Jumps"];
        }

        [Fact]
        public void CancelLeavesTheJobAsItWas()
        {
            string srv = Drive.Dev(m_servers);
            Job j = JumpingJob(srv);
            // Attaches an existing shared schedule by its ID.
            j.AddSharedSchedule(3);
            // Read again, so the dialog starts from a job whose schedule list includes the added
            // one.
            j = Drive.OnServer(srv).Jobs["Jumps"];
            string before = Drive.Describe(j);
            EditJobDlg dlg = new EditJobDlg(j);
            Drive.Run(dlg, delegate
            {
                Drive.Get<TextBox>(dlg, "uteName").Text = "Jumps renamed";
                Drive.Get<TextBox>(dlg, "uteDescription").Text = "changed";
                Drive.Tab(dlg, "tpSteps");
                ListView steps = Drive.Get<ListView>(dlg, "lvSteps");
                // Index 2 is C, the target of A's failure jump. The dialog has to accept deleting
                // a step that another step jumps to.
                Drive.Select(steps, 2);
                Drive.Click(dlg, "bnStepDelete_Click");
                Assert.Equal(new[] { "A", "B" }, steps.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Drive.Tab(dlg, "tpSchedules");
                EditJobSchedulesUC page = Drive.Get<EditJobSchedulesUC>(dlg, "m_schedulesUC");
                Drive.Select(Drive.Get<DataGridView>(page, "ugSchedules"), "Name", "Mon, Wed, Fri at 07:30");
                Drive.Click(page, "bnDelete_Click");
                // Closes without OK, so every change above must be discarded. Run then disposes
                // the dialog.
                dlg.Close();
            });
            // The compared text covers name, description, steps with their jumps, and schedules.
            Assert.Equal(before, Drive.Describe(Drive.OnServer(srv).Jobs["Jumps"]));
        }
    }
}
