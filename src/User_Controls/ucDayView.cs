using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace SQLjm.User_Controls
{
    public delegate void AppointmentSelectedEventHandler(object sender, AppointmentSelectedEventArgs e);

    public class AppointmentSelectedEventArgs : EventArgs
    {
        public Appointment m_selectedAppointment;

        public AppointmentSelectedEventArgs(Appointment appt)
        {
            m_selectedAppointment = appt;
        }
    }

    /// <summary>
    /// The calendar page: a day view on the shared calendar showing the days of the alternate
    /// selection. The user's drags, copies and deletes of runs are handed to the
    /// JobAppointmentManager; a run dragged out of the view is dragged to the job tree.
    /// </summary>
    public partial class ucDayView : Utility.UserControlWithLoadAndSave
    {
        private SQLjmContext m_context;

        /// <summary>
        /// True from the start of a drag to the tree until the tree's drop resets it, or the drag
        /// ends without a drop.
        /// </summary>
        private bool m_bInDragDrop = false;

        /// <summary>
        /// The appointment whose description the tooltip shows.
        /// </summary>
        private Appointment m_tipAppointment;

        public event AppointmentSelectedEventHandler AppointmentSelected;

        public ucDayView(SQLjmContext context)
        {
            m_context = context;
            InitializeComponent();

            udvJobs.CalendarInfo = m_context.m_uci;
            udvJobs.UseAlternateSelectedDateRanges = true;
            udvJobs.TimeSlotInterval = m_context.m_settings.m_vs.m_timeSlot;
            udvJobs.DrawFilter = new JobContextAppointmentDrawFilter();

            // The job manager builds the runs of a day for this view's time slot.
            m_context.m_dayView = udvJobs;

            // Not the view's VisibleDaysChanged: Day and Today clear the ranges and add the same
            // day again, which leaves the days shown unchanged but the day cleared.
            m_context.m_uci.AfterAlternateSelectedDateRangeChange += new EventHandler(uci_AfterAlternateSelectedDateRangeChange);
        }

        public bool InDragDrop()
        {
            return m_bInDragDrop || udvJobs.IsDragging;
        }

        public void ResetInDragDrop()
        {
            m_bInDragDrop = false;
        }

        /// <summary>
        /// The runs of a sub-day schedule depend on the slot, so the shown days are built again.
        /// </summary>
        public void ChangeTimeSlot(TimeSlotInterval newSlot)
        {
            udvJobs.TimeSlotInterval = newSlot;
            m_context.m_jam.TimeSlotChanged(udvJobs, m_context.m_uci);
        }

        /// <summary>
        /// Builds the runs of every shown day and marks the conflicts among them.
        /// </summary>
        void InitializeVisibleDays()
        {
            foreach (VisibleDay day in udvJobs.VisibleDays)
            {
                m_context.m_jam.InitializeDayAppointments(udvJobs, day.Date, m_context.m_uci);
            }
            foreach (VisibleDay day in udvJobs.VisibleDays)
            {
                m_context.m_jam.IndentifyConflicts(day.Date, m_context.m_uci);
            }
        }

        private void uci_AfterAlternateSelectedDateRangeChange(object sender, EventArgs e)
        {
            InitializeVisibleDays();
            // The filters apply to the days just built too.
            m_context.m_jam.UpdateVisualState(m_context.m_settings.m_vs, m_context.m_uci);
        }

        private void udvJobs_AppointmentClicked(object sender, AppointmentEventArgs e)
        {
            if (AppointmentSelected != null && e.Appointment.Tag is JobContext)
            {
                AppointmentSelected(this, new AppointmentSelectedEventArgs(e.Appointment));
            }
        }

        /// <summary>
        /// Runs of a schedule can be moved, copied and deleted one by one; history, running and
        /// all-day entries cannot.
        /// </summary>
        static bool IsScheduledRun(JobContext jc)
        {
            return jc != null && jc.m_jobSchedule != null &&
                (jc.m_contextType == JobContextTypes.OneTimeEvent ||
                 jc.m_contextType == JobContextTypes.RecurrentEvent ||
                 jc.m_contextType == JobContextTypes.SubDayEvent);
        }

        JobServerViewConfiguration FindServer(Owner owner)
        {
            foreach (JobServerViewConfiguration jsvc in m_context.m_jam.m_servers)
            {
                if (jsvc.m_jobOwner == owner)
                {
                    return jsvc;
                }
            }
            return null;
        }

        private void udvJobs_BeforeAppointmentMoved(object sender, AppointmentMoveEventArgs e)
        {
            JobContext jc = e.Appointment.Tag as JobContext;

            if (!IsScheduledRun(jc) || (e.NewOwner != e.OldOwner && FindServer(e.NewOwner) == null))
            {
                e.Cancel = true;
                return;
            }

            // As for a job dropped on the tree, a run taken to another server is confirmed first.
            if (e.NewOwner != e.OldOwner &&
                MessageBox.Show("Are you sure?", e.Copy ? "Copy job" : "Move job", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The view has put the appointment at its new time and owner; the schedules on the server
        /// are changed to match. A copied run goes back to where it was, since only its copy moved.
        /// </summary>
        private void udvJobs_AfterAppointmentMoved(object sender, AppointmentMoveEventArgs e)
        {
            Appointment appt = e.Appointment;
            JobContext jc = (JobContext)appt.Tag;
            JobServerViewConfiguration jsvcSource = jc.m_jvc.m_parent;
            JobServerViewConfiguration jsvcTarget = e.NewOwner == e.OldOwner ? jsvcSource : FindServer(e.NewOwner);
            TimeSpan duration = appt.EndDateTime.Subtract(appt.StartDateTime);
            bool bPutBack = e.Copy;

            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (jsvcTarget == jsvcSource)
                {
                    if (e.Copy)
                    {
                        m_context.m_jam.CopyAppointmentInstance(e.OldStart, appt, m_context.m_uci);
                    }
                    else
                    {
                        m_context.m_jam.AppointmentMoved(e.OldStart, appt, m_context.m_uci);
                    }
                }
                else
                {
                    if (e.Copy)
                    {
                        m_context.m_jam.CopyAppointmentInstanceToServer(jsvcTarget, e.OldStart, appt, m_context.m_uci);
                    }
                    else
                    {
                        // puts the appointment back and deletes this run on the source server
                        m_context.m_jam.MoveAppointmentInstanceToServer(jsvcTarget, e.OldStart, appt, m_context.m_uci);
                    }
                    jsvcTarget.RefreshNow();
                }
            }
            catch (Exception ex)
            {
                Utility.SQLjmLog.Log.Error("Moving a run failed");
                Utility.SQLjmLog.Log.Error(ex);
                MessageBox.Show(SQLJmSupport.InnerMost(ex).Message, "Melretro SQL job manager");
                // a copy to another server can fail between its pauses and its own catch
                jsvcSource.ReleasePausedRefreshing();
                jsvcTarget.ReleasePausedRefreshing();
                // the server keeps its schedule, so the calendar shows it again
                bPutBack = true;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            if (bPutBack)
            {
                appt.StartDateTime = e.OldStart;
                appt.EndDateTime = e.OldStart.Add(duration);
                appt.Owner = e.OldOwner;
            }
        }

        private void udvJobs_AppointmentDragOut(object sender, AppointmentEventArgs e)
        {
            if (!(e.Appointment.Tag is JobContext))
            {
                return;
            }

            m_tipAppointment = null;
            ttJobs.Hide(udvJobs);

            m_bInDragDrop = true;
            try
            {
                udvJobs.DoDragDrop(new SQLJmDragDropData(e.Appointment), DragDropEffects.Copy | DragDropEffects.Move);
            }
            finally
            {
                // a drop on the tree has reset it already; a cancelled drag has not
                m_bInDragDrop = false;
            }
        }

        private void udvJobs_BeforeAppointmentsDeleted(object sender, CancelableAppointmentEventArgs e)
        {
            // The view would only hide the run; it is deleted on the server instead.
            e.Cancel = true;
            DeleteRun(e.Appointment);
        }

        /// <summary>
        /// Deletes one run of a schedule (the schedule is split around it on the server).
        /// </summary>
        void DeleteRun(Appointment appt)
        {
            JobContext jc = appt.Tag as JobContext;
            if (!IsScheduledRun(jc))
            {
                return;
            }

            string promptMsg = String.Format("Are you sure you want to delete the run of job {0} at {1}?\nDo you want to continue?", jc.m_jvc.m_Name, appt.StartDateTime);
            if (MessageBox.Show(promptMsg, "Melretro SQL job manager", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                m_context.m_jam.DeleteAppointmentInstance(appt, m_context.m_uci);
            }
            catch (Exception ex)
            {
                Utility.SQLjmLog.Log.Error(ex);
                MessageBox.Show(SQLJmSupport.InnerMost(ex).Message, "Melretro SQL job manager");
            }
        }

        /// <summary>
        /// Deletes the job the appointment belongs to.
        /// </summary>
        void DeleteJob(Appointment appt)
        {
            JobContext jc = appt.Tag as JobContext;
            if (jc == null || jc.m_jvc == null)
            {
                return;
            }

            string promptMsg = String.Format("Are you sure you want to delete job {0}?\nDo you want to continue?", jc.m_jvc.m_Name);
            if (MessageBox.Show(promptMsg, "Melretro SQL job manager", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                m_context.m_jam.DeleteJob(appt, m_context.m_uci);
            }
            catch (Exception ex)
            {
                Utility.SQLjmLog.Log.Error(ex);
                MessageBox.Show(SQLJmSupport.InnerMost(ex).Message, "Melretro SQL job manager");
            }
        }

        private void cmsRun_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // a right click has selected the appointment under the pointer
            Appointment appt = m_context.m_uci.SelectedAppointments.Count > 0 ? m_context.m_uci.SelectedAppointments[0] : null;
            JobContext jc = appt == null ? null : appt.Tag as JobContext;

            if (jc == null)
            {
                e.Cancel = true;
                return;
            }
            cmsRun.Tag = appt;
            tsmiDeleteRun.Enabled = IsScheduledRun(jc);
        }

        private void tsmiDeleteRun_Click(object sender, EventArgs e)
        {
            DeleteRun((Appointment)cmsRun.Tag);
        }

        private void tsmiDeleteJob_Click(object sender, EventArgs e)
        {
            DeleteJob((Appointment)cmsRun.Tag);
        }

        /// <summary>
        /// The tooltip of an appointment is its job context's description.
        /// </summary>
        private void udvJobs_MouseMove(object sender, MouseEventArgs e)
        {
            if (InDragDrop())
            {
                return;
            }

            Appointment appt = udvJobs.GetAppointmentFromPoint(new Point(e.X, e.Y));
            if (appt == m_tipAppointment)
            {
                return;
            }

            m_tipAppointment = appt;
            JobContext jc = appt == null ? null : appt.Tag as JobContext;
            string text = null;
            if (jc != null)
            {
                try
                {
                    text = jc.Description;
                }
                catch (Exception ex)
                {
                    Utility.SQLjmLog.Log.Error(ex);
                }
            }
            if (text == null)
            {
                ttJobs.Hide(udvJobs);
            }
            else
            {
                ttJobs.Show(text, udvJobs, e.X + 12, e.Y + 20, ttJobs.AutoPopDelay);
            }
        }

        /// <summary>
        /// Also on a click or key, so the tip does not cover a question that follows.
        /// </summary>
        private void udvJobs_MouseLeave(object sender, EventArgs e)
        {
            m_tipAppointment = null;
            ttJobs.Hide(udvJobs);
        }
    }
}
