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
    public partial class AnalysisCommandAdvancedUC : UserControlWithLoadAndSave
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
        /// Panel for the Analysis Services Command step. The path, append-to-file, log-to-table and
        /// history options are bits of the step's JobStepFlags. Temp files made by the log viewer
        /// are removed only in the finalizer.
        /// </summary>
        public AnalysisCommandAdvancedUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();

            m_filesToDelete = new List<string>();
        } // constructor

		/// <summary>
		/// Runs only when the garbage collector finalizes this control, not on Dispose, so log temp
		/// files stay on disk until then. A failed delete is ignored and the loop goes on to the
		/// next path.
		/// </summary>
		~AnalysisCommandAdvancedUC()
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
            return "SQL Server Analysis Services Command";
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

            // set the log to table and append to table checkboxes
            if ((m_jobStep.JobStepFlags & JobStepFlags.AppendToTableLog) > 0)
            {
                cbLogToTable.Checked = true;
                cbAppendToTable.Checked = true;
            } // if-then
            // Bit 8 is tested after bit 16, so with both set (flags 24) log-to-table ends checked
            // and append unchecked. With neither bit set, both boxes keep their current state.
            if (((m_jobStep.JobStepFlags & JobStepFlags.LogToTableWithOverwrite) > 0)) 
            {
                cbLogToTable.Checked = true;
                cbAppendToTable.Checked = false;
            } // if-then

            // set the include step output in history checkbox
            cbIncludeStepOutputnHistory.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToJobHistory) > 0);
    	} // LoadSettings()

        /// <summary>
        /// Save the settings for this panel.
        /// </summary>
        public override void SaveSettings()
        {
            try
            {
                // save the output file settings
                m_jobStep.OutputFileName = uteOutputFile.Text.Trim();
                if (cbAppendToOutputFile.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToLogFile;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.AppendToLogFile;
                }

                // log to table and append to table
                if (cbAppendToTable.Checked && cbAppendToTable.Enabled)
                {
                    // The append box counts only while enabled, which is while log-to-table is
                    // checked. Choosing append clears the overwrite bit, so after a save the two
                    // table bits are never both set.
                    m_jobStep.JobStepFlags &= ~JobStepFlags.LogToTableWithOverwrite;
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToTableLog;
                }
                else
                {
                    // The append bit is always cleared here, and the overwrite bit follows
                    // log-to-table alone. For example, log checked with append unchecked saves
                    // only the overwrite bit.
                    m_jobStep.JobStepFlags &= ~(JobStepFlags.AppendToTableLog);
                    if (cbLogToTable.Checked)
                    {
                        m_jobStep.JobStepFlags |= JobStepFlags.LogToTableWithOverwrite;
                    }
                    else
                    {
                        m_jobStep.JobStepFlags &= ~JobStepFlags.LogToTableWithOverwrite;
                    }
                }

                // job step flags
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
                // Errors are logged and swallowed, so the caller cannot tell the save failed, and
                // flags changed before the throw stay changed.
                Utility.SQLjmLog.Log.Error(e);
            }
    	} // SaveSettings()

        /// <summary>
        /// Perform UI grey item handling down here
        /// </summary>
        private void AnalysisCommandAdvancedUC_Load(object sender, EventArgs e)
        {
            HandleGreyItems();
        } // AnalysisCommandAdvancedUC_Load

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
            // reused rather than a new one opened.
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
                            // A NULL row still adds a newline, so each row read gives one line.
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
                    // On a query failure Notepad still opens with the rows read so far, possibly
                    // none.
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
            // Notepad is not awaited. The path is queued for the finalizer to delete.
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
    } // AnalysisCommandAdvancedUC
} // namespace
