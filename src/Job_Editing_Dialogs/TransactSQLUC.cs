/*
 * Edits a T-SQL job step: the database it runs in and its command text. LoadSettings fills the
 * combo with the server's databases, selects the step's database and puts the command in the
 * syntax editor. SaveSettings writes them back. The buttons act on the editor's text and
 * selection. Parse checks the text through a copy of the server connection set to the chosen
 * database.
 */
using System;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Common;

namespace SQLjm.Job_Editing_Dialogs
{
    public partial class TransactSQLUC : Utility.UserControlWithLoadAndSave
    {
        private JobStep m_jobStep = null;

        public TransactSQLUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();
        }

        public override string ToString()
        {
            return "Transact-SQL script (T-SQL)";
        }

        public override void LoadSettings()
        {
            // Cleared first so a repeated load does not add the databases twice.
            this.comboDatabases.Items.Clear();
            Microsoft.SqlServer.Management.Smo.Server svr = m_jobStep.Parent.Parent.Parent;
            string sDBName = m_jobStep.DatabaseName;

            foreach (Microsoft.SqlServer.Management.Smo.Database db in svr.Databases)
            {
                // Each item shows the database name without brackets and carries the Database
                // object.
                this.comboDatabases.Items.Add(new Utility.StringObject(SQLJmSupport.DropBrackets(db.ToString()), db));
            }
            Utility.WinFormFunctions.SelectStringObject(this.comboDatabases, sDBName);

            this.seTSQL.Text = m_jobStep.Command;
        }

        public override void SaveSettings()
        {
            try
            {
                // With nothing selected, the step keeps its current database.
                if (this.comboDatabases.SelectedItem != null)
                {
                    m_jobStep.DatabaseName = Utility.WinFormFunctions.SelectedStringObject(this.comboDatabases).m_sValue;
                }
                m_jobStep.Command = this.seTSQL.Text.Trim();
            }
            catch (Exception x)
            {
                Utility.SQLjmLog.Log.Error(x);
            }
        }

        private void TransactSQLUC_Load(object sender, EventArgs e)
        {
        }

        private void bnOpen_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "SQL Server Files (*.sql)|*.sql";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            // Cancel leaves the editor unchanged.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.seTSQL.LoadFile(dlg.FileName);
            }
            dlg.Dispose();
        }

        private void bnSelectAll_Click(object sender, EventArgs e)
        {
            this.seTSQL.Selection.SelectAll();
            this.seTSQL.Focus();
        }

        private void bnCopy_Click(object sender, EventArgs e)
        {
            this.seTSQL.Selection.Copy();
        }

        private void bnPaste_Click(object sender, EventArgs e)
        {
            this.seTSQL.Selection.Paste();
        }

        private void bnParse_Click(object sender, EventArgs e)
        {
            // A copy is used so that setting DatabaseName does not change the connection context
            // the server object itself uses.
            ServerConnection conn = m_jobStep.Parent.Parent.Parent.ConnectionContext.Copy();
            if (this.comboDatabases.SelectedItem != null)
            {
                conn.DatabaseName = this.comboDatabases.SelectedItem.ToString();
            }
            // Placeholder passed by ref. On failure the message shows the InnerException message
            // of the exception that TestSQLSyntax leaves in x.
            Exception x = new Exception();

            // Trimmed the same way SaveSettings stores it, so the parsed text matches the saved
            // command.
            string sText = this.seTSQL.Text.Trim();

            if (SQLJmSupport.TestSQLSyntax(conn, sText, ref x))
            {
                System.Windows.Forms.MessageBox.Show("The command was successfully parsed.");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("The following errors were detected in the command text.\n" + x.InnerException.Message);
            }
        }

    }
}
