/*
 * Drives the step, alert, operator, shared-schedule and job dialogs against a live server. Each
 * test edits one object and reads it back through a fresh Drive.OnServer lookup. Steps are first
 * created by NewStep and then edited by EditStep, which fills the General page, switches to the
 * Advanced tab, fills that page and clicks OK. The test then calls Alter, as the job dialog does
 * for a new step. Existing alerts also wait for an explicit Alter, while a new alert and an edited
 * operator are on the server as soon as their dialog's OK returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using SQLjm.Job_Editing_Dialogs;
using Utility;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// Steps, alerts, operators and shared schedules of a job, each through its dialog and read
    /// back from the server.
    /// </summary>
    [Collection("Servers")]
    public class EditStepAlertTests
    {
        /// <summary>
        /// The job that most tests edit. Its current steps and schedules fix the IDs the assertions
        /// expect, such as ID 3 for the next new step.
        /// </summary>
        private const string REFRESH = "Refresh SalesDev from production";
        private readonly string m_srv;

        public EditStepAlertTests(ServersFixture servers)
        {
            m_srv = Drive.Dev(servers);
        }

        /// <summary>
        /// FindStringExact gives -1 when no item matches. The assertion stops the test at that
        /// point instead of letting -1 clear the selection.
        /// </summary>
        private static void Choose(ComboBox combo, string text)
        {
            combo.SelectedIndex = combo.FindStringExact(text);
            Assert.NotEqual(-1, combo.SelectedIndex);
        }

        /// <summary>A new step as the Steps page's New makes it: T-SQL in master, created at once.</summary>
        private JobStep NewStep(Job j)
        {
            // Created before the dialog opens, so the step already has the ID that Saved and the
            // later Alter use.
            JobStep step = new JobStep(j, "New step");
            step.SubSystem = AgentSubSystem.TransactSql;
            step.DatabaseName = "master";
            step.Command = "";
            step.OnSuccessAction = StepCompletionAction.GoToNextStep;
            step.OnFailAction = StepCompletionAction.QuitWithFailure;
            step.Create();
            return step;
        }

        /// <summary>The step dialog on both pages: general values, then advanced ones, then OK.</summary>
        private static void EditStep(JobStep step, List<JobStep> toDrop, Action<EditJobStepGeneralUC> general, Action<EditJobStepAdvancedUC> advanced)
        {
            // toDrop goes to the dialog. In TransactSqlStep, the steps in it are left out of the
            // go-to-step targets.
            EditJobStepDlg dlg = new EditJobStepDlg(step, toDrop);
            Drive.Run(dlg, delegate
            {
                EditJobStepGeneralUC g = Drive.Get<EditJobStepGeneralUC>(dlg, "m_generalUC");
                general(g);
                // The advanced callback runs only after tpAdvanced is selected, the point at which
                // a user reaches that page.
                Drive.Tab(dlg, "tpAdvanced");
                advanced(Drive.Get<EditJobStepAdvancedUC>(dlg, "m_advancedUC"));
                Drive.Click(dlg, "bnOK_Click");
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            });
        }

        /// <summary>
        /// Single fails the test unless exactly one step of the named job has this ID.
        /// </summary>
        private JobStep Saved(string job, int id)
        {
            return Drive.OnServer(m_srv).Jobs[job].JobSteps.Cast<JobStep>().Single(s => s.ID == id);
        }

        [Fact]
        public void TransactSqlStep()
        {
            Job j = Drive.OnServer(m_srv).Jobs[REFRESH];
            // The new step gets ID 3, after the job's two existing steps, and that is the ID read
            // back below.
            JobStep step = NewStep(j);
            // Step 2 waits to be dropped: neither it nor the step itself is a jump target.
            EditStep(step, new List<JobStep> { j.JobSteps.Cast<JobStep>().Single(x => x.ID == 2) }, g =>
            {
                Drive.Get<TextBox>(g, "uteStepName").Text = "Count orders";
                TransactSQLUC page = Drive.Get<TransactSQLUC>(g, "m_transactSQLUC");
                Choose(Drive.Get<ComboBox>(page, "comboDatabases"), "SalesDev");
                // The trailing newline typed here is absent from the saved command, which is
                // compared exactly below.
                Drive.Get<TextBox>(page, "seTSQL").Text = "SELECT COUNT(*) FROM dbo.Orders\n";
            }, a =>
            {
                ComboBox success = Drive.Get<ComboBox>(a, "comboSuccessAction");
                // The success combo offers the three plain actions plus an item valued -1. Picking
                // it saves GoToStep with OnSuccessStep 1, the only step left as a target.
                Assert.Equal(new[] { (int)StepCompletionAction.GoToNextStep, (int)StepCompletionAction.QuitWithSuccess,
                    (int)StepCompletionAction.QuitWithFailure, -1 }, success.Items.Cast<IntStringObject>().Select(i => i.m_iValue));
                Drive.Pick(success, -1);
                Drive.Pick(Drive.Get<ComboBox>(a, "comboFailureAction"), (int)StepCompletionAction.QuitWithSuccess);
                // Retry count and interval are typed as text and saved as 3 and 5.
                Drive.Get<TextBox>(a, "umeRetryAttemps").Text = "3";
                Drive.Get<TextBox>(a, "umeRetryInterval").Text = "5";
                // Append checked, then log-to-table unchecked: neither is saved.
                TransactSQLAdvancedUC options = Drive.Get<TransactSQLAdvancedUC>(a, "m_transactSQLAdvancedUC");
                Drive.Get<CheckBox>(options, "cbLogToTable").Checked = true;
                Drive.Get<CheckBox>(options, "cbAppendToTable").Checked = true;
                Drive.Get<CheckBox>(options, "cbLogToTable").Checked = false;
            });
            // What the job dialog's OK does with a new step.
            step.Alter();

            JobStep s = Saved(REFRESH, 3);
            Assert.Equal("Count orders", s.Name);
            Assert.Equal(AgentSubSystem.TransactSql, s.SubSystem);
            Assert.Equal("SalesDev", s.DatabaseName);
            Assert.Equal("SELECT COUNT(*) FROM dbo.Orders", s.Command);
            Assert.Equal(StepCompletionAction.GoToStep, s.OnSuccessAction);
            Assert.Equal(1, s.OnSuccessStep);
            Assert.Equal(StepCompletionAction.QuitWithSuccess, s.OnFailAction);
            Assert.Equal(3, s.RetryAttempts);
            Assert.Equal(5, s.RetryInterval);
            // Masking with both table-log flags checks that neither is set, whatever other flags
            // the step has.
            Assert.Equal((JobStepFlags)0, s.JobStepFlags & (JobStepFlags.LogToTableWithOverwrite | JobStepFlags.AppendToTableLog));
        }

        [Fact]
        public void StepNameAlreadyTaken()
        {
            // Renaming to Restore, a name the job already uses, makes the server refuse the save.
            JobStep step = NewStep(Drive.OnServer(m_srv).Jobs[REFRESH]);
            EditJobStepDlg dlg = new EditJobStepDlg(step, new List<JobStep>());
            // The rename fails on the server: OK says why and keeps the dialog open.
            Exception box = Assert.ThrowsAny<Exception>(() => Drive.Run(dlg, delegate
            {
                Drive.Get<TextBox>(Drive.Get<EditJobStepGeneralUC>(dlg, "m_generalUC"), "uteStepName").Text = "Restore";
                Drive.Click(dlg, "bnOK_Click");
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            }));
            // The failure comes out of Drive.Run as an exception, and its message holds the error
            // text.
            Assert.Contains("Unable to save the step", box.Message);
        }

        /// <summary>
        /// The View button of a step's table log opens that step's log in Notepad, here a script
        /// on PATH that copies the file it is given.
        /// </summary>
        [Fact]
        public void ViewTheTableLogOfAStep()
        {
            Job j = Drive.OnServer(m_srv).Jobs["Smoke test"];
            // Single requires that Smoke test has exactly one step. It becomes the first of two
            // steps that log to the table.
            JobStep ping = j.JobSteps.Cast<JobStep>().Single();
            ping.Command = "echo pinged";
            // GoToNextStep makes the job run on into the new T-SQL step, so one Start fills both
            // logs.
            ping.OnSuccessAction = StepCompletionAction.GoToNextStep;
            ping.JobStepFlags = JobStepFlags.LogToTableWithOverwrite;
            ping.Alter();
            JobStep say = NewStep(j);
            say.Command = "PRINT 'said'";
            say.JobStepFlags = JobStepFlags.LogToTableWithOverwrite;
            say.Alter();
            j.Start();
            // Start returns before the job finishes, so the test polls until the job is idle
            // before viewing either log.
            ConsoleHarness.WaitFor(() => Drive.OnServer(m_srv).Jobs["Smoke test"].CurrentRunStatus == JobExecutionStatus.Idle, "the job's run");

            // A fresh GUID-named directory holds a shell script called notepad.exe that copies its
            // first argument to shown.txt beside it.
            string dir = Path.Combine(Path.GetTempPath(), "notepad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "notepad.exe"), "#!/bin/sh\ncp \"$1\" \"" + dir + "/shown.txt\"\n");
            // The script needs the execute bit. Its directory goes first on PATH, with ':' as the
            // separator, so this notepad.exe is found first.
            Process.Start("chmod", "+x " + Path.Combine(dir, "notepad.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                Assert.Equal("pinged", Shown(ping, "m_operatingSystemCommandAdvancedUC", dir));
                // The T-SQL log holds PRINT output with its SQLSTATE and message number, while the
                // CmdExec log holds only the echoed line.
                Assert.Equal("said [SQLSTATE 01000] (Message 0)", Shown(say, "m_transactSQLAdvancedUC", dir));
            }
            finally
            {
                // PATH is restored and the directory removed even when an assertion fails, so
                // later tests see the original environment.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The text shown by the View button of the step's table log.</summary>
        private static string Shown(JobStep step, string page, string dir)
        {
            string shown = Path.Combine(dir, "shown.txt");
            // A leftover shown.txt from the previous call is deleted; otherwise the wait below
            // would end at once on the old file.
            File.Delete(shown);
            EditJobStepDlg dlg = new EditJobStepDlg(step, new List<JobStep>());
            Drive.Run(dlg, delegate
            {
                Drive.Tab(dlg, "tpAdvanced");
                // The View button lives on the advanced page of the step's own subsystem, named by
                // page. So the CmdExec and T-SQL steps each reach a different control.
                Drive.Click(Drive.Get<Control>(Drive.Get<EditJobStepAdvancedUC>(dlg, "m_advancedUC"), page), "bnViewLogToTable_Click");
            });
            // The viewer is a separate process, so the test waits for the file instead of reading
            // it right after the click.
            ConsoleHarness.WaitFor(() => File.Exists(shown), "Notepad", 10);
            // Trim strips surrounding whitespace, so only the logged text is compared.
            return File.ReadAllText(shown).Trim();
        }

        [Fact]
        public void OperatingSystemCommandStep()
        {
            Job j = Drive.OnServer(m_srv).Jobs[REFRESH];
            JobStep step = NewStep(j);
            // Appending to the table log alone, as another tool may set it, is kept.
            step.JobStepFlags = JobStepFlags.AppendToTableLog;
            EditStep(step, new List<JobStep>(), g =>
            {
                // Typed first as T-SQL, then switched: the command is the one typed on the CmdExec page.
                Drive.Get<TextBox>(Drive.Get<TransactSQLUC>(g, "m_transactSQLUC"), "seTSQL").Text = "PRINT 1";
                Drive.Pick(Drive.Get<ComboBox>(g, "comboType"), (int)AgentSubSystem.CmdExec);
                OperatingSystemCommandUC page = Drive.Get<OperatingSystemCommandUC>(g, "m_operatingSystemCommandUC");
                // UCPanel's first control is the page on show, so this checks that changing
                // comboType swapped the CmdExec page in.
                Assert.Same(page, Drive.Get<Control>(g, "UCPanel").Controls[0]);
                Drive.Get<TextBox>(page, "seEditor").Text = "sh /opt/export.sh";
                // The typed exit code is saved as CommandExecutionSuccessCode.
                Drive.Get<TextBox>(page, "uneExitCode").Text = "3";
            }, a => Assert.Same(Drive.Get<OperatingSystemCommandAdvancedUC>(a, "m_operatingSystemCommandAdvancedUC"),
                Drive.Get<Control>(a, "UCPanel").Controls[0]));
            step.Alter();

            JobStep s = Saved(REFRESH, 3);
            Assert.Equal(AgentSubSystem.CmdExec, s.SubSystem);
            Assert.Equal("sh /opt/export.sh", s.Command);
            Assert.Equal(3, s.CommandExecutionSuccessCode);
            // OnSuccessAction keeps the GoToNextStep that NewStep gave it, since nothing on the
            // advanced page changed.
            Assert.Equal(StepCompletionAction.GoToNextStep, s.OnSuccessAction);
            // Only the append flag is masked, so other flags do not affect the check.
            Assert.Equal(JobStepFlags.AppendToTableLog, s.JobStepFlags & JobStepFlags.AppendToTableLog);
        }

        [Fact]
        public void EveryStepTypeOpensAndSaves()
        {
            Job j = Drive.OnServer(m_srv).Jobs[REFRESH];
            // Filled from the first dialog's comboType with the subsystem values it offers for
            // this server.
            List<int> types = null;
            JobStep first = NewStep(j);
            EditStep(first, new List<JobStep>(), g => types = Drive.Get<ComboBox>(g, "comboType").Items.Cast<IntObject>().Select(i => i.m_iValue).ToList(), a => { });
            // The first step served only to read that list, so it is dropped before any type is
            // tried.
            first.Drop();
            // A server above version 8 offers the Analysis and Integration Services types too.
            AgentSubSystem[] all = { AgentSubSystem.TransactSql, AgentSubSystem.ActiveScripting, AgentSubSystem.CmdExec, AgentSubSystem.Snapshot,
                AgentSubSystem.LogReader, AgentSubSystem.Distribution, AgentSubSystem.Merge, AgentSubSystem.QueueReader,
                AgentSubSystem.AnalysisQuery, AgentSubSystem.AnalysisCommand, AgentSubSystem.Ssis };
            // Both sides are sorted, so only the set of values counts, not the combo's order.
            // Eleven types are expected.
            Assert.Equal(all.Select(t => (int)t).OrderBy(t => t), types.OrderBy(t => t));
            foreach (int type in types)
            {
                JobStep step = NewStep(j);
                // Each type gets its own new step, saved with Alter and read back by its ID.
                EditStep(step, new List<JobStep>(), g => Drive.Pick(Drive.Get<ComboBox>(g, "comboType"), type), a => { });
                step.Alter();
                JobStep s = Saved(REFRESH, step.ID);
                Assert.Equal((AgentSubSystem)type, s.SubSystem);
                // Opened again and saved, the step keeps its type.
                EditStep(s, new List<JobStep>(), g => { }, a => { });
                s.Alter();
                Assert.Equal((AgentSubSystem)type, Saved(REFRESH, s.ID).SubSystem);
                // Each step is dropped afterward, so the job returns to its original steps before
                // the next type.
                s.Drop();
            }
        }

        [Fact]
        public void NewEventAlert()
        {
            Job j = Drive.OnServer(m_srv).Jobs[REFRESH];
            // As the Alerts page's Add makes it: created with a placeholder condition, then cleared.
            Alert al = new Alert(j.Parent, "New Alert");
            al.PerformanceCondition = "SQLServer:General Statistics|User Connections||>|1";
            al.Create();
            al.JobID = j.JobID;
            al.PerformanceCondition = "";
            al.Severity = 1;
            // The second argument is true for this new alert and false for the existing ones
            // below. The tests expect the new alert on the server right after OK, but an existing
            // one only after Alter.
            EditAlertDlg dlg = new EditAlertDlg(al, true);
            Drive.Run(dlg, delegate
            {
                Drive.Get<TextBox>(dlg, "uteName").Text = "Orders errors";
                Control page = (Control)Drive.Get<ComboBox>(dlg, "comboType").SelectedItem;
                // With the condition cleared and a severity set, the dialog opens on the SQL event
                // page.
                Assert.IsType<EditAlertSQLEventUC>(page);
                Choose(Drive.Get<ComboBox>(page, "uceDatabaseName"), "SalesDev");
                Drive.Get<RadioButton>(page, "rbSeverity").Checked = true;
                // Severity 17 is expected for index 16, so the list starts at severity 1.
                Drive.Get<ComboBox>(page, "uceSeverity").SelectedIndex = 16;
                Drive.Get<CheckBox>(page, "uceRaiseAlert").Checked = true;
                Drive.Get<TextBox>(page, "uteMessage").Text = "dbo.Orders";
                Drive.Click(dlg, "bnOK_Click");
            });

            // A new alert is saved by the dialog itself, and belongs to the job.
            Alert saved = Drive.OnServer(m_srv).Alerts["Orders errors"];
            // Choosing a severity leaves MessageID at 0, and uteMessage's text becomes the event
            // description keyword.
            Assert.Equal(new object[] { "SalesDev", 17, 0, "dbo.Orders", "", j.JobID },
                new object[] { saved.DatabaseName, saved.Severity, saved.MessageID, saved.EventDescriptionKeyword, saved.PerformanceCondition, saved.JobID });
            Assert.Contains("Orders errors", Drive.OnServer(m_srv).Jobs[REFRESH].EnumAlerts().Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]));
        }

        [Fact]
        public void EventAlertBecomesAPerformanceAlert()
        {
            Alert al = Drive.OnServer(m_srv).Alerts["Deadlocks"];
            EditAlertDlg dlg = new EditAlertDlg(al, false);
            Drive.Run(dlg, delegate
            {
                ComboBox type = Drive.Get<ComboBox>(dlg, "comboType");
                // The performance page is found among the combo's items by its type and selected
                // directly.
                type.SelectedItem = type.Items.OfType<EditAlertSQLPerformanceUC>().Single();
                Control page = (Control)type.SelectedItem;
                Choose(Drive.Get<ComboBox>(page, "uceObject"), "SQLServer:Locks");
                Choose(Drive.Get<ComboBox>(page, "uceCounter"), "Lock Waits/sec");
                Choose(Drive.Get<ComboBox>(page, "uceInstance"), "_Total");
                // Index 2 of uceAlertIf appears as > in the saved condition.
                Drive.Get<ComboBox>(page, "uceAlertIf").SelectedIndex = 2;
                Drive.Get<TextBox>(page, "uneValue").Text = "80";
                Drive.Click(dlg, "bnOK_Click");
            });
            // An existing alert waits for the job's OK, which alters it.
            Assert.Equal(1205, Drive.OnServer(m_srv).Alerts["Deadlocks"].MessageID);
            al.Alter();

            Alert saved = Drive.OnServer(m_srv).Alerts["Deadlocks"];
            // The condition joins object, counter, instance, comparison and value with |. Saving
            // the alert as a performance alert turns the message ID from 1205 to 0.
            Assert.Equal("SQLServer:Locks|Lock Waits/sec|_Total|>|80", saved.PerformanceCondition);
            Assert.Equal(0, saved.MessageID);
        }

        [Fact]
        public void EventAlertOnATypedDatabase()
        {
            Alert al = Drive.OnServer(m_srv).Alerts["Deadlocks"];
            EditAlertDlg dlg = new EditAlertDlg(al, false);
            Drive.Run(dlg, delegate
            {
                Control page = (Control)Drive.Get<ComboBox>(dlg, "comboType").SelectedItem;
                // Typed: a name that is in no item leaves no item selected.
                ComboBox database = Drive.Get<ComboBox>(page, "uceDatabaseName");
                database.SelectedIndex = -1;
                database.Text = "SalesArchive";
                Drive.Get<TextBox>(page, "uneErrorNumber").Text = "1222";
                Drive.Click(dlg, "bnOK_Click");
            });
            al.Alter();
            Alert saved = Drive.OnServer(m_srv).Alerts["Deadlocks"];
            // The typed database name is saved even though no item holds it, together with the
            // typed error number.
            Assert.Equal(new object[] { "SalesArchive", 1222 }, new object[] { saved.DatabaseName, saved.MessageID });
        }

        [Fact]
        public void DeleteAnEditedAlert()
        {
            Job j = Drive.OnServer(m_srv).Jobs[REFRESH];
            EditJobDlg dlg = new EditJobDlg(j);
            Drive.Run(dlg, delegate
            {
                Drive.Tab(dlg, "tpAlerts");
                EditJobAlertsUC page = Drive.Get<EditJobAlertsUC>(dlg, "m_alertsUC");
                DataGridView grid = Drive.Get<DataGridView>(page, "ugSteps");
                // Edited (what the alert dialog's OK leaves), then deleted.
                Drive.Get<List<Alert>>(page, "m_alertsToAlter").Add(j.Parent.Alerts["Deadlocks"]);
                Drive.Select(grid, "Name", "Deadlocks");
                Drive.Click(page, "bnDelete_Click");
                // Reloaded from the server, as after another alert is added, the list leaves it out.
                page.LoadSettings();
                // No rows left means Deadlocks was the only alert the list showed, and its entry
                // in the alter list does not bring it back.
                Assert.Equal(0, grid.Rows.Count);
                Drive.Click(dlg, "bnOK_Click");
            });
            // After the job's OK, the deleted alert is gone from the server, even though it was
            // also queued to be altered.
            Assert.False(Drive.OnServer(m_srv).Alerts.Contains("Deadlocks"));
        }

        [Fact]
        public void NewAlertThatCannotBeCreated()
        {
            // Named by its alias, the instance's counters are not under the "SQLServer" category
            // that Add gives the placeholder condition, so its Create fails each time.
            EditJobDlg dlg = new EditJobDlg(Drive.OnServer("qa").Jobs["Reports snapshot"]);
            Exception e = Record.Exception(() => Drive.Run(dlg, delegate
            {
                Drive.Tab(dlg, "tpAlerts");
                Drive.Click(Drive.Get<EditJobAlertsUC>(dlg, "m_alertsUC"), "bnAdd_Click");
            }));
            // Record.Exception returns what Drive.Run threw, and its message carries the error
            // text.
            Assert.Contains("Unable to add the alert", e.Message);
        }

        [Fact]
        public void EditOperator()
        {
            Operator op = Drive.OnServer(m_srv).Operators["Developers"];
            EditOperatorDlg dlg = new EditOperatorDlg(op);
            EditOperatorGeneralUC page = Drive.Get<EditOperatorGeneralUC>(dlg, "m_generalUC");
            Drive.Run(dlg, delegate
            {
                Drive.Get<TextBox>(page, "uteName").Text = "Dev team";
                Drive.Get<TextBox>(page, "utePager").Text = "dev-pager@corp.example";
                Drive.Get<CheckBox>(page, "uceMonday").Checked = true;
                Drive.Get<CheckBox>(page, "uceSaturday").Checked = true;
                // Only the time of day counts: 8 hours past midnight saves as a weekday pager
                // start time of 8:00.
                Drive.Get<DateTimePicker>(page, "dtWorkdayBegin").Value = DateTime.Today.AddHours(8);
                Drive.Click(dlg, "bnOK_Click");
            });

            Operator saved = Drive.OnServer(m_srv).Operators["Dev team"];
            // The rename replaces the old operator, so nothing named Developers remains.
            Assert.False(Drive.OnServer(m_srv).Operators.Contains("Developers"));
            Assert.Equal("dev-team@corp.example", saved.EmailAddress);
            Assert.Equal("dev-pager@corp.example", saved.PagerAddress);
            // Exactly Monday and Saturday are expected, so no other pager day may be checked when
            // the page loads.
            Assert.Equal(WeekDays.Monday | WeekDays.Saturday, saved.PagerDays);
            Assert.Equal(TimeSpan.FromHours(8), saved.WeekdayPagerStartTime);
            // The job that e-mails it follows the new name.
            Assert.Equal("Dev team", Drive.OnServer(m_srv).Jobs[REFRESH].OperatorToEmail);
        }

        [Fact]
        public void OperatorRenamedToATakenName()
        {
            // As the job dialog's New makes it, then given the existing operator's name.
            Operator op = new Operator(Drive.OnServer(m_srv), "New Operator");
            op.Enabled = true;
            op.Create();
            EditOperatorDlg dlg = new EditOperatorDlg(op);
            Exception e = Record.Exception(() => Drive.Run(dlg, delegate
            {
                Drive.Get<TextBox>(Drive.Get<EditOperatorGeneralUC>(dlg, "m_generalUC"), "uteName").Text = "Developers";
                Drive.Click(dlg, "bnOK_Click");
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            }));
            // The failure is shown, and the dialog stays open.
            Assert.Contains("Unable to save the operator", e.Message);
        }

        /// <summary>
        /// Joins the job's general and notification values, so one comparison shows whether opening
        /// and saving the job changed any of them.
        /// </summary>
        private static string General(Job x)
        {
            return string.Join(" ", x.Description, x.OwnerLoginName, x.Category, x.IsEnabled, x.OperatorToEmail, x.EmailLevel,
                x.PageLevel, x.NetSendLevel, x.EventLogLevel, x.DeleteLevel);
        }

        [Fact]
        public void PickASharedSchedule()
        {
            Job j = Drive.OnServer(m_srv).Jobs[REFRESH];
            string before = General(j);
            PickScheduleDlg pick = new PickScheduleDlg(j);
            Drive.Run(pick, delegate
            {
                // The server's schedules that the job does not use yet.
                ListView list = Drive.Get<ListView>(pick, "lvSchedules");
                // Names are compared in ordinal order, so the dialog's own order does not matter.
                Assert.Equal(new[] { "15th of every 2 months", "Every other Thursday at 12:00", "Hourly, working hours" },
                    list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n, StringComparer.Ordinal));
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "Hourly, working hours").Selected = true;
                Drive.Click(pick, "bnOK_Click");
            });
            // The public m_pickedSchedule holds the choice, and ID 2 is the hourly working-hours
            // schedule.
            Assert.Equal(2, pick.m_pickedSchedule.ID);

            // The Schedules page takes the pick into its list and attaches it on the job's OK.
            EditJobDlg dlg = new EditJobDlg(j);
            Drive.Run(dlg, delegate
            {
                // Adding straight to m_jobSchedulesToAdd matches what the page does with a pick,
                // and OK then attaches it.
                Drive.Get<List<JobSchedule>>(Drive.Get<EditJobSchedulesUC>(dlg, "m_schedulesUC"), "m_jobSchedulesToAdd").Add(pick.m_pickedSchedule);
                Drive.Click(dlg, "bnOK_Click");
            });
            Job saved = Drive.OnServer(m_srv).Jobs[REFRESH];
            // The job already had schedules 3 and 6, and schedule 2 joins them.
            Assert.Equal(new[] { 2, 3, 6 }, saved.JobSchedules.Cast<JobSchedule>().Select(s => s.ID).OrderBy(i => i));
            // The pages left alone save what they loaded.
            Assert.Equal(before, General(saved));
            // JobCount 2 means the schedule now serves this job and one other.
            Assert.Equal(2, Drive.OnServer(m_srv).SharedSchedules.Cast<JobSchedule>().Single(s => s.ID == 2).JobCount);
        }

        [Fact]
        public void RemoveAPickedScheduleAfterEditingIt()
        {
            Job j = Drive.OnServer(m_srv).Jobs[REFRESH];
            JobSchedule shared = j.Parent.SharedSchedules.Cast<JobSchedule>().Single(s => s.ID == 2);
            EditJobDlg dlg = new EditJobDlg(j);
            Drive.Run(dlg, delegate
            {
                Drive.Tab(dlg, "tpSchedules");
                EditJobSchedulesUC page = Drive.Get<EditJobSchedulesUC>(dlg, "m_schedulesUC");
                // What Pick leaves, then what Edit does with the schedule dialog's OK.
                Drive.Get<List<JobSchedule>>(page, "m_jobSchedulesToAdd").Add(shared);
                page.LoadSettings();
                // The disable is made on the in-memory shared object. The job's OK is what would
                // carry it to the server.
                EditScheduleDlg edit = new EditScheduleDlg(new ControlledJobSchedule(shared));
                Drive.Run(edit, delegate
                {
                    Drive.Get<CheckBox>(edit, "cbEnabled").Checked = false;
                    Drive.Click(edit, "bnOK_Click");
                });
                Drive.Get<List<JobSchedule>>(page, "m_jobSchedulesToAlter").Add(shared);
                Drive.Select(Drive.Get<DataGridView>(page, "ugSchedules"), "Name", "Hourly, working hours");
                // The assertions below expect the row's delete to cancel both the pending add and
                // the pending alter.
                Drive.Click(page, "bnDelete_Click");
                Drive.Click(dlg, "bnOK_Click");
            });
            JobServer saved = Drive.OnServer(m_srv);
            // The job keeps only 3 and 6, and schedule 2 is still enabled on the server.
            Assert.Equal(new[] { 3, 6 }, saved.Jobs[REFRESH].JobSchedules.Cast<JobSchedule>().Select(s => s.ID).OrderBy(i => i));
            Assert.True(saved.SharedSchedules.Cast<JobSchedule>().Single(s => s.ID == 2).IsEnabled);
        }
    }
}
