/*
 * Drives the job schedule dialog against a live server and checks what the server stores
 * afterwards. Most tests go through New, which creates a daily schedule on the Smoke test job and
 * wraps it in ControlledJobSchedule for the dialog. It fills the general and frequency fields,
 * clicks OK and then calls Alter on the schedule. Saved re-reads a schedule by ID through a fresh
 * Drive.OnServer lookup, so assertions see the stored values rather than the edited object. Fields
 * flattens a schedule into one string so that a whole encoding can be compared in one assertion.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using SQLjm.Job_Editing_Dialogs;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// A schedule of each kind made in the schedule dialog, as the job's Schedules page makes it
    /// (New: a daily schedule created on the server, then the dialog, then Alter on the job's OK).
    /// </summary>
    [Collection("Servers")]
    public class EditScheduleTests
    {
        /// <summary>
        /// Start date typed into every new schedule. Time gives its pickers a date 20 days earlier,
        /// so a saved start date equal to D shows that the time pickers' date part was not used.
        /// </summary>
        private static readonly DateTime D = new DateTime(2027, 1, 4);
        /// <summary>
        /// Name of the server that every lookup in this class goes to.
        /// </summary>
        private readonly string m_srv;

        /// <summary>
        /// xUnit passes the Servers collection's shared fixture to each new instance, one per test,
        /// and it runs the tests of one collection one at a time.
        /// </summary>
        public EditScheduleTests(ServersFixture servers)
        {
            m_srv = Drive.Dev(servers);
        }

        /// <summary>
        /// Joins the fields that the dialog can set into one space-separated string, with dates as
        /// year-month-day and times as TimeSpan text. For the daily test this gives the name, True,
        /// Daily, interval 3, recurrence factor 0, relative interval Unused, Hour, 2, then the
        /// start date, 08:00:00, 18:00:00 and the end date.
        /// </summary>
        private static string Fields(JobSchedule s)
        {
            return string.Join(" ", s.Name, s.IsEnabled, s.FrequencyTypes, s.FrequencyInterval, s.FrequencyRecurrenceFactor,
                s.FrequencyRelativeIntervals, s.FrequencySubDayTypes,
                // The interval of a schedule that runs once a day means nothing (the dialog saves 1).
                s.FrequencySubDayTypes == FrequencySubDayTypes.Once ? 0 : s.FrequencySubDayInterval, s.ActiveStartDate.ToString("yyyy-MM-dd"),
                s.ActiveStartTimeOfDay, s.ActiveEndTimeOfDay, s.ActiveEndDate.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// Single fails the test unless exactly one of the server's schedules has this ID.
        /// </summary>
        private JobSchedule Saved(int id)
        {
            return Drive.OnServer(m_srv).SharedSchedules.Cast<JobSchedule>().Single(s => s.ID == id);
        }

        /// <summary>
        /// A new schedule of "Smoke test" through the dialog: general values first, then the
        /// frequency page's, OK, and the Alter that the Schedules page does on the job's OK.
        /// </summary>
        private JobSchedule New(string name, FrequencyTypes type, FrequencyTypes frequency, Action<UserControl> page, Action<EditScheduleDlg> set)
        {
            // Starts like the Schedules page's New: a daily, once-a-day schedule starting at the
            // current time of day. It is created at once, so it has an ID before the dialog opens.
            JobSchedule js = new JobSchedule(Drive.OnServer(m_srv).Jobs["Smoke test"], "New schedule");
            js.FrequencyTypes = FrequencyTypes.Daily;
            js.FrequencyInterval = 1;
            js.FrequencySubDayTypes = FrequencySubDayTypes.Once;
            js.ActiveStartTimeOfDay = DateTime.Now.TimeOfDay;
            js.Create();
            // The dialog edits js through the wrapper, so the Alter below saves whatever OK left
            // in js.
            EditScheduleDlg dlg = new EditScheduleDlg(new ControlledJobSchedule(js));
            Drive.Run(dlg, delegate
            {
                Drive.Get<TextBox>(dlg, "uteName").Text = name;
                // Schedule type values are FrequencyTypes. Unknown picks the recurring kind, which
                // takes its frequency from comboFrequency below; OneTime and AutoStart need no
                // frequency page.
                Drive.Pick(Drive.Get<ComboBox>(dlg, "comboScheduleType"), (int)type);
                // Only recurring schedules have a frequency page. Its UserControl is the object
                // held by the combo's selected item, and page gets it before the shared fields are
                // set.
                if (frequency != FrequencyTypes.Unknown)
                {
                    ComboBox combo = Drive.Get<ComboBox>(dlg, "comboFrequency");
                    Drive.Pick(combo, (int)frequency);
                    page((UserControl)((Utility.IntObject)combo.SelectedItem).m_object);
                }
                // Every kind gets this start date, but a one-time schedule saves the date from
                // dtOneTimeDate instead, as OneTimeSchedule asserts.
                Drive.Get<DateTimePicker>(dlg, "dtDurationStartDate").Value = D;
                set(dlg);
                // The OK result is checked inside the run, so a rejected entry fails here rather
                // than at the server read.
                Drive.Click(dlg, "bnOK_Click");
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            });
            // After Alter, the check requires that the Smoke test job has this schedule and no
            // other.
            js.Alter();
            Assert.Equal(new[] { js.ID }, Drive.OnServer(m_srv).Jobs["Smoke test"].JobSchedules.Cast<JobSchedule>().Select(s => s.ID));
            return Saved(js.ID);
        }

        /// <summary>
        /// Sets a picker to h:m on a day 20 days before D. For example, 14 and 30 save a start time
        /// of 14:30:00 in OneTimeSchedule.
        /// </summary>
        private static void Time(EditScheduleDlg dlg, string picker, int h, int m)
        {
            Drive.Get<DateTimePicker>(dlg, picker).Value = D.AddDays(-20) + new TimeSpan(h, m, 0);
        }

        [Fact]
        public void OneTimeSchedule()
        {
            // One-time schedules skip the frequency page, so page is null and is never called.
            JobSchedule s = New("Once", FrequencyTypes.OneTime, FrequencyTypes.Unknown, null, dlg =>
            {
                Drive.Get<DateTimePicker>(dlg, "dtOneTimeDate").Value = new DateTime(2027, 2, 15);
                Time(dlg, "dtOneTimeTime", 14, 30);
            });
            Assert.Equal(FrequencyTypes.OneTime, s.FrequencyTypes);
            Assert.Equal("Once", s.Name);
            Assert.Equal(new DateTime(2027, 2, 15), s.ActiveStartDate);
            Assert.Equal(new TimeSpan(14, 30, 0), s.ActiveStartTimeOfDay);
        }

        [Fact]
        public void OneTimeScheduleEditedIntoARecurringOne()
        {
            // Saved as the server keeps a one-time schedule, without sub-day values.
            JobSchedule js = New("Once", FrequencyTypes.OneTime, FrequencyTypes.Unknown, null, dlg => { });
            Assert.Equal(FrequencySubDayTypes.Unknown, js.FrequencySubDayTypes);
            // The same saved object is reopened, so this edits an existing schedule rather than
            // making a new one.
            EditScheduleDlg edit = new EditScheduleDlg(new ControlledJobSchedule(js));
            Drive.Run(edit, delegate
            {
                // Only the kind is switched to recurring, yet the saved schedule must be a
                // complete daily one, with Hour as the sub-day unit supplied by the dialog.
                Drive.Pick(Drive.Get<ComboBox>(edit, "comboScheduleType"), (int)FrequencyTypes.Unknown);
                Drive.Click(edit, "bnOK_Click");
                Assert.Equal(DialogResult.OK, edit.DialogResult);
            });
            js.Alter();
            Assert.Equal(FrequencyTypes.Daily, Saved(js.ID).FrequencyTypes);
            Assert.Equal(FrequencySubDayTypes.Hour, Saved(js.ID).FrequencySubDayTypes);
        }

        [Fact]
        public void AgentStartScheduleDisabled()
        {
            // An Agent-start schedule has no frequency page either. Only the enabled box changes,
            // and IsEnabled false on the server shows it was saved.
            JobSchedule s = New("At start", FrequencyTypes.AutoStart, FrequencyTypes.Unknown, null,
                dlg => Drive.Get<CheckBox>(dlg, "cbEnabled").Checked = false);
            Assert.Equal(FrequencyTypes.AutoStart, s.FrequencyTypes);
            Assert.False(s.IsEnabled);
        }

        [Fact]
        public void DailyEveryTwoHoursBetweenTimesUntilAnEndDate()
        {
            // nudDays on the Daily page sets FrequencyInterval to 3, while the every-2-hours part
            // goes to the sub-day fields set below.
            JobSchedule s = New("Every 3 days", FrequencyTypes.Unknown, FrequencyTypes.Daily,
                page => Drive.Get<NumericUpDown>(page, "nudDays").Value = 3, dlg =>
                {
                    Drive.Get<RadioButton>(dlg, "rbDailyRecur").Checked = true;
                    Drive.Get<TextBox>(dlg, "umeDailyEvery").Text = "2";
                    Drive.Pick(Drive.Get<ComboBox>(dlg, "comboDailyRecurType"), (int)FrequencySubDayTypes.Hour);
                    Time(dlg, "dtDailyStartTime", 8, 0);
                    Time(dlg, "dtDailyEndTime", 18, 0);
                    Drive.Get<RadioButton>(dlg, "rbEndDate").Checked = true;
                    Drive.Get<DateTimePicker>(dlg, "dtDurationEndDate").Value = new DateTime(2027, 6, 30);
                });
            // Against Fields: recurrence factor 0 and relative interval Unused belong to
            // non-monthly kinds, Hour 2 is the two-hour step, and the window runs from 08:00 to
            // 18:00.
            Assert.Equal("Every 3 days True Daily 3 0 Unused Hour 2 2027-01-04 08:00:00 18:00:00 2027-06-30", Fields(s));
        }

        [Fact]
        public void WeeklyOnChosenDays()
        {
            JobSchedule s = New("Sun and Mon", FrequencyTypes.Unknown, FrequencyTypes.Weekly, page =>
            {
                // The other weekdays are unchecked first, so days checked by default do not reach
                // the mask.
                foreach (string day in new[] { "cbTuesday", "cbWednesday", "cbThursday", "cbFriday", "cbSaturday" })
                {
                    Drive.Get<CheckBox>(page, day).Checked = false;
                }
                Drive.Get<CheckBox>(page, "cbMonday").Checked = true;
                Drive.Get<CheckBox>(page, "cbSunday").Checked = true;
                Drive.Get<TextBox>(page, "umeRecursWeeks").Text = "2";
            }, dlg =>
            {
                Drive.Get<RadioButton>(dlg, "rbDailyOnce").Checked = true;
                Time(dlg, "dtDailyOnceTime", 6, 45);
                Drive.Get<RadioButton>(dlg, "rbNoEndDate").Checked = true;
            });
            Assert.Equal(FrequencyTypes.Weekly, s.FrequencyTypes);
            // Weekly days are a bit mask, so Sunday and Monday together save as one integer. The
            // weeks box becomes the recurrence factor of 2.
            Assert.Equal((int)(WeekDays.Sunday | WeekDays.Monday), s.FrequencyInterval);
            Assert.Equal(2, s.FrequencyRecurrenceFactor);
            Assert.Equal(FrequencySubDayTypes.Once, s.FrequencySubDayTypes);
            Assert.Equal(new TimeSpan(6, 45, 0), s.ActiveStartTimeOfDay);
            // With no end date chosen, the largest end date that SQL Server Agent takes is stored.
            Assert.Equal(new DateTime(9999, 12, 31), s.ActiveEndDate);
        }

        [Fact]
        public void MonthlyOnADayOfTheMonth()
        {
            // The day number becomes FrequencyInterval, 28, and the month count becomes the
            // recurrence factor, 3.
            JobSchedule s = New("28th", FrequencyTypes.Unknown, FrequencyTypes.Monthly, page =>
            {
                Drive.Get<RadioButton>(page, "rbDay").Checked = true;
                Drive.Get<TextBox>(page, "umeDayNumber").Text = "28";
                Drive.Get<TextBox>(page, "umeMonthCount").Text = "3";
            }, dlg => Drive.Get<RadioButton>(dlg, "rbDailyOnce").Checked = true);
            Assert.Equal(FrequencyTypes.Monthly, s.FrequencyTypes);
            Assert.Equal(28, s.FrequencyInterval);
            Assert.Equal(3, s.FrequencyRecurrenceFactor);
        }

        [Fact]
        public void MonthlyOnTheLastFriday()
        {
            JobSchedule s = New("Last Friday", FrequencyTypes.Unknown, FrequencyTypes.Monthly, page =>
            {
                Drive.Get<RadioButton>(page, "rbThe").Checked = true;
                Drive.Pick(Drive.Get<ComboBox>(page, "comboRelative"), (int)FrequencyRelativeIntervals.Last);
                // Value 6 is expected to save as SQLDMOMonthDay.Friday. Choosing a relative day
                // saves MonthlyRelative even though Monthly was picked in comboFrequency.
                Drive.Pick(Drive.Get<ComboBox>(page, "comboRelativeDay"), 6);
                Drive.Get<TextBox>(page, "umeRelativeMonthCount").Text = "1";
            }, dlg => Drive.Get<RadioButton>(dlg, "rbDailyOnce").Checked = true);
            Assert.Equal(FrequencyTypes.MonthlyRelative, s.FrequencyTypes);
            Assert.Equal(FrequencyRelativeIntervals.Last, s.FrequencyRelativeIntervals);
            Assert.Equal((int)SQLDMOMonthDay.Friday, s.FrequencyInterval);
            Assert.Equal(1, s.FrequencyRecurrenceFactor);
        }

        [Fact]
        public void EditingAScheduleWithoutChangesKeepsItsEncoding()
        {
            // The example server's hourly, weekly (Mon/Wed/Fri and every other Thursday), 15th of
            // every 2 months and first weekday schedules: loaded into the dialog and saved back.
            foreach (JobSchedule js in Drive.OnServer(m_srv).SharedSchedules.Cast<JobSchedule>().ToList())
            {
                string before = Fields(js);
                EditScheduleDlg dlg = new EditScheduleDlg(new ControlledJobSchedule(js));
                // OK with no edits makes the dialog write back what it loaded, which must
                // reproduce the same Fields string.
                Drive.Run(dlg, () => Drive.Click(dlg, "bnOK_Click"));
                js.Alter();
                Assert.Equal(before, Fields(Saved(js.ID)));
            }
        }

        [Fact]
        public void CancelPutsTheScheduleBack()
        {
            // Schedule 4 is one of the server's existing schedules.
            JobSchedule js = Saved(4);
            string before = Fields(js);
            ControlledJobSchedule cjs = new ControlledJobSchedule(js);
            // held is a second wrapper over js that the dialog never sees. The two are different
            // objects, so the Equal and NotEqual checks here compare the wrapper's values, not
            // references.
            ControlledJobSchedule held = new ControlledJobSchedule(js);
            EditScheduleDlg dlg = new EditScheduleDlg(cjs);
            Drive.Run(dlg, delegate
            {
                Drive.Pick(Drive.Get<ComboBox>(dlg, "comboFrequency"), (int)FrequencyTypes.Monthly);
                Drive.Get<RadioButton>(dlg, "rbEndDate").Checked = true;
                Drive.Get<CheckBox>(dlg, "cbEnabled").Checked = false;
                // Every change reaches the wrapper at once, for the summary.
                Assert.NotEqual(held, cjs);
                Drive.Click(dlg, "bnCancel_Click");
            });
            // After Cancel, the dialog's wrapper matches held again, js is unchanged, and nothing
            // reached the server.
            Assert.Equal(held, cjs);
            Assert.Equal(before, Fields(js));
            Assert.Equal(before, Fields(Saved(4)));
        }
    }
}
