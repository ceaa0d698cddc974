/*
 * Shows an SQL Server Agent operator's name, enabled flag, notification addresses and pager
 * schedule, and writes edits back to it. LoadSettings copies the operator's properties into the
 * controls, and SaveSettings copies them back onto the same object. Pager days are stored as bit
 * flags, and pager times as time-of-day spans shown in time-only pickers. HandleGreyItems enables
 * each pair of time pickers only when one of its days is checked. It runs on Load and after every
 * day checkbox change.
 */
using System;
using System.Windows.Forms;
using Utility;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SQLjm.Job_Editing_Dialogs
{
    public partial class EditOperatorGeneralUC : Utility.UserControlWithLoadAndSave
    {
        /// <summary>
        /// The operator passed to the constructor; LoadSettings reads it and SaveSettings assigns
        /// its properties in place.
        /// </summary>
        private Operator m_operator;
        
        public EditOperatorGeneralUC(Operator o)
        {
            m_operator = o;
            InitializeComponent();
        }

        public override string ToString()
        {
            return "General";
        }

        public override void LoadSettings()
        {
            uceEnabled.Checked = m_operator.Enabled;
            uteName.Text = m_operator.Name;
            uteEmail.Text = m_operator.EmailAddress;
            uteNetSend.Text = m_operator.NetSendAddress;
            utePager.Text = m_operator.PagerAddress;
            
            // Each box is checked when its flag bit is set. For example, PagerDays of
            // Monday|Friday checks only those two boxes. Every Checked assignment that changes a
            // box fires its CheckedChanged handler, so the picker enabling is recomputed as the
            // days load.
            uceMonday.Checked    = ((m_operator.PagerDays & WeekDays.Monday   ) > 0);
            uceTuesday.Checked   = ((m_operator.PagerDays & WeekDays.Tuesday  ) > 0);
            uceWednesday.Checked = ((m_operator.PagerDays & WeekDays.Wednesday) > 0);
            uceThursday.Checked  = ((m_operator.PagerDays & WeekDays.Thursday ) > 0);
            uceFriday.Checked    = ((m_operator.PagerDays & WeekDays.Friday   ) > 0);
            uceSaturday.Checked  = ((m_operator.PagerDays & WeekDays.Saturday ) > 0);
            uceSunday.Checked    = ((m_operator.PagerDays & WeekDays.Sunday   ) > 0);

            // The picker needs a full DateTime, so the stored span is added to today's midnight. A
            // start of 08:30 becomes today at 08:30, and SaveSettings keeps only TimeOfDay,
            // dropping the date again.
            dtWorkdayBegin.Value = DateTime.Now.Date.Add(m_operator.WeekdayPagerStartTime);
            dtWorkdayEnd.Value   = DateTime.Now.Date.Add(m_operator.WeekdayPagerEndTime);
            dtSaturdayBegin.Value = DateTime.Now.Date.Add(m_operator.SaturdayPagerStartTime);
            dtSaturdayEnd.Value   = DateTime.Now.Date.Add(m_operator.SaturdayPagerEndTime);
            dtSundayBegin.Value = DateTime.Now.Date.Add(m_operator.SundayPagerStartTime);
            dtSundayEnd.Value   = DateTime.Now.Date.Add(m_operator.SundayPagerEndTime);
        }

        public override void SaveSettings()
        {
            // Any failure is logged and rethrown, so the dialog shows it and stays open. Values
            // assigned before the failing step stay on m_operator.
            try
            {
                m_operator.Enabled = uceEnabled.Checked; 
                // Rename runs only when the trimmed text differs from the current name. A name
                // edited only by adding surrounding spaces is left alone.
                if (m_operator.Name != uteName.Text.Trim())
                {
                    m_operator.Rename(uteName.Text.Trim());
                }

                m_operator.EmailAddress = uteEmail.Text.Trim();
                m_operator.NetSendAddress = uteNetSend.Text.Trim();
                m_operator.PagerAddress = utePager.Text.Trim();

                // Each day sets or clears only its own bit, so other bits in PagerDays are kept.
                // For example, Monday|Tuesday with Monday unchecked becomes Tuesday.
                if (uceMonday.Checked)    m_operator.PagerDays |= WeekDays.Monday;
                else                      m_operator.PagerDays &= ~WeekDays.Monday;
                
                if (uceTuesday.Checked)   m_operator.PagerDays |= WeekDays.Tuesday;
                else                      m_operator.PagerDays &= ~WeekDays.Tuesday;

                if (uceWednesday.Checked) m_operator.PagerDays |= WeekDays.Wednesday;
                else                      m_operator.PagerDays &= ~WeekDays.Wednesday;

                if (uceThursday.Checked)  m_operator.PagerDays |= WeekDays.Thursday;
                else                      m_operator.PagerDays &= ~WeekDays.Thursday;

                if (uceFriday.Checked)    m_operator.PagerDays |= WeekDays.Friday;
                else                      m_operator.PagerDays &= ~WeekDays.Friday;

                if (uceSaturday.Checked)  m_operator.PagerDays |= WeekDays.Saturday;
                else                      m_operator.PagerDays &= ~WeekDays.Saturday;

                if (uceSunday.Checked)    m_operator.PagerDays |= WeekDays.Sunday;
                else                      m_operator.PagerDays &= ~WeekDays.Sunday;

                // TimeOfDay discards the date part that LoadSettings added for display.
                m_operator.WeekdayPagerStartTime  = dtWorkdayBegin.Value.TimeOfDay;
                m_operator.WeekdayPagerEndTime    = dtWorkdayEnd.Value.TimeOfDay;
                m_operator.SaturdayPagerStartTime = dtSaturdayBegin.Value.TimeOfDay;
                m_operator.SaturdayPagerEndTime   = dtSaturdayEnd.Value.TimeOfDay;
                m_operator.SundayPagerStartTime   = dtSundayBegin.Value.TimeOfDay;
                m_operator.SundayPagerEndTime     = dtSundayEnd.Value.TimeOfDay;
            }
            catch (Exception ex)
            {
                SQLjmLog.Log.Error(ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public override void HandleGreyItems()
        {
            // Monday to Friday share one pair of pickers, so any single checked workday enables
            // them. For example, with only Friday checked, the workday pickers are enabled and
            // both weekend pairs are disabled.
            bool bWorkday = (uceMonday.Checked || 
                 uceTuesday.Checked ||
                 uceWednesday.Checked ||
                 uceThursday.Checked ||
                 uceFriday.Checked);
            dtWorkdayBegin.Enabled = bWorkday;
            dtWorkdayEnd.Enabled   = bWorkday;
            dtSaturdayBegin.Enabled = uceSaturday.Checked;
            dtSaturdayEnd.Enabled = uceSaturday.Checked;
            dtSundayBegin.Enabled = uceSunday.Checked;
            dtSundayEnd.Enabled = uceSunday.Checked;
        }

        private void EditOperatorGeneralUC_Load(object sender, EventArgs e)
        {
            // This sets the initial grey state even when loading changed no checkbox and so raised
            // no CheckedChanged.
            this.HandleGreyItems();
        }

        /// <summary>
        /// Every day handler recomputes all three picker pairs, not just the pair for its own day.
        /// </summary>
        private void uceMonday_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleGreyItems();
        }

        private void uceTuesday_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleGreyItems();
        }

        private void uceWednesday_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleGreyItems();
        }

        private void uceThursday_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleGreyItems();
        }

        private void uceFriday_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleGreyItems();
        }

        private void uceSaturday_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleGreyItems();
        }

        private void uceSunday_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleGreyItems();
        }

    }
}
