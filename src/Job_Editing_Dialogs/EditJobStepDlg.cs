using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// Edits one job step on two pages, General (name, type and the type's page) and Advanced
    /// (completion actions, retries and the type's options). OK saves the pages into the step;
    /// altering it on the server is left to the caller.
    /// </summary>
    public partial class EditJobStepDlg : Form
    {
        private readonly EditJobStepGeneralUC m_generalUC;
        private readonly EditJobStepAdvancedUC m_advancedUC;
        /// <summary>
        /// Pages whose Load has run and which were loaded from the step. Only these are saved.
        /// </summary>
        private readonly List<UserControlWithLoadAndSave> m_loadedPages = new List<UserControlWithLoadAndSave>();

        /// <param name="jobStepsToDrop">Steps the caller will drop; they are not offered as jump targets.</param>
        public EditJobStepDlg(JobStep js, List<JobStep> jobStepsToDrop)
        {
            m_generalUC = new EditJobStepGeneralUC(js);
            m_advancedUC = new EditJobStepAdvancedUC(js, jobStepsToDrop);
            InitializeComponent();
            AddPage(tpGeneral, m_generalUC);
            AddPage(tpAdvanced, m_advancedUC);
            this.Text = "Job step properties - " + js.Name;
        }

        private void AddPage(TabPage page, UserControlWithLoadAndSave uc)
        {
            page.Text = uc.ToString();
            uc.Dock = DockStyle.Fill;
            // Subscribed after the page's own Load handler, so the general page has filled its
            // type list before LoadSettings selects the step's type in it.
            uc.Load += new EventHandler(Page_Load);
            page.Controls.Add(uc);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            UserControlWithLoadAndSave uc = (UserControlWithLoadAndSave)sender;
            uc.LoadSettings();
            m_loadedPages.Add(uc);
            ShowAdvancedType();
        }

        /// <summary>
        /// The advanced page shows the options of the type chosen on the general page.
        /// </summary>
        private void ShowAdvancedType()
        {
            if (m_loadedPages.Contains(m_generalUC) && m_loadedPages.Contains(m_advancedUC))
            {
                m_advancedUC.SetType(m_generalUC.SelectedType());
            }
        }

        private void tabPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowAdvancedType();
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The general page writes the type first, then the advanced page follows it.
                m_generalUC.SaveSettings();
                if (m_loadedPages.Contains(m_advancedUC))
                {
                    ShowAdvancedType();
                    m_advancedUC.SaveSettings();
                }
            }
            catch (Exception exc)
            {
                // The page has logged it; the dialog stays open.
                MessageBox.Show(SQLJmSupport.InnerMost(exc).Message, "Unable to save the step", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
