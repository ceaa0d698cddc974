/*
 * A wizard whose pages are panels, kept in order in m_pages. ShowPage makes one panel visible and
 * calls HandleGreyItems, which recomputes the buttons; every text or radio change does the same
 * through Changed. On Finish, ReadFields copies the controls into the public fields before the
 * virtual OnFinish runs, so an override can already read m_serverName and call MakeLogin.
 * Subclasses may insert panels in their constructor, which is why the button rules test for
 * pnServers rather than for index 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SQLjm.Wizard_Pages
{
    /// <summary>
    /// Asks for the servers to register (several names separated by ';') and how to log in to
    /// them. The caller reads the fields below after OK and registers the servers.
    /// </summary>
    public partial class RegisterServerWizard : Form
    {
        public string m_serverName = "";
        public bool m_bWindowsAuthenication = true;
        public string m_userName = "";
        public string m_password = "";

        protected SQLjmContext m_context;
        /// <summary>
        /// The list order is the page order, and m_page is an index into it.
        /// </summary>
        protected List<Panel> m_pages = new List<Panel>();
        protected int m_page = 0;

        public RegisterServerWizard(SQLjmContext context)
        {
            m_context = context;
            InitializeComponent();
            m_pages.Add(pnServers);
            m_pages.Add(pnLogin);
        }

        private void RegisterServerWizard_Load(object sender, EventArgs e)
        {
            ShowPage(0);
        }

        protected void ShowPage(int page)
        {
            m_page = page;
            for (int i = 0; i < m_pages.Count; i++)
            {
                // A page outside 0..Count-1 is not guarded against, and the indexer in the next
                // step would throw for it.
                m_pages[i].Visible = i == page;
            }
            // Starting from the panel itself, forward and wrapping through nested tab stops, this
            // focuses the first tab stop inside the shown page.
            m_pages[page].SelectNextControl(m_pages[page], true, true, true, true);
            HandleGreyItems();
        }

        void HandleGreyItems()
        {
            if (m_pages.Count == 0)
            {
                // still in InitializeComponent
                return;
            }
            // Next is blocked only on the servers page while no name is entered: for example, text
            // " ; ; " yields no names. Finish also needs a non-blank user name for a SQL login,
            // but the password may be empty.
            bool bLastPage = m_page == m_pages.Count - 1;
            bool bSqlLogin = rbSqlLogin.Checked;

            tbUserName.Enabled = bSqlLogin;
            tbPassword.Enabled = bSqlLogin;
            bnBack.Enabled = m_page > 0;
            bnNext.Enabled = !bLastPage && (m_pages[m_page] != pnServers || ServerNames().Count > 0);
            bnFinish.Enabled = bLastPage && ServerNames().Count > 0 && (!bSqlLogin || tbUserName.Text.Trim().Length > 0);
            // On the last page Enter presses Finish, and on the other pages it presses Next.
            AcceptButton = bLastPage ? bnFinish : bnNext;
        }

        /// <summary>
        /// The names entered, trimmed, without blank entries.
        /// </summary>
        protected List<string> ServerNames()
        {
            List<string> names = new List<string>();
            // Line breaks count as separators, so "a;b\r\nc" gives a, b and c, and the empty piece
            // between \r and \n is dropped.
            foreach (string name in tbServers.Text.Split(new char[] { ';', '\r', '\n' }))
            {
                if (name.Trim().Length > 0)
                {
                    names.Add(name.Trim());
                }
            }
            return names;
        }

        /// <summary>
        /// A login for one server with the authentication chosen on the login page.
        /// </summary>
        protected SQLServerLogin MakeLogin(string serverName)
        {
            // This reads the field that ReadFields sets, not the radio button, so before Finish it
            // still holds its default of true.
            if (m_bWindowsAuthenication)
            {
                return new SQLServerLogin(serverName);
            }
            return new SQLServerLogin(serverName, m_userName, m_password);
        }

        private void Changed(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void bnBack_Click(object sender, EventArgs e)
        {
            // Back and Next stay in range only because HandleGreyItems disables them at the first
            // and last page.
            ShowPage(m_page - 1);
        }

        private void bnNext_Click(object sender, EventArgs e)
        {
            ShowPage(m_page + 1);
        }

        void ReadFields()
        {
            // The names are already trimmed and non-blank, and QuickStartWizard splits this string
            // on ';' again.
            m_serverName = String.Join(";", ServerNames().ToArray());
            m_bWindowsAuthenication = rbWindows.Checked;
            // With Windows authentication the user name and password are cleared. The password is
            // kept untrimmed.
            m_userName = m_bWindowsAuthenication ? "" : tbUserName.Text.Trim();
            m_password = m_bWindowsAuthenication ? "" : tbPassword.Text;
        }

        /// <summary>
        /// Called on Finish with the fields filled in; false keeps the wizard open.
        /// </summary>
        protected virtual bool OnFinish()
        {
            return true;
        }

        private void bnFinish_Click(object sender, EventArgs e)
        {
            ReadFields();
            // Returning false keeps the wizard open, but the fields have already been overwritten.
            if (!OnFinish())
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
