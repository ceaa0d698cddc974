/*
 * Maps one SMO job schedule to a monthly frequency editor and back, in one of two modes: a fixed
 * day of the month ("Day") or a relative weekday such as "second Friday" ("The"). The two radio
 * buttons choose the mode and each one enables its own panel of inputs. The Load event fills the
 * two relative combo boxes. LoadSettings must run after that, because it selects items by index
 * and by value in those lists. LoadSettings copies schedule values into the controls, and
 * SaveSettings writes the active mode's values back into the same shared schedule object.
 */
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;

//SQLjm

//Utility
using Utility;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
    public partial class FrequencyMonthlyUC : UserControlWithLoadAndSave
    {
        #region - Private Members -

        /// <summary>
        /// Schedule shared with the caller: LoadSettings reads it and may also write to it, and
        /// SaveSettings writes the user's choices into it.
        /// </summary>
        private ControlledJobSchedule m_js;
        #endregion - Private Members -

        #region ---------------------- Methods ----------------------

        public FrequencyMonthlyUC(ControlledJobSchedule js)
        {
            m_js = js;
            InitializeComponent();
        }

        /// <summary>
        /// ToString method
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Monthly";
        }

        /// <summary>
        /// Loads the GUI.
        /// </summary>
        public override void LoadSettings()
        {
            // Writes to the schedule itself before anything is shown, so a zero interval becomes
            // 1. In Day mode that keeps the day editor inside its 1..31 range, and in relative
            // mode it selects the item with value 1 (Sunday).
            if (m_js.FrequencyInterval == 0) m_js.FrequencyInterval = 1;

            // Any frequency type other than Monthly falls into the relative branch, not only
            // MonthlyRelative.
            if (m_js.FrequencyType == FrequencyTypes.Monthly)
            {
                // Checking the button raises rbDay_CheckedChanged, which refreshes the panels, but
                // only if the checked state actually changes.
                rbDay.Checked = true;

                umeMonthCount.Value = m_js.FrequencyRecurrenceFactor;
                umeDayNumber.Value = m_js.FrequencyInterval;

                // Index 0 must exist, so the Load handler must already have filled the combos; on
                // an empty combo this assignment throws.
                comboRelative.SelectedIndex = 0; //Defaults
                comboRelativeDay.SelectedIndex = 0;
            }
            else
            {
                // The CheckedChanged handler runs HandleGreyItems here, which picks index 0 in any
                // combo with no selection; the next lines then replace that default with the saved
                // values.
                rbThe.Checked = true;

                // Set relative interval
                WinFormFunctions.SelectIntString(comboRelative, (int)m_js.FrequencyRelativeInterval);
                // Matches by stored value, not list position: an interval of 2 selects "Monday",
                // though Monday sits at index 0.
                WinFormFunctions.SelectIntString(comboRelativeDay, m_js.FrequencyInterval);
                umeRelativeMonthCount.Value = m_js.FrequencyRecurrenceFactor;
            }

            // Called directly because CheckedChanged does not fire when the radio button was
            // already in the requested state.
            HandleGreyItems();
        }

        /// <summary>
        /// Saves changes made to the GUI to the ControlledJobSchedule Parent.
        /// </summary>
        public override void SaveSettings()
        {
            try
            {
                if (rbDay.Checked)
                {
                    // Day mode stores the absolute day number in FrequencyInterval and marks the
                    // relative part Unused.
                    m_js.FrequencyRelativeInterval = FrequencyRelativeIntervals.Unused;
                    m_js.FrequencyRecurrenceFactor = (int)umeMonthCount.Value;
                    m_js.FrequencyInterval = (int)umeDayNumber.Value;
                    m_js.FrequencyType = FrequencyTypes.Monthly;
                }
                else
                {
                    // For example, "second", "Friday" and 3 months give relative interval Second,
                    // interval 6 and recurrence factor 3.
                    m_js.FrequencyRelativeInterval = (FrequencyRelativeIntervals)WinFormFunctions.SelectedIntString(comboRelative).m_iValue;
                    m_js.FrequencyInterval = WinFormFunctions.SelectedIntString(comboRelativeDay).m_iValue ;
                    m_js.FrequencyRecurrenceFactor = (int)umeRelativeMonthCount.Value;
                    m_js.FrequencyType = FrequencyTypes.MonthlyRelative;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so fields assigned before the failure
                // keep their new values.
                SQLjmLog.Log.Error(ex);
            }
        } 

        /// <summary>
        /// Greys out and ungreys controls based on which options are selected.
        /// </summary>
        public override void HandleGreyItems()
        {
            // The radio buttons share one container and are mutually exclusive, so exactly one
            // panel is enabled once either is checked.
            this.pnDay.Enabled = rbDay.Checked;
            this.pnThe.Enabled = rbThe.Checked;

            if (this.rbThe.Checked)
            {
                // Check for null items.
                if (this.comboRelative.SelectedItem == null) this.comboRelative.SelectedIndex = 0;
                // Setting SelectedIndex raises SelectedIndexChanged, which re-enters this method;
                // on that pass both combos have a selection, so the recursion stops.
                if (this.comboRelativeDay.SelectedItem == null) this.comboRelativeDay.SelectedIndex = 0;
            }

            base.HandleGreyItems();
        }

        #endregion ---------------------- Methods ----------------------

        #region ---------------------- Events ----------------------

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrequencyMonthlyUC_Load(object sender, EventArgs e)
        {
            // Load the relative combo boxes.
            comboRelative.Items.Add(new IntString((int)FrequencyRelativeIntervals.First, "first"));
            comboRelative.Items.Add(new IntString((int)FrequencyRelativeIntervals.Second, "second"));
            comboRelative.Items.Add(new IntString((int)FrequencyRelativeIntervals.Third, "third"));
            comboRelative.Items.Add(new IntString((int)FrequencyRelativeIntervals.Fourth, "fourth"));
            comboRelative.Items.Add(new IntString((int)FrequencyRelativeIntervals.Last, "last"));

            // Monday is listed first, so the index-0 default is Monday, while Sunday has value 1;
            // the values 8, 9 and 10 cover any day, weekdays and weekend days.
            comboRelativeDay.Items.Add(new IntString(2, "Monday"));
            comboRelativeDay.Items.Add(new IntString(3, "Tuesday"));
            comboRelativeDay.Items.Add(new IntString(4, "Wednesday"));
            comboRelativeDay.Items.Add(new IntString(5, "Thursday"));
            comboRelativeDay.Items.Add(new IntString(6, "Friday"));
            comboRelativeDay.Items.Add(new IntString(7, "Saturday"));
            comboRelativeDay.Items.Add(new IntString(1, "Sunday"));
            comboRelativeDay.Items.Add(new IntString(8, "day"));
            comboRelativeDay.Items.Add(new IntString(9, "week day"));
            comboRelativeDay.Items.Add(new IntString(10, "week end day"));
        }

        /// <summary>
        /// CheckChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbDay_CheckedChanged(object sender, EventArgs e)
        {
            // Each input's change handler only re-runs HandleGreyItems, so the enabled panels and
            // default selections follow every edit.
            HandleGreyItems();
        }

        /// <summary>
        /// CheckChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbThe_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void umeDayNumber_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void umeMonthCount_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// SelectedIndexChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboRelative_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        /// <summary>
        /// SelectedIndexChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboRelativeDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void umeRelativeMonthCount_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        #endregion ---------------------- Events ----------------------
    }
}
