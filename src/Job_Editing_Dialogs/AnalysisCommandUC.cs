/*
 * Edits an Analysis Services command job step. LoadSettings fills the editor and the server box
 * from the step's Command and Server, and SaveSettings trims both and writes them back. The
 * buttons open an .xmla file into the editor or act on the editor's selection and the clipboard.
 */
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
	public partial class AnalysisCommandUC : UserControlWithLoadAndSave
	{
		JobStep m_jobStep;

		public AnalysisCommandUC(JobStep js)
		{
			m_jobStep = js;
			InitializeComponent();
		}

		public override string ToString()
		{
			return "SQL Server Analysis Services Command";
		}

		public override void LoadSettings()
		{
            this.seEditor.Text = m_jobStep.Command;
			this.uteServerName.Text = m_jobStep.Server;
		}

		public override void SaveSettings()
		{
			try
			{
				// Trimming drops leading and trailing spaces and blank lines, so
				// "\r\n<Batch/>\r\n" is stored as "<Batch/>"; an exception is logged here and not
				// passed on to the caller.
				m_jobStep.Command = this.seEditor.Text.Trim();
				m_jobStep.Server = this.uteServerName.Text.Trim();
			}
			catch (Exception x) { SQLjmLog.Log.Error(x); }
		}

		private void bnOpen_Click(object sender, EventArgs e)
		{
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Analysis Server Command Files (*.xmla)|*.xmla";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.seEditor.LoadFile(ofd.FileName);
            }
            ofd.Dispose();
		}

		private void bnSelectAll_Click(object sender, EventArgs e)
		{
			this.seEditor.Selection.SelectAll();
			this.seEditor.Focus();
		}

		private void bnCopy_Click(object sender, EventArgs e)
		{
			this.seEditor.Selection.Copy();
		}

		private void bnPaste_Click(object sender, EventArgs e)
		{
			this.seEditor.Selection.Paste();
		}
	}
}
