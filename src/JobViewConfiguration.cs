/*
 * Mirrors one SQL Server Agent job as calendar appointments. Each enabled schedule becomes a
 * scheduled, mostly recurring appointment in m_appts. Each past run becomes a history appointment
 * or, for busy jobs, one all-day summary per day. A single running appointment tracks a run in
 * progress. A parent job-server object polls it: RefreshSchedules diffs schedules against m_appts,
 * RefreshHistory and HandleHistoryChanges turn execution history into appointments, UpdateStatus
 * moves m_status between running, an idle outcome, disabled and unknown, and TimeUpdate retires
 * scheduled appointments whose start has passed. Editing, renaming, starting, stopping, enabling
 * and dropping work on an SMO Job looked up by the cached name. Every field here is
 * non-serialized, so after deserialization AssociateJob (or RefreshHistory) must supply the job
 * and its history before history-based calls work.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Infragistics.Win.UltraWinSchedule;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SQLjm
{
    /// <summary>
    /// Serialized through WatchItem, but every field declared in this class is marked
    /// NonSerialized, so only base-class state survives and OnDeserialized rebuilds the rest.
    /// </summary>
    [Serializable]
    public class JobViewConfiguration : WatchItem
    {
        #region Private Fields

        /// <summary>
        /// Live SMO job object. Rename and Edit replace it with a freshly looked-up instance, and
        /// AssociateJob sets it after deserialization.
        /// </summary>
        [NonSerialized]
        private Job m_job; //The Job this node corresponds to.
        /// <summary>
        /// Cached IsEnabled of the server job, written only by UpdateStatus.
        /// </summary>
        [NonSerialized]
        public bool m_isEnabled;
        /// <summary>
        /// Starts as a hidden placeholder. JobStartDetected moves it to the run's start,
        /// UpdateRunningJob stretches its end to server time, and JobEndDetected hides it again.
        /// </summary>
        [NonSerialized]
        public Appointment m_currentlyRunningAppt; //Currently running record.

        /// <summary>
        /// Scheduled appointments, one per enabled schedule, built by HandleJobSchedule;
        /// RefreshSchedules diffs this list against the server's schedules.
        /// </summary>
        [NonSerialized]
        public List<Appointment> m_appts;
        /// <summary>
        /// Per-run history appointments, at most one per history InstanceID;
        /// HandleAllDayHistoryChanges empties it when the job switches to daily summaries.
        /// </summary>
        [NonSerialized]
        public List<Appointment> m_historicAppts;
        /// <summary>
        /// One summary appointment per calendar day, reused and updated in place by
        /// BuildAllDayHistoricAppointment.
        /// </summary>
        [NonSerialized]
        public List<Appointment> m_allDayHistoricAppts;
        /// <summary>
        /// Supplies the SMO connection, server time, owner and refresh pausing used throughout the
        /// class.
        /// </summary>
        [NonSerialized]
        public JobServerViewConfiguration m_parent; //The Job Server this belongs to.
        /// <summary>
        /// Null after deserialization until AssociateJob, RefreshHistory or AddHistoryEntry creates
        /// it; the execution-time methods and both history handlers dereference it without a check.
        /// </summary>
        [NonSerialized]
        private JobHistory m_history;  //A list of previous execution details

        /// <summary>
        /// Server time at which UpdateStatus first saw the current run as non-idle.
        /// </summary>
        [NonSerialized]
        private DateTime m_currentExecutionStartTime;

        /// <summary>
        /// Cached copies of the job's name, description, owner login and id, refreshed by the
        /// constructor, EditForAdd, Rename, Edit and AssociateJob.
        /// </summary>
        [NonSerialized]
        public string m_jobName;
        [NonSerialized]
        public string m_jobDescription;
        [NonSerialized]
        public string m_jobOwner;
        [NonSerialized]
        public Guid m_jobID;

        #endregion

        /// <summary>
        /// Builds the history from the job immediately, so AverageExecutionTime works right away;
        /// parent must be non-null because its m_jobOwner is read for the placeholder.
        /// </summary>
        public JobViewConfiguration(JobServerViewConfiguration parent, Job job)
        {
            m_job = job;
            m_watched = true;
            m_Name = m_job.Name;

            //Initialize object
            m_appts = new List<Appointment>();
            m_historicAppts = new List<Appointment>();
            m_allDayHistoricAppts = new List<Appointment>();
            m_history = new JobHistory(m_job);

            m_status = JobStatus.Success;
            m_parent = parent;

            //Start with a dummy appointment so we don't have to keep checking if running event varaibles are instantiated.
            m_currentlyRunningAppt = new Appointment(new DateTime(1), new DateTime(2));
            // The RunningEvent tag lets ShowHide and FindCorrespondingAppointment read the
            // placeholder's Tag as a JobContext, like any other appointment.
            m_currentlyRunningAppt.Tag = new RunningEvent(m_currentlyRunningAppt, this);
            m_currentlyRunningAppt.Subject = "Running " + m_job.Name;
            // Hidden until UpdateStatus detects a run.
            m_currentlyRunningAppt.Visible = false;
            m_currentlyRunningAppt.Owner = m_parent.m_jobOwner;

            m_jobName = m_job.Name;
            m_jobDescription = m_job.Description;
            m_jobOwner = m_job.OwnerLoginName;
            m_jobID = m_job.JobID;
        }

        /// <summary>
        /// Subject, Owner and m_job are left for AssociateJob to fill in. AssociateJob also reads
        /// m_parent, so m_parent must be assigned before it is called on a deserialized instance.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            //Initialize problem fields
            m_appts = new List<Appointment>();
            m_historicAppts = new List<Appointment>();
            m_allDayHistoricAppts = new List<Appointment>();
            // Left null so that AssociateJob, RefreshHistory or AddHistoryEntry can create it from
            // a Job.
            m_history = null;

            // The status is reset rather than restored; the next UpdateStatus recomputes it.
            m_status = JobStatus.Success;

            //Start with a dummy appointment so we don't have to keep checking if running event vars are ready.
            m_currentlyRunningAppt = new Appointment(new DateTime(1), new DateTime(2));
            m_currentlyRunningAppt.Tag = new RunningEvent(m_currentlyRunningAppt, this);
        }

        #region Editing Job

        /// <summary>
        /// Looks up the job by the cached m_job.Name on a new SMO Server built from the parent's
        /// connection, so the result reflects the server now rather than the cached object. An
        /// exception from the lookup yields null, which UpdateStatus treats as a disabled job.
        /// </summary>
        internal Job GetJob()
        {
            Microsoft.SqlServer.Management.Smo.Server s = new Microsoft.SqlServer.Management.Smo.Server(m_parent.m_login.GetServerConnection());

            try
            {
                return s.JobServer.Jobs[m_job.Name];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Edit a new job (for adding)
        /// </summary>
        /// <returns>Whether to do the add or not</returns>
        internal bool EditForAdd(SQLjmSettings settings)
        {
            bool saveToDb = false;

            // The parent's refreshing stays paused for the whole edit, including the Alter and the
            // appointment building, and is released just before returning.
            m_parent.PauseRefreshingAndWait();

            SQLjm.Job_Editing_Dialogs.EditJobDlg editJobDlg = new SQLjm.Job_Editing_Dialogs.EditJobDlg(m_job);

            if (editJobDlg.ShowDialog() == DialogResult.OK)
            {
                saveToDb = true;

                try
                {
                    // Alter pushes the dialog's changes to the server, and the cached fields are
                    // copied only after it succeeds. If it fails, the message is shown, but the
                    // schedules below are still turned into appointments and true is returned.
                    m_job.Alter();
                    m_jobName = m_job.Name;
                    m_jobDescription = m_job.Description;
                    m_jobOwner = m_job.OwnerLoginName;
                    m_jobID = m_job.JobID;
                    m_Name = m_jobName;
                }
                catch (Exception e)
                {
                    // The inner exception is shown when there is one.
                    MessageBox.Show((e.InnerException ?? e).ToString(), "Unable to save changes");
                }

                // HandleJobSchedule adds each appointment to m_appts itself; the owner is set here
                // because HandleJobSchedule does not set it.
                foreach (JobSchedule js in m_job.JobSchedules)
                {
                    Appointment appt = HandleJobSchedule(js, settings);
                    appt.Owner = m_parent.m_jobOwner;
                }
            }

            m_parent.ReleasePausedRefreshing();

            return saveToDb;
        }

        /// <summary>
        /// Keeps every appointment's Subject in step with m_Name after a rename or edit, across all
        /// three lists and the running placeholder. Scheduled appointments get the plain name here,
        /// replacing the context name that HandleJobSchedule gave them.
        /// </summary>
        private void UpdateAppointmentsFields()
        {
            foreach (Appointment appt in m_appts)
            {
                appt.Subject = m_Name;
            }

            foreach (Appointment appt in m_historicAppts)
            {
                appt.Subject = m_Name;
            }

            foreach (Appointment appt in m_allDayHistoricAppts)
            {
                appt.Subject = m_Name;
            }

            m_currentlyRunningAppt.Subject = m_Name;
        }

        /// <summary>
        /// Opens the dialog on a fresh SMO Job fetched before the dialog opens, so it renames the
        /// live server object. On OK, that object replaces m_job and the cached fields follow it.
        /// The finally block releases the pause even when the lookup or the dialog throws.
        /// </summary>
        public bool Rename()
        {
            bool saveToDb = false;

            m_parent.PauseRefreshingAndWait();

            try
            {
                Microsoft.SqlServer.Management.Smo.Server s = new Microsoft.SqlServer.Management.Smo.Server(m_parent.m_login.GetServerConnection());
                // Looked up under the name held before the rename.
                Job cj = s.JobServer.Jobs[m_job.Name];

                SQLjm.Job_Editing_Dialogs.RenameJobDlg renameJobDlg = new SQLjm.Job_Editing_Dialogs.RenameJobDlg(cj);

                if (renameJobDlg.ShowDialog() == DialogResult.OK)
                {
                    saveToDb = true;

                    try
                    {
                        m_job = cj;
                        m_jobName = m_job.Name;
                        m_jobDescription = m_job.Description;
                        m_jobOwner = m_job.OwnerLoginName;
                        m_jobID = m_job.JobID;
                        m_Name = m_jobName;
                        UpdateAppointmentsFields();
                        m_parent.InvokePassComplete();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show((e.InnerException ?? e).ToString(), "Unable to save changes");
                    }
                }
            }
            finally
            {
                m_parent.ReleasePausedRefreshing();
            }

            return saveToDb;
        }

        /// <summary>
        /// Same flow as Rename but with the edit dialog, plus an immediate RefreshNow on the parent
        /// after the local fields are updated.
        /// </summary>
        public bool Edit()
        {
            bool saveToDb = false;

            m_parent.PauseRefreshingAndWait();

            try
            {
                Microsoft.SqlServer.Management.Smo.Server s = new Microsoft.SqlServer.Management.Smo.Server(m_parent.m_login.GetServerConnection());
                Job cj = s.JobServer.Jobs[m_job.Name];

                SQLjm.Job_Editing_Dialogs.EditJobDlg editJobDlg = new SQLjm.Job_Editing_Dialogs.EditJobDlg(cj);

                if (editJobDlg.ShowDialog() == DialogResult.OK)
                {
                    saveToDb = true;

                    try
                    {
                        m_job = cj;
                        m_jobName = m_job.Name;
                        m_jobDescription = m_job.Description;
                        m_jobOwner = m_job.OwnerLoginName;
                        m_jobID = m_job.JobID;
                        m_Name = m_jobName;
                        UpdateAppointmentsFields();
                        m_parent.InvokePassComplete();

                        m_parent.RefreshNow();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show((e.InnerException ?? e).ToString(), "Unable to save changes");
                    }
                }
            }
            finally
            {
                m_parent.ReleasePausedRefreshing();
            }

            return saveToDb;
        }

        #endregion

        /// <summary>
        /// Reference comparison: true only when jb is the very SMO object held in m_job, so a
        /// freshly looked-up Job for the same server job compares false.
        /// </summary>
        public bool CompareJob(Job jb)
        {
            return m_job == jb;
        }

        /// <summary>
        /// False after deserialization until AssociateJob runs.
        /// </summary>
        public bool HasJob()
        {
            return (m_job != null);
        }

        /// <summary>
        /// Call refresh on the remote job so we can be sure that the job is still valid. It will throw if not...
        /// </summary>
        public void RefreshRemoteObjects()
        {
            m_job.Refresh();
        }

        /// <summary>
        /// Builds a monthly recurrence on day FrequencyInterval of the month, repeating every
        /// FrequencyRecurrenceFactor months.
        /// </summary>
        private Appointment HandleMonthlyRecurring(JobSchedule js, TimeSpan howLongToRun)
        {
            DateTime startDateTime;
            Appointment e;

            // Combines the schedule's start date with its start time of day; fractional seconds of
            // the time of day are dropped.
            startDateTime = new DateTime(js.ActiveStartDate.Year, js.ActiveStartDate.Month, js.ActiveStartDate.Day, js.ActiveStartTimeOfDay.Hours, js.ActiveStartTimeOfDay.Minutes, js.ActiveStartTimeOfDay.Seconds);

            // Walks forward one day at a time to the first date whose day of month equals
            // FrequencyInterval. A start on the 2nd with interval 15 lands on the 15th after 13
            // steps; a start on the 20th rolls into the next month's 15th.
            while (startDateTime.Day != js.FrequencyInterval)
                startDateTime = startDateTime.AddDays(1);

            // Only an exact zero average is raised to one minute, giving the appointment a nonzero
            // span; an average of 30 seconds (0.5 minutes) is kept as is.
            if (howLongToRun.TotalMinutes == 0)
                howLongToRun = new TimeSpan(0, 1, 0);

            e = new Appointment(startDateTime, startDateTime + howLongToRun);
            e.Recurrence = new AppointmentRecurrence();
            e.Recurrence.OccurrenceDuration = howLongToRun;
            // The range starts at midnight of the adjusted date, so the first occurrence is the
            // day found above.
            e.Recurrence.RangeStartDate = startDateTime.Date;

            // The recurrence is capped at ten years from the local clock. An earlier ActiveEndDate
            // replaces the cap and switches the range to LimitByDate; otherwise RangeLimit keeps
            // its default while RangeEndDate still holds the cap.
            DateTime rangeEndDate = DateTime.Now.AddYears(10);
            if (js.ActiveEndDate < rangeEndDate)
            {
                rangeEndDate = js.ActiveEndDate;
                e.Recurrence.RangeLimit = RecurrenceRangeLimit.LimitByDate;
            }

            e.Recurrence.RangeEndDate = rangeEndDate;
            e.Recurrence.PatternDayOfMonth = js.FrequencyInterval;
            e.Recurrence.PatternInterval = js.FrequencyRecurrenceFactor;

            // Schedules that run more than once a day (any sub-day type other than Once) are drawn
            // as a locked all-day appointment per occurrence rather than one block per run.
            if (js.FrequencySubDayTypes != FrequencySubDayTypes.Once)
            {
                e.AllDayEvent = true;
                e.Locked = true;
            }

            e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Monthly;

            return e;
        }

        /// <summary>
        /// Maps a relative monthly schedule, such as the second Tuesday every N months.
        /// FrequencyRelativeIntervals picks which occurrence in the month, and FrequencyInterval,
        /// read as SQLDMOMonthDay, picks the kind of day. PatternType is Generic, which makes
        /// HidePastOccurances restart the range on the first of the month.
        /// </summary>
        private Appointment HandleMonthlyRecurringRelative(JobSchedule js, TimeSpan howLongToRun)
        {
            DateTime startDateTime;
            Appointment e;

            startDateTime = new DateTime(js.ActiveStartDate.Year, js.ActiveStartDate.Month, js.ActiveStartDate.Day, js.ActiveStartTimeOfDay.Hours, js.ActiveStartTimeOfDay.Minutes, js.ActiveStartTimeOfDay.Seconds);

            if (howLongToRun.TotalMinutes == 0)
                howLongToRun = new TimeSpan(0, 1, 0);

            e = new Appointment(startDateTime, startDateTime + howLongToRun);
            e.Recurrence = new AppointmentRecurrence();
            e.Recurrence.OccurrenceDuration = howLongToRun;
            // Unlike the day-of-month case, the range starts at ActiveStartDate as given, not at a
            // date moved forward to a matching day.
            e.Recurrence.RangeStartDate = js.ActiveStartDate;

            DateTime rangeEndDate = DateTime.Now.AddYears(10);
            if (js.ActiveEndDate < rangeEndDate)
            {
                rangeEndDate = js.ActiveEndDate;
                e.Recurrence.RangeLimit = RecurrenceRangeLimit.LimitByDate;
            }

            e.Recurrence.RangeEndDate = rangeEndDate;
            e.Recurrence.PatternInterval = js.FrequencyRecurrenceFactor;

            if (js.FrequencySubDayTypes != FrequencySubDayTypes.Once)
            {
                e.AllDayEvent = true;
                e.Locked = true;
            }

            e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Monthly;

            // Relative intervals not listed keep the recurrence's default occurrence.
            switch (js.FrequencyRelativeIntervals)
            {
                case FrequencyRelativeIntervals.First:
                    e.Recurrence.PatternOccurrenceOfDayInMonth = RecurrencePatternOccurrenceOfDayInMonth.First;
                    break;
                case FrequencyRelativeIntervals.Fourth:
                    e.Recurrence.PatternOccurrenceOfDayInMonth = RecurrencePatternOccurrenceOfDayInMonth.Fourth;
                    break;
                case FrequencyRelativeIntervals.Last:
                    e.Recurrence.PatternOccurrenceOfDayInMonth = RecurrencePatternOccurrenceOfDayInMonth.Last;
                    break;
                case FrequencyRelativeIntervals.Second:
                    e.Recurrence.PatternOccurrenceOfDayInMonth = RecurrencePatternOccurrenceOfDayInMonth.Second;
                    break;
                case FrequencyRelativeIntervals.Third:
                    e.Recurrence.PatternOccurrenceOfDayInMonth = RecurrencePatternOccurrenceOfDayInMonth.Third;
                    break;
                default:
                    break;
            }

            e.Recurrence.PatternType = RecurrencePatternType.Generic;

            // Day, WeekDays and WeekendDays map to all days, weekdays and weekend days; unlisted
            // values leave the days-of-week pattern untouched.
            SQLDMOMonthDay monthDay = (SQLDMOMonthDay)js.FrequencyInterval;

            switch (monthDay)
            {
                case SQLDMOMonthDay.Sunday:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Sunday;
                    break;
                case SQLDMOMonthDay.Monday:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Monday;
                    break;
                case SQLDMOMonthDay.Tuesday:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Tuesday;
                    break;
                case SQLDMOMonthDay.Wednesday:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Wednesday;
                    break;
                case SQLDMOMonthDay.Thursday:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Thursday;
                    break;
                case SQLDMOMonthDay.Friday:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Friday;
                    break;
                case SQLDMOMonthDay.Saturday:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Saturday;
                    break;
                case SQLDMOMonthDay.Day:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.AllDays;
                    break;
                case SQLDMOMonthDay.WeekDays:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Weekdays;
                    break;
                case SQLDMOMonthDay.WeekendDays:
                    e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.WeekendDays;
                    break;
                default:
                    break;
            }

            e.Visible = false; // If an appointment is only on a single day, this is not valid.
            return e;
        }

        /// <summary>
        /// Maps a weekly schedule. FrequencyRecurrenceFactor is the week interval, and
        /// FrequencyInterval is a WeekDays bit mask translated flag by flag into PatternDaysOfWeek.
        /// </summary>
        private Appointment HandleWeeklyRecurring(JobSchedule js, TimeSpan howLongToRun)
        {
            DateTime startDateTime;
            Appointment e;
            WeekDays days;

            startDateTime = new DateTime(js.ActiveStartDate.Year, js.ActiveStartDate.Month, js.ActiveStartDate.Day, js.ActiveStartTimeOfDay.Hours, js.ActiveStartTimeOfDay.Minutes, js.ActiveStartTimeOfDay.Seconds);

            if (howLongToRun.TotalMinutes == 0)
                howLongToRun = new TimeSpan(0, 1, 0);

            e = new Appointment(startDateTime, startDateTime + howLongToRun); // We will turn this thing into a recurring event below
            e.Recurrence = new AppointmentRecurrence();
            e.Recurrence.OccurrenceDuration = howLongToRun;
            e.Recurrence.RangeStartDate = js.ActiveStartDate;

            DateTime rangeEndDate = DateTime.Now.AddYears(10);
            if (js.ActiveEndDate < rangeEndDate)
            {
                rangeEndDate = js.ActiveEndDate;
                e.Recurrence.RangeLimit = RecurrenceRangeLimit.LimitByDate;
            }

            e.Recurrence.RangeEndDate = rangeEndDate;

            if (js.FrequencySubDayTypes != FrequencySubDayTypes.Once)
            {
                e.AllDayEvent = true;
                e.Locked = true;
            }

            e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Weekly;
            e.Recurrence.PatternInterval = js.FrequencyRecurrenceFactor;

            days = (WeekDays)js.FrequencyInterval;

            // Sunday is seeded so that the pattern is built by OR-ing onto a known value; the
            // final Sunday test either keeps it or XORs it back out. A Monday and Wednesday mask
            // gives Sunday|Monday|Wednesday, and the XOR leaves Monday|Wednesday. An empty mask
            // ends with no days set.
            e.Recurrence.PatternDaysOfWeek = RecurrencePatternDaysOfWeek.Sunday;
            if ((days & WeekDays.Monday) > 0)
                e.Recurrence.PatternDaysOfWeek |= RecurrencePatternDaysOfWeek.Monday;
            if ((days & WeekDays.Tuesday) > 0)
                e.Recurrence.PatternDaysOfWeek |= RecurrencePatternDaysOfWeek.Tuesday;
            if ((days & WeekDays.Wednesday) > 0)
                e.Recurrence.PatternDaysOfWeek |= RecurrencePatternDaysOfWeek.Wednesday;
            if ((days & WeekDays.Thursday) > 0)
                e.Recurrence.PatternDaysOfWeek |= RecurrencePatternDaysOfWeek.Thursday;
            if ((days & WeekDays.Friday) > 0)
                e.Recurrence.PatternDaysOfWeek |= RecurrencePatternDaysOfWeek.Friday;
            if ((days & WeekDays.Saturday) > 0)
                e.Recurrence.PatternDaysOfWeek |= RecurrencePatternDaysOfWeek.Saturday;
            if ((days & WeekDays.Sunday) > 0)
                e.Recurrence.PatternDaysOfWeek |= RecurrencePatternDaysOfWeek.Sunday;
            else
                e.Recurrence.PatternDaysOfWeek ^= RecurrencePatternDaysOfWeek.Sunday;

            e.Visible = false; // If an appointment is only on a single day, this is not valid.

            return e;
        }

        /// <summary>
        /// Maps a daily schedule to a daily recurrence with FrequencyInterval as the interval. The
        /// switch below also accepts weekly and monthly frequencies, though BuildAppointment sends
        /// only Daily here.
        /// </summary>
        private Appointment HandleDailyRecurring(JobSchedule js, TimeSpan howLongToRun)
        {
            DateTime startDateTime;
            Appointment e;

            startDateTime = new DateTime(js.ActiveStartDate.Year, js.ActiveStartDate.Month, js.ActiveStartDate.Day, js.ActiveStartTimeOfDay.Hours, js.ActiveStartTimeOfDay.Minutes, js.ActiveStartTimeOfDay.Seconds);


            if (howLongToRun.TotalMinutes == 0)
                howLongToRun = new TimeSpan(0, 1, 0);

            e = new Appointment(startDateTime, startDateTime + howLongToRun);
            e.Recurrence = new AppointmentRecurrence();
            // LimitByDate is set up front here, so even the ten-year cap bounds this recurrence.
            e.Recurrence.RangeLimit = RecurrenceRangeLimit.LimitByDate;
            e.Recurrence.OccurrenceDuration = howLongToRun;
            e.Recurrence.RangeStartDate = js.ActiveStartDate;

            DateTime rangeEndDate = DateTime.Now.AddYears(10);
            if (js.ActiveEndDate < rangeEndDate)
            {
                rangeEndDate = js.ActiveEndDate;
                e.Recurrence.RangeLimit = RecurrenceRangeLimit.LimitByDate;
            }

            e.Recurrence.RangeEndDate = rangeEndDate;
            e.Recurrence.PatternInterval = js.FrequencyInterval;

            if (js.FrequencySubDayTypes != FrequencySubDayTypes.Once)
            {
                e.AllDayEvent = true;
                e.Locked = true;
            }

            switch (js.FrequencyTypes)
            {
                // Frequencies with no repeating pattern throw, and the exception propagates out of
                // HandleJobSchedule to its caller.
                case FrequencyTypes.AutoStart:
                    throw new Exception("Non recurring frequency in HandleDailyRecurring");
 
                case FrequencyTypes.Daily:
                    e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Daily;
                    break;
                case FrequencyTypes.Monthly:
                    e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Monthly;
                    break;
                case FrequencyTypes.MonthlyRelative:
                    e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Monthly;
                    break;
                case FrequencyTypes.OnIdle:
                    throw new Exception("Non recurring frequency in HandleDailyRecurring");
 
                case FrequencyTypes.OneTime:
                    throw new Exception("Non recurring frequency in HandleDailyRecurring");
 
                case FrequencyTypes.Unknown:
                    throw new Exception("Non recurring frequency in HandleDailyRecurring");

                case FrequencyTypes.Weekly:
                    e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Weekly;
                    break;
                default:
                    break;
            }

            e.Visible = false; // If an appointment is only on a single day, this is not valid.

            return e;
        }

        /// <summary>
        /// One run at the start date and time with no recurrence. HidePastOccurances therefore
        /// leaves it alone, and TimeUpdate retires it once server time passes its start.
        /// </summary>
        private Appointment HandleOneTime(JobSchedule js, TimeSpan howLongToRun)
        {
            DateTime StartDateTime;
            Appointment e;

            StartDateTime = new DateTime(js.ActiveStartDate.Year, js.ActiveStartDate.Month, js.ActiveStartDate.Day, js.ActiveStartTimeOfDay.Hours, js.ActiveStartTimeOfDay.Minutes, js.ActiveStartTimeOfDay.Seconds);

            if (howLongToRun.TotalMinutes == 0)
                howLongToRun = new TimeSpan(0, 1, 0);

            e = new Appointment(StartDateTime, StartDateTime + howLongToRun);
            e.Visible = false; // If an appointment is only on a single day, this is not valid.

            return e;
        }

        /// <summary>
        /// Idle-triggered schedules have no fixed times, so they become a locked all-day daily
        /// recurrence from ActiveStartDate, with no time of day, and NoLimit. RangeEndDate is still
        /// filled with the ten-year cap or an earlier end date.
        /// </summary>
        private Appointment HandleOnIdle(JobSchedule js, TimeSpan howLongToRun)
        {
            DateTime rangeEndDate = DateTime.Now.AddYears(10);

            if (js.ActiveEndDate < rangeEndDate)
            {
                rangeEndDate = js.ActiveEndDate;
            }

            if (howLongToRun.TotalMinutes == 0)
                howLongToRun = new TimeSpan(0, 1, 0);

            Appointment e = new Appointment(js.ActiveStartDate, js.ActiveStartDate + howLongToRun);
            e.Recurrence = new AppointmentRecurrence();
            e.Recurrence.OccurrenceDuration = howLongToRun;
            e.Recurrence.RangeStartDate = js.ActiveStartDate;
            e.Recurrence.RangeLimit = RecurrenceRangeLimit.NoLimit;
            e.Recurrence.RangeEndDate = rangeEndDate;
            e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Daily;
            e.AllDayEvent = true;
            e.Visible = false; // If an appointment is only on a single day, this is not valid.
            e.Locked = true;

            return e;
        }

        /// <summary>
        /// Built the same way as HandleOnIdle: a locked, hidden all-day daily recurrence without a
        /// range limit.
        /// </summary>
        private Appointment HandleOnAgentStart(JobSchedule js, TimeSpan howLongToRun)
        {
            DateTime rangeEndDate = DateTime.Now.AddYears(10);

            if (js.ActiveEndDate < rangeEndDate)
            {
                rangeEndDate = js.ActiveEndDate;
            }

            if (howLongToRun.TotalMinutes == 0)
                howLongToRun = new TimeSpan(0, 1, 0);

            Appointment e = new Appointment(js.ActiveStartDate, js.ActiveStartDate + howLongToRun);
            e.Recurrence = new AppointmentRecurrence();
            e.Recurrence.OccurrenceDuration = howLongToRun;
            e.Recurrence.RangeStartDate = js.ActiveStartDate;
            e.Recurrence.RangeLimit = RecurrenceRangeLimit.NoLimit;
            e.Recurrence.RangeEndDate = rangeEndDate;
            e.Recurrence.PatternFrequency = RecurrencePatternFrequency.Daily;
            e.AllDayEvent = true;
            e.Locked = true;
            e.Visible = false; // If an appointment is only on a single day, this is not valid.
            return e;
        }

        /// <summary>
        /// Dispatches on FrequencyTypes to the matching builder; Unknown and any unlisted value
        /// return null, which HandleJobSchedule skips. Whatever Visible a builder sets is replaced
        /// by AddAppointment once HandleJobSchedule adds the appointment.
        /// </summary>
        private Appointment BuildAppointment(JobSchedule js, TimeSpan howlong)
        {
            Appointment appt = null;

            switch (js.FrequencyTypes)
            {
                case FrequencyTypes.AutoStart:
                    appt = HandleOnAgentStart(js, howlong);
                    break;
                case FrequencyTypes.MonthlyRelative:
                    appt = HandleMonthlyRecurringRelative(js, howlong);
                    break;
                case FrequencyTypes.OnIdle:
                    appt = HandleOnIdle(js, howlong);
                    break;
                case FrequencyTypes.Daily:
                    appt = HandleDailyRecurring(js, howlong);
                    break;
                case FrequencyTypes.Monthly:
                    appt = HandleMonthlyRecurring(js, howlong);
                    break;
                case FrequencyTypes.OneTime:
                    appt = HandleOneTime(js, howlong);
                    break;
                case FrequencyTypes.Weekly:
                    appt = HandleWeeklyRecurring(js, howlong);
                    break;
                default:
                    break;
            }

            return appt;
        }

        /// <summary>
        /// Moves the recurrence start of a still-active recurring appointment up to the first day
        /// from the server's today (for a generic pattern, from the first of its month) that keeps
        /// the pattern's phase, so earlier occurrences are not drawn. Past runs come from history
        /// appointments instead. Non-recurring appointments and ranges that already ended are left
        /// alone.
        /// </summary>
        private void HidePastOccurances(ref Appointment appt)
        {
            if (appt == null)
                return;

            if (appt.Recurrence == null)
                return;

            // Server time, not the local clock, decides what counts as past.
            DateTime remoteTime = m_parent.GetRemoteTime();

            // no historical events, they are handled by the history sub-system...
            if (appt.Recurrence.RangeStartDate.Date < remoteTime.Date)
            {
                // A range that ends today or earlier is left as is, unless the recurrence has
                // NoLimit, in which case its end date is ignored.
                if (appt.Recurrence.RangeEndDate.Date > remoteTime.Date || appt.Recurrence.RangeLimit == RecurrenceRangeLimit.NoLimit)
                {
                    // The old start is kept because the phase of the pattern is counted from it.
                    DateTime oldStart = appt.Recurrence.RangeStartDate.Date;
                    if (appt.Recurrence.PatternType != RecurrencePatternType.Generic)
                    {
                        appt.Recurrence.RangeStartDate = remoteTime.Date;
                    }
                    else
                    {
                        appt.Recurrence.RangeStartDate = new DateTime(remoteTime.Date.Year, remoteTime.Date.Month, 1);
                    }
                    // Every N days, weeks or months counts from the schedule's start, so the new
                    // start moves on to a day, week or month of the same phase.
                    while (PeriodsBetween(appt.Recurrence.PatternFrequency, oldStart, appt.Recurrence.RangeStartDate) % Math.Max(appt.Recurrence.PatternInterval, 1) != 0)
                    {
                        // Example, daily every 3 days with today 10 days after the old start: the
                        // period counts go 10, 11, 12, so the start moves two days past today. For
                        // every 2 weeks across an odd number of weeks, it steps day by day until
                        // the next Sunday begins an even week. Math.Max stops a zero interval from
                        // dividing by zero.
                        appt.Recurrence.RangeStartDate = appt.Recurrence.RangeStartDate.AddDays(1);
                    }
                }
            }
        }

        /// <summary>
        /// Counts whole periods between two dates: days for Daily, Sunday-started calendar weeks
        /// for Weekly, and calendar months for every other frequency. From Wednesday the 3rd to
        /// Monday the 8th is 5 days but 1 week, since the 8th lies in the week starting Sunday the
        /// 7th. March 31 to April 1 counts as 1 month.
        /// </summary>
        private static int PeriodsBetween(RecurrencePatternFrequency frequency, DateTime from, DateTime to)
        {
            if (frequency == RecurrencePatternFrequency.Daily)
                return (to - from).Days;
            if (frequency == RecurrencePatternFrequency.Weekly)
                return (to.AddDays(-(int)to.DayOfWeek) - from.AddDays(-(int)from.DayOfWeek)).Days / 7;
            return (to.Year - from.Year) * 12 + to.Month - from.Month;
        }

        /// <summary>
        /// Turns one schedule into a tagged appointment and adds it to m_appts. The duration is the
        /// job's average run time from history, past occurrences are trimmed, and the tag is a
        /// JobContext, or a RecurringWithinADayContext for the repeating frequencies. Returns null
        /// without adding anything when BuildAppointment has no builder for the frequency; the
        /// calendar itself is not touched here.
        /// </summary>
        public Appointment HandleJobSchedule(JobSchedule js, SQLjmSettings settings)
        {
            TimeSpan howLong = AverageExecutionTime();

            Appointment s = BuildAppointment(js, howLong);

            // Hide all veiwings of a previous date. They are handled by history view.
            HidePastOccurances(ref s);

            if (s != null)
            {
                JobContext jc = null;

                switch (js.FrequencyTypes)
                {
                    case FrequencyTypes.AutoStart:
                        jc = new JobContext(s, this, js);
                        break;
                    case FrequencyTypes.Daily:
                    case FrequencyTypes.Weekly:
                    case FrequencyTypes.Monthly:
                    case FrequencyTypes.MonthlyRelative:
                        jc = new RecurringWithinADayContext(s, this, js);
                        break;
                    case FrequencyTypes.OnIdle:
                        jc = new JobContext(s, this, js);
                        break;
                    case FrequencyTypes.OneTime:
                        jc = new JobContext(s, this, js);
                        break;
                    case FrequencyTypes.Unknown:
                        jc = new JobContext(s, this, js);
                        break;
                }

                // The context's Name becomes the subject, so the context decides the label shown.
                s.Tag = jc;
                s.Subject = jc.Name;
                AddAppointment(s, settings);
            }

            return s;
        }

        /// <summary>
        /// Attaches a live SMO Job after deserialization. It creates history only if none exists,
        /// and refreshes the running placeholder's subject, visibility and owner plus the cached
        /// job fields. The lock on this instance serializes it with any other code that locks the
        /// same object.
        /// </summary>
        public void AssociateJob(Job j)
        {
            lock (this)
            {
                if (m_history == null)
                    m_history = new JobHistory(j);

                m_job = j;

                m_currentlyRunningAppt.Subject = "Running " + m_job.Name;
                m_currentlyRunningAppt.Visible = false;
                m_currentlyRunningAppt.Owner = m_parent.m_jobOwner;

                m_jobName = m_job.Name;
                m_jobDescription = m_job.Description;
                m_jobOwner = m_job.OwnerLoginName;
                m_jobID = m_job.JobID;
            }
        }

        #region Appointment Methods

        /// <summary>
        /// Each Add method sets visibility from the watch flag and the context's ShouldShow for the
        /// current view settings, then records the appointment in its own list. The Tag must
        /// already hold a JobContext, since it is cast without a check.
        /// </summary>
        public void AddAppointment(Appointment appt, SQLjmSettings settings)
        {
            JobContext jc = (JobContext)appt.Tag;
            appt.Visible = IsWatched() && jc.ShouldShow(settings.m_vs);
            m_appts.Add(appt);
        }

        public void AddHistoricAppointment(Appointment appt, SQLjmSettings settings)
        {
            JobContext jc = (JobContext)appt.Tag;
            appt.Visible = IsWatched() && jc.ShouldShow(settings.m_vs);
            m_historicAppts.Add(appt);
        }

        public void AddAllDayHistoricAppointment(Appointment appt, SQLjmSettings settings)
        {
            JobContext jc = (JobContext)appt.Tag;
            appt.Visible = IsWatched() && jc.ShouldShow(settings.m_vs);
            m_allDayHistoricAppts.Add(appt);
        }

        public bool HasCurrentAppointment()
        {
            return m_currentlyRunningAppt != null;
        }

        /// <summary>
        /// Replaces the running appointment and hides it until UpdateStatus next updates the
        /// running state; m_job must be set, since its name builds the subject.
        /// </summary>
        public void SetCurrentAppointment(Appointment appt)
        {
            m_currentlyRunningAppt = appt;
            m_currentlyRunningAppt.Subject = "Running " + m_job.Name;
            appt.Visible = false;
        }
        #endregion

        #region Show/Hide
        /// <summary>
        /// Recomputes Visible from m_watched and ShouldShow for every appointment in all three
        /// lists and for the running one; appointments with a null Tag keep their current
        /// visibility. Hide and Show only flip m_watched before calling this.
        /// </summary>
        private void ShowHide(SQLjmSettings settings)
        {
            JobContext jc = null;

            foreach (Appointment appt in m_appts)
            {
                jc = (JobContext)appt.Tag;
                if (jc != null)
                {
                    appt.Visible = m_watched && jc.ShouldShow(settings.m_vs);
                }
            }

            foreach (Appointment appt in m_historicAppts)
            {
                jc = (JobContext)appt.Tag;
                if (jc != null)
                {
                    appt.Visible = m_watched && jc.ShouldShow(settings.m_vs);
                }
            }

            foreach (Appointment appt in m_allDayHistoricAppts)
            {
                jc = (JobContext)appt.Tag;
                if (jc != null)
                {
                    appt.Visible = m_watched && jc.ShouldShow(settings.m_vs);
                }
            }

            jc = (JobContext)m_currentlyRunningAppt.Tag;
            if (jc != null)
            {
                m_currentlyRunningAppt.Visible = m_watched && jc.ShouldShow(settings.m_vs);
            }
        }

        public override void Hide(SQLjmSettings settings)
        {
            m_watched = false;
            ShowHide(settings);
        }

        public override void Show(SQLjmSettings settings)
        {
            m_watched = true;
            ShowHide(settings);
        }
        #endregion

        public override string NodeType()
        {
            return "Job";
        }

        /// <summary>
        /// These delegate to m_history and need it non-null; the average also sets the length of
        /// every scheduled appointment built by HandleJobSchedule.
        /// </summary>
        public TimeSpan AverageExecutionTime()
        {
            return m_history.CalculateAverageExecutionTime();
        }

        public TimeSpan MinExecutionTime()
        {
            return m_history.CalculateMinExecutionTime();
        }

        public TimeSpan MaxExecutionTime()
        {
            return m_history.CalculateMaxExecutionTime();
        }

        /// <summary>
        /// lowestInterval is passed by reference and filled in by JobHistory.
        /// </summary>
        public List<JobHistoryEntry> HistoricalExecutionsForADay(DateTime day, ref uint lowestInterval)
        {
            return m_history.HistoricalExecutionsForADay(day, ref lowestInterval);
        }

        /// <summary>
        /// Returns the shared history object itself, so callers see later refreshes of it.
        /// </summary>
        public JobHistory GetCompleteJobHistory()
        {
            return m_history;
        }

        /// <summary>
        /// Removes every appointment in the three lists from the calendar but leaves the lists and
        /// the running appointment alone. A failure is logged and rethrown, so appointments after
        /// it stay in the calendar.
        /// </summary>
        public void DropAllAppointments(UltraCalendarInfo uci)
        {
            foreach (Appointment appointment in m_appts)
            {
                try
                {
                    uci.Appointments.Remove(appointment);
                }
                catch (Exception e)
                {
                    Utility.SQLjmLog.Log.Error("Exception in JobViewConfiguration.Remove() m_appts");
                    Utility.SQLjmLog.Log.Error(e);
                    throw;
                }
            }

            foreach (Appointment appointment in m_historicAppts)
            {
                try
                {
                    uci.Appointments.Remove(appointment);
                }
                catch (Exception e)
                {
                    Utility.SQLjmLog.Log.Error("Exception in JobViewConfiguration.Remove() m_historicAppts");
                    Utility.SQLjmLog.Log.Error(e);
                    throw;
                }
            }

            foreach (Appointment appointment in m_allDayHistoricAppts)
            {
                try
                {
                    uci.Appointments.Remove(appointment);
                }
                catch (Exception e)
                {
                    Utility.SQLjmLog.Log.Error("Exception in JobViewConfiguration.Remove() m_allDayHistoricAppts");
                    Utility.SQLjmLog.Log.Error(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes the job on the server: steps first, then schedules, then the job itself. A job
        /// no longer found under the cached name is skipped without error.
        /// </summary>
        public void Drop()
        {
            Microsoft.SqlServer.Management.Smo.Server s = new Microsoft.SqlServer.Management.Smo.Server(m_parent.m_login.GetServerConnection());
            Job cj = s.JobServer.Jobs[m_job.Name];

            if (cj == null) return;

            // Wipe old steps
            while (cj.JobSteps.Count > 0)
            {
                // Get rid of the old steps
                cj.JobSteps[0].Drop();
            }

            // Each pass drops index 0 and rechecks Count, relying on Drop taking the schedule out
            // of the collection.
            while (cj.JobSchedules.Count > 0)
            {
                cj.JobSchedules[0].Drop();
            }

            // Get rid of the job
            cj.Drop();
        }

        /// <summary>
        /// Clears the calendar first; if that throws, the server job is not dropped.
        /// </summary>
        public void Drop(UltraCalendarInfo uci)
        {
            DropAllAppointments(uci);
            Drop();
        }

        // Called on the first cache whose time is <= job start time
        private void JobStartDetected()
        {
            Trace.WriteLine("JobStartDetected");

            if (m_currentlyRunningAppt == null) return;

            // The one-minute span is only a starting length; while the job runs, UpdateRunningJob
            // stretches EndDateTime to server time on each later poll.
            m_currentlyRunningAppt.StartDateTime = m_currentExecutionStartTime;
            m_currentlyRunningAppt.EndDateTime = m_currentExecutionStartTime.AddMinutes(1);
            m_currentlyRunningAppt.Visible = IsWatched();
        }

        // Called when job is just running
        private void UpdateRunningJob()
        {
            if (m_currentlyRunningAppt == null) return;

            m_currentlyRunningAppt.IsRemoved = false;
            m_currentlyRunningAppt.Visible = IsWatched();
            // Each poll sets the end to the current server time, so the bar grows with the run.
            m_currentlyRunningAppt.EndDateTime = m_parent.GetRemoteTime();
        }

        // Called on the first cache whose time is <= job end time
        private void JobEndDetected()
        {
            Trace.WriteLine("JobEndDetected");

            if (m_currentlyRunningAppt == null) return;
            // Only hidden; its times stay until the next start overwrites them.
            m_currentlyRunningAppt.Visible = false;
        }

        // Job status is managed by view_job_server...
        public void AgentStopped()
        {
            // UpdateStatus sets m_status on every path, so this value lasts only until its next
            // pass.
            m_status = JobStatus.ServiceStopped;
        }

        public void AgentStatusUnknown()
        {
            m_status = JobStatus.ServiceUnknown;
        }

        // Used to update statuses and running events
        public bool UpdateStatus()
        {
            // Returns true when a run starts or ends, when the job disappears from the server, or
            // when the status differs from its value on entry.
            bool somethingChanged = false;

            // Remeber previous value...
            JobStatus oldStatus = m_status;

            // With no associated job, as after deserialization before AssociateJob, the status
            // becomes Disabled and false is returned even if the status was something else before.
            if (m_job == null)
            {
                m_status = JobStatus.Disabled;
                return somethingChanged;
            }

            try
            {
                // GetJob fetches a fresh object, so IsEnabled and CurrentRunStatus reflect the
                // server now; m_job itself is not refreshed here.
                Job job = GetJob();

                if (job == null)
                {
                    m_status = JobStatus.Disabled;
                    return true;
                }

                m_isEnabled = job.IsEnabled;

                if (m_isEnabled)
                {
                    if (job.CurrentRunStatus == JobExecutionStatus.Idle)
                    {
                        // A transition from running to idle means the run just ended, so the
                        // running appointment is hidden.
                        if (m_status == JobStatus.Running)
                        {
                            somethingChanged = true;
                            JobEndDetected();
                        }

                        // See if we have an entry in the history table. If not we default to success
                        JobHistoryEntry lastExecutionDetails = m_history.LastExecutionEntry();

                        if (lastExecutionDetails != null)
                        {
                            // History run status codes are cast straight to JobStatus, so both
                            // enumerations must keep the same numbering; BuildHistoricAppointment
                            // relies on the same match.
                            m_status = (JobStatus)lastExecutionDetails.RunStatus;
                        }
                        else
                        {
                            m_status = JobStatus.Success;
                        }
                    }
                    else
                    {
                        // On a transition from any other status to running, the server time of
                        // detection is recorded as the start. Polled at 10:00:30 after a 10:00:00
                        // start, the bar begins at 10:00:30.
                        if (m_status != JobStatus.Running)
                        {
                            m_status = JobStatus.Running;
                            m_currentExecutionStartTime = m_parent.GetRemoteTime();
                            JobStartDetected();
                            somethingChanged = true;
                        }
                        else
                        {
                            UpdateRunningJob();
                        }
                    }
                }
                else
                {
                    m_status = JobStatus.Disabled;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                Utility.SQLjmLog.Log.Error("Exception caught in UpdateStatus.");
                Utility.SQLjmLog.Log.Error(e);
                // Any failure during the query, including the history lookup, sets Unknown, and
                // the change check below still reports it.
                m_status = JobStatus.Unknown;
            }

            if (!somethingChanged) somethingChanged = oldStatus != m_status;

            return somethingChanged;
        }

        /// <summary>
        /// Linear search by history InstanceID that skips appointments marked removed; every Tag in
        /// m_historicAppts is cast to HistoricalEvent.
        /// </summary>
        private Appointment CheckForHistoricAppointment(JobHistoryEntry entry)
        {
            foreach (Appointment appt in m_historicAppts)
            {
                if (!appt.IsRemoved)
                {
                    HistoricalEvent he = (HistoricalEvent)appt.Tag;
                    if (he.m_historyEntry.InstanceID == entry.InstanceID)
                    {
                        return appt;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the non-removed summary whose start falls on the given calendar day, or returns
        /// null.
        /// </summary>
        private Appointment CheckForAllDayHistoricAppointment(DateTime day)
        {
            foreach (Appointment appt in m_allDayHistoricAppts)
            {
                if (!appt.IsRemoved)
                {
                    if (appt.StartDateTime.Date == day.Date)
                    {
                        return appt;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates or updates the single summary for a day. A new one spans midnight to one minute
        /// past as a locked all-day appointment. An existing one gets the new counts, and its
        /// subject is re-read from hist.Name after they change.
        /// </summary>
        public void BuildAllDayHistoricAppointment(DateTime day, int iSuccessful, int iFailed, int iTotal, Owner jobOwner, SQLjmSettings settings)
        {
            AllDayHistoricalEvent hist = null;
            Appointment appt = CheckForAllDayHistoricAppointment(day);

            if (appt == null)
            {
                appt = new Appointment(day.Date, day.Date.AddMinutes(1));

                hist = new AllDayHistoricalEvent(iSuccessful, iFailed, iTotal, appt, this);
                appt.Tag = hist;
                appt.Locked = true;
                appt.Owner = jobOwner;
                appt.AllDayEvent = true;
                appt.Subject = hist.Name;

                AddAllDayHistoricAppointment(appt, settings);
            }
            else
            {
                hist = (AllDayHistoricalEvent)appt.Tag;

                hist.m_iSuccessfulCount = iSuccessful;
                hist.m_iFailureCount = iFailed;
                hist.m_iTotalCount = iTotal;

                appt.Subject = hist.Name;
            }
        }

        /// <summary>
        /// Draws each run once: an InstanceID that is already drawn returns early. The bar spans
        /// RunDate to RunDate plus RunDuration; failures get a red bar with AlphaLevel 0, and all
        /// other statuses a blue bar with AlphaLevel 70.
        /// </summary>
        public void BuildHistoricAppointment(JobHistoryEntry r, Owner jobOwner, SQLjmSettings settings)
        {
            if (CheckForHistoricAppointment(r) != null)
                return;

            Appointment appt = new Appointment(r.RunDate, r.RunDate.Add(r.RunDuration));
            appt.Subject = m_Name;
            appt.Tag = new HistoricalEvent(appt, r, this);
            appt.Locked = true;
            appt.Owner = jobOwner;

            if (r.RunStatus == (int)JobStatus.Failed)
            {
                appt.BarColor = Color.Red;
                appt.Appearance.AlphaLevel = 0;
                appt.Appearance.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
            }
            else
            {
                appt.BarColor = Color.Blue;
                appt.Appearance.AlphaLevel = 70;
                appt.Appearance.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
            }

            AddHistoricAppointment(appt, settings);
        }

        public override void Select(VisualSettings vs)
        {
            vs.m_selectedWatchItems.Add(this);
        }

        #region Schedule Cleanup

        /*  We want to drop old job schedules after 24 hours. Only if they are disabled.
            Every once an a while when we restart the job, we don't want to kill too many objects.
        */

        /// <summary>
        /// Check if 2 Appoitnment object's JobSchedules are 
        /// the "same" (everything equal except enabled). Used to drop duplicate schedule objects in
        /// the case of several disabled.
        /// </summary>
        /// <param name="lo">an appointment wrapped in an object class</param>
        /// <param name="ro">a job schedule wrapped in an object class</param>
        /// <returns>true if the schedules of the two are the same except enabled, otherwise false</returns>
        private static bool CompareSchedules(object lo, object ro)
        {
            // Used by ListDiffs in RefreshSchedules, with an appointment on the left and a
            // JobSchedule on the right. An appointment whose Tag is not a set JobContext never
            // matches, and the test itself is ControlledJobSchedule.Equals on the stored schedule
            // and a freshly wrapped one.
            Appointment a = (Appointment)lo;
            JobSchedule j = (JobSchedule)ro;

            JobContext ai = (JobContext)a.Tag;

            if (ai == null) return false;

            ControlledJobSchedule aj = ai.m_jobSchedule;
            ControlledJobSchedule bj = new ControlledJobSchedule(j);

            return aj.Equals(bj);
        }

        /// <summary>
        /// After 24 hours we want to pitch old schedules that are disabled.
        /// 
        /// Only schedules whose name marks them as sqljm created are considered. We drop the ones that are disabled,
        /// ended more than a day ago, or are one time schedules that started more than a day ago.
        /// </summary>
        internal void CleanUpSchedules()
        {
            // We are part way through our refreshes
            // At this point schedule objects are in memory so we want to cleanup bad schedules

            // Pass 1: Get rid of disabled schedules (IsEnabled is local)

            List<ControlledJobSchedule> toDrop = new List<ControlledJobSchedule>();
            // Only enabled one-time schedules that are still recent land in toKeep; enabled
            // recurring schedules that have not ended are neither dropped nor deduplicated.
            List<ControlledJobSchedule> toKeep = new List<ControlledJobSchedule>();

            foreach (JobSchedule jobSch in m_job.JobSchedules)
            {
                // Only schedules whose names start with this prefix are candidates; the length
                // check keeps Substring from throwing on shorter names.
                string start = SQLjmConfiguration.SQLCREATEDOBJECTNAME;

                if (jobSch.Name.Length >= start.Length && jobSch.Name.Substring(0, start.Length).CompareTo(start) == 0)
                {

                    // Always cleanup in the past if FrequencyTypes == FrequencyTypes.OneTime
                    // Clean up ending in the past on everything but FrequencyTypes.OneTime

                    try
                    {
                        if (jobSch.IsEnabled)
                        {
                            if (jobSch.FrequencyTypes == FrequencyTypes.OneTime)
                            {
                                // The cut-off is yesterday on the local clock: with today the
                                // 10th, a one-time start on the 8th is dropped and one on the 9th
                                // is kept.
                                if (jobSch.ActiveStartDate.Date < DateTime.Now.Date.AddDays(-1))
                                {
                                    toDrop.Add(new ControlledJobSchedule(jobSch));
                                }
                                else
                                {
                                    toKeep.Add(new ControlledJobSchedule(jobSch));
                                }
                            }
                            else
                            {
                                // The same cut-off applies to the end date: a recurring schedule
                                // that ended on the 8th goes, and one ending on the 9th stays.
                                if (jobSch.ActiveEndDate.Date < DateTime.Now.Date.AddDays(-1))
                                {
                                    toDrop.Add(new ControlledJobSchedule(jobSch));
                                }
                            }

                        }
                        else
                        {
                            toDrop.Add(new ControlledJobSchedule(jobSch));
                        }
                    }
                    catch (Exception e)
                    {
                        // A schedule that fails while its properties are read is logged at info
                        // level and skipped, rather than stopping the pass.
                        Utility.SQLjmLog.Log.Info("A schedule was dropped after we refreshed");
                        Utility.SQLjmLog.Log.Info(e);
                    }

                }
            }

            // Pass 2 loop through to look for schedules that start at the same time and drop all but one...

            // These could exist because we poor folks who use job steps don't have as nice a job queue to keep us from overlapping.
            List<ControlledJobSchedule> distinctToKeep = new List<ControlledJobSchedule>();

            // Keeps the first one-time schedule for each start date and time and sends later ones
            // with the same start to toDrop. Kept schedules at 02:00, 02:00 and 03:00 on one day
            // leave the first and the third.
            foreach (ControlledJobSchedule cjs in toKeep)
            {
                bool found = false;

                foreach (ControlledJobSchedule cjs2 in distinctToKeep)
                {
                    if (cjs.ActiveStartDate == cjs2.ActiveStartDate && cjs.ActiveStartTimeOfDay == cjs2.ActiveStartTimeOfDay)
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    toDrop.Add(cjs);
                }
                else
                {
                    distinctToKeep.Add(cjs);
                }
            }

            // Finally drop the marked ones...
            foreach (ControlledJobSchedule cjs in toDrop)
            {
                // Dropping waits until both passes are done, so m_job.JobSchedules is not changed
                // while it is being enumerated.
                cjs.Drop();
            }
        }

        #endregion

        /// <summary>
        /// Syncs m_appts with the server's enabled schedules and returns whether anything changed.
        /// The collection is refreshed, old prefixed schedules are cleaned up, and the collection
        /// is refreshed again so dropped ones disappear. ListDiffs then pairs appointments (left)
        /// with schedules (right) through CompareSchedules.
        /// </summary>
        internal bool RefreshSchedules(SQLjmSettings settings)
        {

            Utility.ListDiffs ld = new Utility.ListDiffs(CompareSchedules);

            try
            {
                // Refresh job schedule collection
                m_job.JobSchedules.Refresh();
            }
            catch (Exception e)
            {
                Utility.SQLjmLog.Log.Error("Exception in RefreshSchedules on JobSchedules.Refresh()");
                Utility.SQLjmLog.Log.Error(e);
                // A failed refresh returns false before anything is cleaned up or compared.
                return false;
            }

            // Cleanup schedules no longer in use.
            CleanUpSchedules();

            try
            {
                // This should be a no-op...
                m_job.JobSchedules.Refresh();
            }
            catch (Exception e)
            {
                Utility.SQLjmLog.Log.Error("Exception in RefreshSchedules on JobSchedules.Refresh() after CleanUpSchedule");
                Utility.SQLjmLog.Log.Error(e);
                return false;
            }

            foreach (JobSchedule js in m_job.JobSchedules)
            {
                try
                {
                    // Each schedule is refreshed on its own; one that fails is logged and left out
                    // of the right side.
                    js.Refresh();

                    // Disabled schedules are not added, so the appointments built from them find
                    // no match.
                    if(js.IsEnabled)
                        ld.AddToRight(js);
                }
                catch (Exception e)
                {
                    Utility.SQLjmLog.Log.Error("Exception in RefreshSchedules");
                    Utility.SQLjmLog.Log.Error(e);
                }
            }

            foreach (Appointment appt in m_appts)
            {
                ld.AddToLeft(appt);
            }

            ld.MatchEmUp();

            if (ld.ChangesDetected)
            {

                // Unmatched appointments are taken out of m_appts only; the calendar itself is not
                // touched here.
                foreach (Appointment appt in ld.m_toRemove)
                {
                    m_appts.Remove(appt);
                }

                foreach (JobSchedule js in ld.m_toAdd)
                {
                    // Each unmatched schedule gets a new appointment through HandleJobSchedule,
                    // which adds it to m_appts.
                    Appointment appt = HandleJobSchedule(js, settings);
                    appt.Owner = m_parent.m_jobOwner;
                }
            }

            return ld.ChangesDetected;
        }

        /// <summary>
        /// The first call builds the history from m_job and reports true so that the caller draws
        /// it; later calls return whatever RefreshJobHistory reports.
        /// </summary>
        public bool RefreshHistory()
        {
            bool foundNewHistory = true;

            if (m_history == null)
            {
                m_history = new JobHistory(m_job);
            }
            else
            {
                foundNewHistory = m_history.RefreshJobHistory();
            }

            return foundNewHistory;
        }

        /// <summary>
        /// When the dialog is closed, the history get's pushed back to us. We need now to save the entry into the current
        /// collection.
        /// </summary>
        /// <param name="jhe">The service returns the history entry in here.</param>
        /// <returns>bool: true if we know about this entry and false if we already had it</returns>
        public bool AddHistoryEntry(JobHistoryEntry jhe)
        {
            if (m_history == null)
            {
                m_history = new JobHistory(m_job);
            }

            // History is created on demand here, which needs m_job to be set.
            return m_history.AddHistoricRecord(jhe);
        }

        public void CalulateDailyAverage()
        {
            // Skipped when no history exists yet.
            if (m_history != null)
                m_history.CalulateDailyAverage();
        }

        public DateTime GetServerTime()
        {
            return m_parent.GetRemoteTime();
        }

        /// <summary>
        /// Retires a scheduled appointment once server time passes its start. Historical, daily
        /// summary, running and all-day appointments are left alone. A recurring root is removed
        /// from the calendar, and anything else is flagged IsRemoved; either way it stays in
        /// m_appts. At 14:00 start, a check at 14:00:01 server time retires it, while a check at
        /// 13:59 keeps it.
        /// </summary>
        public void TimeUpdate(UltraCalendarInfo uci, Appointment appt)
        {
            JobContext jc = (JobContext)appt.Tag;

            if (jc.m_contextType != JobContextTypes.HistoricalEvent &&
                jc.m_contextType != JobContextTypes.AllDayHistoricalEvent &&
                !appt.AllDayEvent &&
                GetServerTime() > appt.StartDateTime &&
                jc.m_contextType != JobContextTypes.RunningEvent)
            {
                if (appt.IsRecurringAppointmentRoot)
                {
                    uci.Appointments.Remove(appt);
                }
                else
                {
                    appt.IsRemoved = true;
                }
            }
        }

        #region History Handling

        /// <summary>
        /// Summarizes history as one all-day appointment per day, counting only StepID 0 entries.
        /// Each run adds to the day's total and, for Failed or Success, to that count. A day is
        /// flushed when the next entry has another date, and once more after the loop. Runs on the
        /// 1st (success, success, failed) followed by the 2nd give the 1st counts of 2, 1 and 3.
        /// Grouping assumes a day's entries are adjacent; a day that reappears later overwrites the
        /// existing summary's counts.
        /// </summary>
        public void HandleAllDayHistoryChanges(SQLjmSettings settings)
        {
            int count = 0;

            if (m_history.m_jobHistory.Count > 0)
            {
                DateTime currentDay = DateTime.MinValue;

                int iSuccessfulCountLoc = 0;
                int iFailureCountLoc = 0;
                int iTotalCountLoc = 0;

                // Waits up to 250 ms for the history lock, exiting the synchronization context
                // first, and reads the list even if the lock was not obtained; the mutex is
                // released only when it was acquired.
                bool got = m_history.m_editingHistory.WaitOne(250, true);
                if (!got)
                    Trace.WriteLine("HandleAllDayHistoryChanges: History Wait failed.");

                foreach (JobHistoryEntry entry in m_history.m_jobHistory)
                {
                    if (entry.StepID == 0)
                    {
                        if (entry.RunDate.Date != currentDay.Date)
                        {
                            // A day is flushed whenever it has any run, as the final day is.
                            if (iTotalCountLoc != 0)
                            {
                                BuildAllDayHistoricAppointment(currentDay, iSuccessfulCountLoc, iFailureCountLoc, iTotalCountLoc, m_parent.m_jobOwner, settings);
                                count++;
                            }

                            currentDay = entry.RunDate.Date;
                            iSuccessfulCountLoc = 0;
                            iFailureCountLoc = 0;
                            iTotalCountLoc = 0;
                        }

                        iTotalCountLoc++;
                        switch ((JobStatus)entry.RunStatus)
                        {
                            case JobStatus.Failed:
                                iFailureCountLoc++;
                                break;
                            case JobStatus.Success:
                                iSuccessfulCountLoc++;
                                break;
                            default:
                                break;
                        }
                    }
                }

                if(got)
                    m_history.m_editingHistory.ReleaseMutex();

                // Draw the last day also...
                if (iTotalCountLoc != 0)
                {
                    BuildAllDayHistoricAppointment(currentDay, iSuccessfulCountLoc, iFailureCountLoc, iTotalCountLoc, m_parent.m_jobOwner, settings);
                    count++;
                }
            }

            Trace.WriteLine(count.ToString() + " all day historic events created. Job:" + m_parent.m_Name + "." + m_Name);

            // Since we build these on the fly and create new objects, remove current ones out of the collection.
            m_historicAppts.Clear();
        }

        /// <summary>
        /// Draws per-run appointments for history entries not yet drawn, or switches to daily
        /// summaries when the job averages more runs per day than the view's m_hideHistoryAverage
        /// threshold.
        /// </summary>
        public void HandleHistoryChanges(SQLjmSettings settings)
        {
            if (m_history.m_averagePerDay > settings.m_vs.m_hideHistoryAverage)
            {
                HandleAllDayHistoryChanges(settings);
                return;
            }

            // Generate a list of everything we've got in the job view history
            List<int> l = new List<int>();

            // Same bounded wait as in HandleAllDayHistoryChanges; the list is read even without
            // the lock.
            bool got = m_history.m_editingHistory.WaitOne(250, true);
            if (!got)
                Trace.WriteLine("HandleHistoryChanges: History Wait failed.");

            foreach (JobHistoryEntry r in m_history.m_jobHistory)
            {
                // StepID 0 rows are the job-level outcome rows; step rows are ignored.
                if (r.StepID == 0)
                    l.Add(r.InstanceID);
            }

            if(got)
                m_history.m_editingHistory.ReleaseMutex();

            // Subtract what is in the existing collection
            foreach (Appointment a in m_historicAppts)
            {
                // Removing each drawn InstanceID leaves only the new ones; List.Remove drops the
                // first matching value, so each drawn appointment cancels one entry.
                HistoricalEvent he = (HistoricalEvent)a.Tag;
                if (he != null)
                {
                    l.Remove(he.m_historyEntry.InstanceID);
                }
            }

            int count = 0;

            //  Draw only those left
            for (int j = l.Count - 1; j > -1; j--)
            {
                // Walks the remaining IDs from the end of the list. The counter is checked after
                // each build, so one call draws at most 11 appointments; the rest stay undrawn and
                // are picked up on the next call.
                int instanceId = l[j];
                JobHistoryEntry entry = m_history.FindInstance(instanceId);
                BuildHistoricAppointment(entry, m_parent.m_jobOwner, settings);

                count++;
                if (count > 10)
                {
                    Trace.WriteLine("Handling 10 of " + l.Count + " historic events. Job:" + m_parent.m_Name + "." + m_Name);

                    // Get this done next time we wake up.
                    return; // We are in the middle of the list here.
                }
            }
        }
        #endregion

        #region Functions to manipulate job.
        /// <summary>
        /// Starts the job on a freshly looked-up SMO object, then asks the parent to refresh and
        /// reruns UpdateStatus so the new run is detected at once. Any failure is shown to the user
        /// with the innermost exception's message and logged.
        /// </summary>
        public void Start()
        {
            try
            {
                Microsoft.SqlServer.Management.Smo.Server s = new Microsoft.SqlServer.Management.Smo.Server(m_parent.m_login.GetServerConnection());
                Job cj = s.JobServer.Jobs[m_job.Name];

                cj.Start();

                m_parent.RefreshNow();
                UpdateStatus();
                m_parent.InvokePassComplete();
            }
            catch (Exception e)
            {
                MessageBox.Show(SQLJmSupport.InnerMost(e).Message, "Problem starting the job");
                Trace.WriteLine(e);
                Utility.SQLjmLog.Log.Error("Exception caught in Start");
                Utility.SQLjmLog.Log.Error(e);
            }
        }

        /// <summary>
        /// Unlike Start, a failure here is only traced and logged, with no message box.
        /// </summary>
        public void Stop()
        {
            try
            {
                Microsoft.SqlServer.Management.Smo.Server s = new Microsoft.SqlServer.Management.Smo.Server(m_parent.m_login.GetServerConnection());
                Job cj = s.JobServer.Jobs[m_job.Name];

                cj.Stop();

                // The status stays Running, so UpdateStatus sees the run end, hides the running
                // appointment and takes the server's real result.
                m_parent.RefreshNow();
                UpdateStatus();
                m_parent.InvokePassComplete();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                Utility.SQLjmLog.Log.Error("Exception caught in Stop");
                Utility.SQLjmLog.Log.Error(e);
            }
        }

        /// <summary>
        /// Sets IsEnabled on the server and applies it with Alter. After enabling, the local status
        /// is Success until the next UpdateStatus replaces it with the last run's outcome.
        /// Refreshing is paused without waiting while the status changes and the parent is
        /// notified, and a refresh is then forced.
        /// </summary>
        public void Enable(bool bEnable)
        {
            try
            {
                Microsoft.SqlServer.Management.Smo.Server s = new Microsoft.SqlServer.Management.Smo.Server(m_parent.m_login.GetServerConnection());
                Job cj = s.JobServer.Jobs[m_job.Name];

                cj.IsEnabled = bEnable;
                cj.Alter();
            }
            catch (Exception e)
            {
                Utility.SQLjmLog.Log.Error("Exception caught in Enable");
                Utility.SQLjmLog.Log.Error(e);
                return;
            }

            // Local status is updated only once Alter succeeded.
            m_parent.PauseRefreshing();

            if (bEnable)
            {
                m_status = JobStatus.Success;
            }
            else
            {
                m_status = JobStatus.Disabled;
            }

            m_parent.InvokePassComplete();

            m_parent.ReleasePausedRefreshing();
            m_parent.RefreshNow();
        }
        #endregion

        /// <summary>
        /// Check whether two appointments correspond, crossing job boundaries. 
        /// m_jobContextID seems to persist even if the object is dropped and recreated. But 
        /// could give us false positives since object alteration seems not to reset the id.
        /// </summary>
        /// <param name="lo">an appointment wrapped in an object class</param>
        /// <param name="ro">an appointment wrapped in an object class</param>
        /// <returns>true if both appointments have the same job context id</returns>
        private bool AppointmentsCorresponding(object lo, object ro)
        {
            Appointment l = (Appointment)lo;
            JobContext lc = (JobContext)l.Tag;

            Appointment r = (Appointment)ro;
            JobContext rc = (JobContext)r.Tag;

            return (lc.m_jobContextID == rc.m_jobContextID);
        }

        /// <summary>
        /// Searches the running appointment, then scheduled ones, then per-run history, then daily
        /// summaries. The first appointment with the same m_jobContextID wins, and null is returned
        /// when none matches.
        /// </summary>
        public Appointment FindCorrespondingAppointment(Appointment searchFor)
        {
            if (AppointmentsCorresponding(searchFor, m_currentlyRunningAppt))
            {
                return m_currentlyRunningAppt;
            }

            foreach (Appointment appt in m_appts)
            {
                if (AppointmentsCorresponding(searchFor, appt))
                {
                    return appt;
                }
            }

            foreach (Appointment appt in m_historicAppts)
            {
                if (AppointmentsCorresponding(searchFor, appt))
                {
                    return appt;
                }
            }

            foreach (Appointment appt in m_allDayHistoricAppts)
            {
                if (AppointmentsCorresponding(searchFor, appt))
                {
                    return appt;
                }
            }

            // We did not find it...
            return null;
        }
    }
}
