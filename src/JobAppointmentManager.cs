using System;
using System.Threading;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Infragistics.Win.UltraWinSchedule;
using System.Windows.Forms;
using SQLjm.Misc_Dialogs;

namespace SQLjm
{
    /// <summary>
    /// Keeps the list of watched servers and the days already shown in the calendar, and turns
    /// drag, copy and delete actions on calendar appointments into SQL Agent schedule and job
    /// changes.
    /// </summary>
    public class JobAppointmentManager
    {

        /// <summary>
        /// Days whose appointments were set up by InitializeDayAppointments; ShowHide,
        /// UpdateVisualState and TimeUpdate walk only these days.
        /// </summary>
        private List<DateTime> m_daysInitialized;
        private SQLjmContext m_context;

        public event JobsRefreshCompleted m_refreshCompleted;
        public List<JobServerViewConfiguration> m_servers;

        // #7090
        private bool bCloseLoadingStatusWindow;

        /// <summary>
        /// Sets the calendar to accept all-day and recurring appointments and empties its owners;
        /// each server adds its own owner when its jobs load.
        /// </summary>
        public JobAppointmentManager(SQLjmContext context, UltraCalendarInfo uci) {
            // Setup the global appointment preferences.
            m_context = context;
            uci.AllowAllDayEvents = true;
            uci.AllowRecurringAppointments = true;
            uci.Owners.Clear();
            // #6744
            uci.Owners.UnassignedOwner.Visible = false;

            // Instantiate a collection of datetimes.
            m_daysInitialized = new List<DateTime>();

            // Create the collection of servers.
            m_servers = new List<JobServerViewConfiguration>();

        }

        // #8466 Watcher 3.1.0
        public void RemoveServer(JobServerViewConfiguration jsvc, UltraCalendarInfo uci)
        {
            // Loading is stopped before the appointments are dropped so a running load does not
            // add appointments back for a server that is being removed.
            jsvc.StopLoading();
            jsvc.DropAllAppointment(uci);
            m_servers.Remove(jsvc);
        }

        // #6122
        private static int SortAppointmentsByTime(Appointment a, Appointment b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return 0;
            }
            if (a == null)
            {
                return -1;
            }
            if (b == null)
            {
                return 1;
            }
            if (a.StartDateTime == b.StartDateTime)
            {
                return 0;
            }
            if (a.StartDateTime < b.StartDateTime)
            {
                return -1;
            }
            if (a.StartDateTime > b.StartDateTime)
            {
                return 1;
            }
            return 0;
        }

