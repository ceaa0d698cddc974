using System;
using System.Windows.Forms;

namespace SQLjm.Misc_Dialogs
{
    /// <summary>
    /// Shows the version and what the licence object reports about the running licence.
    /// </summary>
    public partial class AboutDlg : Form
    {
        private SQLjmContext m_context;

        public AboutDlg(SQLjmContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private void AboutDlg_Load(object sender, EventArgs e)
        {
            lbVersion.Text = "Version " + Application.ProductVersion;
            lbLicense.Text = LicenseText(m_context.m_license);
        }

        /// <summary>
        /// The details are read from the key itself, so they are only shown for a key that passes
        /// the licence check.
        /// </summary>
        public static string LicenseText(SQLjmLicense license)
        {
            if (license == null || !license.IsLicenseValid())
            {
                return "No valid license is installed.";
            }

            string text = license.GetLicenseDetails();
            int daysLeft = license.DaysLeftInLicense();
            if (daysLeft >= 0)
            {
                text += String.Format(" ({0} days left)", daysLeft);
            }
            return text;
        }
    }
}
