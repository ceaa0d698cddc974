using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// General page for Integration Services package steps. The step's command is the package
    /// runner's option line, e.g. /FILE "C:\pkg\load.dtsx" /REPORTING E.
    /// </summary>
    public partial class SQLServerIntegrationServicesUC : UserControlWithLoadAndSave
    {
        JobStep m_jobStep;

        public SQLServerIntegrationServicesUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();
        }

        public override string ToString()
        {
            return "SQL Server Integration Services Package";
        }

        public override void LoadSettings()
        {
            this.txtCommand.Text = m_jobStep.Command;
        }

        public override void SaveSettings()
        {
            try
            {
                m_jobStep.Command = this.txtCommand.Text.Trim();
            }
            catch (Exception x) { SQLjmLog.Log.Error(x); }
        }
    }
}
