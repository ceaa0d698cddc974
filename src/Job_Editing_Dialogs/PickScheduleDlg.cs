/*
 * Load collects the IDs of the schedules already on the job, then fills the list with each
 * remaining shared schedule of the job's server, tagging each row with its JobSchedule. OK is
 * enabled only while exactly one row is selected. OK, or a double-click on a selected row, reads
 * the schedule back from that row's Tag and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// Lists the server's shared schedules that the job does not use yet. The pick is in
    /// m_pickedSchedule after OK; attaching it to the job is left to the caller.
    /// </summary>
    public partial class PickScheduleDlg : Form
    {
        private readonly Job m_job;
        /// <summary>
        /// Null until bnOK_Click sets it.
        /// </summary>
        public JobSchedule m_pickedSchedule;

        public PickScheduleDlg(Job job)
        {
            m_job = job;
            InitializeComponent();
        }

        private void PickScheduleDlg_Load(object sender, EventArgs e)
        {
            // Shared schedules whose ID is in this list are skipped below, so a schedule the job
            // already has is never offered again.
            List<int> usedIDs = new List<int>();
            foreach (JobSchedule js in m_job.JobSchedules)
            {
                usedIDs.Add(js.ID);
            }

            lvSchedules.BeginUpdate();
            foreach (JobSchedule js in m_job.Parent.SharedSchedules)
            {
                if (usedIDs.Contains(js.ID))
                {
                    continue;
                }
                string description;
                try
                {
                    description = CalendarSupportHelpers.JobScheduleToString(new ControlledJobSchedule(js));
                }
                catch (Exception exc)
                {
                    // A schedule that cannot be described is still offered.
                    Utility.SQLjmLog.Log.Error(exc);
                    description = "";
                }
                // Cell order matches the Name, Schedule and Jobs columns, and the Tag is what
                // bnOK_Click returns.
                ListViewItem item = new ListViewItem(new string[] { js.Name, description, js.JobCount.ToString() });
                item.Tag = js;
                lvSchedules.Items.Add(item);
            }
            lvSchedules.EndUpdate();
            // No row is selected yet, so OK starts disabled.
            HandleGreyItems();
        }

        private void HandleGreyItems()
        {
            // bnOK_Click reads SelectedItems[0], so it relies on this check.
            bnOK.Enabled = lvSchedules.SelectedItems.Count == 1;
        }

        private void lvSchedules_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void lvSchedules_DoubleClick(object sender, EventArgs e)
        {
            // A double-click can arrive with no row selected, and this check keeps bnOK_Click from
            // indexing an empty selection.
            if (lvSchedules.SelectedItems.Count == 1)
            {
                bnOK_Click(sender, e);
            }
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            m_pickedSchedule = (JobSchedule)lvSchedules.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
