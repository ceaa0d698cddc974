using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// Edits an alert: enabled, and either its SQL Server event or its performance condition.
    /// The caller names the alert when it creates it; a name changed here renames it on the server
    /// on OK.
    /// A new alert (already created by the caller) is altered here on OK, because the caller only
    /// alters the alerts it edits. The caller drops a new alert on Cancel.
    /// </summary>
    public partial class EditAlertDlg : Form
    {
        private readonly Alert m_alert;
        private readonly bool m_bNew;
        private readonly EditAlertSQLEventUC m_eventUC;
        private readonly EditAlertSQLPerformanceUC m_performanceUC;
        private UserControlWithLoadAndSave m_currentUC;

        public EditAlertDlg(Alert alert, bool isNew)
        {
            m_alert = alert;
            m_bNew = isNew;
            m_eventUC = new EditAlertSQLEventUC(alert);
            m_performanceUC = new EditAlertSQLPerformanceUC(alert);
            InitializeComponent();
        }

        private void EditAlertDlg_Load(object sender, EventArgs e)
        {
            uteName.Text = m_alert.Name;
            cbEnabled.Checked = m_alert.IsEnabled;
            // The pages' captions name the two alert types.
            comboType.Items.Add(m_eventUC);
            comboType.Items.Add(m_performanceUC);
            // An alert with a performance condition is a performance alert, any other one an
            // event alert. Selecting raises SelectedIndexChanged, which shows the page.
            bool bPerformance = m_alert.PerformanceCondition != null && m_alert.PerformanceCondition.Trim().Length > 0;
            comboType.SelectedItem = bPerformance ? (object)m_performanceUC : m_eventUC;
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserControlWithLoadAndSave newUC = (UserControlWithLoadAndSave)comboType.SelectedItem;
            if (newUC == null || newUC == m_currentUC)
            {
                return;
            }
            // Each page is loaded the first time it is shown and keeps its edits after that.
            bool bFirstTime = newUC.Parent == null;
            if (m_currentUC != null)
            {
                pnPage.Controls.Remove(m_currentUC);
            }
            newUC.Dock = DockStyle.Fill;
            pnPage.Controls.Add(newUC);
            m_currentUC = newUC;
            if (bFirstTime)
            {
                m_currentUC.LoadSettings();
            }
            m_currentUC.RefreshView(m_currentUC);
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string newName = uteName.Text.Trim();
                if (newName.Length > 0 && newName != m_alert.Name)
                    m_alert.Rename(newName);
                m_alert.IsEnabled = cbEnabled.Checked;
                m_currentUC.SaveSettings();
                // Only the chosen type's condition stays on the alert.
                if (m_currentUC == m_performanceUC)
                {
                    m_alert.DatabaseName = "";
                    m_alert.Severity = 0;
                    m_alert.MessageID = 0;
                    m_alert.EventDescriptionKeyword = "";
                }
                else
                {
                    m_alert.PerformanceCondition = "";
                }
                if (m_bNew)
                {
                    m_alert.Alter();
                }
            }
            catch (Exception ex)
            {
                Utility.SQLjmLog.Log.Error(ex);
                MessageBox.Show(SQLJmSupport.InnerMost(ex).Message, "Unable to save the alert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
