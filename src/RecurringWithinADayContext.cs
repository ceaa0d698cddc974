/*
 * Job context for a schedule that recurs within a day. Besides its day-level appointment, it
 * tracks in m_interDayAppointments the sub-day appointments it creates for each run time. Each of
 * those carries a SubDayContext pointing back to this context. BuildAppointmentsWithinDay clears a
 * day's sub-day appointments, then generates the future ones across the active window at the hour
 * or minute interval. The reports variant builds the same list without tracking it. Removal,
 * ClearDay and TimeUpdate hand each sub-day appointment to its own context for removal, then drop
 * it from the list.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Smo;
using Infragistics.Win.UltraWinSchedule;

using Utility.SQLjmLog;
using log4net;

namespace SQLjm
{
    public class RecurringWithinADayContext : JobContext
    {
        /// <summary>
        /// Filled only by BuildAppointmentsWithinDay. The reports builder does not add to it.
        /// </summary>
        public List<Appointment> m_interDayAppointments;

        public RecurringWithinADayContext(Appointment appt, JobViewConfiguration jvc, JobSchedule js): base(appt, jvc,js)
        {
            m_interDayAppointments = new List<Appointment>();
        }
        public RecurringWithinADayContext(Appointment appt, JobViewConfiguration jvc, ControlledJobSchedule js) : base(appt, jvc, js)
        {
            m_interDayAppointments = new List<Appointment>();
        }
        /// <summary>
        /// The new context shares this context's appointment, configuration and schedule. Its
        /// sub-day list is copied from contextToOverwrite, not from this context, and the cast
        /// throws if that context is of another type.
        /// </summary>
        public override JobContext Clone(JobContext contextToOverwrite)
        {
            RecurringWithinADayContext newContext = new RecurringWithinADayContext(m_appt, m_jvc, m_jobSchedule);
            if (contextToOverwrite != null)
            {
                RecurringWithinADayContext overwrite = (RecurringWithinADayContext)contextToOverwrite;
                foreach (Appointment appt in overwrite.m_interDayAppointments)
                {
                    newContext.m_interDayAppointments.Add(appt);
                }
            }
            newContext.m_jobContextID = m_jobContextID;
            return newContext;
        }
        /// <summary>
        /// The list is cleared only after every removal succeeds. An exception is logged and
        /// rethrown, which leaves the list as it was.
        /// </summary>
        public void RemoveSubDayAppointments(UltraCalendarInfo uci)
        {
            foreach (Appointment appt in m_interDayAppointments)
            {
                try
                {
                    JobContext context = (JobContext)appt.Tag;
                    if (context != null)
                    {
                        context.RemoveAppointment(uci, appt);
                    }
                }
                catch (Exception ex)
                {
                    Utility.SQLjmLog.Log.Error("Exception in RecurringWithinADayContext.RemoveSubDayAppointments()");
                    Utility.SQLjmLog.Log.Error(ex);
                    throw (ex);
                }
            }
            m_interDayAppointments.Clear();
        }

        /// <summary>
        /// Matching appointments are collected first and removed from the list afterwards, because
        /// a List cannot be changed while it is enumerated.
        /// </summary>
        public void RemoveSubDayAppointments(UltraCalendarInfo uci, DateTime startTime)
        {
            List<Appointment> toRemove = new List<Appointment>();
            foreach (Appointment appt in m_interDayAppointments)
            {
                if (appt.StartDateTime.Date == startTime.Date)
                {
                    JobContext context = (JobContext)appt.Tag;
                    if (context != null)
                    {
                        context.RemoveAppointment(uci, appt);
                    }
                    toRemove.Add(appt);
                }
            }
            foreach (Appointment appt in toRemove)
            {
                m_interDayAppointments.Remove(appt);
            }

            // this and the clean up assures that no orphan appointments get left behind be it from bugs or funky job data
            {
                // The range covers from startTime up to one second before the same time on the
                // next day.
                Appointment[] appts = SQLJmSupport.GetAppointmentsInRange(uci, startTime, startTime.AddDays(1).AddSeconds(-1));
                { 
                List<Appointment> foundOnDay = new List<Appointment>();
                foreach (Appointment appt in appts)
                {
                    JobContext context = (JobContext)appt.Tag;
                    // Each appointment in the range must carry a JobContext Tag, since it is
                    // dereferenced without a null check. Only sub-day appointments whose parent
                    // has this context's ID are counted.
                    if (context.m_contextType == JobContextTypes.SubDayEvent && ((SubDayContext)context).m_parent.m_jobContextID == this.m_jobContextID)
                    {
                        foundOnDay.Add(appt);
                    }
                }
                // A different count means the calendar held sub-day appointments of this context
                // that the list did not track. In that case every one found is removed through its
                // own context.
                if (foundOnDay.Count != toRemove.Count)
                {
                    Log.Info("Invoking orphan hack!");
                    foreach (Appointment appt in foundOnDay)
                    {
                        JobContext context = (JobContext)appt.Tag;
                        context.RemoveAppointment(uci, appt);
                    }
                }
                }
            }
        }
        /// <summary>
        /// Only that date's sub-day appointments are cleared. The day-level appointment stays.
        /// </summary>
        public override void ClearDay(UltraCalendarInfo uci, DateTime startTime)
        {
            RemoveSubDayAppointments(uci, startTime);
        }

        public override void RemoveAppointment(UltraCalendarInfo uci, Appointment appt)
        {
            Log.Info("Removing " + appt.StartDateTime.ToString() + " Subject:" + appt.Subject);
            // The all-day appointment is the day-level entry. Removing it takes every tracked
            // sub-day appointment with it, on all dates.
            if (appt.AllDayEvent == true)
            {
                base.RemoveAppointment(uci, appt);
                foreach (Appointment da in m_interDayAppointments)
                {
                    JobContext context = (JobContext)da.Tag;
                    if (context != null)
                    {
                        context.RemoveAppointment(uci, da);
                    }
                }
                m_interDayAppointments.Clear();
            }
            else
            {
                // A timed appointment is removed only if this context tracks it. An untracked one
                // is ignored.
                if (m_interDayAppointments.Remove(appt))
                {
                    JobContext context = (JobContext)appt.Tag;
                    if (context != null)
                    {
                        context.RemoveAppointment(uci, appt);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every tracked sub-day appointment that starts before the server time, so only
        /// future runs remain shown.
        /// </summary>
        public override void TimeUpdate(DateTime serverTime, UltraCalendarInfo uci)
        {
            List<Appointment> toRemove = new List<Appointment>();

            foreach (Appointment appt in m_interDayAppointments)
            {
                if (appt.StartDateTime < serverTime)
                {
                    JobContext context = (JobContext)appt.Tag;
                    if (context != null)
                    {
                        context.RemoveAppointment(uci, appt);
                    }
                    toRemove.Add(appt);
               }
            }
            foreach (Appointment appt in toRemove)
            {
                m_interDayAppointments.Remove(appt);
            }
        }

        /// <summary>
        /// Builds the same future sub-day appointments as BuildAppointmentsWithinDay, but it
        /// neither clears existing ones nor tracks the new ones. Minute schedules with an interval
        /// below intervalToHide produce none.
        /// </summary>
        public override List<Appointment> BuildAppointmentsWithinDayForReports(int intervalToHide, UltraCalendarInfo uci, DateTime startTime, VisualSettings vs)
        {
            bool doSubAppointments = true;
            List<Appointment> ret = new List<Appointment>();
            if (m_jobSchedule.FrequencySubDayType == FrequencySubDayTypes.Minute &&
                m_jobSchedule.FrequencySubDayInterval < intervalToHide)
            {
                doSubAppointments = false;
            }
            // make sure this is a valid time
            if (startTime < m_jobSchedule.ActiveStartDate || startTime > m_jobSchedule.ActiveEndDate)
            {
                throw new Exception("trying to build a subday appointment outside the appointment range.  Did you call GetAppointmentsInRange?");
            }
            // Stays zero for any other sub-day type; such a schedule is kept out of the loop below,
            // which would otherwise never advance.
            TimeSpan spanBetweenExecutions = new TimeSpan();
            if (m_jobSchedule.FrequencySubDayType == FrequencySubDayTypes.Hour)
            {
                spanBetweenExecutions = new TimeSpan(m_jobSchedule.FrequencySubDayInterval, 0, 0);
            }
            if (m_jobSchedule.FrequencySubDayType == FrequencySubDayTypes.Minute)
            {
                spanBetweenExecutions = new TimeSpan(0, m_jobSchedule.FrequencySubDayInterval, 0);
            }

            TimeSpan averageExecutionTime = m_jvc.AverageExecutionTime();
            DateTime serverTime = m_jvc.GetServerTime();
            // Schedules whose sub-day type includes the Once bit get no sub-day appointments.
            if ((m_jobSchedule.FrequencySubDayType & FrequencySubDayTypes.Once) == 0)
            {
                if (doSubAppointments && spanBetweenExecutions > TimeSpan.Zero)
                {
                    // With an active window of 08:00 to 10:00 every 30 minutes, this yields 08:00,
                    // 08:30, 09:00 and 09:30; 10:00 is excluded. Only times after the server time
                    // become appointments, each lasting the average execution time.
                    for (DateTime appointmentTime = startTime + m_jobSchedule.ActiveStartTimeOfDay; appointmentTime < startTime + m_jobSchedule.ActiveEndTimeOfDay; appointmentTime += spanBetweenExecutions)
                    {
                        if (appointmentTime > serverTime)
                        {
                            Appointment appt = new Appointment(appointmentTime, appointmentTime.Add(averageExecutionTime));
                            appt.Subject = m_jvc.m_Name;
                            appt.Tag = new SubDayContext(appt, this);
                            ret.Add(appt);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Clears the day's existing sub-day appointments first, so a rebuild does not duplicate
        /// them. The new ones are tracked for later removal.
        /// </summary>
        public override List<Appointment> BuildAppointmentsWithinDay(UltraDayView dayView, UltraCalendarInfo uci, DateTime startTime, VisualSettings vs)
        {
            bool doSubAppointments = true;
            List<Appointment> ret = new List<Appointment>(); 
            this.RemoveSubDayAppointments(uci,startTime);
            if (m_jobSchedule.FrequencySubDayType == FrequencySubDayTypes.Minute &&
                m_jobSchedule.FrequencySubDayInterval < (int)dayView.TimeSlotInterval)
            {
                doSubAppointments = false;
            }
            // make sure this is a valid time
            if (startTime < m_jobSchedule.ActiveStartDate || startTime > m_jobSchedule.ActiveEndDate)
            {
                throw new Exception("trying to build a subday appointment outside the appointment range.  Did you call GetAppointmentsInRange?");
            }
            TimeSpan spanBetweenExecutions = new TimeSpan();
            if (m_jobSchedule.FrequencySubDayType == FrequencySubDayTypes.Hour)
            {
                spanBetweenExecutions = new TimeSpan(m_jobSchedule.FrequencySubDayInterval, 0, 0);
            }
            if (m_jobSchedule.FrequencySubDayType == FrequencySubDayTypes.Minute)
            {
                spanBetweenExecutions = new TimeSpan(0, m_jobSchedule.FrequencySubDayInterval, 0);
            }
            // Intervals shorter than m_hideRecurringFasterThanMin minutes are hidden as well. A
            // zero span from any other sub-day type also falls below any positive threshold.
            if (spanBetweenExecutions < new TimeSpan(0,vs.m_hideRecurringFasterThanMin,0))
            {
                doSubAppointments = false;
            }

            TimeSpan averageExecutionTime = m_jvc.AverageExecutionTime();
            DateTime serverTime = m_jvc.GetServerTime();
            if ((m_jobSchedule.FrequencySubDayType & FrequencySubDayTypes.Once) == 0)
            {
                if (doSubAppointments && spanBetweenExecutions > TimeSpan.Zero)
                {
                    for (DateTime appointmentTime = startTime + m_jobSchedule.ActiveStartTimeOfDay; appointmentTime < startTime + m_jobSchedule.ActiveEndTimeOfDay; appointmentTime += spanBetweenExecutions)
                    {
                        if (appointmentTime > serverTime)
                        {
                            Appointment appt = new Appointment(appointmentTime, appointmentTime.Add(averageExecutionTime));
                            appt.Subject = m_jvc.m_Name;
                            appt.Tag = new SubDayContext(appt, this);
                            m_interDayAppointments.Add(appt);
                            ret.Add(appt);
                        }

                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first tracked appointment in list order that starts after the given time, or
        /// null if there is none.
        /// </summary>
        public Appointment FindFirstAfter(DateTime startingTime)
        {
            foreach (Appointment appt in m_interDayAppointments)
            {
                if (appt.StartDateTime > startingTime)
                {
                    return appt;
                }
            }
            return null;
        }
    }
}