        // #6122
        public void IndentifyConflicts(DateTime day, UltraCalendarInfo uci)
        {

            // Get the appointments in the day
            Appointment[] appts = SQLJmSupport.GetAppointmentsInRange(uci, day.Date, day.Date.AddDays(1).AddSeconds(-1));
            List<Appointment> timedAppts = new List<Appointment>();
            foreach (Appointment a in appts)
            {
                if (!a.AllDayEvent)
                {
                    timedAppts.Add(a);
                }
            }

            // #9218 Watcher 3.1.1
            System.Diagnostics.Trace.WriteLine("IndentifyConflicts. Date: " + day.Date.ToString() +
                " All Appt count: " + timedAppts.Count);
            
            // Each pass takes every appointment on the first remaining appointment's server and
            // removes them, so the loop ends after one pass per server and conflicts are only
            // compared within one server.
            while (timedAppts.Count > 0)
            {

                List<Appointment> aSameServer = new List<Appointment>();
                // Every appointment in the day is assumed to carry a JobContext in Tag; a null Tag
                // throws here.
                JobContext jc = (JobContext)timedAppts[0].Tag;
                string servername = jc.m_jvc.m_parent.m_Name;

                // Build a list of the appointments that are on the same server.
                foreach (Appointment a2 in timedAppts)
                {
                    jc = (JobContext)a2.Tag;
                    if (servername == jc.m_jvc.m_parent.m_Name)
                    {
                        aSameServer.Add(a2);
                        
                    }
                }

                // remove the ones in the same server group the we found.
                // so we dont infinitly loop.
                foreach (Appointment a3 in aSameServer)
                {
                    timedAppts.Remove(a3);
                }

                // Sort the new list by starttime.
                aSameServer.Sort(SortAppointmentsByTime);

                // Loop though each item in the list and compare with
                // The other items.  #6122
                List<Appointment> conflict = new List<Appointment>();
                List<Appointment> nonconflict = new List<Appointment>();
                for (int i = 0; i < aSameServer.Count; i++)
                {
                    // Hidden appointments are neither compared nor put in either list, so their
                    // transparency is left as it was.
                    if (aSameServer[i].Visible)
                    {
                        bool bFoundConflict = false;
                        for (int j = i+1; j < aSameServer.Count; j++)
                        {

                            if (aSameServer[j].Visible)
                            {

                                // Runs on the same server count as overlapping when the earlier
                                // one ends at or after the later one starts, so a run ending at
                                // 02:00 and one starting at 02:00 both land in the conflict list.
                                if (aSameServer[i].EndDateTime >= aSameServer[j].StartDateTime)
                                {
                                    if (!conflict.Contains(aSameServer[i]))
                                    {
                                        conflict.Add(aSameServer[i]);
                                    }
                                    if (!conflict.Contains(aSameServer[j]))
                                    {
                                        conflict.Add(aSameServer[j]);
                                    }
                                    bFoundConflict = true;
                                }
                                else
                                {
                                    // Once i is already known to conflict, a later non-overlapping
                                    // neighbour must not put it in the nonconflict list, so the
                                    // flag is set instead of stopping the scan.
                                    if (conflict.Contains(aSameServer[i]))
                                    {
                                        bFoundConflict = true;
                                    }
                                    // sorted so if the start time of the outter loop is
                                    // less than the start time of the inner loop, no need
                                    // to continue
                                    else if (aSameServer[i].StartDateTime < aSameServer[j].StartDateTime)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // An appointment lands here only if no later visible run overlapped it;
                        // earlier overlaps were already recorded when the earlier run was the
                        // outer item.
                        if (!bFoundConflict)
                        {
                            if (!nonconflict.Contains(aSameServer[i]))
                            {
                                nonconflict.Add(aSameServer[i]);
                            }
                        }
                    }
                }

                // iterate though the conflict list setting the forground alpha.
                foreach (Appointment confli in conflict)
                {
                    // Conflicting runs are drawn fully opaque (alpha 0) so overlaps stand out
                    // against the partly transparent (70) non-conflicting runs.
                    confli.Appearance.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
                    confli.Appearance.AlphaLevel = 0;
                }

                // iterate though the nonconflict list setting the forground alpha.
                foreach (Appointment nonConfli in nonconflict)
                {

                    // if this is a failed historical event, gray the whole thing out
                    // by not changing the alpha level. #5271
                    jc = (JobContext)nonConfli.Tag;
                    // A failed historical run keeps its current alpha, so it stays greyed out even
                    // when it has no conflict.
                    if (jc.m_contextType == JobContextTypes.HistoricalEvent)
                    {
                        HistoricalEvent hie = (HistoricalEvent)jc;
                        if (hie.Failed())
                        {
                            continue; // don't change the transparency
                        }
                    }

                    nonConfli.Appearance.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
                    nonConfli.Appearance.AlphaLevel = 70;
                }

            }
        }

        /// <summary>
        /// With no alternate selected ranges the day is cleared; otherwise each job shown as an
        /// all-day event gets its runs for that day built.
        /// </summary>
        public void InitializeDayAppointments(UltraDayView dayView, DateTime startTime, 
            UltraCalendarInfo uci)
        {

            bool bClear = false;
            if (uci.AlternateSelectedDateRanges.Count == 0)
            {
                Utility.SQLjmLog.Log.Info("Clear - InitializeDayAppointments for " + startTime.ToString());
                bClear = true;
            }
            else
            {
                Utility.SQLjmLog.Log.Info("Load - InitializeDayAppointments for " + startTime.ToString());
            }
            List<Appointment> allDayEvents = SQLJmSupport.GetAllDayEvents(uci, startTime);
            if (allDayEvents.Count > 0)
            {
                JobContext jc;
                foreach (Appointment a in allDayEvents)
                {

                    jc = (JobContext)a.Tag;
                    if (jc == null)
                    {
                        System.Diagnostics.Debug.Assert(false);
                        // Every appointment in the calendar must carry a JobContext; a missing one
                        // stops processing with an exception.
                        throw new Exception("Null Job context encountered.  This shouldn't happen.");
                    }
                    // All-day historical events and sub-day runs are skipped; only job-level
                    // all-day entries expand into or clear their day's runs.
                    if (((jc.m_contextType != JobContextTypes.AllDayHistoricalEvent) && 
                            (jc.m_contextType != JobContextTypes.SubDayEvent)))
                    {
                        // If an appointment has a pattern, it will appear in the view we need to hide so
                        // that the drag to move feature does not rear its ugly head.
                        if (bClear)
                        {
                            jc.ClearDay(uci, startTime);
                        }
                        else
                        {
                            jc.HandleShowDay(dayView, uci, startTime, m_context.m_settings.m_vs);
                            // For a day before the server's current date the all-day entry is
                            // hidden, comparing with the server clock rather than the local one.
                            if (startTime.Date < jc.m_jvc.GetServerTime().Date)
                            {
                                a.Visible = false;
                            }
                        }
                    }
                }
            }

            // insert it into the collection of days that we have handled.
            if (m_daysInitialized.IndexOf(startTime) == -1)
            {
                m_daysInitialized.Add(startTime);
            }
            
        }

        private void PassComplete(JobServerViewConfiguration jsvc)
        {
            if (m_refreshCompleted != null)
                m_refreshCompleted(jsvc);

        }

        /// <summary>
        /// Adds an owner named after the server instance, so servers with the same instance name
        /// share an owner key.
        /// </summary>
        public void LoadJobs(
            ServerConnection conn,
            Infragistics.Win.UltraWinSchedule.UltraCalendarInfo uci) {

                string serverName = conn.ServerInstance.ToString();
            Utility.SQLjmLog.Log.Info("Loading jobs " + serverName);

            // Create an owner for the jobs.
            Owner o = uci.Owners.Add(serverName, serverName + " Server");

            // Set a global connection property, we always want to use multiple result sets
            // so that we can iterate over our collections.
            conn.MultipleActiveResultSets = true;

            // Create the server from the connection string.
            // Store and track the server with an associated owner.
            Server svr = new Server(conn);
            JobServerViewConfiguration jsvc = new JobServerViewConfiguration(svr, o);
            // The owner is shown only when the server is watched, so an unwatched server's
            // appointments stay hidden.
            o.Visible = jsvc.IsWatched();
            m_servers.Add(jsvc);

            // A failure to start loading is only logged; the server stays in m_servers either way.
            try {

                jsvc.m_passComplete = new PassComplete(PassComplete);
                jsvc.StartLoading(this.m_context.m_settings);
                
            } catch (Exception e) {
                Utility.SQLjmLog.Log.Error("Error attempting to Load jobs. Details:");
                Utility.SQLjmLog.Log.Error(e);
            }
        }

        private JobServerViewConfiguration FindHostingServer(JobViewConfiguration jvc) {

            foreach (JobServerViewConfiguration jsvc in m_servers) {
                if (jsvc.HasJobViewConfiguration(jvc)) {
                    return jsvc;
                }
            }
            return null;
        }

        public bool IsRefreshing() {
            foreach (JobServerViewConfiguration jsvc in this.m_servers)
            {
                if (jsvc.IsRefreshing())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true with a status text for the first server that has not finished syncing; when
        /// all are done the text is set to "Idle." and false is returned.
        /// </summary>
        public bool IsLoadingJobs(ref string statusString) {
            foreach(JobServerViewConfiguration jsvc in this.m_servers) {
                if (!jsvc.IsSyncComplete())
                {
                    if (jsvc.IsRefreshing())
                    {
                        statusString = "Refreshing " + jsvc.m_Name;
                    }
                    else
                    {
                        statusString = "Syncing " + jsvc.m_Name;
                    }
                    return true;
                }
            }
            statusString = "Idle.";
            return false;
        }

        // #7299 not all servers have finished there first pass yet.
        public bool IsStartingUp(ref string statusString)
        {
            foreach (JobServerViewConfiguration jsvc in this.m_servers)
            {
                if ((jsvc.m_iRefreshCount == 0) && (!jsvc.IsSyncComplete()))
                {
                    if (jsvc.IsRefreshing())
                    {
                        statusString = "Refreshing " + jsvc.m_Name;
                    }
                    else
                    {
                        statusString = "Syncing " + jsvc.m_Name;
                    }
                    return true;
                }
            }
            statusString = "Idle.";
            return false;
        }

        public void Shutdown() {
            // #7156 abort any refresh that is still running
            foreach (JobServerViewConfiguration jsvc in this.m_servers) {
                // Only servers whose refresh is still alive are aborted.
                if (jsvc.IsAlive()) {
                    jsvc.AbortRefresh();
                }
            }
        }

        public void TimeSlotChanged(UltraDayView dayView, UltraCalendarInfo uci) {

            // Null check just in case it gets to this point.
            if (dayView == null) return;

            foreach (VisibleDay day in dayView.VisibleDays)
            {
                InitializeDayAppointments(dayView, day.Date, uci);
            }
        }


        //#7166 Watcher 3.04
        public void TimeUpdate(UltraCalendarInfo uci)
        {
            // filter out any appointments in the past

            // get the appointments from the start of this month up to two days from now.
            Appointment[] appointments = SQLJmSupport.GetAppointmentsInRange(
                uci,
                new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                DateTime.Now.AddDays(2));

            // Automatically filter out any appointments in the past.
            JobContext jc;
            foreach (Appointment appt in appointments)
            {
                // Recurrence roots are skipped; only single occurrences are removed.
                if (!appt.IsRecurringAppointmentRoot)
                {
                    jc = (JobContext)appt.Tag;
                    // Historical, all-day historical, running and within-a-day recurring entries
                    // are kept even when in the past.
                    if (jc.m_contextType != JobContextTypes.HistoricalEvent &&
                        jc.m_contextType != JobContextTypes.AllDayHistoricalEvent &&
                        jc.m_contextType != JobContextTypes.RunningEvent &&
                        !(jc is RecurringWithinADayContext))
                    {
                        // The server's remote time is used, so a server in another time zone
                        // removes runs by its own clock.
                        DateTime svrTime = jc.m_jvc.m_parent.GetRemoteTime();
                        if (appt.StartDateTime < svrTime)
                            jc.RemoveAppointment(uci, appt);
                    }
                }
            }

            // loop for the days that have been initialized so that we can
            // update the time indicator.
            Appointment[] dayAppointments;
            JobContext dayContext;
            foreach (DateTime day in m_daysInitialized)
            {
                dayAppointments = SQLJmSupport.GetAppointmentsInRange(
                    uci,
                    day,
                    day.AddDays(1).AddSeconds(-1));

                foreach (Appointment dayAppt in dayAppointments)
                {
                    dayContext = (JobContext)dayAppt.Tag;
                    dayContext.m_jvc.TimeUpdate(uci, dayAppt);
                }
            }
        }

        /// <summary>
        /// A server that is already in m_servers is ignored, so calling this twice does not connect
        /// or load twice.
        /// </summary>
        public void LoadJobs(JobServerViewConfiguration jsvc)
        {

            // Was this job server container already loaded?
            // if so don't load it
            if (this.m_servers.Contains(jsvc))
            {
                return;
            }

            string serverName = jsvc.m_Name;
            Utility.SQLjmLog.Log.Info("Loading jobs " + serverName);

            // #7090 Connect to the server
            jsvc.Connect();

            // Show the owner of the jobs if the server is watched.
            jsvc.m_jobOwner.Visible = jsvc.IsWatched();

            // #7090
            this.m_servers.Add(jsvc);

            try
            {

                jsvc.m_passComplete = new PassComplete(this.PassComplete);
                jsvc.StartLoading(this.m_context.m_settings);

            }
            catch (Exception e)
            {
                Utility.SQLjmLog.Log.Error("Error attempting to Load jobs. Details:");
                Utility.SQLjmLog.Log.Error(e);
            }
        }

        public void ShowHide(SQLjmSettings settings, UltraCalendarInfo uci) {
            DateTime endOfDay;
            Appointment[] appts;

            foreach (DateTime startOfDay in this.m_daysInitialized) {
                endOfDay = startOfDay.AddDays(1).AddSeconds(-1);
                appts = SQLJmSupport.GetAppointmentsInRange(uci, startOfDay, endOfDay);
                foreach (Appointment dayAppt in appts) {
                    // Occurrences of a recurring appointment are mapped to their root, so
                    // visibility is set on the whole series.
                    Appointment appt = dayAppt;
                    if (!appt.IsRecurringAppointmentRoot &&
                        appt.RecurringAppointmentRoot != null)
                        appt = appt.RecurringAppointmentRoot;
                    JobContext jc = (JobContext)appt.Tag;
                    if (jc == null) {
                        System.Diagnostics.Debug.Assert(false);
                        throw new Exception("Null Job context encountered.  This shouldn't happen.");
                    }

                    // Build the quesition to ask for a given job.
                    appt.Visible = jc.m_jvc.IsWatched() && jc.ShouldShow(settings.m_vs);
                }
            }
        }

        public void UpdateVisualState(VisualSettings vs, UltraCalendarInfo uci) {

            DateTime endOfDay;
            Appointment[] appts;

            foreach (DateTime startOfDay in this.m_daysInitialized) {
                endOfDay = startOfDay.AddDays(1).AddSeconds(-1);
                appts = SQLJmSupport.GetAppointmentsInRange(uci, startOfDay, endOfDay);
                foreach (Appointment dayAppt in appts) {
                    Appointment appt = dayAppt;
                    if (!appt.IsRecurringAppointmentRoot && 
                        appt.RecurringAppointmentRoot != null)
                        appt = appt.RecurringAppointmentRoot;
                    JobContext jc = (JobContext)appt.Tag;
                    if (jc == null) {
                        System.Diagnostics.Debug.Assert(false);
                        throw new Exception("Null Job context encountered.  This shouldn't happen.");
                    }

                    // Build the quesition to ask for a given job.
                    appt.Visible = jc.m_jvc.IsWatched() & jc.ShouldShow(vs);
                }

                // Selection is only changed when watch items are selected; with none selected,
                // existing selection is left as it is.
                if (vs.m_selectedWatchItems.Count > 0) {
                    foreach (Appointment appt in appts) {
                        // Roots are skipped here; only occurrences are selected or unselected, by
                        // whether their job is one of the selected watch items.
                        if (!appt.IsRecurringAppointmentRoot) {
                            JobContext jc = (JobContext)appt.Tag;
                            if (vs.m_selectedWatchItems.Contains(jc.m_jvc)) {
                                appt.Selected = true;
                            } else {
                                appt.Selected = false;
                            }
                        }
                    }
                }
            }
        }

        //watcher 3.1.0
        private string GenerateInteralSqlJMObjectName(JobServerViewConfiguration jsvc, string name, ControlledJobSchedule js)
        {
            // #8462 ABS SqlServer2000 only supports 10 Character Job Names/Schedule Names
            // Server version uses compatibiltyLevel == 80
            Server svr = new Server(jsvc.m_login.GetServerConnection());
            // Major version 8 and below use the shared helper's name form; later versions build a
            // prefixed, numbered name.
            if (svr.Information.Version.Major > 8)
            {
                string uniqueName;
                int i = 0;
                // The counter starts at 0 and grows until the name is free, so for "Nightly" the
                // first try is "SqlJmCreatedObject0Nightly", then "SqlJmCreatedObject1Nightly".
                do
                {
                    uniqueName = string.Format("{0}{1}{2}", "SqlJmCreatedObject", i++, name);
                } while (svr.JobServer.SharedSchedules.Contains(uniqueName));

                return uniqueName;
            }
            else
            {
                return SQLJmSupport.GenerateInteralSqlJMObjectName(name);
            }
        }

        /// <summary>
        /// Splits a recurring schedule around a moved run: one copy ending just before the old
        /// time, a one-time copy at the new time, and the original moved forward to its next run.
        /// </summary>
        public void RecurringAppointmentMoved(
                JobContext jc,
                DateTime fromDateTime,
                Appointment movedAppt,
                UltraCalendarInfo uci)
        {
            // Two scenarios:
            //      1. The date based targeted schedule is now older than yesterday
            //      so our actions require it to be split into two parts.
            //      We need to change the end time of the now older targeted schedule and 
            //      create a new schedule targeting the original time.
            //      2. This path will remove the previously
            //         scheduled instance and create a new scheduled instance at that time for
            //         that single day and then set the start date of the original schedule to the
            //         day after the event.
            jc.m_jvc.GetJob();
            //Step 1 set the end time to the date and time of the move task minus 1 minute
            ControlledJobSchedule sched1 = jc.m_jobSchedule.Copy(jc.m_jvc, GenerateInteralSqlJMObjectName(jc.m_jvc.m_parent ,jc.m_jobSchedule.Name,jc.m_jobSchedule));
            // The end time is one minute before the old run, so a run moved from 14:30 gives an
            // end time of 14:29 on that date.
            sched1.ActiveEndTimeOfDay = fromDateTime.TimeOfDay.Add(new TimeSpan(0, -1, 0));
            sched1.ActiveEndDate = fromDateTime;
            sched1.ApplyAndAlter();

            //Step two create a new targeted schedule for the one instance
            ControlledJobSchedule sched2 = jc.m_jobSchedule.Copy(jc.m_jvc, GenerateInteralSqlJMObjectName(jc.m_jvc.m_parent, jc.m_jobSchedule.Name, jc.m_jobSchedule));
            sched2.ActiveStartDate=movedAppt.StartDateTime;
            sched2.ActiveEndDate=movedAppt.StartDateTime;
            sched2.ActiveStartTimeOfDay = movedAppt.StartDateTime.TimeOfDay;
            // The one-time schedule gets a one-minute active window at the new start time.
            sched2.ActiveEndTimeOfDay = movedAppt.StartDateTime.TimeOfDay.Add(new TimeSpan(0, 1, 0));
            sched2.FrequencyType = Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes.OneTime;
            sched2.ApplyAndAlter();

            // If the job is a RecurringWithinADay job and the current firing is not the first, we
            // need to check to see if there is another firing remaining after this one, if 
            // so we need to create a new targeted schedule for it.
            if (jc.m_contextType == JobContextTypes.SubDayEvent)
            {
                SubDayContext sdc = (SubDayContext)jc;
                RecurringWithinADayContext rwadc = (RecurringWithinADayContext)sdc.m_parent;
                Appointment apptAfter = rwadc.FindFirstAfter(movedAppt.StartDateTime);
                if (apptAfter != null)
                {
                    // If it falls on the same day create a new targeted schedule for it
                    if (apptAfter.StartDateTime.Date == movedAppt.StartDateTime.Date)
                    {
                        ControlledJobSchedule sched3 = jc.m_jobSchedule.Copy(jc.m_jvc,
                            GenerateInteralSqlJMObjectName(jc.m_jvc.m_parent, jc.m_jobSchedule.Name, jc.m_jobSchedule));
                        sched3.ActiveStartDate = apptAfter.StartDateTime;
                        sched3.ActiveEndDate = apptAfter.StartDateTime;
                        sched3.ActiveStartTimeOfDay = apptAfter.StartDateTime.TimeOfDay;                        
                        sched3.ApplyAndAlter();
                    }
                }
            }

            // Find the parent job as mabye necessary
            JobContext jcParent = jc;
            if (jc.m_contextType == JobContextTypes.SubDayEvent)
            {
                // Sub-day runs are matched against the parent within-a-day context's id when
                // searching for the next run.
                jcParent = ((SubDayContext)jc).m_parent;
            }

            // Step three.  Find the next scheduled occurrance of the job after the one we moved
            // and set the new start date to that.  If there is no next occurance after, set
            // it to one day after the start date of the schedule.
            Appointment[] allApptForMonth = SQLJmSupport.GetAppointmentsInRange(uci,
                movedAppt.StartDateTime, movedAppt.StartDateTime.AddMonths(2));

            Appointment NextAppt = null;
            foreach (Appointment appt in allApptForMonth)
            {
                JobContext jcAppt = (JobContext)appt.Tag;
                if (jcParent.m_jobContextID == jcAppt.m_jobContextID)
                {
                    if (appt.StartDateTime > movedAppt.StartDateTime)
                    {
                        NextAppt = appt;
                        break;
                    }
                }
            }


            // Step Two, Set our new start date from the return of the search.
            Server svr = new Server(jc.m_jvc.m_parent.m_login.GetServerConnection());
            Job job = svr.JobServer.Jobs[jc.m_jvc.m_Name];
            JobSchedule sched = job.JobSchedules[jc.m_jobSchedule.Name];

            if (NextAppt != null)
            {
                sched.ActiveStartDate = NextAppt.StartDateTime;
            }
            else
            {
                // With no next run found, the start date is moved one day past the schedule's own
                // start date.
                sched.ActiveStartDate = jc.m_jobSchedule.ActiveStartDate.AddDays(1);
            }
            sched.Alter();

            // The calendar root is updated to the same start date so it agrees with the altered
            // server schedule.
            jcParent.m_appt.Recurrence.RangeStartDate = sched.ActiveStartDate;
        }


        /// <summary>
        /// Moves one run of a recurring job: ends the old series before the run's original day,
        /// recreates the other same-day firings of a within-a-day job, adds a one-time schedule at
        /// the new time, and moves the original start forward.
        /// </summary>
        public void RecurringAppointmentMoved2(
                JobContext jc,
                DateTime fromDateTime,
                Appointment movedAppt,
                UltraCalendarInfo uci)
        {
            // A move that lands on its original time changes nothing.
            if (movedAppt.StartDateTime == fromDateTime)
                return;

            // Two scenarios:
            //      1. If the start date for the targeted schedule is older than yesterday
            //      we need to modify the end time of the targeted schedule to the day
            //      before we moved this job instance to.
            //      Create a new targeted schedule for the original time.
            //      If the source job is a recurring job every X minutes within a day additional
            //      targeted schedules may need to be created to fill in the range in between.
            //      2. If the new date time of the job instance is not on the previous target date
            //      it cannot be properly expressed because the schedule would need an end time
            //      that was greater than midnight.
            //      To fix this split the job back into two to targets, one for all occurances remaining
            //      today and one for the rest of the occurnaces after today.
            //      3. This path will remove the previously
            //         scheduled instance and create a new scheduled instance at that time for
            //         that single day and then set the start date of the original schedule to the
            //         day after the event.
            Microsoft.SqlServer.Management.Smo.Agent.Job job = jc.m_jvc.GetJob();
            Microsoft.SqlServer.Management.Smo.Agent.JobSchedule sched = job.JobSchedules[jc.m_jobSchedule.Name];

            // Step One, if the targeted start date for this job is older than yesterday
            // Step 1a set the end date to the day before the moved task
            // Fix for #7366.  the job could be targeted for the future, so we need to 
            // check the date of the Appointment, not "today's" date.
            if (sched.ActiveStartDate.Date <= fromDateTime.Date.AddDays(-1))
            {
                ControlledJobSchedule sched1 = jc.m_jobSchedule.Copy(jc.m_jvc, 
                    GenerateInteralSqlJMObjectName(jc.m_jvc.m_parent, jc.m_jobSchedule.Name, jc.m_jobSchedule));
                // If the copy cannot be made, the move stops here and nothing further is changed.
                if (sched1 == null)
                {
                    return;
                }

                // #7804 The schedule is configured to start today, we changed start instances to the next day
                // if today's start time has passed, but did not account for end time.
                sched1.ActiveEndDate = fromDateTime.AddDays(-1).Date;

                DateTime svrTime = jc.m_jvc.GetServerTime();

                // A copy the server does not accept is dropped so it does not remain half-made.
                if (!sched1.ApplyAndAlter()) {
                    sched1.Drop();
                }
            }

            // Step 2.
            //#7366 Target the day, when using 
            // Step 2a create a new targeted schedule for one occurance
            // that falls on the targeted day
            // 
            // If we are dealing with a target job instance that is a single occurity in a recurring
            // event (EG FirstSundayOfTheMonth is occuring every day) we need to create new targeted
            // schedules for the remaining occurances in that day following the new targeted occurance.
            if (jc.m_contextType == JobContextTypes.SubDayEvent)
            {
                SubDayContext sdc = (SubDayContext)jc;
                RecurringWithinADayContext rwadc = (RecurringWithinADayContext)sdc.m_parent;
                // Each recreated firing gets an active window as long as the job's average run
                // time.
                TimeSpan avg = jc.m_jvc.AverageExecutionTime();
                foreach (Appointment appt in rwadc.m_interDayAppointments)
                {
                    // Only firings dated from the original day through the new day are recreated,
                    // each as its own one-time schedule.
                    if (appt.StartDateTime.Date > fromDateTime.AddDays(-1).Date &&
                        appt.StartDateTime.Date < movedAppt.StartDateTime.Date.AddDays(1))
                    {
                        ControlledJobSchedule sched3 = jc.m_jobSchedule.Copy(jc.m_jvc, 
                            GenerateInteralSqlJMObjectName(jc.m_jvc.m_parent, jc.m_jobSchedule.Name, jc.m_jobSchedule));
                        if (sched3 != null)
                        {
                            sched3.ActiveStartDate = appt.StartDateTime.Date;
                            sched3.ActiveEndDate = appt.StartDateTime.Date;
                            sched3.ActiveStartTimeOfDay = appt.StartDateTime.TimeOfDay;
                            sched3.ActiveEndTimeOfDay = appt.StartDateTime.TimeOfDay.Add(avg);
                            sched3.FrequencyType = Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes.OneTime;
                            if (!sched3.ApplyAndAlter()) {
                                sched3.Drop();
                            }
                        }
                    }
                }
            }

            // #8462 Unify the generation of the new schedule instance, just 
            // change the date and and time to the day of the new appointment.
            ControlledJobSchedule sched2 = jc.m_jobSchedule.Copy(
                jc.m_jvc, 
                GenerateInteralSqlJMObjectName(
                    jc.m_jvc.m_parent, jc.m_jobSchedule.Name, 
                    jc.m_jobSchedule));
            // Start and end dates are the same day, so the one-time schedule covers only the new
            // run.
            sched2.ActiveStartDate = movedAppt.StartDateTime.Date;
            sched2.ActiveEndDate = movedAppt.StartDateTime.Date;
            sched2.ActiveStartTimeOfDay = movedAppt.StartDateTime.TimeOfDay;
            // #8462 use AverageExecutiontime for the end time, based on
            // movedAppt.StartDateTime.TimeOfDay.
            sched2.ActiveEndTimeOfDay = movedAppt.StartDateTime.TimeOfDay.Add(jc.m_jvc.AverageExecutionTime());
            sched2.FrequencyType = Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes.OneTime;
            if (!sched2.ApplyAndAlter()) {
                sched2.Drop();
            }

            // Find the parent job as may be necessary.  If the contextTyps == SubDayEvent
            // The instance that we were actually moving was the SubDayEvent instance.
            // However the job we dealing with the parent RecurringWithinADayEvent sticking out
            // of the grid, we need to get this ID, all we really need is the context ID
            // so the brackets aren't strictly needed here.
            JobContext jcParent = jc;
            if (jc.m_contextType == JobContextTypes.SubDayEvent)
            {
                jcParent = ((SubDayContext)jc).m_parent;
            }

            // Step three.  Find the next appointment for the same job after the one we just moved.           
            Appointment[] allApptForMonth = SQLJmSupport.GetAppointmentsInRange(uci,
                movedAppt.StartDateTime, movedAppt.StartDateTime.AddMonths(2));
            Appointment NextAppt = null;
            Appointment AllDay = null;
            foreach (Appointment appt in allApptForMonth)
            {
                JobContext jcAppt = (JobContext)appt.Tag;
                if (jcParent.m_jobContextID == jcAppt.m_jobContextID)
                {
                    // Find the allday Event here to take out the allday flag.
                    // #8466 Watcher 3.1.1
                    if (appt.AllDayEvent)
                    {
                        AllDay = appt;
                    }

                    // The first later run of the same job is taken; an all-day entry of the job
                    // met on the way is remembered so its range can be moved too.
                    if (appt.StartDateTime > movedAppt.StartDateTime)
                    {
                        // not using appt != movedAppt, because those objects are not equal
                        NextAppt = appt;
                        break;
                    }
                }
            }


            // Step Two, Set our new start date from the return of the search. This will always
            // find the original job.
            if (NextAppt != null)
            {
                sched.ActiveStartDate = NextAppt.StartDateTime;
            }
            else
            {
                // With no later run in the two-month window the start is moved one day forward
                // from the schedule's current start.
                sched.ActiveStartDate = sched.ActiveStartDate.AddDays(1);
            }

            sched.Alter();
            jcParent.m_appt.Recurrence.RangeStartDate = sched.ActiveStartDate;

            // #8466 Watcher 3.1.1 Remove the allday event component.
            if (AllDay != null)
            {
                // The all-day entry may be an occurrence; its root series is the one whose range
                // start is changed.
                if (AllDay.IsRecurringAppointmentRoot)
                {
                    AllDay.Recurrence.RangeStartDate = sched.ActiveStartDate;
                }
                else
                {
                    AllDay.RecurringAppointmentRoot.Recurrence.RangeStartDate = sched.ActiveStartDate;
                }
            }
        }

        /// <summary>
        /// A one-time schedule is simply retargeted to the new time and the calendar entry is
        /// updated to match what was saved.
        /// </summary>
        public void OneTimeAppointmentMoved(
                JobContext jc,
                Appointment movedAppt) {

            // For a onetime appointment
            // retarget the schedule to the moved time.

            TimeSpan avg = jc.m_jvc.AverageExecutionTime();

            // Update the job because its current.
            Server svr = new Server(jc.m_jvc.m_parent.m_login.GetServerConnection());
            Job job = svr.JobServer.Jobs[jc.m_jvc.m_Name];
            JobSchedule sched = job.JobSchedules[jc.m_jobSchedule.Name];
            // Fix for #7366.  the job could be targeted for the future, so we need to 
            // check the date of the Appointment, not "today's" date.
            sched.ActiveStartDate = movedAppt.StartDateTime;
            sched.ActiveEndDate = movedAppt.StartDateTime;
            sched.ActiveStartTimeOfDay = movedAppt.StartDateTime.TimeOfDay;
            // The end time wraps past midnight when start plus average run time crosses it, since
            // only the time of day is kept.
            sched.ActiveEndTimeOfDay = movedAppt.StartDateTime.Add(avg).TimeOfDay;
            sched.Alter();

            // UPDATE THE APPOINTMENT OBJECT TO MATCH ALL THAT WE JUST SAVED TO THE
            // DB
            jc.m_appt.StartDateTime = sched.ActiveStartDate.Date.Add(sched.ActiveStartTimeOfDay);
            jc.m_appt.EndDateTime = jc.m_appt.StartDateTime.Add(avg);
        }

        /// <summary>
        /// Applies a drag inside the same server; refreshing is paused during the change and a
        /// refresh is run right after.
        /// </summary>
        public void AppointmentMoved(DateTime fromDateTime,
                Appointment movedAppt,
                UltraCalendarInfo uci)
        {
            // If the move was issued in error, have a nice evening.
            if (fromDateTime == movedAppt.StartDateTime)
                return;

            JobContext jc = (JobContext)movedAppt.Tag;

            // Log what we are doing 
            Utility.SQLjmLog.Log.Info("Appointment " + movedAppt.Subject +
                " moved from " + fromDateTime.ToString() +
                " to " + movedAppt.StartDateTime.ToString());

            // #6117 if we just moved the only appt on a given day set the forground transparency
            // back to oque.
            if (uci.GetAppointmentsInRange(movedAppt.StartDateTime, movedAppt.EndDateTime).Count < 2)
            {
                movedAppt.Appearance.AlphaLevel = 70;
            }

            // #8407 Logical Job scheduling is asynchronious, pauseing the resfreshing just leads
            // to someone trying to modify something stale.
            jc.m_jvc.m_parent.PauseRefreshingAndWait();

            try
            {
                // Recurring and one time appointments are moved on separate paths.
                if (jc.m_contextType != JobContextTypes.OneTimeEvent)
                {
                    RecurringAppointmentMoved2(jc, fromDateTime, movedAppt, uci);
                }
                else
                {
                    OneTimeAppointmentMoved(jc, movedAppt);
                }
            }
            finally
            {
                jc.m_jvc.m_parent.ReleasePausedRefreshing();
            }

            // #8407 we are already in the "user space" thread, using a diffirent thread to refresh is asking
            // for trouble.
            // Call the refresh method.
            jc.m_jvc.m_parent.RefreshNow();
        }

        //#7166 Watcher 3.04
        public void CopyAppointmentInstance(DateTime fromDateTime,
                Appointment movedAppt,
                UltraCalendarInfo uci)
        {
            // If the move was issued in error, have a nice evening.
            if (fromDateTime == movedAppt.StartDateTime)
                return;

            JobContext jc = (JobContext)movedAppt.Tag;

            // Log what we are doing 
            Utility.SQLjmLog.Log.Info("Appointment " + movedAppt.Subject +
                " instance copied from " + fromDateTime.ToString() +
                " to " + movedAppt.StartDateTime.ToString());

            // #6117 if we just moved the only appt on a given day set the forground transparency
            // back to oque.
            if (uci.GetAppointmentsInRange(movedAppt.StartDateTime, movedAppt.EndDateTime).Count < 2)
            {
                movedAppt.Appearance.AlphaLevel = 70;
            }

            // #8407 Logical Job scheduling is asynchronious, pauseing the resfreshing just leads
            // to someone trying to modify something stale that the user is viewing.
            jc.m_jvc.m_parent.PauseRefreshingAndWait();

            try
            {
                // Basically setup up a date based schedule based on the one we dropped.
                TimeSpan avg = jc.m_jvc.AverageExecutionTime();
                ControlledJobSchedule oneTimeSched = jc.m_jobSchedule.Copy(jc.m_jvc, 
                    GenerateInteralSqlJMObjectName(jc.m_jvc.m_parent, jc.m_jobSchedule.Name, jc.m_jobSchedule));

                oneTimeSched.ActiveStartDate = movedAppt.StartDateTime;
                oneTimeSched.ActiveEndDate = movedAppt.StartDateTime;
                oneTimeSched.ActiveStartTimeOfDay = movedAppt.StartDateTime.TimeOfDay;
                oneTimeSched.ActiveEndTimeOfDay = movedAppt.StartDateTime.TimeOfDay.Add(avg);
                oneTimeSched.FrequencyType = Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes.OneTime;
                oneTimeSched.ApplyAndAlter();

                // find appointments on the same server job starting an the date that our appointment started on, and
                // give them this job context.  So that they are valid for the pending response.
                Appointment[] fromAppointments = SQLJmSupport.GetAppointmentsInRange(
                    uci,
                    fromDateTime,
                    fromDateTime);

                foreach (Appointment fromAppt in fromAppointments)
                {
                    if (fromAppt.Tag == null)
                    {
                        fromAppt.Tag = jc;
                    }
                }
            }
            finally
            {
                jc.m_jvc.m_parent.ReleasePausedRefreshing();
            }

            // #8407 we are already in the "user space" thread, using a diffirent thread to refresh is asking
            // for trouble.
            jc.m_jvc.m_parent.RefreshNow();
        }

        /**
         * Deletes an instance of a recurring schedule.  It does not delete the jobschedule entry.
         * 
        */
        public void DeleteRecurringAppointmentInstance(
            JobContext jc,
            Appointment appt,
            UltraCalendarInfo uci)
        {
            
            Microsoft.SqlServer.Management.Smo.Agent.Job job = jc.m_jvc.GetJob();

                // 1: For a recurring appointment
            //       Find the jobschedule
            Microsoft.SqlServer.Management.Smo.Agent.JobSchedule sched = 
                job.JobSchedules[jc.m_jobSchedule.Name];

            // #8913
            // if we are dealing with a one time job we just want to
            // delete it entirely.
            if (sched.FrequencyTypes == FrequencyTypes.OneTime)
            {
                sched.Drop();
            }
            else
            {
            //       Set the Active End Time for the targeted schedule to the 1 day prior
            //       of the day we are deleting an instance forward.
                ControlledJobSchedule sched1 = jc.m_jobSchedule.Copy(jc.m_jvc,
                    SQLJmSupport.GenerateInteralSqlJMObjectName(jc.m_jobSchedule.Name));
                // The copy ends on the day before the deleted run.
                sched1.ActiveEndDate = appt.StartDateTime.AddDays(-1);
                // #7930
                if (sched1.ActiveEndDate < sched1.ActiveStartDate)
                {
                    sched1.Drop();
                }
                else
                {
                    sched1.ApplyAndAlter();
                }

                // If the job is a RecurringWithinADay job and the current firing is not the first, we
                // need to check to see if there is another firing remaining after this one, if 
                // so we need to create a new targeted schedule for it.
                if (jc.m_contextType == JobContextTypes.SubDayEvent)
                {
                    SubDayContext sdc = (SubDayContext)jc;
                    RecurringWithinADayContext rwadc = (RecurringWithinADayContext)sdc.m_parent;
                    TimeSpan avg = jc.m_jvc.AverageExecutionTime();
                    foreach (Appointment appt2 in rwadc.m_interDayAppointments)
                    {
                        // Firings on the same day as the deleted run are recreated as one-time
                        // schedules, skipping the deleted run itself.
                        if (appt2.StartDateTime.Date > appt.StartDateTime.AddDays(-1).Date &&
                            appt2.StartDateTime.Date < appt.StartDateTime.Date.AddDays(1) &&
                            appt2.StartDateTime != appt.StartDateTime)
                        {
                            ControlledJobSchedule sched2 = jc.m_jobSchedule.Copy(jc.m_jvc,
                                SQLJmSupport.GenerateInteralSqlJMObjectName(jc.m_jobSchedule.Name));
                            sched2.ActiveStartDate = appt2.StartDateTime;
                            sched2.ActiveEndDate = appt2.StartDateTime;
                            sched2.ActiveStartTimeOfDay = appt2.StartDateTime.TimeOfDay;
                            sched2.ActiveEndTimeOfDay = appt2.StartDateTime.TimeOfDay.Add(avg);
                            sched2.FrequencyType = Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes.OneTime;
                            sched2.ApplyAndAlter();
                        }
                    }
                }


                // 3: Adjust the start time for the job to the time if or its next executuion
                // which cab be found by searching the remaining job occurances.
                // Find the parent job as mabye necessary
                JobContext jcParent = jc;
                if (jc.m_contextType == JobContextTypes.SubDayEvent)
                {
                    jcParent = ((SubDayContext)jc).m_parent;
                }

                Appointment[] allApptForMonth = SQLJmSupport.GetAppointmentsInRange(uci,
                    appt.StartDateTime, appt.StartDateTime.AddMonths(2));
                Appointment NextAppt = null;
                foreach (Appointment appt2 in allApptForMonth)
                {
                    JobContext jcAppt = (JobContext)appt2.Tag;
                    if (jcParent.m_jobContextID == jcAppt.m_jobContextID)
                    {
                        // The next run must be on a later date, so other firings on the same day
                        // are not taken as the new start.
                        if (appt2.StartDateTime.Date > appt.StartDateTime.Date)
                        {
                            NextAppt = appt2;
                            break;
                        }
                    }
                }


                if (NextAppt != null)
                {
                    sched.ActiveStartDate = NextAppt.StartDateTime;
                }
                else
                {
                    sched.ActiveStartDate = sched.ActiveStartDate.AddDays(1);
                }
                sched.Alter();

                jcParent.m_appt.Recurrence.RangeStartDate = sched.ActiveStartDate;
            }

        }

        /**
         * This function removes an instance of the a potentially recurring job.
         * Its churns out a lot of date times with math during its exceution.
        */
        public void DeleteAppointmentInstance(
            Appointment appt,
            UltraCalendarInfo uci)
        {
            JobContext jc = (JobContext)appt.Tag;
            Utility.SQLjmLog.Log.Info("Delete instance of " + appt.Subject + " at " + appt.StartDateTime.ToString());

            jc.m_jvc.m_parent.PauseRefreshingAndWait();
            try
            {
                DeleteRecurringAppointmentInstance(jc, appt, uci);
                appt.IsRemoved = true;
            }
            finally
            {
                jc.m_jvc.m_parent.ReleasePausedRefreshing();
            }
            jc.m_jvc.m_parent.RefreshNow();
        }

        /**
         * Drop the underlaying job of the instance we are deleteing 
        */
        public void DeleteJob(
            Appointment appt,
            UltraCalendarInfo uci)
        {
            JobContext jc = (JobContext)appt.Tag;

            Utility.SQLjmLog.Log.Info("Delete Job: " + appt.Subject);
            jc.m_jvc.m_parent.PauseRefreshingAndWait();
            try
            {
                jc.m_jvc.Drop(uci);
            }
            finally
            {
                jc.m_jvc.m_parent.ReleasePausedRefreshing();
            }
            jc.m_jvc.m_parent.RefreshNow();
        }

        /// <summary>
        /// Operators are looked up under the generated internal name, so a second copy to the same
        /// server reuses the first one.
        /// </summary>
        private Operator CopyOperator(JobServer targetJobServer, Operator source) {
            // Check to see if the operator exists already? If so return it.
            // if not, copy it and return it.
            string operatorName = SQLJmSupport.GenerateInteralSqlJMObjectName(source.Name);
            if (targetJobServer.Operators.Contains(operatorName)) {
                return targetJobServer.Operators[operatorName];
            }

            Operator newOperator = new Operator(targetJobServer, operatorName);
            try {
                newOperator.CategoryName = source.CategoryName;
                newOperator.EmailAddress = source.EmailAddress;
                newOperator.Enabled = source.Enabled;
                newOperator.NetSendAddress = source.NetSendAddress;
                newOperator.PagerAddress = source.PagerAddress;
                newOperator.PagerDays = source.PagerDays;
                newOperator.SaturdayPagerStartTime = source.SaturdayPagerStartTime;
                newOperator.SaturdayPagerEndTime = source.SaturdayPagerEndTime;
                newOperator.SundayPagerStartTime = source.SundayPagerStartTime;
                newOperator.SundayPagerEndTime = source.SundayPagerEndTime;
                newOperator.WeekdayPagerStartTime = source.WeekdayPagerStartTime;
                newOperator.WeekdayPagerEndTime = source.WeekdayPagerEndTime;
                // A failed create is logged and rethrown to the caller.
                newOperator.Create();

            } catch (Exception e) {
                Utility.SQLjmLog.Log.Error(e);
                throw;
            }

            return newOperator;
        }

        /// <summary>
        /// Copies a schedule onto a job; servers below major version 9 get the generated internal
        /// name, later ones keep the source name.
        /// </summary>
        private JobSchedule CopyAndAddSchedule(Microsoft.SqlServer.Management.Smo.Agent.Job job, Microsoft.SqlServer.Management.Smo.Agent.JobSchedule source) {
            string name = source.Name;

            // #8462 Only use the sqljm name for the legacy job types.
            if (job.Parent.Parent.Information.Version.Major < 9)
            {
                name = SQLJmSupport.GenerateInteralSqlJMObjectName(source.Name);
            }


            Microsoft.SqlServer.Management.Smo.Agent.JobSchedule newSchedule = 
                new Microsoft.SqlServer.Management.Smo.Agent.JobSchedule(job, name);

            try {
                newSchedule.FrequencySubDayTypes = source.FrequencySubDayTypes;
                newSchedule.FrequencySubDayInterval = source.FrequencySubDayInterval;
                newSchedule.ActiveStartDate = source.ActiveStartDate;
                newSchedule.ActiveEndDate = source.ActiveEndDate;
                newSchedule.ActiveStartTimeOfDay = source.ActiveStartTimeOfDay;
                newSchedule.ActiveEndTimeOfDay = source.ActiveEndTimeOfDay;
                newSchedule.FrequencyInterval = source.FrequencyInterval;
                newSchedule.FrequencyRecurrenceFactor = source.FrequencyRecurrenceFactor;
                newSchedule.IsEnabled = source.IsEnabled;
                newSchedule.FrequencyTypes = source.FrequencyTypes;
                newSchedule.FrequencyRelativeIntervals = source.FrequencyRelativeIntervals;
                newSchedule.Create();
            } catch (Exception e) {
                Utility.SQLjmLog.Log.Error(e);
                throw;
            }

            return newSchedule;
        }

        /// <summary>
        /// Same copy for a ControlledJobSchedule, whose property names differ slightly.
        /// </summary>
        private JobSchedule CopyAndAddSchedule(Microsoft.SqlServer.Management.Smo.Agent.Job job, ControlledJobSchedule source) {
            string name = source.Name;

            // #8462 Only use the sqljm name for the legacy job types.
            if (job.Parent.Parent.Information.Version.Major < 9)
            {
                name = SQLJmSupport.GenerateInteralSqlJMObjectName(source.Name);
            }

            Microsoft.SqlServer.Management.Smo.Agent.JobSchedule newSchedule =
                new Microsoft.SqlServer.Management.Smo.Agent.JobSchedule(job, name);

            try {
                newSchedule.FrequencySubDayTypes = source.FrequencySubDayType;
                newSchedule.FrequencySubDayInterval = source.FrequencySubDayInterval;
                newSchedule.ActiveStartDate = source.ActiveStartDate;
                newSchedule.ActiveEndDate = source.ActiveEndDate;
                newSchedule.ActiveStartTimeOfDay = source.ActiveStartTimeOfDay;
                newSchedule.ActiveEndTimeOfDay = source.ActiveEndTimeOfDay;
                newSchedule.FrequencyInterval = source.FrequencyInterval;
                newSchedule.FrequencyRecurrenceFactor = source.FrequencyRecurrenceFactor;
                newSchedule.IsEnabled = source.IsEnabled;
                newSchedule.FrequencyTypes = source.FrequencyType;
                newSchedule.FrequencyRelativeIntervals = source.FrequencyRelativeInterval;
                newSchedule.Create();
            } catch (Exception e) {
                Utility.SQLjmLog.Log.Error(e);
                throw;
            }

            return newSchedule;
        }

        /// <summary>
        /// Proxy accounts are looked up under the generated internal name and reused if present.
        /// </summary>
        private ProxyAccount CopyProxyAccount(JobServer targetJobServer, ProxyAccount source) {

            // Check to see if the ProxyAccount exists already? If so return it.
            // if not, copy it and return it.
            string ProxyAccountName = SQLJmSupport.GenerateInteralSqlJMObjectName(source.Name);
            if (targetJobServer.ProxyAccounts.Contains(ProxyAccountName)) {
                return targetJobServer.ProxyAccounts[ProxyAccountName];
            }

            ProxyAccount newProxyAccount = new ProxyAccount(targetJobServer, ProxyAccountName);
            try {
                newProxyAccount.CredentialName = source.CredentialName;
                newProxyAccount.Description = source.Description;
                newProxyAccount.IsEnabled = source.IsEnabled;
                newProxyAccount.Create();

            } catch (Exception e) {
                Utility.SQLjmLog.Log.Error(e);
                throw;
            }

            return newProxyAccount;
        }

        /// <summary>
        /// Logins keep their own name and are reused if one of that name already exists on the
        /// target.
        /// </summary>
        private Login CopyLogin(Microsoft.SqlServer.Management.Smo.Server targetServer, Login source) {
            // Check to see if the login exists already? If so return it.
            // if not, copy it and return it.
            string loginName = source.Name;
            if (targetServer.Logins.Contains(loginName)) {
                return targetServer.Logins[loginName];
            }

            Login login = new Login(targetServer,loginName);
            try {
                login.DefaultDatabase = source.DefaultDatabase;
                login.DenyWindowsLogin = source.DenyWindowsLogin;
                login.Language = source.Language;
                login.LoginType = source.LoginType;
                // The SID is copied so the new login has the same security identifier as the
                // source.
                login.Sid = source.Sid;


                login.Create();

            } catch (Exception e) {
                Utility.SQLjmLog.Log.Error("Exception caught setting the Login members.");
                Utility.SQLjmLog.Log.Error(e);
                throw;
            }

            return login;
        }

        // #6900
        private bool CopyJobPrecheck(Server targetServer, Microsoft.SqlServer.Management.Smo.Agent.Job sourceJob, 
            ref String errorStr)
        {
            // Check the length of the step commands
            if (targetServer.Information.Version.Major < 9)
            {
                foreach (JobStep step in sourceJob.JobSteps)
                {
                    if (step.Command.Length > 3200)
                    {
                        errorStr = string.Format("Step '{0}' is too long (There is a 3,200 characters limit on SQL 2000.)\nThis step is {1:n0} characters long.",
                            step.Name, step.Command.Length);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies a job to another server with its steps, its operators and owner login where
        /// possible, and optionally its schedules; a failure after creation drops the new job.
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.Agent.Job CopyAppointment(
            JobServerViewConfiguration jsvc,
            JobViewConfiguration jvc,
            bool bCopySchedules)
        {
            // Is the server we are coping the job to is the same server that the job is already on?
            // This door swings both ways. this if is used to notify the user that they dropped it on the same
            // server.
            if (jvc.m_parent == jsvc)
            {
                Utility.SQLjmLog.Log.Info("Dropped an appointment on the server it is already on.");
                // #6900
                throw new Exception("Dropped an appointment on the server it is already on.");
            }

            // Setup the server objects
            Server targetServer = new Server(jsvc.m_login.GetServerConnection());
            JobServer targetJobServer = targetServer.JobServer;

            Microsoft.SqlServer.Management.Smo.Agent.Job sourceJob = jvc.GetJob();
            JobServer sourceJobServer = sourceJob.Parent;

            // #6900 Do some basic prechecks
            String precheckError = "";
            if (!CopyJobPrecheck(targetServer, sourceJob, ref precheckError))
            {
                // Report the failed precheck
                throw new Exception(precheckError);
            }

            // Hold off refreshes to both dest and target jobs
            jvc.m_parent.PauseRefreshingAndWait();
            jsvc.PauseRefreshingAndWait();

            // #7025 make sure our job name is unique prior to instantiation of the
            // new job.  the above refresh pause is supposed to allow us to operat in a
            // threadsafe manner but its simply not working on these types of jobs.
            // #8462 We no longer have to truncate the name for jobs in SQL2005+ so the unique name for SQL2005+ should
            // be Sequential530, etc.
            string name = sourceJob.Name;
            // The suffix starts at 0, so if "Backup" exists the next tries are "Backup0",
            // "Backup1" and so on.
            int suffix = 0;
            while (jsvc.m_server.JobServer.Jobs.Contains(name))
            {
                name = sourceJob.Name + suffix.ToString();
                suffix += 1;
            }

            // Create the new job with a copy of its properties
            Microsoft.SqlServer.Management.Smo.Agent.Job targetJob = new Microsoft.SqlServer.Management.Smo.Agent.Job(targetJobServer, name);
            bool bCreateSuccess = false;
            try {
                targetJob.Category = sourceJob.Category;
                targetJob.DeleteLevel = sourceJob.DeleteLevel;
                targetJob.Description = sourceJob.Description;
                targetJob.EmailLevel = sourceJob.EmailLevel;
                targetJob.EventLogLevel = sourceJob.EventLogLevel;
                targetJob.IsEnabled = sourceJob.IsEnabled;
                targetJob.NetSendLevel = sourceJob.NetSendLevel;

                // Copy over the operator used to email if any
                try {
                    if (sourceJob.OperatorToEmail != null && sourceJob.OperatorToEmail.Trim().Length > 0)
                        targetJob.OperatorToEmail = CopyOperator(targetJobServer, sourceJob.Parent.Operators[sourceJob.OperatorToEmail]).Name;
                } catch (Exception emailEx) {
                    Utility.SQLjmLog.Log.Error("Exception caught calling CopyOperator for OperatorToEmail");
                    Utility.SQLjmLog.Log.Error(emailEx);
                    targetJob.OperatorToEmail = "";
                }

                // Copy over the operator used to Net Send if any
                try {
                    if (sourceJob.OperatorToNetSend != null && sourceJob.OperatorToNetSend.Trim().Length > 0)
                        targetJob.OperatorToNetSend = CopyOperator(targetJobServer, sourceJob.Parent.Operators[sourceJob.OperatorToNetSend]).Name;
                } catch (Exception netSendEx) {
                    Utility.SQLjmLog.Log.Error("Exception caught calling CopyOperator for OperatorToNetSend");
                    Utility.SQLjmLog.Log.Error(netSendEx);
                    targetJob.OperatorToNetSend = "";
                }

                // Copy over the operator used to Page if any
                try {
                    if (sourceJob.OperatorToPage != null && sourceJob.OperatorToPage.Trim().Length > 0)
                        targetJob.OperatorToPage = CopyOperator(targetJobServer, sourceJob.Parent.Operators[sourceJob.OperatorToPage]).Name;
                } catch (Exception pageEx) {
                    Utility.SQLjmLog.Log.Error("Exception caught calling CopyOperator for OperatorToPage");
                    Utility.SQLjmLog.Log.Error(pageEx);
                    targetJob.OperatorToPage = "";
                }
                // A failed owner login copy leaves the owner empty rather than stopping the job
                // copy.
                try {
                    if (sourceJob.OwnerLoginName != null && sourceJob.OwnerLoginName.Trim().Length > 0)
                        targetJob.OwnerLoginName = CopyLogin(targetServer, sourceJob.Parent.Parent.Logins[sourceJob.OwnerLoginName]).Name;
                } catch (Exception loginEx) {
                    Utility.SQLjmLog.Log.Error("Exception caught calling CopyLogin");
                    Utility.SQLjmLog.Log.Error(loginEx);
                    targetJob.OwnerLoginName = "";
                }

                targetJob.PageLevel = sourceJob.PageLevel;
                targetJob.StartStepID = sourceJob.StartStepID;
                // The job must exist on the server before schedules and steps can be added to it.
                targetJob.Create();

                // Remember the job was created so we can rollover on failure
                bCreateSuccess = true;

                if (bCopySchedules)
                {
                    // loop over the schedules from the source and create copies on the target
                    // Also we need to check to see if the proxy accounts for the schedules we are copying
                    // are present on the target server and copy them if they are not present. So we need to loop
                    // over the schedules twice.  This first time is to deal with the Schedules.
                    foreach (Microsoft.SqlServer.Management.Smo.Agent.JobSchedule sched in sourceJob.JobSchedules)
                    {
                        CopyAndAddSchedule(targetJob, sched);
                    }
                }

                // Fix #4642, Only 9+ servers have proxy accounts
                if (sourceJobServer.Parent.Information.Version.Major > 8)
                {
                    // Loop  over the steps in the source and find the job schedules, copy over the proxy accounts
                    // if they do not already exist.
                    foreach (JobStep proxyStep in sourceJob.JobSteps)
                    {
                        if (proxyStep.ProxyName != null && proxyStep.ProxyName.Trim().Length > 0)
                        {
                            Microsoft.SqlServer.Management.Smo.Agent.ProxyAccount pa = sourceJobServer.ProxyAccounts[proxyStep.ProxyName];
                            CopyProxyAccount(targetJobServer, pa);
                        }
                    }
                }

                // Now we just do it again to copy over the steps.
                foreach (JobStep step in sourceJob.JobSteps)
                {
                    SQLJmSupport.CopyAndAddStep(targetJob, step);

                }
                // The job is assigned to the local server so the target's agent runs it.
                targetJob.ApplyToTargetServer("(local)");
                targetJob.Alter();
            } catch (Exception e) {
                // Log the execption
                Utility.SQLjmLog.Log.Error(e);

                // If we created the job, but something went wrong then remove it.
                if (bCreateSuccess)
                    targetJob.Drop();

                jvc.m_parent.ReleasePausedRefreshing();
                jsvc.ReleasePausedRefreshing();

                // Rethrow the exception
                throw e;
            }


            jvc.m_parent.ReleasePausedRefreshing();
            jsvc.ReleasePausedRefreshing();

            return targetJob;

        }
        
        //7360 added a function overload that copies all schedules.
        public Microsoft.SqlServer.Management.Smo.Agent.Job CopyAppointment(
                JobServerViewConfiguration jsvc,
                JobViewConfiguration jvc)
        {
            return CopyAppointment(jsvc, jvc, true);
        }

        public Microsoft.SqlServer.Management.Smo.Agent.Job CopyAppointment(
            JobServerViewConfiguration jsvc,
            Appointment appt)
        {
            JobContext jc = (JobContext)appt.Tag;
            return CopyAppointment(jsvc, jc.m_jvc);
        }

        /// <summary>
        /// The source job is dropped only after the copy has succeeded; a failed copy rethrows and
        /// leaves the source untouched.
        /// </summary>
        public void MoveAppointment(
            JobServerViewConfiguration jsvc,
            JobViewConfiguration jvc)
        {

            try
            {
                CopyAppointment(jsvc, jvc);
            }
            catch (Exception)
            {
                throw;
            }

            Microsoft.SqlServer.Management.Smo.Agent.Job job = jvc.GetJob();
            job.Drop();
        }

        public Appointment CopyAppointmentInstanceToServer(JobServerViewConfiguration jsvc,
                DateTime fromDateTime,
                Appointment movedAppt,
                UltraCalendarInfo uci)
        {
            // If the move was issued in error, have a nice evening.
            // #8468 There is a specific case also that has to be checked for,
            // the appointment can be dragged and dropped to another server of
            // the same origonal name, the scheduer allows it, we need to hit the 
            // server staring logic before we hit this code.
            JobContext jc = (JobContext)movedAppt.Tag;
            // Returns null only when both the time and server are unchanged; a drop on a
            // same-named server still proceeds.
            if (fromDateTime == movedAppt.StartDateTime &&
               jc.m_jvc.m_parent == jsvc)
            {
                return null;
            }

            // #6117 if we just moved the only appt on a given day set the forground transparency
            // back to oque.
            if (uci.GetAppointmentsInRange(movedAppt.StartDateTime, movedAppt.EndDateTime).Count < 2)
            {
                movedAppt.Appearance.AlphaLevel = 70;
            }

            // #8108 If the target server already has the job, add a copy of the schedule to it.
            // Otherwise copy the job without its schedules and add the schedule to the new job.
            // After everything is done we have a single targeted schedule and the job.
            Microsoft.SqlServer.Management.Smo.Agent.JobSchedule sched = null;
            Microsoft.SqlServer.Management.Smo.Agent.Job job;
            // If the target server already has a job of the same name the schedule is added to it;
            // otherwise the job is copied without schedules and this one schedule is added.
            JobViewConfiguration jvc = jsvc.FindJobViewConfiguration(jc.m_jvc.m_jobName);
            if (jvc != null)
            {
                sched = CopyAndAddSchedule(jvc.GetJob(), jc.m_jobSchedule);
            }
            else
            {
                // If we are creating a new job, we do not copy the other
                // schedules, no other job could be targeted for the schedule
                // instance we are moving.
                job = null;
                try
                {
                    job = this.CopyAppointment(jsvc, jc.m_jvc, false);
                }
                catch (Exception copyexc)
                {
                    Utility.SQLjmLog.Log.Error("Enable to copy job");
                    Utility.SQLjmLog.Log.Error(copyexc);
                    throw copyexc;
                }
                sched = CopyAndAddSchedule(job, jc.m_jobSchedule);
                jvc = jsvc.AddJob(job);
            }

            // Basically setup up a date based schedule based on the one we copied earlier.
            ControlledJobSchedule oneTimeSched = new ControlledJobSchedule(sched);
            TimeSpan avg = jc.m_jvc.AverageExecutionTime();
            oneTimeSched.ActiveStartDate = movedAppt.StartDateTime;
            oneTimeSched.ActiveEndDate = movedAppt.StartDateTime;
            oneTimeSched.ActiveStartTimeOfDay = movedAppt.StartDateTime.TimeOfDay;
            oneTimeSched.ActiveEndTimeOfDay = movedAppt.StartDateTime.TimeOfDay.Add(avg);
            oneTimeSched.FrequencyType = Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes.OneTime;
            oneTimeSched.ApplyAndAlter();

            Appointment appt = jvc.HandleJobSchedule(oneTimeSched.m_jobSchedule, m_context.m_settings);
            appt.Owner = jsvc.m_jobOwner;
            return appt;
        }

        //#7166 Watcher 3.04
        public Appointment MoveAppointmentInstanceToServer(JobServerViewConfiguration jsvc,
                DateTime fromDateTime,
                Appointment movedAppt,
                UltraCalendarInfo uci) {

            Appointment retval = null;

            try {
                // #8407 copy me now to the new server
                retval = CopyAppointmentInstanceToServer(jsvc, fromDateTime, movedAppt, uci);
            } catch (Exception e) {
                Utility.SQLjmLog.Log.Error("Unable to Move appointment");
                throw e;
            }

            // #8407 If something didn't go wrong revert the original appointment
            // its still targeted to the original day and the new appointment we copied
            // targeted to the new days.
            if (retval != null)
            {
                // #8750
               movedAppt.StartDateTime = fromDateTime;
               movedAppt.Owner = ((JobContext)movedAppt.Tag).m_jvc.m_parent.m_jobOwner;

               // Then kill the Apointment for this jobserver.
               DeleteAppointmentInstance(movedAppt, uci);
            }
            return retval;
        }

        public void MoveAppointment(
            JobServerViewConfiguration jsvc,
            Appointment appt)
        {

            JobContext jc = (JobContext)appt.Tag;

            // A drop on the job's own server is only logged; nothing is moved.
            if (jc.m_jvc.m_parent == jsvc)
            {
                Utility.SQLjmLog.Log.Info("Dropped an appointment on the server it is already on.");
                return;
            }

            Utility.SQLjmLog.Log.Info("Move: Appointment " + appt.Subject + " dropped on server " + jsvc.m_Name);
            MoveAppointment(jsvc, jc.m_jvc);
        }

        public JobServerViewConfiguration FindServerByName(string name) {
            foreach (JobServerViewConfiguration jsvc in m_servers) {
                // Server names are compared with an exact, culture-sensitive string comparison.
                if (jsvc.m_Name.CompareTo(name) == 0) {
                    return jsvc;
                }
            }
            return null;
        }

        // #7090
        private void WaitForLoadingToFinish()
        {
            string statusString = "";

            // Reset our flag anyways.
            bCloseLoadingStatusWindow = false;

            // look for server that is still loading first pass
            if (this.IsLoadingJobs(ref statusString))
            {
               // show a status window to the user.
               SQLjm.Misc_Dialogs.StatusForm.ShowStatusWindow();

               // Polls every 100 ms until loading finishes or the window is closed, updating the
               // status text each time.
               while ( this.IsLoadingJobs(ref statusString) && 
                    bCloseLoadingStatusWindow == false)
                {
                   SQLjm.Misc_Dialogs.StatusForm.SetStatusText(statusString);
                   Thread.Sleep(100);
                }

               SQLjm.Misc_Dialogs.StatusForm.CloseStatusWindow();
            }
       }

       public void ShowLoadingStatusWindow()
       {
           // Waiting runs on its own thread so the caller is not blocked while the status window
           // stays up.
           Thread loadTestThread = new Thread(new ThreadStart(WaitForLoadingToFinish));
           loadTestThread.Name = "ShowLoadingStatusWindow";
           loadTestThread.Start();
       }

       // #7299
       private void WaitForStartupToFinish()
       {
           string statusString = "";

           // Reset our flag anyways.
           bCloseLoadingStatusWindow = false;

           // look for server that is still loading first pass
           if (this.IsStartingUp(ref statusString))
           {
               // show a status window to the user.
               SQLjm.Misc_Dialogs.StatusForm.ShowStatusWindow();

               // Same polling as for loading, but only servers still on their first pass keep the
               // window open.
               while (this.IsStartingUp(ref statusString) &&
                    bCloseLoadingStatusWindow == false)
               {
                   SQLjm.Misc_Dialogs.StatusForm.SetStatusText(statusString);
                   Thread.Sleep(100);
               }

               SQLjm.Misc_Dialogs.StatusForm.CloseStatusWindow();
           }
       }

       public void ShowStartupStatusWindow()
       {
           Thread loadTestThread = new Thread(new ThreadStart(WaitForStartupToFinish));
           loadTestThread.Name = "ShowStartupStatusWindow";
           loadTestThread.Start();
       }

       // #7090
       public void CloseLoadingStatusWindow()
       {
           // Setting the flag ends the waiting loop; the window is also closed right away.
           bCloseLoadingStatusWindow = true;
           SQLjm.Misc_Dialogs.StatusForm.CloseStatusWindow();
       }
   }
}
