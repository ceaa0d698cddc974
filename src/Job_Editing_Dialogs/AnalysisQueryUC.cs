/*
 * Edits an Analysis Services query job step, holding the query in Command, the target server in
 * Server and the database name in DatabaseName. LoadSettings copies these into the editor, the
 * server box and the database combo. SaveSettings trims each value and writes it back, logging any
 * exception instead of rethrowing it.
 */
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
	public partial class AnalysisQueryUC : UserControlWithLoadAndSave
	{
		JobStep m_jobStep;

		public AnalysisQueryUC(JobStep js)
		{
			m_jobStep = js;
			InitializeComponent();
		}

		public override string ToString()
		{
			return "SQL Server Analysis Services Query";
		}

		public override void LoadSettings()
		{
            this.seEditor.Text = m_jobStep.Command;
			this.uteServerName.Text = m_jobStep.Server;
			// comboDatabase has no items (the Analysis Services databases are not listed); the
			// name is typed, and SaveSettings writes back whatever Text then holds.
			this.comboDatabase.Text = m_jobStep.DatabaseName;
		}

		public override void SaveSettings()
		{
			try
			{
				m_jobStep.Command = this.seEditor.Text.Trim();
				m_jobStep.Server = this.uteServerName.Text.Trim();
                m_jobStep.DatabaseName = this.comboDatabase.Text.Trim();
			}
			catch (Exception x) { SQLjmLog.Log.Error(x); }
		}

		private void bnOpen_Click(object sender, EventArgs e)
		{
            // The .mdx filter is the only entry, so FilterIndex 1 selects it; cancelling the
            // dialog leaves the editor unchanged.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Analysis Server Query Files (*.mdx)|*.mdx";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.seEditor.LoadFile(ofd.FileName);
            }
		}

		private void bnSelectAll_Click(object sender, EventArgs e)
		{
			this.seEditor.Selection.SelectAll();
			// Focus goes back to the editor, which the button click took it from, so the new
			// selection shows there.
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
