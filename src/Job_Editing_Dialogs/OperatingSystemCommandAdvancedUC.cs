/*
 * Edits the output settings of a job step: the output file path and four bits of the step's
 * JobStepFlags. LoadSettings copies the step into the controls, SaveSettings sets or clears each
 * bit from the check boxes, and HandleGreyItems keeps the dependent controls enabled or disabled.
 * It runs on load, on a change of the path text and on a change of the log-to-table box. The
 * browse and view actions reach the step's Server through its Parent chain and reuse that server's
 * SqlConnection. The table log is shown by writing it to a temporary file that the finalizer
 * deletes.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.Diagnostics;
using System.IO;

namespace SQLjm.Job_Editing_Dialogs
{
    public partial class OperatingSystemCommandAdvancedUC : Utility.UserControlWithLoadAndSave
    {
        /// <summary>
        /// Step being edited. Its Parent chain (job, job server, server) supplies the connection
        /// that every server-side action here uses.
        /// </summary>
        private JobStep m_jobStep = null;
        /// <summary>
        /// Temporary files made by bnViewLogToTable_Click, removed in the finalizer.
        /// </summary>
        private List<string> m_filesToDelete = null;

        public OperatingSystemCommandAdvancedUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();
            m_filesToDelete = new List<string>();
        }

        /// <summary>
        /// Runs at garbage collection. A failed delete is swallowed so the loop goes on to the
        /// remaining files.
        /// </summary>
        ~OperatingSystemCommandAdvancedUC()
        {
            foreach (string sFile in m_filesToDelete)
            {
                try
                {
                    File.Delete(sFile);
                }
                catch(Exception)
                { }
            }
        }

        public override string ToString()
        {
            return "Operating system (CmdExec)";
        }

        public override void LoadSettings()
        {
            this.uteOutputFile.Text = m_jobStep.OutputFileName;
            // Each test is true when that one flag bit is set on the step. Appending to the table
            // implies logging to it.
            this.cbAppendToOutputFile.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToLogFile) > 0);
            // Example: a step with only AppendToTableLog set gets both this box and the append box
            // checked.
            this.cbLogToTable.Checked = ((m_jobStep.JobStepFlags & (JobStepFlags.LogToTableWithOverwrite | JobStepFlags.AppendToTableLog)) > 0);
            this.cbAppendToTable.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToTableLog) > 0);
            this.cbIncludeStepOutputnHistory.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendAllCmdExecOutputToJobHistory) > 0);

            // Needed even though the assignments above can fire CheckedChanged or ValueChanged:
            // those events fire only when a value changes, so a box that was already unchecked
            // would otherwise leave the grey state unset.
            HandleGreyItems();
        }

        /// <summary>
        /// Each bit is set or cleared on its own, so other bits already in JobStepFlags are kept.
        /// If an exception is logged below, the changes made before it stay on the step.
        /// </summary>
        public override void SaveSettings()
        {
            try
            {
                // The path is trimmed here but shown and passed to the view dialog untrimmed.
                m_jobStep.OutputFileName = this.uteOutputFile.Text.Trim();
                if (this.cbAppendToOutputFile.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToLogFile;
                } 
                else
                {
                    m_jobStep.JobStepFlags &= (~JobStepFlags.AppendToLogFile);
                }
                if (this.cbLogToTable.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.LogToTableWithOverwrite;
                }
                else
                {
                    m_jobStep.JobStepFlags &= (~JobStepFlags.LogToTableWithOverwrite);
                }
                // The append box can keep its tick while disabled, so the log box is checked
                // again. Both ticked sets LogToTableWithOverwrite and AppendToTableLog. Append
                // ticked but log not sets neither.
                if (this.cbAppendToTable.Checked && this.cbLogToTable.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToTableLog;
                }
                else
                {
                    m_jobStep.JobStepFlags &= (~JobStepFlags.AppendToTableLog);
                }
                if (this.cbIncludeStepOutputnHistory.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendAllCmdExecOutputToJobHistory;
                }
                else
                {
                    m_jobStep.JobStepFlags &= (~JobStepFlags.AppendAllCmdExecOutputToJobHistory);
                }
            }
            catch (Exception x)
            {
                Utility.SQLjmLog.Log.Error(x);
            }
        }

        private void OperatingSystemCommandAdvancedUC_Load(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        public override void HandleGreyItems()
        {
            // A path of only spaces counts as empty and disables View.
            bnViewOutputFile.Enabled = this.uteOutputFile.Text.Trim().Length > 0;
            bnViewLogToTable.Enabled = cbLogToTable.Checked;

            cbAppendToTable.Enabled = cbLogToTable.Checked;
        }

        private void bnViewOutputFile_Click(object sender, EventArgs e)
        {
            // SMO chain: JobStep to Job to JobServer to Server.
            Microsoft.SqlServer.Management.Smo.Server svr = m_jobStep.Parent.Parent.Parent;
            SqlConnection conn = svr.ConnectionContext.SqlConnectionObject;

            Generic_SQL_Dialogs.SQLViewFileDlg dlg = new Generic_SQL_Dialogs.SQLViewFileDlg(conn, this.uteOutputFile.Text);
            dlg.ShowDialog();
        }

        private void uteOutputFile_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void bnViewLogToTable_Click(object sender, EventArgs e)
        {
            // Each row adds its text and a newline, and a NULL row adds only a newline. For
            // example, rows "a", NULL, "b" give "a\n\nb\n".
            string txt = "";
            // This step's log, found by the job's and the step's ids.
            string sql = SQLjm.Properties.Resources.ViewJobStepLogTSQL;
            Microsoft.SqlServer.Management.Smo.Server svr = m_jobStep.Parent.Parent.Parent;
            SqlConnection conn = svr.ConnectionContext.SqlConnectionObject;
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.Add("@job_id", System.Data.SqlDbType.UniqueIdentifier).Value = m_jobStep.Parent.JobID;
                cmd.Parameters.Add("@step_id", System.Data.SqlDbType.Int).Value = m_jobStep.ID;

                try
                {
                    // Opens the server's own connection. If the open or the read fails, the error
                    // is logged and whatever text was read so far is still written and shown.
                    conn.Open();
                    using (SqlDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            txt += (rdr.IsDBNull(0) ? "\n" : rdr.GetString(0)+"\n");
                        }
                    }
                } 
                catch(Exception x)
                {
                    Utility.SQLjmLog.Log.Error(x);
                }
            }
            conn.Close();            

            // A new temporary file holds the log for Notepad. Its path is kept so the finalizer
            // can delete it later.
            string sFile = Path.GetTempFileName();
            using (TextWriter writer = new StreamWriter(sFile))
            {
                writer.Write(txt);
            }

            System.Diagnostics.Process.Start("notepad.exe", sFile);
            m_filesToDelete.Add(sFile);
        }

        private void cbLogToTable_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void bnOutputFileBrowse_Click(object sender, EventArgs e)
        {
            Microsoft.SqlServer.Management.Smo.Server svr = m_jobStep.Parent.Parent.Parent;
            SqlConnection conn = svr.ConnectionContext.SqlConnectionObject;

            Generic_SQL_Dialogs.SQLServerSelectFileDlg dlg = new Generic_SQL_Dialogs.SQLServerSelectFileDlg(conn);
            // Only OK changes the path. Setting Text raises ValueChanged, which re-runs
            // HandleGreyItems.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.uteOutputFile.Text = dlg.SelectedFile;
            }
        }
    }
}
