using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using SQLjm.Generic_SQL_Dialogs;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// This is the advanced control that's used on the Edit Job Step dialog to edit the 
    /// general category for job steps. 
    /// </summary>
    public partial class AnalysisQueryAdvancedUC : UserControlWithLoadAndSave
    {
        /// <summary>
        /// This contains the job step to be edited by the dialog that contains has this control
        /// </summary>
        private JobStep m_jobStep;

        /// <summary>
        /// These are files to be deleted when the object goes out of scope
        /// </summary>
        private List<String> m_filesToDelete;

        /// <summary>
        /// Panel for the Analysis Services Query step. It mirrors the command panel, except that
        /// each table bit is loaded and saved on its own.
        /// </summary>
        public AnalysisQueryAdvancedUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();

            m_filesToDelete = new List<string>();
        } // constructor

		/// <summary>
		/// Runs only at garbage collection, not on Dispose, so log temp files remain until then. A
		/// failed delete is ignored and the rest are still tried.
		/// </summary>
		~AnalysisQueryAdvancedUC()
		{
			foreach (string str in m_filesToDelete)
			{
				try
				{
					File.Delete(str);
				}
				catch (Exception)
				{
					// heh, too bad
				}
			}
		} // destructor
		
		/// <summary>
        /// Override this function to override the tab name for this control
        /// </summary>
        /// <returns>The name that should appear on the tab</returns>
        public override String ToString()
        {
            return "SQL Server Analysis Services Query";
        } // ToString
        
        /// <summary>
        /// Load in the settings for this nanel
        /// </summary>
        public override void LoadSettings()
        {
            // load output file controls
            uteOutputFile.Text = m_jobStep.OutputFileName;
            // Bit 2 alone drives the append-to-file box.
            cbAppendToOutputFile.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToLogFile) > 0);

            // log and append to table controls
            cbLogToTable.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.LogToTableWithOverwrite) > 0);
            // Each box follows its own bit, so with bits 8 and 16 both set, both boxes are
            // checked.
            cbAppendToTable.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToTableLog) > 0);

            // The history box is read from bit 4 and saved through AppendToJobHistory.
            cbIncludeStepOutputnHistory.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToJobHistory) > 0);

            // initial grey out of items
            HandleGreyItems();
        }// LoadSettings()

        /// <summary>
        /// Save the settings for this panel.
        /// </summary>
        public override void SaveSettings()
        {
            try
            {
                // save the file controls
                m_jobStep.OutputFileName = uteOutputFile.Text.Trim();
                if (cbAppendToOutputFile.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToLogFile;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.AppendToLogFile;
                }

                // save the log and append to table controls
                if (cbLogToTable.Checked)
                {
                    // The two table bits are written independently. Both are set when both boxes
                    // are checked; the append box counts only while log-to-table is checked.
                    m_jobStep.JobStepFlags |= JobStepFlags.LogToTableWithOverwrite;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.LogToTableWithOverwrite;
                }
                if (cbAppendToTable.Checked && cbLogToTable.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToTableLog;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.AppendToTableLog;
                }

                // include step output in history
                if (cbIncludeStepOutputnHistory.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToJobHistory;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.AppendToJobHistory;
                }

            }
            catch(Exception e)
            {
                // Errors are logged and swallowed. Flags changed before the throw stay changed.
                Utility.SQLjmLog.Log.Error(e);
            }
        }// SaveSettings()
       
        /// <summary>
        /// Perform UI grey item handling down here
        /// </summary>
        private void AnalysisQueryAdvancedUC_Load(object sender, EventArgs e)
        {
            HandleGreyItems();
        } // AnalysisQueryAdvancedUC_Load

        /// <summary>
        /// Override this function so that you can grey the items appropriately.
        /// This would be called when the dialog is loaded and also when the 
        /// user changes the command type
        /// </summary>
        public override void HandleGreyItems()
        {
            // View needs a non-blank path. Append-to-table and the table View button follow the
            // log-to-table box.
            bnViewOutputFile.Enabled = (uteOutputFile.Text.Trim().Length > 0);
            bnViewLogToTable.Enabled = cbLogToTable.Checked;
            cbAppendToTable.Enabled = cbLogToTable.Checked;
        } // HandleGreyItems()

        /// <summary>
        /// Handle the view output file button
        /// </summary>
        private void bnViewOutputFile_Click(object sender, EventArgs e)
        {
            // SMO parents run JobStep, Job, JobServer, Server. The server's own connection is
            // reused.
            Server server = m_jobStep.Parent.Parent.Parent;
            SqlConnection sqlConn = server.ConnectionContext.SqlConnectionObject;

            SQLViewFileDlg dlg = new SQLViewFileDlg(sqlConn, uteOutputFile.Text);
            dlg.ShowDialog();         
        } // bnViewOutputFile_Click

        /// <summary>
        /// Update the interface depending on what's in the output file
        /// </summary>
        private void uteOutputFile_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }// uteOutputFile_ValueChanged

        /// <summary>
        /// Allow the User to view the log file to table
        /// </summary>
        private void bnViewLogToTable_Click(object sender, EventArgs e)
        {
            string logText = "";
            string sqlText = Properties.Resources.ViewJobStepLogTSQL;
            Server server = m_jobStep.Parent.Parent.Parent;
            SqlConnection sqlConn = server.ConnectionContext.SqlConnectionObject;
            // read through the output from the log
            using (SqlCommand sqlCmd = new SqlCommand(sqlText, sqlConn))
            {
                sqlCmd.CommandType = CommandType.Text;
                // This step's log, found by the job's and the step's ids.
                sqlCmd.Parameters.Add("@job_id", SqlDbType.UniqueIdentifier).Value = m_jobStep.Parent.JobID;
                sqlCmd.Parameters.Add("@step_id", SqlDbType.Int).Value = m_jobStep.ID;
                try
                {
                    // The shared connection must be closed on entry, since Open on an open
                    // SqlConnection throws. It is closed again below.
                    sqlConn.Open();
                    using (SqlDataReader sqlReader = sqlCmd.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            // A NULL row still adds a newline, keeping one line per row.
                            if (sqlReader.IsDBNull(0))
                            {
                                logText += "\n";
                            }
                            else
                            {
                                logText += sqlReader.GetString(0) + "\n";
                            }
                        } 
                    }
                }
                catch (Exception ex)
                {
                    // On failure Notepad still opens with the rows read so far, possibly none.
                    Utility.SQLjmLog.Log.Error(ex);
                }              
            }
            sqlConn.Close();

            // put the text in a file so that it can be displayed
            string tempFile = Path.GetTempFileName();
            // GetTempFileName has already created the empty file, and this overwrites it.
            using (TextWriter tw = new StreamWriter(tempFile))
            {
                tw.Write(logText);
            }

            // display the text and record the file for deletion
            Process.Start("notepad.exe", tempFile);
            // Notepad is not awaited. The path waits for the finalizer to delete it.
            m_filesToDelete.Add(tempFile);

        } //bnViewLogToTable_Click
        
        /// <summary>
        /// Update the interface depending on whether or not the user wants to log to the table
        /// </summary>
        private void cbLogToTable_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        } // cbLogToTable_CheckedChanged

        /// <summary>
        ///  display the file browser dialog and set the selected file
        /// </summary>
        private void bnOutputFileBrowse_Click(object sender, EventArgs e)
        {
            Server server = m_jobStep.Parent.Parent.Parent;
            SqlConnection sqlConn = server.ConnectionContext.SqlConnectionObject;

            SQLServerSelectFileDlg dlg = new SQLServerSelectFileDlg(sqlConn);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Only an OK result changes the path. Setting Text raises ValueChanged, which
                // updates the View button.
                uteOutputFile.Text = dlg.SelectedFile;
            } // if-then
        } // bnOutputFileBrowse_Click
    } // AnalysisQueryAdvancedUC
} // namespace
