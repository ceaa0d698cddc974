using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// Hosts EditOperatorGeneralUC for one operator. On OK the page saves (a changed name is
    /// renamed on the server at once) and the operator is altered. A new operator is created by
    /// the caller before the dialog opens and dropped by the caller on Cancel.
    /// </summary>
    public partial class EditOperatorDlg : Form
    {
        private readonly Operator m_operator;
        private readonly EditOperatorGeneralUC m_generalUC;

        public EditOperatorDlg(Operator op)
        {
            m_operator = op;
            m_generalUC = new EditOperatorGeneralUC(op);
            InitializeComponent();
            m_generalUC.Dock = DockStyle.Fill;
            pnPage.Controls.Add(m_generalUC);
            this.Text = "Operator properties - " + op.Name;
        }

        private void EditOperatorDlg_Load(object sender, EventArgs e)
        {
            m_generalUC.LoadSettings();
            m_generalUC.HandleGreyItems();
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            try
            {
                m_generalUC.SaveSettings();
                m_operator.Alter();
            }
            catch (Exception ex)
            {
                Utility.SQLjmLog.Log.Error(ex);
                MessageBox.Show(SQLJmSupport.InnerMost(ex).Message, "Unable to save the operator", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
