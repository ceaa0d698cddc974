using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SQLjm.Misc_Dialogs
{
    /// <summary>
    /// Lists the run history of one job, newest first: the outcome row of each run (step 0) and its
    /// step rows. The selected row's message is shown in full below the list.
    /// </summary>
    public partial class ViewHistoryDlg : Form
    {
        private JobHistory m_history;

        public ViewHistoryDlg(JobHistory history)
        {
            m_history = history;
            InitializeComponent();
        }

        private void ViewHistoryDlg_Load(object sender, EventArgs e)
        {
            List<JobHistoryEntry> entries = new List<JobHistoryEntry>();

            // The refresh thread edits the list; it is copied under the history lock, with the
            // same 250 ms wait the other readers use.
            bool bLocked = m_history.m_editingHistory.WaitOne(250, true);
            try
            {
                entries.AddRange(m_history.m_jobHistory);
            }
            finally
            {
                if (bLocked)
                {
                    m_history.m_editingHistory.ReleaseMutex();
                }
            }

            // newest run first, and within a run the outcome row (step 0) before its steps
            entries.Sort(delegate(JobHistoryEntry a, JobHistoryEntry b)
            {
                int c = b.InstanceID.CompareTo(a.InstanceID);
                return c != 0 ? c : b.RunDate.CompareTo(a.RunDate);
            });

            lvHistory.BeginUpdate();
            foreach (JobHistoryEntry jhe in entries)
            {
                if (Text == "Job History" && jhe.JobName != null)
                {
                    Text = "Job History - " + jhe.JobName;
                }
                ListViewItem lvi = new ListViewItem(jhe.RunDate.ToString());
                lvi.SubItems.Add(jhe.StepID == 0 ? "(Job outcome)" : jhe.StepID + " " + jhe.StepName);
                lvi.SubItems.Add(jhe.Status());
                lvi.SubItems.Add(jhe.RunDuration.ToString());
                lvi.SubItems.Add(jhe.RetriesAttempted.ToString());
                lvi.SubItems.Add(jhe.SqlMessageID.ToString());
                lvi.SubItems.Add(jhe.SqlSeverity.ToString());
                lvi.SubItems.Add(jhe.Server);
                lvi.SubItems.Add(jhe.Message);
                lvi.Tag = jhe;
                lvHistory.Items.Add(lvi);
            }
            lvHistory.EndUpdate();

            lbCount.Text = String.Format("{0} entries", entries.Count);
        }

        private void lvHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvHistory.SelectedItems.Count == 0)
            {
                tbMessage.Text = "";
                return;
            }

            JobHistoryEntry jhe = (JobHistoryEntry)lvHistory.SelectedItems[0].Tag;
            tbMessage.Text = jhe.Message;

            // the operators notified appear on the outcome row only
            if (!String.IsNullOrEmpty(jhe.OperatorEmailed) || !String.IsNullOrEmpty(jhe.OperatorNetsent) || !String.IsNullOrEmpty(jhe.OperatorPaged))
            {
                tbMessage.Text += String.Format("{0}{0}Operator e-mailed: {1}{0}Operator net sent: {2}{0}Operator paged: {3}",
                    Environment.NewLine, jhe.OperatorEmailed, jhe.OperatorNetsent, jhe.OperatorPaged);
            }
        }
    }
}
