/*
 * Edits the advanced options of a Transact-SQL job step through the SMO JobStep: output file,
 * append flags, table logging, history output and run-as user. LoadSettings copies the step's
 * values into the controls and SaveSettings writes them back by setting or clearing single
 * JobStepFlags bits. HandleGreyItems keeps dependent controls enabled in line with their inputs
 * and runs after loading and after each relevant change. The Browse, View and Run-as buttons reach
 * the server through the step's Parent chain. The log viewer writes its text to temporary files,
 * which are deleted when the control is finalized.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.IO;
using System.Diagnostics;
using Microsoft.SqlServer.Management.Common;
using System.Data.SqlClient;
using System.Data;

namespace SQLjm.Job_Editing_Dialogs
{
    public class TransactSQLAdvancedUC : Utility.UserControlWithLoadAndSave
    {
        JobStep m_jobStep;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteRunAs;

        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private System.Windows.Forms.CheckBox cbIncludeStepOutputnHistory;
        private Infragistics.Win.Misc.UltraButton bnOutputFileBrowse;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteOutputFile;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton bnViewOutputFile;
        private System.Windows.Forms.CheckBox cbAppendToOutputFile;
        private System.Windows.Forms.CheckBox cbLogToTable;
        private System.Windows.Forms.CheckBox cbAppendToTable;
        private Infragistics.Win.Misc.UltraButton bnRunAs;
        private Infragistics.Win.Misc.UltraButton bnViewLogToTable;
        private Utility.Niceline niceline1;

        /// <summary>
        /// Holds the temp files written by bnViewLogToTable_Click; the finalizer deletes them.
        /// </summary>
        List<string> m_filesToDelete;

        public TransactSQLAdvancedUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();
            // Must exist before the first log view, since each view appends its temp file name to
            // this list.
            m_filesToDelete = new List<string>();
        }

        /// <summary>
        /// Runs at garbage collection, not at Dispose. A failed delete is swallowed per file, so
        /// the remaining files are still tried.
        /// </summary>
        ~TransactSQLAdvancedUC()
        {
            foreach (string filename in m_filesToDelete)
            {
                try
                {
                    System.IO.File.Delete(filename);
                }
                catch (Exception)
                {
                }
            }
        }

        public override string ToString()
        {
            return "Transact-SQL script(T-SQL)";
        }

        public override void LoadSettings()
        {
            uteOutputFile.Text = m_jobStep.OutputFileName;
            // A flag counts as set when its bit is present in the combined JobStepFlags value.
            cbAppendToOutputFile.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToLogFile) > 0);
            if(m_jobStep.Parent.Parent.Parent.Information.Version.Major < 9)		// 2000
            {
                cbLogToTable.Enabled = false;
                cbAppendToTable.Enabled = false;
                bnViewLogToTable.Enabled = false;
                cbIncludeStepOutputnHistory.Enabled = false;
            }
            // Append-to-table implies logging to a table, so both boxes are checked. Otherwise
            // logging follows the overwrite bit. For example, flags holding only
            // LogToTableWithOverwrite give logging checked and append unchecked.
            if ((m_jobStep.JobStepFlags & JobStepFlags.AppendToTableLog) > 0)
            {
                cbAppendToTable.Checked = true;
                cbLogToTable.Checked = true;
            }
            else
            {
                cbAppendToTable.Checked = false;
                cbLogToTable.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.LogToTableWithOverwrite) > 0);
            }
            
            cbIncludeStepOutputnHistory.Checked = ((m_jobStep.JobStepFlags & JobStepFlags.AppendToJobHistory) > 0);
            uteRunAs.Text = m_jobStep.DatabaseUserName;
            // Runs last so the enabled states follow the values just loaded.
            HandleGreyItems();
        }

        /// <summary>
        /// Each box sets its bit with |= or clears it with &amp;= ~, and every other bit in
        /// JobStepFlags is kept. An exception is logged rather than thrown, and any values assigned
        /// before it stay on the step.
        /// </summary>
        public override void SaveSettings()
        {
            try
            {
                m_jobStep.OutputFileName = uteOutputFile.Text.Trim();
                if (cbAppendToOutputFile.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToLogFile;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.AppendToLogFile;
                }
                if (cbLogToTable.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.LogToTableWithOverwrite;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.LogToTableWithOverwrite;
                }
                // Append is saved only together with logging. For example, append checked but
                // logging unchecked clears AppendToTableLog.
                if (cbAppendToTable.Checked && cbLogToTable.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToTableLog;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.AppendToTableLog;
                }
                if (cbIncludeStepOutputnHistory.Checked)
                {
                    m_jobStep.JobStepFlags |= JobStepFlags.AppendToJobHistory;
                }
                else
                {
                    m_jobStep.JobStepFlags &= ~JobStepFlags.AppendToJobHistory;
                }
                m_jobStep.DatabaseUserName = uteRunAs.Text.Trim();
            }
            catch (Exception e)
            {
                Utility.SQLjmLog.Log.Error(e);
            }
        }

        /// <summary>
        /// Hands the server's own SqlConnection to the file dialog. The text box changes only when
        /// the dialog returns OK.
        /// </summary>
        private void bnOutputFileBrowse_Click(object sender, EventArgs e)
        {
            Server s = m_jobStep.Parent.Parent.Parent;
            SqlConnection con = s.ConnectionContext.SqlConnectionObject;
            SQLjm.Generic_SQL_Dialogs.SQLServerSelectFileDlg dlg = new SQLjm.Generic_SQL_Dialogs.SQLServerSelectFileDlg(con);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                uteOutputFile.Text = dlg.SelectedFile;
            }

        }

        /// <summary>
        /// Passes the current text unchanged, so an empty or untrimmed path goes to the viewer as
        /// it is.
        /// </summary>
        private void bnViewOutputFile_Click(object sender, EventArgs e)
        {
            Server s = m_jobStep.Parent.Parent.Parent;
            SqlConnection con = s.ConnectionContext.SqlConnectionObject;
            SQLjm.Generic_SQL_Dialogs.SQLViewFileDlg dlg = new SQLjm.Generic_SQL_Dialogs.SQLViewFileDlg(con, uteOutputFile.Text);
            dlg.ShowDialog();
        }

        private void bnRunAs_Click(object sender, EventArgs e)
        {
            List<string> databaseUsers = new List<string>();
            SQLjm.Misc_Dialogs.SelectItemDlg dlg;

            // Parent.Parent.Parent is the Server. The database is looked up by the step's
            // DatabaseName, and users whose login type is a Windows group are left out of the
            // choices.
            Database db = m_jobStep.Parent.Parent.Parent.Databases[m_jobStep.DatabaseName];
            foreach (User u in db.Users)
            {
                if (u.LoginType != LoginType.WindowsGroup)
                {
                    databaseUsers.Add(u.Name);
                }
            }

            // The current run-as text is passed in as the starting selection.
            dlg = new SQLjm.Misc_Dialogs.SelectItemDlg("Select user", "Select user", databaseUsers, uteRunAs.Text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                uteRunAs.Text = dlg.m_selectedItem;
            }
        }

        /// <summary>
        /// View output is enabled only for a non-blank path. Viewing the table log and appending to
        /// the table are enabled only while logging to a table is checked.
        /// </summary>
        public override void HandleGreyItems()
        {
            bnViewOutputFile.Enabled = uteOutputFile.Text.Trim().Length > 0;
            bnViewLogToTable.Enabled = cbLogToTable.Checked;
            cbAppendToTable.Enabled = cbLogToTable.Checked;
        }

        private void uteOutputFile_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// Reads this step's log, found by the job's and the step's ids, writes it to a temp file
        /// and opens that file in Notepad.
        /// </summary>
        private void bnViewLogToTable_Click(object sender, EventArgs e)
        {
            string query;
            string allText;
            string newFileName;

            // The query comes from the resources and is bound to the owning job's JobID and this
            // step's ID.
            query = SQLjm.Properties.Resources.ViewJobStepLogTSQL;
            allText = "";

            Server s = m_jobStep.Parent.Parent.Parent;
            SqlConnection con = s.ConnectionContext.SqlConnectionObject;
            using (SqlCommand cmd = new SqlCommand(query, con))
            {
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@job_id", SqlDbType.UniqueIdentifier).Value = m_jobStep.Parent.JobID;
                cmd.Parameters.Add("@step_id", SqlDbType.Int).Value = m_jobStep.ID;
                // A connection or read error is logged, and the text gathered up to then is still
                // written and shown.
                try
                {
                    con.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A null row still adds a line break, so each row takes one line. For
                            // example, rows "a", null, "b" give "a\n\nb\n".
                            if (reader.IsDBNull(0))
                            {
                                allText += "\n";
                            }
                            else
                            {
                                allText += reader.GetString(0) + "\n";
                            }
                        }
                    }
                }
                catch (Exception m)
                {
                    Utility.SQLjmLog.Log.Error(m);
                }

            }
            // Closes the shared server connection on both the success and the error paths.
            con.Close();

            // GetTempFileName creates an empty file. It is filled and opened in Notepad without
            // waiting, and its name is kept for deletion at finalization.
            newFileName = Path.GetTempFileName();
            using (TextWriter tw = new StreamWriter(newFileName))
            {
                tw.Write(allText);
            }
            Process.Start("notepad.exe", newFileName);
            m_filesToDelete.Add(newFileName);
        }

        /// <summary>
        /// Toggling table logging re-evaluates the controls that depend on it.
        /// </summary>
        private void cbLogToTable_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// Only the designer container is freed here; the temp files are deleted by the finalizer
        /// instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.uteRunAs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.cbIncludeStepOutputnHistory = new System.Windows.Forms.CheckBox();
            this.bnOutputFileBrowse = new Infragistics.Win.Misc.UltraButton();
            this.uteOutputFile = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.bnViewOutputFile = new Infragistics.Win.Misc.UltraButton();
            this.cbAppendToOutputFile = new System.Windows.Forms.CheckBox();
            this.cbLogToTable = new System.Windows.Forms.CheckBox();
            this.cbAppendToTable = new System.Windows.Forms.CheckBox();
            this.bnRunAs = new Infragistics.Win.Misc.UltraButton();
            this.bnViewLogToTable = new Infragistics.Win.Misc.UltraButton();
            this.niceline1 = new Utility.Niceline();
            ((System.ComponentModel.ISupportInitialize)(this.uteRunAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteOutputFile)).BeginInit();
            this.SuspendLayout();

            this.uteRunAs.Location = new System.Drawing.Point(75, 162);
            this.uteRunAs.Name = "uteRunAs";
            this.uteRunAs.Size = new System.Drawing.Size(358, 21);
            this.uteRunAs.TabIndex = 8;

            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(3, 166);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(68, 14);
            this.ultraLabel14.TabIndex = 23;
            this.ultraLabel14.Text = "Run as u&ser:";

            this.cbIncludeStepOutputnHistory.AutoSize = true;
            this.cbIncludeStepOutputnHistory.Location = new System.Drawing.Point(3, 115);
            this.cbIncludeStepOutputnHistory.Name = "cbIncludeStepOutputnHistory";
            this.cbIncludeStepOutputnHistory.Size = new System.Drawing.Size(161, 17);
            this.cbIncludeStepOutputnHistory.TabIndex = 7;
            this.cbIncludeStepOutputnHistory.Text = "Include step output in &history";
            this.cbIncludeStepOutputnHistory.UseVisualStyleBackColor = true;

            this.bnOutputFileBrowse.Location = new System.Drawing.Point(379, 8);
            this.bnOutputFileBrowse.Name = "bnOutputFileBrowse";
            this.bnOutputFileBrowse.Size = new System.Drawing.Size(28, 23);
            this.bnOutputFileBrowse.TabIndex = 1;
            this.bnOutputFileBrowse.Text = "...";
            this.bnOutputFileBrowse.Click += new System.EventHandler(this.bnOutputFileBrowse_Click);

            this.uteOutputFile.Location = new System.Drawing.Point(75, 10);
            this.uteOutputFile.Name = "uteOutputFile";
            this.uteOutputFile.Size = new System.Drawing.Size(293, 21);
            this.uteOutputFile.TabIndex = 0;
            this.uteOutputFile.ValueChanged += new System.EventHandler(this.uteOutputFile_ValueChanged);

            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(3, 14);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(59, 14);
            this.ultraLabel1.TabIndex = 26;
            this.ultraLabel1.Text = "Out&put file:";

            this.bnViewOutputFile.Location = new System.Drawing.Point(413, 8);
            this.bnViewOutputFile.Name = "bnViewOutputFile";
            this.bnViewOutputFile.Size = new System.Drawing.Size(54, 23);
            this.bnViewOutputFile.TabIndex = 2;
            this.bnViewOutputFile.Text = "&View";
            this.bnViewOutputFile.Click += new System.EventHandler(this.bnViewOutputFile_Click);

            this.cbAppendToOutputFile.AutoSize = true;
            this.cbAppendToOutputFile.Location = new System.Drawing.Point(32, 34);
            this.cbAppendToOutputFile.Name = "cbAppendToOutputFile";
            this.cbAppendToOutputFile.Size = new System.Drawing.Size(162, 17);
            this.cbAppendToOutputFile.TabIndex = 3;
            this.cbAppendToOutputFile.Text = "Append output to existing &file";
            this.cbAppendToOutputFile.UseVisualStyleBackColor = true;

            this.cbLogToTable.AutoSize = true;
            this.cbLogToTable.Location = new System.Drawing.Point(3, 57);
            this.cbLogToTable.Name = "cbLogToTable";
            this.cbLogToTable.Size = new System.Drawing.Size(82, 17);
            this.cbLogToTable.TabIndex = 4;
            this.cbLogToTable.Text = "&Log to table";
            this.cbLogToTable.UseVisualStyleBackColor = true;
            this.cbLogToTable.CheckedChanged += new System.EventHandler(this.cbLogToTable_CheckedChanged);

            this.cbAppendToTable.AutoSize = true;
            this.cbAppendToTable.Location = new System.Drawing.Point(32, 80);
            this.cbAppendToTable.Name = "cbAppendToTable";
            this.cbAppendToTable.Size = new System.Drawing.Size(209, 17);
            this.cbAppendToTable.TabIndex = 6;
            this.cbAppendToTable.Text = "Append output to existing entry in &table";
            this.cbAppendToTable.UseVisualStyleBackColor = true;

            this.bnRunAs.Location = new System.Drawing.Point(439, 160);
            this.bnRunAs.Name = "bnRunAs";
            this.bnRunAs.Size = new System.Drawing.Size(28, 23);
            this.bnRunAs.TabIndex = 32;
            this.bnRunAs.Text = "...";
            this.bnRunAs.Click += new System.EventHandler(this.bnRunAs_Click);

            this.bnViewLogToTable.Location = new System.Drawing.Point(413, 51);
            this.bnViewLogToTable.Name = "bnViewLogToTable";
            this.bnViewLogToTable.Size = new System.Drawing.Size(54, 23);
            this.bnViewLogToTable.TabIndex = 5;
            this.bnViewLogToTable.Text = "&View";
            this.bnViewLogToTable.Click += new System.EventHandler(this.bnViewLogToTable_Click);

            this.niceline1.Location = new System.Drawing.Point(3, 141);
            this.niceline1.Name = "niceline1";
            this.niceline1.Size = new System.Drawing.Size(464, 15);
            this.niceline1.TabIndex = 34;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.niceline1);
            this.Controls.Add(this.bnViewLogToTable);
            this.Controls.Add(this.bnRunAs);
            this.Controls.Add(this.cbAppendToTable);
            this.Controls.Add(this.cbLogToTable);
            this.Controls.Add(this.cbAppendToOutputFile);
            this.Controls.Add(this.bnViewOutputFile);
            this.Controls.Add(this.uteOutputFile);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.bnOutputFileBrowse);
            this.Controls.Add(this.uteRunAs);
            this.Controls.Add(this.ultraLabel14);
            this.Controls.Add(this.cbIncludeStepOutputnHistory);
            this.Name = "TransactSQLAdvancedUC";
            this.Size = new System.Drawing.Size(507, 396);
            ((System.ComponentModel.ISupportInitialize)(this.uteRunAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteOutputFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
