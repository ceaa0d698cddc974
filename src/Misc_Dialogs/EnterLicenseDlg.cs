using System;
using System.Windows.Forms;

namespace SQLjm.Misc_Dialogs
{
    /// <summary>
    /// Shows the running licence, and tests or applies a key the user pastes in. All checks are
    /// made by SQLjmLicense; a key is stored only when it passes them.
    /// </summary>
    public partial class EnterLicenseDlg : Form
    {
        private SQLjmContext m_context;

        public EnterLicenseDlg(SQLjmContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private void EnterLicenseDlg_Load(object sender, EventArgs e)
        {
            lbCurrent.Text = AboutDlg.LicenseText(m_context.m_license);
            HandleGreyItems();
        }

        void HandleGreyItems()
        {
            bool bHaveKey = tbKey.Text.Trim().Length > 0;
            bnTest.Enabled = bHaveKey;
            bnApply.Enabled = bHaveKey;
        }

        private void tbKey_TextChanged(object sender, EventArgs e)
        {
            lbResult.Text = "";
            HandleGreyItems();
        }

        /// <summary>
        /// Returns true when the key passes the licence check; lbResult tells the user the outcome.
        /// </summary>
        bool TestKey()
        {
            string key = tbKey.Text.Trim();
            int noOfServers = 0;
            bool bIsTrial = false;
            bool bHasExpired = false;

            if (m_context.m_license.TestLicense(key, ref noOfServers, ref bIsTrial, ref bHasExpired))
            {
                lbResult.Text = m_context.m_license.GetLicenseDetails(key);
                return true;
            }

            lbResult.Text = bHasExpired ? "This license key has expired." : "This license key is not valid.";
            return false;
        }

        private void bnTest_Click(object sender, EventArgs e)
        {
            TestKey();
        }

        private void bnApply_Click(object sender, EventArgs e)
        {
            if (!TestKey())
            {
                return;
            }

            try
            {
                if (!m_context.m_license.ApplyLicense(tbKey.Text.Trim()))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // ApplyLicense stores the key in the machine part of the registry
                MessageBox.Show("The license key could not be stored: " + ex.Message, "Melretro SQL job manager");
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
