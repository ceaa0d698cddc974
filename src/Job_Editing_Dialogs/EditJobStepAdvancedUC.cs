/*
 * Runs the Advanced page of a job step editor. A fixed top panel holds the success and failure
 * action combos and the retry fields, and UCPanel below shows one subsystem-specific sub-control
 * at a time. The constructor builds one sub-control per AgentSubSystem value, all editing the same
 * JobStep, and SetType picks one through SwitchView. LoadSettings fills the combos from the job's
 * other steps and selects the step's current actions. SaveSettings first saves the visible
 * sub-control, then writes the retry values and actions back, so SetType must have run before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;
using Utility.SQLjmLog;
namespace SQLjm.Job_Editing_Dialogs
{
    public partial class EditJobStepAdvancedUC : UserControlWithLoadAndSave
    {
        private JobStep m_jobStep;
        private ActiveScriptingAdvancedUC m_activeScriptingAdvancedUC;
        private AnalysisCommandAdvancedUC m_analysisCommandAdvancedUC;
        private AnalysisQueryAdvancedUC m_analysisQueryAdvancedUC;
        private DistributionAgentAdvancedUC m_distributionAgentAdvancedUC;
        private LogReaderAgentAdvancedUC m_logReaderAgentAdvancedUC;
        private MergeAgentAdvancedUC m_mergeAgentAdvancedUC;
        private OperatingSystemCommandAdvancedUC m_operatingSystemCommandAdvancedUC;
        private QueueReaderAgentAdvancedUC m_queueReaderAgentAdvancedUC;
        private SnapshotAgentAdvancedUC m_snapshotAgentAdvancedUC;
        private SQLServerIntegrationServicesAdvancedUC m_SQLServerIntegrationServicesAdvancedUC;
        private TransactSQLAdvancedUC m_transactSQLAdvancedUC;
        /// <summary>
        /// Steps the caller plans to delete; LoadActionCombo reads this shared list each time it
        /// runs, so these steps are never offered as go-to targets.
        /// </summary>
        private List<JobStep> m_jobStepsToDrop;
        /// <summary>
        /// Pairs each AgentSubSystem number with its sub-control; SetType searches it in order and
        /// stops at the first match.
        /// </summary>
        private List<IntObject> m_subUCs;

        /// <summary>
        /// The sub-control now inside UCPanel; it stays null until the first SetType call.
        /// </summary>
        private UserControlWithLoadAndSave m_currentUC = null;

        /// <summary>
        /// Every sub-control gets the same JobStep, so each one writes its settings straight into
        /// that step when saved.
        /// </summary>
        public EditJobStepAdvancedUC(JobStep js, List<JobStep> jobStepsToDrop)
        {
            m_jobStepsToDrop = jobStepsToDrop;
            this.m_jobStep = js;
            m_activeScriptingAdvancedUC = new ActiveScriptingAdvancedUC(js);
            m_analysisCommandAdvancedUC = new AnalysisCommandAdvancedUC(js);
            m_analysisQueryAdvancedUC = new AnalysisQueryAdvancedUC(js);
            m_distributionAgentAdvancedUC = new DistributionAgentAdvancedUC(js);
            m_logReaderAgentAdvancedUC = new LogReaderAgentAdvancedUC(js);
            m_mergeAgentAdvancedUC = new MergeAgentAdvancedUC(js);
            m_operatingSystemCommandAdvancedUC = new OperatingSystemCommandAdvancedUC(js);
            m_queueReaderAgentAdvancedUC = new QueueReaderAgentAdvancedUC(js);
            m_snapshotAgentAdvancedUC = new SnapshotAgentAdvancedUC(js);
            m_SQLServerIntegrationServicesAdvancedUC = new SQLServerIntegrationServicesAdvancedUC(js);
            m_transactSQLAdvancedUC = new TransactSQLAdvancedUC(js);
            InitializeComponent();

            m_subUCs = new List<IntObject>();
            m_subUCs.Add(new IntObject((int)AgentSubSystem.ActiveScripting, m_activeScriptingAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.AnalysisCommand, m_analysisCommandAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.AnalysisQuery, m_analysisQueryAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.Distribution, m_distributionAgentAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.LogReader, m_logReaderAgentAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.Merge, m_mergeAgentAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.CmdExec, m_operatingSystemCommandAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.QueueReader, m_queueReaderAgentAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.Snapshot, m_snapshotAgentAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.Ssis, m_SQLServerIntegrationServicesAdvancedUC));
            m_subUCs.Add(new IntObject((int)AgentSubSystem.TransactSql, m_transactSQLAdvancedUC));
        }
        public override String ToString()
        {
            return "Advanced";
        }
        /// <summary>
        /// Adds the three fixed actions, then one entry for each other step, keyed by its negated
        /// ID. For example, step 3 becomes -3, so SaveSettings can tell a step target from an
        /// action code by its sign alone.
        /// </summary>
        private void LoadActionCombo(ComboBox combo)
        {
            combo.Items.Clear();
            combo.Items.Add(new IntStringObject((int)StepCompletionAction.GoToNextStep, "Go to the next step", null));
            combo.Items.Add(new IntStringObject((int)StepCompletionAction.QuitWithSuccess, "Quit the job reporting success", null));
            combo.Items.Add(new IntStringObject((int)StepCompletionAction.QuitWithFailure, "Quit the job reporting failure", null));
            // Needs m_jobStep.Parent to be set, because the targets come from the owning job's
            // step list.
            foreach (JobStep js in m_jobStep.Parent.JobSteps)
            {
                // Skips the step being edited, so it cannot jump to itself, and any step pending
                // deletion.
                if (js != m_jobStep && !m_jobStepsToDrop.Contains(js))
                {
                    String str = String.Format("Go to step: {0} {1}",
                        js.ID,
                        js.Name
                        );
                    combo.Items.Add(new IntStringObject(js.ID * (-1), str, js));
                }
            }
            
        }
        /// <summary>
        /// Rebuilds both combos on each load so the step list is current, then selects by the same
        /// key scheme LoadActionCombo used.
        /// </summary>
        public override void LoadSettings()
        {
            LoadActionCombo(comboSuccessAction);
            LoadActionCombo(comboFailureAction);
            
            umeRetryAttemps.Value = m_jobStep.RetryAttempts;
            umeRetryInterval.Value = m_jobStep.RetryInterval;
            if (m_jobStep.OnSuccessAction == StepCompletionAction.GoToStep)
            {
                // A GoToStep action is matched through the negated target ID, e.g. OnSuccessStep 5
                // selects the entry keyed -5.
                WinFormFunctions.SelectIntStringObject(comboSuccessAction, m_jobStep.OnSuccessStep * (-1));
            }
            else
            {
                WinFormFunctions.SelectIntStringObject(comboSuccessAction, (int)m_jobStep.OnSuccessAction);
            }
            if (m_jobStep.OnFailAction == StepCompletionAction.GoToStep)
            {
                WinFormFunctions.SelectIntStringObject(comboFailureAction, m_jobStep.OnFailStep * (-1));
            }
            else
            {
                WinFormFunctions.SelectIntStringObject(comboFailureAction, (int)m_jobStep.OnFailAction);
            }
        }
        /// <summary>
        /// If no sub-control has been shown, m_currentUC is null. The resulting exception is
        /// logged, and none of the values below are written.
        /// </summary>
        public override void SaveSettings()
        {
            try
            {
                m_currentUC.SaveSettings();

                m_jobStep.RetryAttempts = (int)umeRetryAttemps.Value;
                m_jobStep.RetryInterval = (int)umeRetryInterval.Value;
                IntStringObject iso = WinFormFunctions.SelectedIntStringObject(comboSuccessAction);
                // A negative key is a step entry: -3 becomes GoToStep with OnSuccessStep 3. Any
                // other key is cast straight back to the action enum.
                if (iso.m_iValue < 0)
                {
                    m_jobStep.OnSuccessAction = StepCompletionAction.GoToStep;
                    m_jobStep.OnSuccessStep = iso.m_iValue * (-1);
                }
                else
                {
                    m_jobStep.OnSuccessAction = (StepCompletionAction)iso.m_iValue;
                }
                iso = WinFormFunctions.SelectedIntStringObject(comboFailureAction);
                // Decodes the failure combo with the same sign rule as the success combo.
                if (iso.m_iValue < 0)
                {
                    m_jobStep.OnFailAction = StepCompletionAction.GoToStep;
                    m_jobStep.OnFailStep = iso.m_iValue * (-1);
                }
                else
                {
                    m_jobStep.OnFailAction = (StepCompletionAction)iso.m_iValue;
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void EditJobStepAdvancedUC_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Selecting the shown control again only refreshes it. Otherwise the outgoing control
        /// saves into the JobStep before it is removed, so edits survive the switch.
        /// </summary>
        private void SwitchView(UserControlWithLoadAndSave newUC)
        {
            if (m_currentUC == newUC)
            {
                m_currentUC.RefreshView(m_currentUC);
                return;
            }
            // UCPanel only ever holds m_currentUC here, so a non-empty panel means there is a
            // previous control to save.
            if (UCPanel.Controls.Count > 0)
            {
                m_currentUC.SaveSettings();
                UCPanel.Controls.Remove(m_currentUC);
            }
            UCPanel.Controls.Add(newUC);
            m_currentUC = newUC;
            // Sized to the panel before RefreshView and LoadSettings run, so the new control lays
            // out at its final size; the caption then shows the new control's ToString text.
            m_currentUC.Size = new System.Drawing.Size(UCPanel.Size.Width, UCPanel.Size.Height);
            m_currentUC.RefreshView(m_currentUC);
            m_currentUC.LoadSettings();
            nlPanelName.Caption = m_currentUC.ToString();
        }

        /// <summary>
        /// Keeps the shown sub-control filling UCPanel. Before any SetType call there is nothing to
        /// resize, and resize errors are only written to the console.
        /// </summary>
        private void UCPanel_SizeChanged(object sender, EventArgs e)
        {
            if (m_currentUC == null)
            {
                return;
            }
            try
            {
                m_currentUC.Size = new System.Drawing.Size(UCPanel.Size.Width, UCPanel.Size.Height);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// iType is an AgentSubSystem number; a value with no matching entry leaves the current
        /// view unchanged.
        /// </summary>
        public void SetType(int iType)
        {
            foreach (IntObject io in m_subUCs)
            {
                if (io.m_iValue == iType)
                {
                    SwitchView((UserControlWithLoadAndSave)io.m_object);
                    return;
                }
            }
        }
    }
}
