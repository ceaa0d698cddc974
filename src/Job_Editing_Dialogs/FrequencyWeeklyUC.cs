/*
 * Maps an SMO job schedule to a weekly editor and back. It has a week count and one check box per
 * weekday, and each box corresponds to one bit of the schedule's FrequencyInterval. LoadSettings
 * tests each day's bit to set the boxes. SaveSettings rebuilds the whole mask from the boxes and
 * writes it, with the recurrence factor, into the shared schedule.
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
    /// <summary>
    /// User Control for getting Weekly Job Schadule types.
    /// </summary>
    public partial class FrequencyWeeklyUC : UserControlWithLoadAndSave
    {
        public FrequencyWeeklyUC(ControlledJobSchedule js)
        {
            m_js = js;
            InitializeComponent();
        }
        /// <summary>
        /// Schedule shared with the caller: LoadSettings may write to it, and SaveSettings
        /// overwrites its interval and recurrence factor.
        /// </summary>
        private ControlledJobSchedule m_js;

        /// <summary>
        /// ToString method override.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Weekly";
        }

        /// <summary>
        /// Load Settings
        /// </summary>
        public override void LoadSettings()
        {
            // Writes to the schedule itself, so a zero factor becomes 1 and the week editor gets a
            // value inside its 1..2000 range.
            if (m_js.FrequencyRecurrenceFactor == 0) m_js.FrequencyRecurrenceFactor = 1;

            // Each box tests one SMO WeekDays bit. For example, an interval of 42 (2+8+32) checks
            // Monday, Wednesday and Friday.
            cbMonday.Checked = (m_js.FrequencyInterval & (int)WeekDays.Monday) > 0;
            cbTuesday.Checked = (m_js.FrequencyInterval & (int)WeekDays.Tuesday) > 0;
            cbWednesday.Checked = (m_js.FrequencyInterval & (int)WeekDays.Wednesday) > 0;
            cbThursday.Checked = (m_js.FrequencyInterval & (int)WeekDays.Thursday) > 0;
            cbFriday.Checked = (m_js.FrequencyInterval & (int)WeekDays.Friday) > 0;
            cbSaturday.Checked = (m_js.FrequencyInterval & (int)WeekDays.Saturday) > 0;
            cbSunday.Checked = (m_js.FrequencyInterval & (int)WeekDays.Sunday) > 0;

            if (m_js.FrequencyRecurrenceFactor == 1)
            {
                this.umeRecursWeeks.Value = 1;
            }
            else
            {
                umeRecursWeeks.Value = m_js.FrequencyRecurrenceFactor;
            }

            this.HandleGreyItems();
        }

        /// <summary>
        /// Save Settings
        /// </summary>
        public override void SaveSettings()
        {
            try
            {
                m_js.FrequencyRecurrenceFactor = (int)umeRecursWeeks.Value;
                // The mask starts at 1, which is the Sunday bit in SMO's WeekDays, and the checked
                // days below are OR-ed into it.
                m_js.FrequencyInterval = 1;

                if (cbMonday.Checked) m_js.FrequencyInterval |= (int)WeekDays.Monday;
                if (cbTuesday.Checked) m_js.FrequencyInterval |= (int)WeekDays.Tuesday;
                if (cbWednesday.Checked) m_js.FrequencyInterval |= (int)WeekDays.Wednesday;
                if (cbThursday.Checked) m_js.FrequencyInterval |= (int)WeekDays.Thursday;
                if (cbFriday.Checked) m_js.FrequencyInterval |= (int)WeekDays.Friday;
                if (cbSaturday.Checked) m_js.FrequencyInterval |= (int)WeekDays.Saturday;

                // The Sunday bit is already set from the starting value: a checked box keeps it,
                // and XOR clears it otherwise. For example, with only Monday checked, 1|2 gives 3,
                // then XOR 1 gives 2.
                if (cbSunday.Checked)
                {
                    m_js.FrequencyInterval |= (int)WeekDays.Sunday;
                }
                else
                {
                    m_js.FrequencyInterval ^= (int)WeekDays.Sunday;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failure can leave the recurrence
                // factor updated but the day mask only partly built.
                SQLjmLog.Log.Error(ex);
            }
        }

        /// <summary>
        /// Every change handler here calls the inherited HandleGreyItems, since this class does not
        /// override it.
        /// </summary>
        private void umeRecursWeeks_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void cbMonday_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void cbWednesday_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void cbFriday_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void cbSaturday_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void cbTuesday_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void cbThursday_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void cbSunday_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }
    }
}
