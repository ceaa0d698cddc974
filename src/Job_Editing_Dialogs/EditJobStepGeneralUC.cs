/*
 * Edits the general settings of a SQL Agent job step: its name, its subsystem type, and the
 * type-specific settings shown in the lower panel. The constructor builds one child editor per
 * subsystem type, each given the same JobStep. On load, the type combo is filled with items that
 * pair a subsystem value with its editor, and choosing an item swaps that editor into UCPanel
 * through SwitchView, saving the outgoing editor first. SaveSettings writes the name and type to
 * the step, then delegates to whichever editor is current.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs {
    public partial class EditJobStepGeneralUC : UserControlWithLoadAndSave {

        private JobStep m_jobStep;

        /// <summary>
        /// One editor per subsystem type; all are created up front so switching types reuses the
        /// same instances and keeps their entered values.
        /// </summary>
        private ActiveScriptingUC m_activeScriptingUC;
        private AnalysisCommandUC m_analysisCommandUC;
        private AnalysisQueryUC m_analysisQueryUC;
        private DistributionAgentUC m_distributionAgentUC;
        private LogReaderAgentUC m_logReaderAgentUC;
        private MergeAgentUC m_mergeAgentUC;
        private OperatingSystemCommandUC m_operatingSystemCommandUC;
        private QueueReaderAgentUC m_queueReaderAgentUC;
        private SnapshotAgentUC m_snapshotAgentUC;
        private SQLServerIntegrationServicesUC m_SQLServerIntegrationServicesUC;
        private TransactSQLUC m_transactSQLUC;

        /// <summary>
        /// The editor hosted in UCPanel, or null until the first type selection.
        /// </summary>
        private UserControlWithLoadAndSave m_currentUC;
        
        public EditJobStepGeneralUC(JobStep js) {
            m_jobStep = js;

            m_activeScriptingUC = new ActiveScriptingUC(js);
            m_analysisCommandUC = new AnalysisCommandUC(js);
            m_analysisQueryUC = new AnalysisQueryUC(js);
            m_distributionAgentUC = new DistributionAgentUC(js);
            m_logReaderAgentUC = new LogReaderAgentUC(js);
            m_mergeAgentUC = new MergeAgentUC(js);
            m_operatingSystemCommandUC = new OperatingSystemCommandUC(js);
            m_queueReaderAgentUC = new QueueReaderAgentUC(js);
            m_snapshotAgentUC = new SnapshotAgentUC(js);
            m_SQLServerIntegrationServicesUC = new SQLServerIntegrationServicesUC(js);
            m_transactSQLUC = new TransactSQLUC(js);

            InitializeComponent();
        }

        public override string ToString() {
            return "General";
        }

        public override void LoadSettings() {
            this.uteStepName.Text = m_jobStep.Name;
            WinFormFunctions.SelectIntObject(this.comboType, (int)m_jobStep.SubSystem);
        }

        public override void SaveSettings() {

            // Failures are logged and rethrown to the caller. Steps already applied, such as the
            // rename, stay applied.
            try {
                m_jobStep.Rename(uteStepName.Text.Trim());
                // The combo items store AgentSubSystem values cast to int, so the stored value
                // casts straight back to the enum.
                m_jobStep.SubSystem = (AgentSubSystem)WinFormFunctions.SelectedIntObject(this.comboType).m_iValue;
                // Only the shown editor is saved here; editors switched away from were saved when
                // SwitchView removed them.
                m_currentUC.SaveSettings();
            }
            catch (Exception exc) {
                Utility.SQLjmLog.Log.Error(exc);
                throw;
            }
        }

        private void EditJobStepGeneralUC_Load(object sender, EventArgs e) {

            this.comboType.Items.Clear();
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.ActiveScripting, m_activeScriptingUC));
            // The Analysis and Integration Services types are offered only when the server's major
            // version is above 8.
            if (m_jobStep.Parent.Parent.Parent.Information.Version.Major > 8) {
                this.comboType.Items.Add(new IntObject((int)AgentSubSystem.AnalysisCommand, m_analysisCommandUC));
                this.comboType.Items.Add(new IntObject((int)AgentSubSystem.AnalysisQuery, m_analysisQueryUC));
                this.comboType.Items.Add(new IntObject((int)AgentSubSystem.Ssis, m_SQLServerIntegrationServicesUC));
            }
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.Distribution, m_distributionAgentUC));
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.LogReader, m_logReaderAgentUC));
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.Merge, m_mergeAgentUC));
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.CmdExec, m_operatingSystemCommandUC));
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.QueueReader, m_queueReaderAgentUC));
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.Snapshot, m_snapshotAgentUC));
            this.comboType.Items.Add(new IntObject((int)AgentSubSystem.TransactSql, m_transactSQLUC));
            // Setting the index raises SelectedIndexChanged, which shows the editor for index 0 of
            // the sorted list.
            this.comboType.SelectedIndex = 0;
        }

        private void SwitchView(UserControlWithLoadAndSave newUC) {
            
            // Re-selecting the same type only refreshes the editor, without saving or reloading
            // it.
            if (m_currentUC == newUC) {
                m_currentUC.RefreshView(m_currentUC);
                return;
            }

            // A non-empty panel means an editor is already shown, so its values are saved before
            // it is replaced; on the first switch there is nothing to save.
            if (this.UCPanel.Controls.Count > 0) {
                m_currentUC.SaveSettings();
                this.UCPanel.Controls.Remove(m_currentUC);
            }
            this.UCPanel.Controls.Add(newUC);
            m_currentUC = newUC;

            // Fills the panel at switch time; UCPanel_SizeChanged keeps it in step afterwards.
            m_currentUC.Size = new System.Drawing.Size(this.UCPanel.Size.Width, this.UCPanel.Size.Height);
            m_currentUC.RefreshView(m_currentUC);
            m_currentUC.LoadSettings();
        }

        private void UCPanel_SizeChanged(object sender, EventArgs e) {
            
            // The panel can resize before any type has been selected, when there is no editor to
            // size.
            if (m_currentUC == null) return;

            try {
                m_currentUC.Size = new System.Drawing.Size(this.UCPanel.Size.Width, this.UCPanel.Size.Height);
            }
            catch (Exception exc) {
                Console.WriteLine(exc.Message);
            }
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e) {

            Utility.IntObject selection = (Utility.IntObject)this.comboType.SelectedItem;
            UserControlWithLoadAndSave newUC = (UserControlWithLoadAndSave)selection.m_object;

            this.comboRunAs.Items.Clear();
            // The T-SQL type leaves Run as disabled and empty; every other type gets one fixed
            // entry, selected.
            if (newUC == m_transactSQLUC) {
                this.comboRunAs.Enabled = false;
            }
            else {
                this.comboRunAs.Enabled = true;
                this.comboRunAs.Items.Add("SQL Agent Service Account");
                this.comboRunAs.SelectedIndex = 0;
            }

            if (newUC != null) {
                SwitchView(newUC);
            }
        }

        /// <summary>
        /// Returns the int form of the AgentSubSystem of the chosen item.
        /// </summary>
        public int SelectedType() {
            Utility.IntObject selection = (Utility.IntObject)this.comboType.SelectedItem;
            return selection.m_iValue;
        }
    }
}
