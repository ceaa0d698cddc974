using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace UltraWinSchedule_Outlook_CS
{
    /// <summary>
    /// Month navigator of the left pane. Days the user picks become the calendar's active day and
    /// its alternate selected date ranges, which the day view shows; a change made elsewhere (Today,
    /// Day, Work week) is shown as the selection here.
    /// </summary>
    public class OutlookCalendarPane : UserControl
    {
        private UltraCalendarInfo m_calendarInfo;
        private bool m_bUpdating = false;
        private MonthCalendar mcNavigator;

        public OutlookCalendarPane()
        {
            InitializeComponent();
        }

        public UltraCalendarInfo CalendarInfo
        {
            get { return m_calendarInfo; }
            set
            {
                if (m_calendarInfo != null)
                {
                    m_calendarInfo.AfterAlternateSelectedDateRangeChange -= new EventHandler(CalendarInfo_AfterAlternateSelectedDateRangeChange);
                }
                m_calendarInfo = value;
                if (m_calendarInfo != null)
                {
                    m_calendarInfo.AfterAlternateSelectedDateRangeChange += new EventHandler(CalendarInfo_AfterAlternateSelectedDateRangeChange);
                }
            }
        }

        private void mcNavigator_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (m_bUpdating || m_calendarInfo == null)
            {
                return;
            }

            m_calendarInfo.ActiveDay = m_calendarInfo.GetDay(e.Start, true);
            m_calendarInfo.AlternateSelectedDateRanges.Clear();
            m_calendarInfo.AlternateSelectedDateRanges.Add(e.Start.Date, e.End.Date);
        }

        private void CalendarInfo_AfterAlternateSelectedDateRangeChange(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(CalendarInfo_AfterAlternateSelectedDateRangeChange), sender, e);
                return;
            }

            SelectedDateRanges ranges = m_calendarInfo.AlternateSelectedDateRanges;
            if (ranges.Count == 0)
            {
                return;
            }

            DateTime start = ranges[0].StartDate;
            DateTime end = ranges[0].EndDate;
            foreach (DateRange dr in ranges)
            {
                if (dr.StartDate < start) start = dr.StartDate;
                if (dr.EndDate > end) end = dr.EndDate;
            }

            m_bUpdating = true;
            try
            {
                if (end.Subtract(start).Days >= mcNavigator.MaxSelectionCount)
                {
                    end = start.AddDays(mcNavigator.MaxSelectionCount - 1);
                }
                mcNavigator.SelectionRange = new SelectionRange(start, end);
            }
            finally
            {
                m_bUpdating = false;
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.mcNavigator = new System.Windows.Forms.MonthCalendar();
            this.SuspendLayout();
            // 
            // mcNavigator
            // 
            this.mcNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mcNavigator.FirstDayOfWeek = System.Windows.Forms.Day.Monday;
            this.mcNavigator.Location = new System.Drawing.Point(0, 0);
            this.mcNavigator.MaxSelectionCount = 42;
            this.mcNavigator.Name = "mcNavigator";
            this.mcNavigator.ShowToday = true;
            this.mcNavigator.TabIndex = 0;
            this.mcNavigator.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.mcNavigator_DateSelected);
            // 
            // OutlookCalendarPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mcNavigator);
            this.Name = "OutlookCalendarPane";
            this.Size = new System.Drawing.Size(180, 165);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
