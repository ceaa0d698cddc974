using System;
using System.Windows.Forms;

namespace SQLjm.Misc_Dialogs
{
    /// <summary>
    /// Changes how a registered server is logged in to. The caller sets m_login to the server's
    /// own login, which is changed in place on OK; the caller then reconnects.
    /// </summary>
    public partial class ChangeRegisterServerLoginDlg : Form
    {
        public SQLServerLogin m_login;

        public ChangeRegisterServerLoginDlg()
        {
            InitializeComponent();
        }

        private void ChangeRegisterServerLoginDlg_Load(object sender, EventArgs e)
        {
            lbServer.Text = "Server: " + m_login.m_serverName;
            rbWindows.Checked = m_login.m_bWindowsAuthentication;
            rbSqlLogin.Checked = !m_login.m_bWindowsAuthentication;
            tbUserName.Text = m_login.m_userName;
            tbPassword.Text = m_login.m_password;
            HandleGreyItems();
        }

        void HandleGreyItems()
        {
            tbUserName.Enabled = rbSqlLogin.Checked;
            tbPassword.Enabled = rbSqlLogin.Checked;
            bnOK.Enabled = rbWindows.Checked || tbUserName.Text.Trim().Length > 0;
        }

        private void Changed(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            m_login.m_bWindowsAuthentication = rbWindows.Checked;
            m_login.m_userName = rbWindows.Checked ? "" : tbUserName.Text.Trim();
            m_login.m_password = rbWindows.Checked ? "" : tbPassword.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
