/*
 * Edits a SQL Server Agent job through SMO objects that reach the server as the user works. Load
 * fills the General, Steps and Notifications pages and has the two hosted page controls load
 * themselves. Step edits are tracked in three lists: new steps, changed steps and steps to drop.
 * OK writes the job's values and page settings, then applies the step lists, then calls the page
 * controls' OnOK, and alters the job last. Closing without OK rolls back the new steps and calls
 * OnCancel on the page controls. HandleGreyItems sets the enabled state of the buttons and combos
 * and runs after each change that affects it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// Job properties on five pages: General, Steps, Schedules (EditJobSchedulesUC), Alerts
    /// (EditJobAlertsUC) and Notifications. New steps, schedules, alerts and operators exist on
    /// the server as soon as they are added, and the step, schedule, alert and operator dialogs
    /// write names and operators on their own OK, which Cancel does not undo. The job's own values
    /// wait for OK, which saves the pages, calls OnOK on the page controls and alters the job.
    /// Cancel calls OnCancel and drops the new steps. The caller does not alter the job after an
    /// edit, so this dialog does.
    /// </summary>
    public partial class EditJobDlg : Form
    {
        /// <summary>
        /// The job being edited. Its Parent is the JobServer, which supplies jobs and operators,
        /// and Parent.Parent is the Server, which supplies logins.
        /// </summary>
        private readonly Job m_job;
        private readonly EditJobSchedulesUC m_schedulesUC;
        private readonly EditJobAlertsUC m_alertsUC;

        // Steps page. Dropping is deferred to OK; the step pages leave these out of their jump
        // targets.
        private readonly List<JobStep> m_jobStepsToDrop = new List<JobStep>();
        /// <summary>
        /// Steps created on the server during this dialog. OK alters them, Cancel drops them, and
        /// Delete drops them at once. MarkStepChanged keeps them out of m_stepsToAlter, so each is
        /// altered only once.
        /// </summary>
        private readonly List<JobStep> m_newSteps = new List<JobStep>();
        /// <summary>
        /// Existing steps that were edited and confirmed with OK. The list holds no duplicates, and
        /// ApplySteps alters each of them unless it is also queued to drop.
        /// </summary>
        private readonly List<JobStep> m_stepsToAlter = new List<JobStep>();

        // Notifications page: the operator combo that New/Edit operator act on.
        private ComboBox m_operatorCombo;

        /// <summary>
        /// The page controls are built before InitializeComponent, but AddPage has to come after it
        /// because it needs the designer's tab pages. The email combo is the default operator
        /// target until another operator combo gets focus.
        /// </summary>
        public EditJobDlg(Job job)
        {
            m_job = job;
            m_schedulesUC = new EditJobSchedulesUC(job);
            m_alertsUC = new EditJobAlertsUC(job);
            InitializeComponent();
            AddPage(tpSchedules, m_schedulesUC);
            AddPage(tpAlerts, m_alertsUC);
            m_operatorCombo = comboEmailOperator;
            this.Text = "Job properties - " + job.Name;
        }

        /// <summary>
        /// The tab caption comes from the page control's ToString.
        /// </summary>
        private static void AddPage(TabPage page, UserControlWithLoadAndSave uc)
        {
            page.Text = uc.ToString();
            uc.Dock = DockStyle.Fill;
            page.Controls.Add(uc);
        }

        /// <summary>
        /// LoadNotifications fills the operator combos before HandleGreyItems reads
        /// m_operatorCombo.SelectedItem. HandleGreyItems runs last so the enabled state matches the
        /// values just loaded.
        /// </summary>
        private void EditJobDlg_Load(object sender, EventArgs e)
        {
            LoadGeneral();
            RefreshSteps(null);
            m_schedulesUC.LoadSettings();
            m_alertsUC.LoadSettings();
            LoadNotifications();
            HandleGreyItems();
        }

        private void HandleGreyItems()
        {
            bnOK.Enabled = uteName.Text.Trim().Length > 0;

            // With zero or several rows selected the index is -1, which disables Edit and Delete.
            // This matches SelectedStep, which returns null in the same cases.
            int index = lvSteps.SelectedIndices.Count == 1 ? lvSteps.SelectedIndices[0] : -1;
            bnStepEdit.Enabled = index >= 0;
            bnStepDelete.Enabled = index >= 0;

            comboEmailOperator.Enabled = comboEmailWhen.Enabled = cbEmail.Checked;
            comboPageOperator.Enabled = comboPageWhen.Enabled = cbPage.Checked;
            comboNetSendOperator.Enabled = comboNetSendWhen.Enabled = cbNetSend.Checked;
            comboEventLogWhen.Enabled = cbEventLog.Checked;
            comboDeleteWhen.Enabled = cbDelete.Checked;
            bnEditOperator.Enabled = m_operatorCombo.SelectedItem != null;
        }

        #region General
        private void LoadGeneral()
        {
            uteName.Text = m_job.Name;
            uteDescription.Text = m_job.Description;
            cbEnabled.Checked = m_job.IsEnabled;

            // The owner can be any login; the categories offered are those the server's jobs use.
            try
            {
                foreach (Login login in m_job.Parent.Parent.Logins)
                {
                    comboOwner.Items.Add(login.Name);
                }
            }
            catch (Exception exc)
            {
                SQLjmLog.Log.Error(exc);
            }
            // Categories are gathered from every job on the server, with blanks and duplicates
            // skipped. For example, jobs with categories "A", "A" and "" give a single item, "A".
            foreach (Job j in m_job.Parent.Jobs)
            {
                if (!String.IsNullOrEmpty(j.Category) && !comboCategory.Items.Contains(j.Category))
                {
                    comboCategory.Items.Add(j.Category);
                }
            }
            // Text is set after the items are filled, so the job's value shows even when it is not
            // in the list.
            comboOwner.Text = m_job.OwnerLoginName;
            comboCategory.Text = m_job.Category;
        }

        /// <summary>
        /// The name is renamed on the server at once; the other values wait for Alter. Owner and
        /// category are written only when changed.
        /// </summary>
        private void SaveGeneral()
        {
            // The name cannot be blank here, because OK stays disabled while the trimmed name is
            // empty.
            string name = uteName.Text.Trim();
            if (name != m_job.Name)
            {
                m_job.Rename(name);
            }
            m_job.Description = uteDescription.Text.Trim();
            m_job.IsEnabled = cbEnabled.Checked;
            string owner = comboOwner.Text.Trim();
            // A blank owner or category leaves the job's current value in place rather than
            // clearing it.
            if (owner.Length > 0 && owner != m_job.OwnerLoginName)
            {
                m_job.OwnerLoginName = owner;
            }
            string category = comboCategory.Text.Trim();
            if (category.Length > 0 && category != m_job.Category)
            {
                m_job.Category = category;
            }
        }

        private void uteName_TextChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }
        #endregion

        #region Steps
        private JobStep SelectedStep()
        {
            // Tag holds the JobStep that RefreshSteps stored on the row.
            return lvSteps.SelectedItems.Count == 1 ? (JobStep)lvSteps.SelectedItems[0].Tag : null;
        }

        /// <summary>
        /// The job's steps in ID order, without those waiting to be dropped.
        /// </summary>
        private List<JobStep> VisibleSteps()
        {
            List<JobStep> steps = new List<JobStep>();
            // Steps queued to drop are still in m_job.JobSteps until ApplySteps runs, so they are
            // filtered out here.
            foreach (JobStep js in m_job.JobSteps)
            {
                if (!m_jobStepsToDrop.Contains(js))
                {
                    steps.Add(js);
                }
            }
            // Rows appear in ascending ID order whatever order the collection yields.
            steps.Sort(delegate(JobStep a, JobStep b) { return a.ID.CompareTo(b.ID); });
            return steps;
        }

        /// <summary>
        /// The step number is used only for GoToStep; for example, GoToStep with 3 gives "Go to
        /// step 3". Any other enum value falls back to the enum's own name.
        /// </summary>
        private static string ActionToString(StepCompletionAction action, int step)
        {
            switch (action)
            {
                case StepCompletionAction.QuitWithSuccess: return "Quit with success";
                case StepCompletionAction.QuitWithFailure: return "Quit with failure";
                case StepCompletionAction.GoToNextStep: return "Go to the next step";
                case StepCompletionAction.GoToStep: return "Go to step " + step;
                default: return action.ToString();
            }
        }

        /// <summary>
        /// Rebuilds every row. The selected step is reselected by reference, and passing null
        /// leaves no selection, which disables Edit and Delete through HandleGreyItems.
        /// </summary>
        private void RefreshSteps(JobStep selected)
        {
            lvSteps.BeginUpdate();
            lvSteps.Items.Clear();
            foreach (JobStep js in VisibleSteps())
            {
                ListViewItem item = new ListViewItem(new string[] {
                    js.ID.ToString(),
                    js.Name,
                    js.SubSystem.ToString(),
                    ActionToString(js.OnSuccessAction, js.OnSuccessStep),
                    ActionToString(js.OnFailAction, js.OnFailStep) });
                item.Tag = js;
                lvSteps.Items.Add(item);
                item.Selected = (js == selected);
            }
            lvSteps.EndUpdate();
            HandleGreyItems();
        }

        /// <summary>
        /// The operator handlers also use this, so their errors appear under the same caption.
        /// </summary>
        private void ShowStepError(Exception exc)
        {
            SQLjmLog.Log.Error(exc);
            MessageBox.Show(SQLJmSupport.InnerMost(exc).Message, "Job steps", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void bnStepNew_Click(object sender, EventArgs e)
        {
            // "New step", then "New step 1", "New step 2" and so on until the name is free in the
            // job (steps waiting to be dropped still hold their names).
            List<string> names = new List<string>();
            // Example: if "New step" and "New step 1" are taken, the loop tries "New step 1" (n =
            // 1), finds it taken, and settles on "New step 2".
            foreach (JobStep js in m_job.JobSteps)
            {
                names.Add(js.Name);
            }
            string name = "New step";
            for (int n = 1; names.Contains(name); n++)
            {
                name = "New step " + n;
            }

            // Like a new schedule, the step is created at once so that the step pages can work on
            // it; Cancel drops it again.
            JobStep step = new JobStep(m_job, name);
            try
            {
                // The defaults are a T-SQL step on master with an empty command that goes to the
                // next step on success and quits with failure on failure. If Create fails, the
                // error is shown and nothing is tracked.
                step.SubSystem = AgentSubSystem.TransactSql;
                step.DatabaseName = "master";
                step.Command = "";
                step.OnSuccessAction = StepCompletionAction.GoToNextStep;
                step.OnFailAction = StepCompletionAction.QuitWithFailure;
                step.Create();
            }
            catch (Exception exc)
            {
                ShowStepError(exc);
                return;
            }

            EditJobStepDlg dlg = new EditJobStepDlg(step, m_jobStepsToDrop);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A confirmed new step is tracked only in m_newSteps. The step dialog's changes to
                // it reach the server when the job dialog's OK runs ApplySteps.
                m_newSteps.Add(step);
            }
            else
            {
                try
                {
                    step.Drop();
                }
                catch (Exception exc)
                {
                    ShowStepError(exc);
                }
                // Clearing step makes RefreshSteps select nothing once the dropped step is gone.
                step = null;
            }
            RefreshSteps(step);
        }

        private void bnStepEdit_Click(object sender, EventArgs e)
        {
            JobStep step = SelectedStep();
            if (step == null)
            {
                return;
            }
            EditJobStepDlg dlg = new EditJobStepDlg(step, m_jobStepsToDrop);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Only a confirmed edit queues the step for Alter. A cancelled step dialog queues
                // nothing.
                MarkStepChanged(step);
            }
            RefreshSteps(step);
        }

        private void lvSteps_DoubleClick(object sender, EventArgs e)
        {
            bnStepEdit_Click(sender, e);
        }

        private void bnStepDelete_Click(object sender, EventArgs e)
        {
            JobStep step = SelectedStep();
            if (step == null)
            {
                return;
            }
            // A step created in this dialog is forgotten and dropped from the server. An existing
            // step is only queued, so Cancel can still keep it.
            if (m_newSteps.Contains(step))
            {
                // A step added in this dialog is dropped at once.
                m_newSteps.Remove(step);
                try
                {
                    step.Drop();
                }
                catch (Exception exc)
                {
                    ShowStepError(exc);
                }
            }
            else
            {
                // A queued step vanishes from the list, so it cannot be selected and queued a
                // second time.
                m_jobStepsToDrop.Add(step);
            }
            RefreshSteps(null);
        }

        private void MarkStepChanged(JobStep step)
        {
            // New steps are skipped because ApplySteps already alters everything in m_newSteps.
            if (!m_newSteps.Contains(step) && !m_stepsToAlter.Contains(step))
            {
                m_stepsToAlter.Add(step);
            }
        }

        /// <summary>
        /// Alters the changed and new steps, then drops the deleted ones, highest ID first.
        /// </summary>
        private void ApplySteps()
        {
            // Changed steps are altered first, then new ones. A step that is also queued to drop
            // is not altered.
            List<JobStep> toAlter = new List<JobStep>(m_stepsToAlter);
            toAlter.AddRange(m_newSteps);
            foreach (JobStep js in toAlter)
            {
                if (!m_jobStepsToDrop.Contains(js))
                {
                    js.Alter();
                }
            }
            // The lists are cleared only after every Alter succeeds. If one throws, OK can be
            // pressed again and the same steps are retried.
            m_stepsToAlter.Clear();
            m_newSteps.Clear();

            // Steps are dropped in descending ID order. For example, queued IDs 2 and 5 drop 5
            // first, then 2.
            m_jobStepsToDrop.Sort(delegate(JobStep x, JobStep y) { return y.ID.CompareTo(x.ID); });
            while (m_jobStepsToDrop.Count > 0)
            {
                // A step leaves the queue only after its Drop succeeds, so after a failure the
                // remaining steps stay queued for the next OK.
                m_jobStepsToDrop[0].Drop();
                m_jobStepsToDrop.RemoveAt(0);
            }
        }

        /// <summary>
        /// After a successful ApplySteps this list is empty, so closing after OK drops nothing. The
        /// first failing Drop stops the loop.
        /// </summary>
        private void CancelSteps()
        {
            foreach (JobStep js in m_newSteps)
            {
                js.Drop();
            }
        }

        private void lvSteps_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }
        #endregion

        #region Notifications
        /// <summary>
        /// Each item pairs a CompletionAction value with its text. SelectIntString and
        /// SelectedIntString match items by that integer.
        /// </summary>
        private static void FillWhenCombo(ComboBox combo)
        {
            combo.Items.Add(new IntString((int)CompletionAction.OnSuccess, "When the job succeeds"));
            combo.Items.Add(new IntString((int)CompletionAction.OnFailure, "When the job fails"));
            combo.Items.Add(new IntString((int)CompletionAction.Always, "When the job completes"));
        }

        /// <summary>
        /// Never shows as an unchecked box; the combo then offers "when the job fails".
        /// </summary>
        private static void LoadLevel(CheckBox cb, ComboBox comboWhen, CompletionAction level)
        {
            // Never is not among the items. A Never level leaves the box unchecked with "When the
            // job fails" preselected, while Always checks the box and selects "When the job
            // completes".
            cb.Checked = level != CompletionAction.Never;
            WinFormFunctions.SelectIntString(comboWhen, (int)(cb.Checked ? level : CompletionAction.OnFailure));
        }

        private static CompletionAction SavedLevel(CheckBox cb, ComboBox comboWhen)
        {
            // An unchecked box, or a combo with nothing selected, saves as Never.
            if (!cb.Checked || WinFormFunctions.SelectedIntString(comboWhen) == null)
            {
                return CompletionAction.Never;
            }
            return (CompletionAction)WinFormFunctions.SelectedIntString(comboWhen).m_iValue;
        }

        /// <summary>
        /// An empty name leaves the combo unselected. A name that is not in the server's operator
        /// list is added, so the job's current setting still shows.
        /// </summary>
        private static void SelectOperator(ComboBox combo, string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return;
            }
            if (!combo.Items.Contains(name))
            {
                combo.Items.Add(name);
            }
            combo.SelectedItem = name;
        }

        private void LoadNotifications()
        {
            // The "when" combos are filled here, before LoadLevel selects an item in each of them.
            foreach (ComboBox combo in new ComboBox[] { comboEmailWhen, comboPageWhen, comboNetSendWhen, comboEventLogWhen, comboDeleteWhen })
            {
                FillWhenCombo(combo);
            }
            foreach (Operator op in m_job.Parent.Operators)
            {
                comboEmailOperator.Items.Add(op.Name);
                comboPageOperator.Items.Add(op.Name);
                comboNetSendOperator.Items.Add(op.Name);
            }
            SelectOperator(comboEmailOperator, m_job.OperatorToEmail);
            SelectOperator(comboPageOperator, m_job.OperatorToPage);
            SelectOperator(comboNetSendOperator, m_job.OperatorToNetSend);
            LoadLevel(cbEmail, comboEmailWhen, m_job.EmailLevel);
            LoadLevel(cbPage, comboPageWhen, m_job.PageLevel);
            LoadLevel(cbNetSend, comboNetSendWhen, m_job.NetSendLevel);
            LoadLevel(cbEventLog, comboEventLogWhen, m_job.EventLogLevel);
            LoadLevel(cbDelete, comboDeleteWhen, m_job.DeleteLevel);
        }

        /// <summary>
        /// A checked box without an operator notifies no one, so it saves as Never.
        /// </summary>
        private void SaveNotifications()
        {
            // Example: if email is checked but no operator is selected, OperatorToEmail becomes ""
            // and EmailLevel becomes Never. If the box is unchecked, the same result follows.
            string op = cbEmail.Checked ? (string)comboEmailOperator.SelectedItem : null;
            m_job.OperatorToEmail = op ?? "";
            m_job.EmailLevel = (op == null) ? CompletionAction.Never : SavedLevel(cbEmail, comboEmailWhen);

            op = cbPage.Checked ? (string)comboPageOperator.SelectedItem : null;
            m_job.OperatorToPage = op ?? "";
            m_job.PageLevel = (op == null) ? CompletionAction.Never : SavedLevel(cbPage, comboPageWhen);

            op = cbNetSend.Checked ? (string)comboNetSendOperator.SelectedItem : null;
            m_job.OperatorToNetSend = op ?? "";
            m_job.NetSendLevel = (op == null) ? CompletionAction.Never : SavedLevel(cbNetSend, comboNetSendWhen);

            // The event log and delete rows have no operator, so only the box and the combo decide
            // their level.
            m_job.EventLogLevel = SavedLevel(cbEventLog, comboEventLogWhen);
            m_job.DeleteLevel = SavedLevel(cbDelete, comboDeleteWhen);
        }

        private void Notification_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// Entering any of the three operator combos makes it the target of New and Edit operator.
        /// </summary>
        private void comboOperator_Enter(object sender, EventArgs e)
        {
            m_operatorCombo = (ComboBox)sender;
            HandleGreyItems();
        }

        private void bnNewOperator_Click(object sender, EventArgs e)
        {
            JobServer jobServer = m_job.Parent;
            string name = "New Operator";
            // The name is made unique among the server's operators, using the same numbering
            // scheme as new steps.
            for (int n = 1; jobServer.Operators.Contains(name); n++)
            {
                name = "New Operator " + n;
            }
            // Created at once so the page can rename it; dropped again on Cancel.
            Operator op = new Operator(jobServer, name);
            try
            {
                op.Enabled = true;
                op.Create();
            }
            catch (Exception exc)
            {
                ShowStepError(exc);
                return;
            }
            EditOperatorDlg dlg = new EditOperatorDlg(op);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                try
                {
                    op.Drop();
                }
                catch (Exception exc)
                {
                    ShowStepError(exc);
                }
                return;
            }
            // The new operator is added to all three lists because any row may use it.
            comboEmailOperator.Items.Add(op.Name);
            comboPageOperator.Items.Add(op.Name);
            comboNetSendOperator.Items.Add(op.Name);
            // The new operator goes into the row the user was working on.
            m_operatorCombo.SelectedItem = op.Name;
            // Checking the row's box makes HandleGreyItems enable that row's combos.
            if (m_operatorCombo == comboEmailOperator) cbEmail.Checked = true;
            if (m_operatorCombo == comboPageOperator) cbPage.Checked = true;
            if (m_operatorCombo == comboNetSendOperator) cbNetSend.Checked = true;
            HandleGreyItems();
        }

        private void bnEditOperator_Click(object sender, EventArgs e)
        {
            string oldName = (string)m_operatorCombo.SelectedItem;
            // The selected name may have been added by SelectOperator without existing on the
            // server. In that case there is nothing to edit.
            if (oldName == null || !m_job.Parent.Operators.Contains(oldName))
            {
                return;
            }
            Operator op = m_job.Parent.Operators[oldName];
            EditOperatorDlg dlg = new EditOperatorDlg(op);
            if (dlg.ShowDialog() == DialogResult.OK && op.Name != oldName)
            {
                // A rename shows in all three lists, keeping each selection.
                foreach (ComboBox combo in new ComboBox[] { comboEmailOperator, comboPageOperator, comboNetSendOperator })
                {
                    int index = combo.Items.IndexOf(oldName);
                    if (index >= 0)
                    {
                        bool bSelected = combo.SelectedIndex == index;
                        // Replacing the item keeps its position. The selection is restored
                        // afterwards so each row keeps its operator under the new name.
                        combo.Items[index] = op.Name;
                        if (bSelected) combo.SelectedIndex = index;
                    }
                }
            }
            HandleGreyItems();
        }
        #endregion

        /// <summary>
        /// The steps are applied before the page controls' OnOK and before the job's Alter. Any
        /// exception stops the remaining calls, and calls that already ran are not undone here.
        /// </summary>
        private void bnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The rename comes first: a name already taken fails here, before anything else
                // reaches the server, and the dialog stays open.
                SaveGeneral();
                SaveNotifications();
                m_schedulesUC.SaveSettings();
                m_alertsUC.SaveSettings();
                ApplySteps();
                m_schedulesUC.OnOK();
                m_alertsUC.OnOK();
                m_job.Alter();
            }
            catch (Exception exc)
            {
                SQLjmLog.Log.Error(exc);
                MessageBox.Show(SQLJmSupport.InnerMost(exc).Message, "Unable to save changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // DialogResult is set before Close so that FormClosed sees OK and skips the rollback.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel and the window's close box both end here.
        /// </summary>
        private void EditJobDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Errors during rollback are only logged, and the form closes anyway.
            if (DialogResult == DialogResult.OK)
            {
                return;
            }
            try
            {
                // Steps are rolled back first, then schedules, then alerts. All three share one
                // try block, so an exception in one skips the calls after it.
                CancelSteps();
                m_schedulesUC.OnCancel();
                m_alertsUC.OnCancel();
            }
            catch (Exception exc)
            {
                SQLjmLog.Log.Error(exc);
            }
        }
    }
}
