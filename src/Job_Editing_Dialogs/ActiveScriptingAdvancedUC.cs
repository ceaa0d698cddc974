using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// This is the advanced control that's used on the Edit Job Step dialog to edit the 
    /// general category for job steps. 
    /// </summary>
    public partial class ActiveScriptingAdvancedUC : Utility.UserControlWithLoadAndSave
    {
        /// <summary>
        /// This contains the job step to be edited by the dialog that contains has this control
        /// </summary>
        private JobStep m_jobStep;
            
        /// <summary>
        /// Panel for the ActiveX Script step type. It shows only a notice, and its load and save
        /// overrides leave the job step untouched, so the step's flags and output file keep
        /// whatever values they had.
        /// </summary>
        public ActiveScriptingAdvancedUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();
        } // constructor
        
        /// <summary>
        /// Override this function to override the tab name for this control
        /// </summary>
        /// <returns>The name that should appear on the tab</returns>
        public override String ToString()
        {
            return "ActiveX Script";
        } // ToString
        
        /// <summary>
        /// Load in the settings for this nanel
        /// </summary>
        public override void LoadSettings()
        {
        }// LoadSettings()

        /// <summary>
        /// Save the settings for this panel.
        /// </summary>
        public override void SaveSettings()
        {
        } // SaveSettings()

        private void ActiveScriptingAdvancedUC_Load(object sender, EventArgs e)
        {
        } // ActiveScriptingAdvancedUC_Load

    } // ActiveScriptingAdvancedUC
} // namespace
