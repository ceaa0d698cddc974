/*
 * Dialog that edits one SQL Server Agent job schedule, wrapped in a ControlledJobSchedule, by
 * changing the live object m_js directly. On load, SetupControls fills the combos and LoadSettings
 * pushes m_js into the controls. Only after both is m_bLoadComplete set, so control events raised
 * while loading never write half-filled values back. From then on every control change runs
 * HandleGreyItems, which calls ApplyCalendarChanged to copy the controls and the hosted daily,
 * weekly or monthly control into m_js, enables or greys the panels and refreshes the summary. OK
 * renames the schedule, applies the calendar once more and calls Apply on m_js. Cancel copies
 * fields back from m_holdJS, which was built from m_js in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;
using SQLjm.Properties;
using Job = Microsoft.SqlServer.Management.Smo.Agent.Job;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// This class is used to edit/create job schedules
    /// which are associated with one or more jobs.  
    /// Use this class to simplify general changes 
    /// to schedules. Managing individual job
    /// schedule data is much easier with this class.
    /// When you use SMO Job Schedule objects, 
    /// individual job changes will be applied
    /// across all jobs referencing that schedule.
    /// </summary>
    public class EditScheduleDlg : Form
    {
        /// <summary>
        /// The three frequency controls are built once and share m_js with the dialog. SwitchView
        /// swaps them in and out of UCPanel; it does not recreate them.
        /// </summary>
        private readonly FrequencyDailyUC m_dailyUC;
        private readonly FrequencyMonthlyUC m_monthlyUC;
        private readonly FrequencyWeeklyUC m_weeklyUC;
        /// <summary>
        /// Gate for ApplyCalendarChanged and HandleGreyItems. While it is false, both return at
        /// once, so LoadSettings can set controls without their change events writing back into
        /// m_js.
        /// </summary>
        private bool m_bLoadComplete;
        /// <summary>
        /// The schedule being edited, changed in place. The frequency controls write into this same
        /// object.
        /// </summary>
        private readonly ControlledJobSchedule m_js;
        /// <summary>
        /// Snapshot built from m_js before any edit. bnCancel_Click hands it to m_js.CopyFields.
        /// </summary>
        private readonly ControlledJobSchedule m_holdJS;
        /// <summary>
        /// Three major mutually exclusive schedule types
        /// </summary>
        private UserControlWithLoadAndSave m_currentUC;

        /// <summary>
        /// This constructor is used by
        /// CreateNewScheduleDlg and EditScheduleDlg
        /// </summary>
        /// <param name="js">The job schedule object</param>
        public EditScheduleDlg(ControlledJobSchedule js)
        {
            m_bLoadComplete = false;


            m_js = js;
            // Must be taken before anything below can change m_js, because HandleGreyItems writes
            // control values into m_js on every change after loading.
            m_holdJS = new ControlledJobSchedule(m_js);


            m_dailyUC = new FrequencyDailyUC(m_js);
            // Each frequency control raises m_handleGreyItem on its own edits, so changes inside
            // it run the same sync-and-grey path as the dialog's controls.
            m_dailyUC.m_handleGreyItem += HandleGreyItems;

            m_monthlyUC = new FrequencyMonthlyUC(m_js);
            m_monthlyUC.m_handleGreyItem += HandleGreyItems;

            m_weeklyUC = new FrequencyWeeklyUC(m_js);
            m_weeklyUC.m_handleGreyItem += HandleGreyItems;

            // Runs after the frequency controls exist, and the designer wires the event handlers
            // here. No handler fires yet, because the combos are still empty.
            InitializeComponent();
        }

        /// <summary>
        /// Handle the loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditScheduleDlg_Load(object sender, EventArgs e)
        {
            SetupControls();
            LoadSettings();
            m_bLoadComplete = true;
            // First real sync. It writes the loaded controls back into m_js, sets the enabled
            // state of each panel and fills the description.
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        private void SetupControls()
        {
            // The schedule-type combo stores a FrequencyTypes value in each item.
            // FrequencyTypes.Unknown is used only as the marker for "Recurring"; the actual
            // recurring type comes from comboFrequency.
            comboScheduleType.Items.Add(
                new IntString((int)FrequencyTypes.AutoStart,
                "Start automatically when SQL Server Agent starts"));
            comboScheduleType.Items.Add(
                new IntString((int)FrequencyTypes.OnIdle,
                "Start whenever the CPUs become idle"));
            comboScheduleType.Items.Add(
                new IntString((int)FrequencyTypes.Unknown,
                "Recurring"));
            comboScheduleType.Items.Add(
                new IntString((int)FrequencyTypes.OneTime,
                "One time"));

            // Each frequency item pairs a FrequencyTypes value with its hosting control.
            // comboFrequency_SelectedIndexChanged reads that control to pick what UCPanel shows.
            comboFrequency.Items.Clear();
            comboFrequency.Items.Add(new IntObject((int)FrequencyTypes.Daily, m_dailyUC));
            comboFrequency.Items.Add(new IntObject((int)FrequencyTypes.Weekly, m_weeklyUC));
            comboFrequency.Items.Add(new IntObject((int)FrequencyTypes.Monthly, m_monthlyUC));

            // Only Hour and Minute are offered as the sub-day unit. Selecting index 0 raises the
            // combo's change event, which does nothing because loading is not complete.
            comboDailyRecurType.Items.Add(new IntString((int)FrequencySubDayTypes.Hour, "hour(s)"));
            comboDailyRecurType.Items.Add(new IntString((int)FrequencySubDayTypes.Minute, "minute(s)"));
            comboDailyRecurType.SelectedIndex = 0;
            // 1 is also the designer's MinValue for this editor.
            umeDailyEvery.Value = 1;
        }

        /// <summary>
        /// </summary>
        private void LoadSettings()
        {
            uteName.Text = m_js.Name;
            cbEnabled.Checked = m_js.IsEnabled;

            // Every case except default selects an item in comboFrequency. That selection runs
            // comboFrequency_SelectedIndexChanged, and its SwitchView is not gated by
            // m_bLoadComplete, so a frequency control is placed in UCPanel and loads from m_js
            // even during loading.
            switch (m_js.FrequencyType)
            {
                case FrequencyTypes.AutoStart:
                // Non-recurring types still select Daily, so UCPanel always holds a control and
                // the frequency combo has a valid selection if the user later switches to
                // Recurring.
                case FrequencyTypes.OnIdle:
                    WinFormFunctions.SelectIntString(comboScheduleType, (int)m_js.FrequencyType);
                    WinFormFunctions.SelectIntObject(comboFrequency, (int)FrequencyTypes.Daily);
                    break;
                case FrequencyTypes.OneTime:
                    WinFormFunctions.SelectIntString(comboScheduleType, (int)m_js.FrequencyType);
                    dtOneTimeDate.Value = m_js.ActiveStartDate;
                    // The pickers hold a full DateTime, so the stored time of day is added to the
                    // start date. For example, a time of day of 14:30 gives 14:30 on the start
                    // date.
                    dtOneTimeTime.Value = m_js.ActiveStartDate.Date + m_js.ActiveStartTimeOfDay;
                    WinFormFunctions.SelectIntObject(comboFrequency, (int)FrequencyTypes.Daily);
                    break;
                case FrequencyTypes.Daily:
                case FrequencyTypes.Weekly:
                case FrequencyTypes.Monthly:
                    WinFormFunctions.SelectIntString(comboScheduleType, (int)FrequencyTypes.Unknown);
                    WinFormFunctions.SelectIntObject(comboFrequency, (int)m_js.FrequencyType);
                    break;
                // No frequency item carries MonthlyRelative, so it is shown through the Monthly
                // item and its control.
                case FrequencyTypes.MonthlyRelative:
                    WinFormFunctions.SelectIntString(comboScheduleType, (int)FrequencyTypes.Unknown);
                    WinFormFunctions.SelectIntObject(comboFrequency, (int)FrequencyTypes.Monthly);
                    break;
                default:
                    break;
            }

            //common items
            dtDailyOnceTime.Value = m_js.ActiveStartDate.Date + m_js.ActiveStartTimeOfDay;

            // A Once schedule gets a full-day window for the recurring pickers, from 00:00:00 to
            // 23:59:59 on the start date. That keeps start earlier than end if the user switches
            // to recurring.
            if (m_js.FrequencySubDayType == FrequencySubDayTypes.Once)
            {
                rbDailyOnce.Checked = true;
                dtDailyOnceTime.Value = m_js.ActiveStartDate.Date + m_js.ActiveStartTimeOfDay;
                dtDailyStartTime.Value = m_js.ActiveStartDate.Date.AddSeconds(0);
                dtDailyEndTime.Value = m_js.ActiveStartDate.Date.AddDays(1).AddSeconds(-1);
            }
            else
            {
                rbDailyRecur.Checked = true;
                // An interval of 0 is raised to 1 on m_js itself, to fit the editor's 1 to 9999
                // range.
                if (m_js.FrequencySubDayInterval == 0)
                {
                    m_js.FrequencySubDayInterval = 1;
                }
                umeDailyEvery.Value = m_js.FrequencySubDayInterval;
                WinFormFunctions.SelectIntString(comboDailyRecurType, (int)m_js.FrequencySubDayType);
                dtDailyStartTime.Value = m_js.ActiveStartDate.Date + m_js.ActiveStartTimeOfDay;
                dtDailyEndTime.Value = m_js.ActiveStartDate.Date + m_js.ActiveEndTimeOfDay;
            }

            dtDurationStartDate.Value = m_js.ActiveStartDate.Date + m_js.ActiveStartTimeOfDay;
            // Only a year strictly between 1000 and 3000 counts as a real end date. The year-9999
            // value written by ApplyCalendarChanged for "no end date" fails this test and reads
            // back as No end date.
            if (m_js.ActiveEndDate.Year < 3000 && m_js.ActiveEndDate.Year > 1000)
            {
                dtDurationEndDate.Value = m_js.ActiveEndDate.Date;
                rbEndDate.Checked = true;
            }
            else
            {
                rbNoEndDate.Checked = true;
            }
            uteDescription.Text = CalendarSupportHelpers.JobScheduleToString(m_js);
        }

        /// <summary>
        /// Calendar stuff must be done BEFORE we last save
        /// </summary>
        private void ApplyCalendarChanged()
        {
            // Also reached through HandleGreyItems. Without this guard, loading would copy the
            // controls' default values into m_js.
            if (m_bLoadComplete == false)
            {
                return;
            }
            // The hosted frequency control writes its part of the schedule first, so the general
            // fields below are set on top of it.
            if (m_currentUC != null)
            {
                m_currentUC.SaveSettings();
            }

            // do the single/recurring
            if (WinFormFunctions.SelectedIntString(comboScheduleType).m_iValue == (int)FrequencyTypes.Unknown)
            {
                // For Monthly, FrequencyType is not overwritten. A MonthlyRelative value already
                // in m_js therefore survives instead of being flattened to Monthly.
                if (WinFormFunctions.SelectedIntObject(comboFrequency).m_iValue != (int)FrequencyTypes.Monthly)
                {
                    m_js.FrequencyType = (FrequencyTypes)(WinFormFunctions.SelectedIntObject(comboFrequency).m_iValue);
                }
            }
            else
            {
                // AutoStart, OnIdle and OneTime map straight from the schedule-type item to
                // FrequencyType.
                m_js.FrequencyType = (FrequencyTypes)(WinFormFunctions.SelectedIntString(comboScheduleType).m_iValue);
            }

            // do the specific FrequencyType
            switch (m_js.FrequencyType)
            {
                case FrequencyTypes.OneTime:
                    m_js.ActiveStartDate = dtOneTimeDate.Value;
                    m_js.ActiveStartTimeOfDay = dtOneTimeTime.Value.TimeOfDay;
                    break;
                case FrequencyTypes.Daily:
                case FrequencyTypes.Weekly:
                case FrequencyTypes.Monthly:
                case FrequencyTypes.MonthlyRelative:
                    // The interval is stored even when Once is chosen.
                    m_js.FrequencySubDayInterval = (int)umeDailyEvery.Value;
                    if (rbDailyOnce.Checked)
                    {
                        m_js.FrequencySubDayType = FrequencySubDayTypes.Once;
                        // Subtracting the date keeps only the time of day. For example, a picker
                        // at 14:30 on any date gives a TimeSpan of 14:30:00.
                        m_js.ActiveStartTimeOfDay = dtDailyOnceTime.Value - dtDailyOnceTime.Value.Date;
                    }
                    else // rbDailyRecur.Checked
                    {
                        // The sub-day type comes from comboDailyRecurType, so it is always Hour or
                        // Minute here.
                        m_js.FrequencySubDayType = (FrequencySubDayTypes)(WinFormFunctions.SelectedIntString(comboDailyRecurType).m_iValue);
                        m_js.ActiveStartTimeOfDay = dtDailyStartTime.Value - dtDailyStartTime.Value.Date;
                        m_js.ActiveEndTimeOfDay = dtDailyEndTime.Value - dtDailyEndTime.Value.Date;
                    }
                    break;
                case FrequencyTypes.AutoStart:
                case FrequencyTypes.OnIdle:
                default:
                    break;
            }


            // do the duration sections
            if (m_js.FrequencyType != FrequencyTypes.OneTime)
            {
                m_js.ActiveStartDate = dtDurationStartDate.Value;

                if (rbNoEndDate.Checked)
                {
                    // This year-9999 value is the "no end date" marker that LoadSettings
                    // recognises by its year being 3000 or later.
                    m_js.ActiveEndDate = new DateTime(9999, 12, 31);
                }
                else
                {
                    m_js.ActiveEndDate = dtDurationEndDate.Value;
                }
            }


            // always do the rest
            m_js.IsEnabled = cbEnabled.Checked;
        }

        /// <summary>
        /// Accept all changes.
        /// </summary>
        private void SaveSettings()
        {
            // Rename runs first and Apply last, so every field, the calendar included, is set
            // before the change is committed.
            m_js.Rename(uteName.Text);
            ApplyCalendarChanged();
            m_js.Apply();
        }

        /// <summary>
        /// Called after the form opens and after any control changes.
        /// </summary>
        private void HandleGreyItems()
        {
            if (m_bLoadComplete == false)
            {
                return;
            }

            // Keeps m_js in step with the controls on every change, so the summary built from it
            // at the end shows the current edit.
            ApplyCalendarChanged(); // value is valid

            // one time occurance
            bool bOneTime = false;
            bool bRecurring = false;
            // Only Unknown (Recurring) and OneTime enable a panel. For AutoStart and OnIdle, both
            // panels stay disabled.
            switch (WinFormFunctions.SelectedIntString(comboScheduleType).m_iValue)
            {
                case (int)FrequencyTypes.Unknown:
                    bRecurring = true;
                    break;
                case (int)FrequencyTypes.OneTime:
                    bOneTime = true;
                    break;
            }
            pnOneTime.Enabled = bOneTime;
            pnRecurring.Enabled = bRecurring;

            // daily frequency
            pnDailyRecur.Enabled = rbDailyRecur.Checked;
            dtDailyOnceTime.Enabled = rbDailyOnce.Checked;


            // duration
            dtDurationEndDate.Enabled = rbEndDate.Checked;

            // Both pickers carry the same loaded date, so this compares times of day. For
            // example, 08:00 to 17:00 enables OK and 17:00 to 08:00 disables it. Types other than
            // recurring have no such window.
            bnOK.Enabled = !bRecurring || (dtDailyStartTime.Value < dtDailyEndTime.Value);

            // With Once chosen, the start and end pickers are unused, so the time-window check
            // above no longer applies.
            if (rbDailyOnce.Checked)
            {
                bnOK.Enabled = true;
            }


            uteDescription.Text = CalendarSupportHelpers.JobScheduleToString(m_js);
        }

        /// <summary>
        /// user clicks the OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnOK_Click(object sender, EventArgs e)
        {
            // SaveSettings may throw from Rename or Apply. In that case the DialogResult and Close
            // lines below do not run.
            SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucPanel_SizeChanged(object sender, EventArgs e)
        {
            // The first SizeChanged can arrive from InitializeComponent, before any control is
            // hosted.
            if (m_currentUC == null)
            {
                return;
            }
            try
            {
                // Resize failures are only written to the console and do not stop the dialog.
                m_currentUC.Size = new Size(UCPanel.Size.Width, UCPanel.Size.Height);
            }catch(Exception E)
            {
                Console.WriteLine(E.Message);
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="newUC"></param>
        private void SwitchView(UserControlWithLoadAndSave newUC)
        {
            // Choosing the same frequency again only redraws it. Settings are neither saved nor
            // reloaded.
            if (m_currentUC == newUC)
            {
                m_currentUC.RefreshView(m_currentUC);
                return;
            }
            // A non-empty panel means a control is hosted. It saves into the shared m_js before
            // removal, so the incoming control's LoadSettings below reads the latest values.
            if (UCPanel.Controls.Count > 0)
            {
                m_currentUC.SaveSettings();
                UCPanel.Controls.Remove(m_currentUC);
            }
            UCPanel.Controls.Add(newUC);
            m_currentUC = newUC;
            // The size is set before RefreshView and LoadSettings, so the new control lays out at
            // the panel's size.
            m_currentUC.Size = new Size(UCPanel.Size.Width, UCPanel.Size.Height);
            m_currentUC.RefreshView(m_currentUC);
            m_currentUC.LoadSettings();
        }



        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            IntObject intObj = (IntObject)comboFrequency.SelectedItem;

            // Each item's object is the hosting control placed there by SetupControls. A null
            // object leaves the current view in place.
            var newUC = (UserControlWithLoadAndSave)intObj.m_object;
            if (newUC != null)
            {
                SwitchView(newUC);
            }
            // Runs after SwitchView, so the newly shown control's values are included when m_js is
            // synced.
            HandleGreyItems();
        }

        /// <summary>
        /// one time or recurring
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboScheduleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }


        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbDailyOnce_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbDailyRecur_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnJobsInSchedule_Click(object sender, EventArgs e)
        {
            // The references are enumerated as job GUIDs, and each is resolved to a job name
            // below.
            var refs = m_js.m_jobSchedule.EnumJobReferences();

            JobServer js = null;
            // A schedule can belong to the job server or to a single job. In the second case, the
            // job's own Parent is the JobServer needed for GetJobByID.
            if (m_js.m_jobSchedule.Parent.GetType() == typeof(JobServer))
            {
                js = (JobServer)(m_js.m_jobSchedule.Parent);
            }
            else
            {
                // it was from a job. We will need a path to the server.
                js = ((Job)(m_js.m_jobSchedule.Parent)).Parent;
            }

            var refListNames = new List<string>();
            foreach (Guid jr in refs)
            {
                // GetJobByID is called once per referenced GUID, so the list has one name for each
                // reference.
                refListNames.Add((js.GetJobByID(jr)).Name);
            }
            var infoDlg = new DisplayListDlg(refListNames, "");
            infoDlg.Icon = Resources.SQLjm;
            infoDlg.m_title = "Jobs";
            infoDlg.m_prompt = "Jobs using this schedule:";
            // Shown modally and disposed right after, since it is created fresh on every click.
            infoDlg.ShowDialog();
            infoDlg.Dispose();
        }

        /// <summary>
        /// if there was a schedule you messed up, start over
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnCancel_Click(object sender, EventArgs e)
        {
            // Only the fields are copied back; Apply is not called. The button's DialogResult of
            // Cancel closes the dialog.
            m_js.CopyFields(m_holdJS);
        }



        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbEndDate_CheckedChanged(object sender, EventArgs e)
        {
            // rbNoEndDate has no handler of its own. Checking either radio of the pair changes
            // rbEndDate's Checked state, so this one handler covers both.
            HandleGreyItems();
        }


        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void umeDailyEvery_ValueChanged(object sender, EventArgs e)
        {
            // Value changes from the masked editor go through the same sync, so the summary tracks
            // the interval as it is typed.
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboDailyRecurType_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtDailyStartTime_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtDailyEndTime_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtDailyOnceTime_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtDurationStartDate_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtDurationEndDate_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtOneTimeDate_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtOneTimeTime_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        #region from EditSchedule
        /// <summary>
        /// Used by both CreateNewScheduleDlg and EditScheduleDlg 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose and only if it was
            // created. The base form then disposes its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Used by both CreateNewScheduleDlg and EditScheduleDlg
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditScheduleDlg));
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.bnJobsInSchedule = new Infragistics.Win.Misc.UltraButton();
            this.uteName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.comboScheduleType = new System.Windows.Forms.ComboBox();
            this.cbEnabled = new System.Windows.Forms.CheckBox();
            this.dtOneTimeDate = new System.Windows.Forms.DateTimePicker();
            this.dtOneTimeTime = new System.Windows.Forms.DateTimePicker();
            this.comboFrequency = new System.Windows.Forms.ComboBox();
            this.rbDailyOnce = new System.Windows.Forms.RadioButton();
            this.rbDailyRecur = new System.Windows.Forms.RadioButton();
            this.umeDailyEvery = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.comboDailyRecurType = new System.Windows.Forms.ComboBox();
            this.dtDailyStartTime = new System.Windows.Forms.DateTimePicker();
            this.dtDailyEndTime = new System.Windows.Forms.DateTimePicker();
            this.dtDurationStartDate = new System.Windows.Forms.DateTimePicker();
            this.dtDailyOnceTime = new System.Windows.Forms.DateTimePicker();
            this.rbEndDate = new System.Windows.Forms.RadioButton();
            this.rbNoEndDate = new System.Windows.Forms.RadioButton();
            this.dtDurationEndDate = new System.Windows.Forms.DateTimePicker();
            this.uteDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.bnHelp = new Infragistics.Win.Misc.UltraButton();
            this.bnCancel = new Infragistics.Win.Misc.UltraButton();
            this.bnOK = new Infragistics.Win.Misc.UltraButton();
            this.UCPanel = new DevComponents.DotNetBar.PanelEx();
            this.pnOneTime = new DevComponents.DotNetBar.PanelEx();
            this.nlOneTime = new Utility.Niceline();
            this.pnRecurring = new DevComponents.DotNetBar.PanelEx();
            this.pnDailyRecur = new DevComponents.DotNetBar.PanelEx();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.nlFrequency = new Utility.Niceline();
            this.nlDailyFrequency = new Utility.Niceline();
            this.nlDuration = new Utility.Niceline();
            this.nlSummary = new Utility.Niceline();
            ((System.ComponentModel.ISupportInitialize)(this.uteName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteDescription)).BeginInit();
            this.pnOneTime.SuspendLayout();
            this.pnRecurring.SuspendLayout();
            this.pnDailyRecur.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(5, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "&Name:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(5, 49);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(79, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "&Schedule type:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(19, 30);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(43, 14);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "Occu&rs:";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(19, 298);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel6.TabIndex = 7;
            this.ultraLabel6.Text = "Start &date:";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(15, 31);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel7.TabIndex = 6;
            this.ultraLabel7.Text = "&Date:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(327, 31);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(33, 14);
            this.ultraLabel8.TabIndex = 7;
            this.ultraLabel8.Text = "&Time:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(227, 11);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(59, 14);
            this.ultraLabel9.TabIndex = 2;
            this.ultraLabel9.Text = "S&tarting at:";
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(227, 37);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel10.TabIndex = 4;
            this.ultraLabel10.Text = "Endin&g at:";
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(18, 501);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(61, 14);
            this.ultraLabel11.TabIndex = 10;
            this.ultraLabel11.Text = "Descri&ption";
            // 
            // bnJobsInSchedule
            // 
            this.bnJobsInSchedule.Location = new System.Drawing.Point(486, 9);
            this.bnJobsInSchedule.Name = "bnJobsInSchedule";
            this.bnJobsInSchedule.Size = new System.Drawing.Size(135, 23);
            this.bnJobsInSchedule.TabIndex = 1;
            this.bnJobsInSchedule.Text = "&Jobs in Schedule";
            this.bnJobsInSchedule.Click += new System.EventHandler(this.bnJobsInSchedule_Click);
            // 
            // uteName
            // 
            this.uteName.Location = new System.Drawing.Point(115, 9);
            this.uteName.Name = "uteName";
            this.uteName.Size = new System.Drawing.Size(365, 21);
            this.uteName.TabIndex = 0;
            // 
            // comboScheduleType
            // 
            this.comboScheduleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboScheduleType.FormattingEnabled = true;
            this.comboScheduleType.Location = new System.Drawing.Point(115, 41);
            this.comboScheduleType.Name = "comboScheduleType";
            this.comboScheduleType.Size = new System.Drawing.Size(365, 21);
            this.comboScheduleType.TabIndex = 2;
            this.comboScheduleType.SelectedIndexChanged += new System.EventHandler(this.comboScheduleType_SelectedIndexChanged);
            // 
            // cbEnabled
            // 
            this.cbEnabled.AutoSize = true;
            this.cbEnabled.Location = new System.Drawing.Point(486, 43);
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.Size = new System.Drawing.Size(65, 17);
            this.cbEnabled.TabIndex = 3;
            this.cbEnabled.Text = "Ena&bled";
            this.cbEnabled.UseVisualStyleBackColor = true;
            // 
            // dtOneTimeDate
            // 
            this.dtOneTimeDate.Location = new System.Drawing.Point(117, 28);
            this.dtOneTimeDate.Name = "dtOneTimeDate";
            this.dtOneTimeDate.Size = new System.Drawing.Size(185, 20);
            this.dtOneTimeDate.TabIndex = 0;
            this.dtOneTimeDate.ValueChanged += new System.EventHandler(this.dtOneTimeDate_ValueChanged);
            // 
            // dtOneTimeTime
            // 
            this.dtOneTimeTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtOneTimeTime.Location = new System.Drawing.Point(366, 28);
            this.dtOneTimeTime.Name = "dtOneTimeTime";
            this.dtOneTimeTime.ShowUpDown = true;
            this.dtOneTimeTime.Size = new System.Drawing.Size(101, 20);
            this.dtOneTimeTime.TabIndex = 1;
            this.dtOneTimeTime.ValueChanged += new System.EventHandler(this.dtOneTimeTime_ValueChanged);
            // 
            // comboFrequency
            // 
            this.comboFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFrequency.FormattingEnabled = true;
            this.comboFrequency.Location = new System.Drawing.Point(116, 23);
            this.comboFrequency.Name = "comboFrequency";
            this.comboFrequency.Size = new System.Drawing.Size(185, 21);
            this.comboFrequency.TabIndex = 0;
            this.comboFrequency.SelectedIndexChanged += new System.EventHandler(this.comboFrequency_SelectedIndexChanged);
            // 
            // rbDailyOnce
            // 
            this.rbDailyOnce.AutoSize = true;
            this.rbDailyOnce.Checked = true;
            this.rbDailyOnce.Location = new System.Drawing.Point(19, 178);
            this.rbDailyOnce.Name = "rbDailyOnce";
            this.rbDailyOnce.Size = new System.Drawing.Size(101, 17);
            this.rbDailyOnce.TabIndex = 2;
            this.rbDailyOnce.TabStop = true;
            this.rbDailyOnce.Text = "Occurs once &at:";
            this.rbDailyOnce.UseVisualStyleBackColor = true;
            this.rbDailyOnce.CheckedChanged += new System.EventHandler(this.rbDailyOnce_CheckedChanged);
            // 
            // rbDailyRecur
            // 
            this.rbDailyRecur.AutoSize = true;
            this.rbDailyRecur.Location = new System.Drawing.Point(19, 203);
            this.rbDailyRecur.Name = "rbDailyRecur";
            this.rbDailyRecur.Size = new System.Drawing.Size(91, 17);
            this.rbDailyRecur.TabIndex = 4;
            this.rbDailyRecur.Text = "&Occurs every:";
            this.rbDailyRecur.UseVisualStyleBackColor = true;
            this.rbDailyRecur.CheckedChanged += new System.EventHandler(this.rbDailyRecur_CheckedChanged);
            // 
            // umeDailyEvery
            // 
            this.umeDailyEvery.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.umeDailyEvery.Location = new System.Drawing.Point(11, 8);
            this.umeDailyEvery.MaxValue = ((short)(9999));
            this.umeDailyEvery.MinValue = ((short)(1));
            this.umeDailyEvery.Name = "umeDailyEvery";
            this.umeDailyEvery.PromptChar = ' ';
            this.umeDailyEvery.Size = new System.Drawing.Size(100, 20);
            this.umeDailyEvery.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
            this.umeDailyEvery.TabIndex = 0;
            this.umeDailyEvery.Text = "1";
            this.umeDailyEvery.ValueChanged += new System.EventHandler(this.umeDailyEvery_ValueChanged);
            // 
            // comboDailyRecurType
            // 
            this.comboDailyRecurType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDailyRecurType.FormattingEnabled = true;
            this.comboDailyRecurType.Location = new System.Drawing.Point(114, 8);
            this.comboDailyRecurType.Name = "comboDailyRecurType";
            this.comboDailyRecurType.Size = new System.Drawing.Size(98, 21);
            this.comboDailyRecurType.TabIndex = 1;
            this.comboDailyRecurType.SelectedIndexChanged += new System.EventHandler(this.comboDailyRecurType_SelectedIndexChanged);
            // 
            // dtDailyStartTime
            // 
            this.dtDailyStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtDailyStartTime.Location = new System.Drawing.Point(292, 9);
            this.dtDailyStartTime.Name = "dtDailyStartTime";
            this.dtDailyStartTime.ShowUpDown = true;
            this.dtDailyStartTime.Size = new System.Drawing.Size(101, 20);
            this.dtDailyStartTime.TabIndex = 3;
            this.dtDailyStartTime.ValueChanged += new System.EventHandler(this.dtDailyStartTime_ValueChanged);
            // 
            // dtDailyEndTime
            // 
            this.dtDailyEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtDailyEndTime.Location = new System.Drawing.Point(292, 34);
            this.dtDailyEndTime.Name = "dtDailyEndTime";
            this.dtDailyEndTime.ShowUpDown = true;
            this.dtDailyEndTime.Size = new System.Drawing.Size(101, 20);
            this.dtDailyEndTime.TabIndex = 5;
            this.dtDailyEndTime.ValueChanged += new System.EventHandler(this.dtDailyEndTime_ValueChanged);
            // 
            // dtDurationStartDate
            // 
            this.dtDurationStartDate.Location = new System.Drawing.Point(116, 295);
            this.dtDurationStartDate.Name = "dtDurationStartDate";
            this.dtDurationStartDate.Size = new System.Drawing.Size(185, 20);
            this.dtDurationStartDate.TabIndex = 6;
            this.dtDurationStartDate.ValueChanged += new System.EventHandler(this.dtDurationStartDate_ValueChanged);
            // 
            // dtDailyOnceTime
            // 
            this.dtDailyOnceTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtDailyOnceTime.Location = new System.Drawing.Point(121, 178);
            this.dtDailyOnceTime.Name = "dtDailyOnceTime";
            this.dtDailyOnceTime.ShowUpDown = true;
            this.dtDailyOnceTime.Size = new System.Drawing.Size(101, 20);
            this.dtDailyOnceTime.TabIndex = 3;
            this.dtDailyOnceTime.ValueChanged += new System.EventHandler(this.dtDailyOnceTime_ValueChanged);
            // 
            // rbEndDate
            // 
            this.rbEndDate.AutoSize = true;
            this.rbEndDate.Location = new System.Drawing.Point(3, 4);
            this.rbEndDate.Name = "rbEndDate";
            this.rbEndDate.Size = new System.Drawing.Size(71, 17);
            this.rbEndDate.TabIndex = 0;
            this.rbEndDate.Text = "&End date:";
            this.rbEndDate.UseVisualStyleBackColor = true;
            this.rbEndDate.CheckedChanged += new System.EventHandler(this.rbEndDate_CheckedChanged);
            // 
            // rbNoEndDate
            // 
            this.rbNoEndDate.AutoSize = true;
            this.rbNoEndDate.Location = new System.Drawing.Point(3, 30);
            this.rbNoEndDate.Name = "rbNoEndDate";
            this.rbNoEndDate.Size = new System.Drawing.Size(87, 17);
            this.rbNoEndDate.TabIndex = 2;
            this.rbNoEndDate.Text = "N&o end date:";
            this.rbNoEndDate.UseVisualStyleBackColor = true;
            // 
            // dtDurationEndDate
            // 
            this.dtDurationEndDate.Location = new System.Drawing.Point(80, 2);
            this.dtDurationEndDate.Name = "dtDurationEndDate";
            this.dtDurationEndDate.Size = new System.Drawing.Size(185, 20);
            this.dtDurationEndDate.TabIndex = 1;
            this.dtDurationEndDate.ValueChanged += new System.EventHandler(this.dtDurationEndDate_ValueChanged);
            // 
            // uteDescription
            // 
            this.uteDescription.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.uteDescription.Location = new System.Drawing.Point(85, 501);
            this.uteDescription.Multiline = true;
            this.uteDescription.Name = "uteDescription";
            this.uteDescription.ReadOnly = true;
            this.uteDescription.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.uteDescription.Size = new System.Drawing.Size(514, 59);
            this.uteDescription.TabIndex = 43;
            this.uteDescription.TabStop = false;
            // 
            // bnHelp
            // 
            this.bnHelp.Location = new System.Drawing.Point(524, 581);
            this.bnHelp.Name = "bnHelp";
            this.bnHelp.Size = new System.Drawing.Size(75, 23);
            this.bnHelp.TabIndex = 8;
            this.bnHelp.Text = "Help";
            // 
            // bnCancel
            // 
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Location = new System.Drawing.Point(443, 581);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 7;
            this.bnCancel.Text = "Cancel";
            this.bnCancel.Click += new System.EventHandler(this.bnCancel_Click);
            // 
            // bnOK
            // 
            this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bnOK.Location = new System.Drawing.Point(364, 581);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(75, 23);
            this.bnOK.TabIndex = 6;
            this.bnOK.Text = "OK";
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // UCPanel
            // 
            this.UCPanel.CanvasColor = System.Drawing.Color.Transparent;
            this.UCPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.UCPanel.Location = new System.Drawing.Point(44, 50);
            this.UCPanel.Name = "UCPanel";
            this.UCPanel.Size = new System.Drawing.Size(556, 98);
            this.UCPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.UCPanel.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.UCPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.UCPanel.Style.GradientAngle = 90;
            this.UCPanel.TabIndex = 1;
            this.UCPanel.SizeChanged += new System.EventHandler(this.ucPanel_SizeChanged);
            // 
            // pnOneTime
            // 
            this.pnOneTime.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnOneTime.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.pnOneTime.Controls.Add(this.dtOneTimeDate);
            this.pnOneTime.Controls.Add(this.ultraLabel7);
            this.pnOneTime.Controls.Add(this.ultraLabel8);
            this.pnOneTime.Controls.Add(this.nlOneTime);
            this.pnOneTime.Controls.Add(this.dtOneTimeTime);
            this.pnOneTime.Location = new System.Drawing.Point(5, 66);
            this.pnOneTime.Name = "pnOneTime";
            this.pnOneTime.Size = new System.Drawing.Size(608, 60);
            // 
            // 
            // 
            this.pnOneTime.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnOneTime.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.pnOneTime.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnOneTime.Style.GradientAngle = 90;
            this.pnOneTime.StyleMouseDown.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.pnOneTime.StyleMouseDown.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.pnOneTime.StyleMouseOver.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.pnOneTime.StyleMouseOver.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.pnOneTime.TabIndex = 4;
            // 
            // nlOneTime
            // 
            this.nlOneTime.Caption = "One-time occurrence";
            this.nlOneTime.CaptionMarginSpace = 0;
            this.nlOneTime.Location = new System.Drawing.Point(7, 5);
            this.nlOneTime.Name = "nlOneTime";
            this.nlOneTime.Size = new System.Drawing.Size(594, 15);
            this.nlOneTime.TabIndex = 0;
            // 
            // pnRecurring
            // 
            this.pnRecurring.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnRecurring.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.pnRecurring.Controls.Add(this.pnDailyRecur);
            this.pnRecurring.Controls.Add(this.panelEx1);
            this.pnRecurring.Controls.Add(this.rbDailyOnce);
            this.pnRecurring.Controls.Add(this.ultraLabel3);
            this.pnRecurring.Controls.Add(this.UCPanel);
            this.pnRecurring.Controls.Add(this.ultraLabel6);
            this.pnRecurring.Controls.Add(this.nlFrequency);
            this.pnRecurring.Controls.Add(this.nlDailyFrequency);
            this.pnRecurring.Controls.Add(this.nlDuration);
            this.pnRecurring.Controls.Add(this.comboFrequency);
            this.pnRecurring.Controls.Add(this.rbDailyRecur);
            this.pnRecurring.Controls.Add(this.dtDailyOnceTime);
            this.pnRecurring.Controls.Add(this.dtDurationStartDate);
            this.pnRecurring.Location = new System.Drawing.Point(5, 132);
            this.pnRecurring.Name = "pnRecurring";
            this.pnRecurring.Size = new System.Drawing.Size(608, 346);
            // 
            // 
            // 
            this.pnRecurring.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnRecurring.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.pnRecurring.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnRecurring.Style.GradientAngle = 90;
            this.pnRecurring.TabIndex = 5;
            // 
            // pnDailyRecur
            // 
            this.pnDailyRecur.CanvasColor = System.Drawing.Color.Transparent;
            this.pnDailyRecur.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.pnDailyRecur.Controls.Add(this.ultraLabel9);
            this.pnDailyRecur.Controls.Add(this.dtDailyStartTime);
            this.pnDailyRecur.Controls.Add(this.dtDailyEndTime);
            this.pnDailyRecur.Controls.Add(this.comboDailyRecurType);
            this.pnDailyRecur.Controls.Add(this.umeDailyEvery);
            this.pnDailyRecur.Controls.Add(this.ultraLabel10);
            this.pnDailyRecur.Location = new System.Drawing.Point(110, 201);
            this.pnDailyRecur.Name = "pnDailyRecur";
            this.pnDailyRecur.Size = new System.Drawing.Size(411, 59);
            // 
            // 
            // 
            this.pnDailyRecur.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnDailyRecur.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.pnDailyRecur.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnDailyRecur.Style.GradientAngle = 90;
            this.pnDailyRecur.TabIndex = 5;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.Color.Transparent;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.panelEx1.Controls.Add(this.rbEndDate);
            this.panelEx1.Controls.Add(this.rbNoEndDate);
            this.panelEx1.Controls.Add(this.dtDurationEndDate);
            this.panelEx1.Location = new System.Drawing.Point(307, 292);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(292, 51);
            // 
            // 
            // 
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 7;
            // 
            // nlFrequency
            // 
            this.nlFrequency.Caption = "Frequency";
            this.nlFrequency.CaptionMarginSpace = 0;
            this.nlFrequency.Location = new System.Drawing.Point(6, 7);
            this.nlFrequency.Name = "nlFrequency";
            this.nlFrequency.Size = new System.Drawing.Size(594, 15);
            this.nlFrequency.TabIndex = 0;
            // 
            // nlDailyFrequency
            // 
            this.nlDailyFrequency.Caption = "Daily frequency";
            this.nlDailyFrequency.CaptionMarginSpace = 0;
            this.nlDailyFrequency.Location = new System.Drawing.Point(6, 154);
            this.nlDailyFrequency.Name = "nlDailyFrequency";
            this.nlDailyFrequency.Size = new System.Drawing.Size(594, 15);
            this.nlDailyFrequency.TabIndex = 1;
            // 
            // nlDuration
            // 
            this.nlDuration.Caption = "Duration";
            this.nlDuration.CaptionMarginSpace = 0;
            this.nlDuration.Location = new System.Drawing.Point(6, 278);
            this.nlDuration.Name = "nlDuration";
            this.nlDuration.Size = new System.Drawing.Size(594, 15);
            this.nlDuration.TabIndex = 6;
            // 
            // nlSummary
            // 
            this.nlSummary.Caption = "Summary";
            this.nlSummary.CaptionMarginSpace = 0;
            this.nlSummary.Location = new System.Drawing.Point(5, 483);
            this.nlSummary.Name = "nlSummary";
            this.nlSummary.Size = new System.Drawing.Size(594, 15);
            this.nlSummary.TabIndex = 16;
            // 
            // EditScheduleDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.ClientSize = new System.Drawing.Size(626, 610);
            this.Controls.Add(this.pnRecurring);
            this.Controls.Add(this.pnOneTime);
            this.Controls.Add(this.bnOK);
            this.Controls.Add(this.bnCancel);
            this.Controls.Add(this.bnHelp);
            this.Controls.Add(this.uteDescription);
            this.Controls.Add(this.cbEnabled);
            this.Controls.Add(this.comboScheduleType);
            this.Controls.Add(this.uteName);
            this.Controls.Add(this.nlSummary);
            this.Controls.Add(this.bnJobsInSchedule);
            this.Controls.Add(this.ultraLabel11);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditScheduleDlg";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Job Schedule Properties";
            this.Load += new System.EventHandler(this.EditScheduleDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteDescription)).EndInit();
            this.pnOneTime.ResumeLayout(false);
            this.pnOneTime.PerformLayout();
            this.pnRecurring.ResumeLayout(false);
            this.pnRecurring.PerformLayout();
            this.pnDailyRecur.ResumeLayout(false);
            this.pnDailyRecur.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Generated Controls
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraButton bnJobsInSchedule;
        /// <summary>
        /// Caption separator lines that split the dialog into the one-time, frequency, daily,
        /// duration and summary sections.
        /// </summary>
        private Niceline nlOneTime;

        private Niceline nlFrequency;
        private Niceline nlDailyFrequency;

        private Niceline nlDuration;
        private Niceline nlSummary;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteName;
        private System.Windows.Forms.ComboBox comboScheduleType;
        private System.Windows.Forms.CheckBox cbEnabled;
        private System.Windows.Forms.DateTimePicker dtOneTimeDate;
        private System.Windows.Forms.DateTimePicker dtOneTimeTime;
        private System.Windows.Forms.ComboBox comboFrequency;
        private System.Windows.Forms.RadioButton rbDailyOnce;
        private System.Windows.Forms.RadioButton rbDailyRecur;
        /// <summary>
        /// Bounded to 1 to 9999 in InitializeComponent, and LoadSettings lifts a stored 0 to fit.
        /// </summary>
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeDailyEvery;
        private System.Windows.Forms.ComboBox comboDailyRecurType;
        private System.Windows.Forms.DateTimePicker dtDailyStartTime;
        private System.Windows.Forms.DateTimePicker dtDailyEndTime;
        private System.Windows.Forms.DateTimePicker dtDurationStartDate;
        private System.Windows.Forms.DateTimePicker dtDailyOnceTime;
        private System.Windows.Forms.RadioButton rbEndDate;
        private System.Windows.Forms.RadioButton rbNoEndDate;
        private System.Windows.Forms.DateTimePicker dtDurationEndDate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteDescription;
        private Infragistics.Win.Misc.UltraButton bnHelp;
        private Infragistics.Win.Misc.UltraButton bnCancel;
        private Infragistics.Win.Misc.UltraButton bnOK;
        /// <summary>
        /// Holds at most one frequency control at a time, placed by SwitchView and resized by
        /// ucPanel_SizeChanged.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx UCPanel;
        /// <summary>
        /// Enabled by HandleGreyItems only when One time is the selected schedule type.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx pnOneTime;
        /// <summary>
        /// Enabled by HandleGreyItems only for Recurring. It contains the frequency, daily and
        /// duration controls.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx pnRecurring;
        /// <summary>
        /// Groups the end-date radios with their picker, so the two radios act as one exclusive
        /// pair.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx panelEx1;
        /// <summary>
        /// Enabled only while rbDailyRecur is checked.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx pnDailyRecur;
        /// <summary>
        /// Checked for null in Dispose before it is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
        #endregion
    }
}
