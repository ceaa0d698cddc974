/*
 * Edits a SQL Agent job step that runs a script, keeping the script text in the step's Command and
 * the language name in its DatabaseName. LoadSettings copies both into the editor and the radio
 * buttons, and SaveSettings writes them back. Each radio change calls HandleGreyItems, so the
 * free-text language box is enabled only under Other.
 */
using System;
using System.Windows.Forms;
using Utility;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
	public partial class ActiveScriptingUC : UserControlWithLoadAndSave
	{
		JobStep m_jobStep;

		public ActiveScriptingUC(JobStep js)
		{
			m_jobStep = js;
			InitializeComponent();
		}

		public override string ToString()
		{
			return "ActiveX Script";
		}

		public override void LoadSettings()
		{
            this.seEditor.Text = m_jobStep.Command;
			// Only the exact strings "VBScript" and "JavaScript" pick a fixed radio button; any
			// other value, including different casing or an empty name, selects Other and shows
			// the name as stored.
			switch (m_jobStep.DatabaseName)
			{
				case "VBScript":
					this.rbVBScript.Checked = true;
					break;
				case "JavaScript":
					this.rbJScript.Checked = true;
					break;
				default:
					this.rbOther.Checked = true;
					this.uteOther.Text = m_jobStep.DatabaseName;
					break;
			}
		}

		public override void SaveSettings()
		{
			try
			{
				m_jobStep.Command = this.seEditor.Text.Trim();
				// The fixed languages are tested first, so uteOther's text is saved only when
				// neither of them is checked.
				if (this.rbVBScript.Checked)
					m_jobStep.DatabaseName = "VBScript";
				else if (this.rbJScript.Checked)
					m_jobStep.DatabaseName = "JavaScript";
				else
					m_jobStep.DatabaseName = this.uteOther.Text.Trim();
			}
			catch (Exception x) { SQLjmLog.Log.Error(x); }
		}

		public override void HandleGreyItems()
		{
			// A radio switch fires CheckedChanged on both the button losing the check and the one
			// gaining it, so this runs twice per switch; it only reads the current state, so the
			// repeat changes nothing.
			uteOther.Enabled = rbOther.Checked;
		}

		private void bnOpen_Click(object sender, EventArgs e)
		{
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "SQL Server Files (*.sql)|*.sql";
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

		private void rbVBScript_CheckedChanged(object sender, EventArgs e)
		{
			HandleGreyItems();
		}

		private void rbJScript_CheckedChanged(object sender, EventArgs e)
		{
			HandleGreyItems();
		}

		private void rbOther_CheckedChanged(object sender, EventArgs e)
		{
			HandleGreyItems();
		}
	}
}
