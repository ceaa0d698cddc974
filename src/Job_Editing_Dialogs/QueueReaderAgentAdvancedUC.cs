using System;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SQLjm.Job_Editing_Dialogs
{
    public partial class QueueReaderAgentAdvancedUC : Utility.UserControlWithLoadAndSave
    {
        private JobStep m_jobStep = null;

        public QueueReaderAgentAdvancedUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();
        }

        public override string ToString()
        {
            return "Replication Queue Reader";
        }

        public override void LoadSettings()
        {
            this.uteServer.Text = m_jobStep.Server;
            this.uteDatabase.Text = m_jobStep.DatabaseName;
        }

        public override void SaveSettings()
        {
            try
            {
                // Values are stored exactly as typed, with no trimming or checks. A failure is
                // logged, not reported. The database is only shown here: the general page's
                // database list sets it.
                m_jobStep.Server = this.uteServer.Text;
            }
            catch (Exception x)
            {
                Utility.SQLjmLog.Log.Error(x);
            }
        }

        private void QueueReaderAgentAdvancedUC_Load(object sender, EventArgs e)
        {
        }
    }
}
