using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// Asks for a new job name and renames the job on the server itself. The caller only reads the
    /// name back after OK.
    /// </summary>
    public partial class RenameJobDlg : Form
    {
        private readonly Job m_job;

        public RenameJobDlg(Job job)
        {
            m_job = job;
            InitializeComponent();
            uteName.Text = m_job.Name;
            this.Text = "Rename job " + m_job.Name;
            HandleGreyItems();
        }

        private void HandleGreyItems()
        {
            bnOK.Enabled = uteName.Text.Trim().Length > 0;
        }

        private void uteName_TextChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            string newName = uteName.Text.Trim();
            try
            {
                if (newName != m_job.Name)
                {
                    m_job.Rename(newName);
                }
            }
            catch (Exception ex)
            {
                // The dialog stays open, so another name can be tried.
                Utility.SQLjmLog.Log.Error(ex);
                MessageBox.Show(SQLJmSupport.InnerMost(ex).Message, "Unable to rename the job", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
