using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;

//Utility
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
    /// <summary>
    /// User Control for getting Daily Job Schedule types: runs every N days.
    /// </summary>
    public partial class FrequencyDailyUC : UserControlWithLoadAndSave
    {
        /// <summary>
        /// Shared schedule object, read on load and changed in place on save.
        /// </summary>
        private ControlledJobSchedule m_js;

        public FrequencyDailyUC(ControlledJobSchedule js)
        {
            m_js = js;
            InitializeComponent();
        }

        public override string ToString()
        {
            return "Daily";
        }

        public override void LoadSettings()
        {
            // For a daily schedule FrequencyInterval is the number of days between runs. Any other
            // type keeps something else there (a day mask, a day of the month), so it starts at 1.
            int days = (m_js.FrequencyType == FrequencyTypes.Daily) ? m_js.FrequencyInterval : 1;
            nudDays.Value = Math.Max(nudDays.Minimum, Math.Min(nudDays.Maximum, days));
            HandleGreyItems();
        }

        public override void SaveSettings()
        {
            try
            {
                m_js.FrequencyInterval = (int)nudDays.Value;
                // Not used by daily schedules.
                m_js.FrequencyRecurrenceFactor = 0;
            }
            catch (Exception ex)
            {
                SQLjmLog.Log.Error(ex);
            }
        }

        private void nudDays_ValueChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }
    }
}
