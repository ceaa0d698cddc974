	/*
	 * Lets the user pick a daily or weekly layout, a date range and either work-day or all-day
	 * hours, then prints the context's jobs through a preview dialog. Loading the form sets the
	 * range to today through seven days later. The preview button checks the range, builds a
	 * separate UltraCalendarInfo with BuildReportUCI holding copies of the visible appointments in
	 * that range plus the ones each job generates, configures uspdJobs from the chosen options and
	 * shows uppdJobs, whose Document is uspdJobs. The handlers wired to uspdJobs's day and week
	 * view events limit each printed view to one owner per column or line.
	 */
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Infragistics.Win.UltraWinSchedule;
	using Infragistics.Win.Misc;
	using System.Collections.Generic;

	using SQLjm;

	namespace SQLjm.Printing
	{
		/// <summary>
		/// Summary description for PrintSettingsDlg.
		/// </summary>
		public class PrintSettingsDlg : System.Windows.Forms.Form
		{ 
			#region Members

			/// <summary>
			/// Supplies the source calendar m_uci and the settings m_vs used when building report
			/// appointments; set in the constructor before any event can run.
			/// </summary>
			private SQLjm.SQLjmContext		            m_context;
			private System.ComponentModel.IContainer components;
            private Infragistics.Win.Misc.UltraButton btnClose;
            private Infragistics.Win.Misc.UltraButton btnPrintPreview;
            private Infragistics.Win.Misc.UltraLabel lblStartDate;
            private Infragistics.Win.Misc.UltraLabel lblEndDate;
            private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo dtStartDate;
            private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo dtEndDate;
            private System.Windows.Forms.RadioButton rbDailyReport;
            private System.Windows.Forms.RadioButton rbWeeklyReport;
            private Infragistics.Win.Printing.UltraPrintPreviewDialog uppdJobs;
            private Infragistics.Win.UltraWinSchedule.UltraSchedulePrintDocument uspdJobs;
            private Infragistics.Win.UltraWinSchedule.UltraCalendarLook uclJobs;
            private UltraGroupBox ultraGroupBox1;
            private UltraGroupBox ultraGroupBox2;
            private UltraGroupBox ultraGroupBox3;
            private RadioButton rbWorkHours;
            private RadioButton rbShowAllJobs;
			#endregion

			#region Construction and initialization

			/// <summary>
			/// Constructor
			/// </summary>            
			public PrintSettingsDlg(SQLjmContext context)
			{    
                m_context = context;
				InitializeComponent();				
			}

			#endregion Construction and initialization

			#region  Routines

			/// <summary>
			/// Called when the form is loaded, 
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void PrintSettingsDlg_Load(object sender, System.EventArgs e)
			{
                // Load in the date range by default from today
                dtStartDate.Value   = DateTime.Now.Date;
                // The default end is seven days after the start, so with BuildReportUCI's
                // inclusive end the range covers eight calendar days, e.g. the 3rd through the
                // 10th.
                dtEndDate.Value     = ((DateTime) dtStartDate.Value).AddDays(7);
            }

            private void uspdJobs_InitializeDayView(object sender, Infragistics.Win.UltraWinSchedule.Printing.InitializeDayViewEventArgs e)
            {
                // Group the owners within each date.
                  e.Control.GroupingStyle = DayViewGroupingStyle.OwnerWithinDate;

                // Hard coded to 1.  Can be set to any number that is greater
                // than 1 but no greater than the number of owners in the calendar.
                e.Control.PreferredInViewColumnCount = 1;
            }

            private void uspdJobs_InitializeWeekView(object sender, Infragistics.Win.UltraWinSchedule.Printing.InitializeWeekViewEventArgs e)
            {
                // Display each owner separately
                e.Control.OwnerDisplayStyle = OwnerDisplayStyle.Separate;

                // Set to one to force the owners to be printed
                // on separate lines.
                e.Control.MaximumOwnersInView = 1;    
            }

            /// <summary>
            /// Copies every owner except the unassigned one, then each visible, non-sub-day
            /// appointment in the selected range, and adds the extra appointments each job
            /// generates for that appointment's day, all into target.
            /// </summary>
            private void BuildReportUCI(UltraCalendarInfo source, ref UltraCalendarInfo target)
            {
                // Copy the assigned owners of the source calendar info to the target
                foreach (Owner o in source.Owners)
                    if (!o.IsUnassigned)
                        target.Owners.Add(o.Key, o.Name);
                
                // set up the selective date range
                DateTime start = (DateTime)dtStartDate.Value;
                // Moves the end to the last second of the end date, e.g. 10th 00:00:00 becomes
                // 10th 23:59:59, so appointments on the last chosen day are included.
                DateTime end = ((DateTime)dtEndDate.Value).AddDays(1).AddSeconds(-1);

                // Find all the appointments in the UCI and copy them to the cloned context
                Appointment[] sourceApps = SQLJmSupport.GetAppointmentsInRange(source, start, end);
                // Each appointment's Tag is cast to JobContext, so every appointment in range must
                // carry one or the cast fails.
                foreach (Appointment sourceApp in sourceApps)
                {                   
                    // Skip sub-day events and hidden appointments
                    if (((JobContext)sourceApp.Tag).m_contextType == JobContextTypes.SubDayEvent || !sourceApp.Visible)
                        continue;

                    // Retrieve the owner from the source (this) UCI for use with the target UCI;
                    // the unassigned owner is not copied above, so its appointments take the target's
                    Owner o = target.Owners.Exists(sourceApp.OwnerKey) ? target.Owners[sourceApp.OwnerKey] : target.Owners.UnassignedOwner;

                    // Clone the Appointment
                    Appointment ca = SQLJmSupport.CloneAppointment(sourceApp);
                    // The generated appointments come from the clone's JobContext, not the
                    // source's.
                    JobContext jc = (JobContext)ca.Tag;

                    // Generate the SO appointments
                    target.Appointments.Add(ca);

                    // Based upon the interval, multiply the job schedules and add them to the 
                    // cloned appointement collection
                    List<Appointment> dayAppointmentList;
                    // Passes the source start with its time stripped, so the generated
                    // appointments belong to the day the source appointment starts on.
                    dayAppointmentList = jc.BuildAppointmentsWithinDayForReports(15, target, sourceApp.StartDateTime.Date, 
                                                                m_context.m_settings.m_vs);

                    // Add them to the cloned UCI
                    foreach (Appointment sa in dayAppointmentList)
                    {
                        // Owner gets the resolved target owner, which is the unassigned owner when
                        // the key was not copied, while OwnerKey keeps the source key either way.
                        sa.Owner = o;
                        sa.OwnerKey = sourceApp.OwnerKey;
                        target.Appointments.Add(sa);
                    }
                } 
            }
        
            /// <summary>
            /// Validates the range, builds a fresh report calendar, applies the chosen style and
            /// hours to uspdJobs, then opens the preview.
            /// </summary>
            private void btnPrintPreview_Click(object sender, System.EventArgs e)
            {
                // User selects an end date earlier than the start date
                if ((DateTime) dtStartDate.Value > (DateTime) dtEndDate.Value)
                {
                    System.Windows.Forms.MessageBox.Show("The ending date is earlier than the starting date.",
                                                         "Invalid date range", 
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Hand);
                    // Equal start and end dates pass the check and print a single day; only a
                    // reversed range stops here.
                    return;
                }

                // A new calendar is made on each click, so appointments from an earlier preview
                // are not carried into the next one.
                UltraCalendarInfo uci = new UltraCalendarInfo();
                // BuildReportUCI reads the same pickers again, so the range checked above is the
                // one copied.
                BuildReportUCI(m_context.m_uci, ref uci);

                // Always hide the unassigned owner
                uci.Owners.UnassignedOwner.Visible = false;

                // Always print from the cloned calalendar
                uspdJobs.CalendarInfo   = uci;

                // Always use the pre-configured UCL
                uspdJobs.CalendarLook   = uclJobs;
                // Replaces the Office2003 style set in InitializeComponent every time a preview is
                // built.
                uclJobs.ViewStyle       = ViewStyle.Standard;

                // Print all appointments defined in the dates entered
                uspdJobs.PrintRange     = Infragistics.Win.UltraWinSchedule.SchedulePrintRange.SpecifiedDateRange;

                // Set whether to group/sort by job or group
                if (rbDailyReport.Checked)
                    uspdJobs.PrintStyle = Infragistics.Win.UltraWinSchedule.SchedulePrintStyle.Daily;
                else
                    uspdJobs.PrintStyle = Infragistics.Win.UltraWinSchedule.SchedulePrintStyle.Weekly;

                // Set the start / end times
                if (rbWorkHours.Checked)
                {
                    // Monday's work-day start and end are applied to every printed day, read from
                    // the newly built calendar rather than the context's.
                    uspdJobs.StartTime  = uci.DaysOfWeek[DayOfWeekEnum.Monday].WorkDayStartTime.TimeOfDay;
                    uspdJobs.EndTime    = uci.DaysOfWeek[DayOfWeekEnum.Monday].WorkDayEndTime.TimeOfDay;
                }
                else
                {
                    // All-day mode spans 00:00:00 to 23:59:59.
                    uspdJobs.StartTime  = new TimeSpan(0, 0, 0);
                    uspdJobs.EndTime    = new TimeSpan(23, 59, 59);
                }

                // Set the basic settings that our reports will use
                uspdJobs.Header.Height = -1;
                uspdJobs.Footer.Height = -1;
                uspdJobs.PrintColorStyle = Infragistics.Win.ColorRenderMode.Color;
                // The print range uses the picked dates as they are; the end-of-day widening only
                // applies to the appointment copy in BuildReportUCI.
                uspdJobs.StartDate = (DateTime)dtStartDate.Value;
                uspdJobs.EndDate = (DateTime)dtEndDate.Value;
                uspdJobs.IncludeDateHeaderArea = true;
                uspdJobs.IncludeCalendarInfoNotesArea = false;
                uspdJobs.IncludeBlankNotesArea = false;
                uspdJobs.IncludeLinedNotesArea = false;
                // Weekends and other non-working days stay in the printout.
                uspdJobs.ExcludeNonWorkingDays = false;

                uspdJobs.Header.TextCenter                  = "Melretro job manager";
                uspdJobs.Header.Margins.Bottom              = 5;
                uspdJobs.Footer.TextLeft                    = "Page #: [Page #]";
                uspdJobs.Footer.TextRight                   = "[Date Printed]";
                // The footer's left and right texts swap on even pages.
                uspdJobs.Footer.ReverseTextOnEvenPages      = true;
                uspdJobs.Footer.Margins.Top                 = 5;         

                // Show the ultra preview dialog
                uppdJobs.ShowDialog(this);
            }

            #endregion
        
            #region Closing procedures

            private void btnClose_Click(object sender, System.EventArgs e)
            {
                // Only closes the dialog; the report calendar built for a preview is held by
                // uspdJobs.CalendarInfo, not by this form.
                Close();
            }

			#endregion 
			#region Windows Form Designer generated code
			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				// The preview dialog, print document and calendar look were created inside
				// components, so disposing it releases them with the form.
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintSettingsDlg));
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnPrintPreview = new Infragistics.Win.Misc.UltraButton();
            this.lblStartDate = new Infragistics.Win.Misc.UltraLabel();
            this.lblEndDate = new Infragistics.Win.Misc.UltraLabel();
            this.dtStartDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.dtEndDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.rbDailyReport = new System.Windows.Forms.RadioButton();
            this.rbWeeklyReport = new System.Windows.Forms.RadioButton();
            this.uppdJobs = new Infragistics.Win.Printing.UltraPrintPreviewDialog(this.components);
            this.uspdJobs = new Infragistics.Win.UltraWinSchedule.UltraSchedulePrintDocument(this.components);
            this.uclJobs = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.rbWorkHours = new System.Windows.Forms.RadioButton();
            this.rbShowAllJobs = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.dtStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(200, 239);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.TabIndex = 16;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Location = new System.Drawing.Point(116, 239);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new System.Drawing.Size(80, 24);
            this.btnPrintPreview.TabIndex = 15;
            this.btnPrintPreview.Text = "Preview...";
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // lblStartDate
            // 
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(16, 22);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(58, 14);
            this.lblStartDate.TabIndex = 14;
            this.lblStartDate.Text = "Start Date:";
            // 
            // lblEndDate
            // 
            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(16, 50);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(54, 14);
            this.lblEndDate.TabIndex = 13;
            this.lblEndDate.Text = "End Date:";
            // 
            // dtStartDate
            // 
            this.dtStartDate.AllowNull = false;
            this.dtStartDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtStartDate.DateButtons.Add(dateButton1);
            this.dtStartDate.Location = new System.Drawing.Point(80, 19);
            this.dtStartDate.Name = "dtStartDate";
            this.dtStartDate.NonAutoSizeHeight = 16;
            this.dtStartDate.Size = new System.Drawing.Size(168, 21);
            this.dtStartDate.TabIndex = 10;
            this.dtStartDate.Value = new System.DateTime(2007, 7, 3, 0, 0, 0, 0);
            // 
            // dtEndDate
            // 
            this.dtEndDate.AllowNull = false;
            this.dtEndDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtEndDate.DateButtons.Add(dateButton2);
            this.dtEndDate.Location = new System.Drawing.Point(80, 47);
            this.dtEndDate.Name = "dtEndDate";
            this.dtEndDate.NonAutoSizeHeight = 16;
            this.dtEndDate.Size = new System.Drawing.Size(168, 21);
            this.dtEndDate.TabIndex = 11;
            this.dtEndDate.Value = new System.DateTime(2007, 7, 3, 0, 0, 0, 0);
            // 
            // rbDailyReport
            // 
            this.rbDailyReport.AutoSize = true;
            this.rbDailyReport.Checked = true;
            this.rbDailyReport.Location = new System.Drawing.Point(21, 19);
            this.rbDailyReport.Name = "rbDailyReport";
            this.rbDailyReport.Size = new System.Drawing.Size(78, 17);
            this.rbDailyReport.TabIndex = 17;
            this.rbDailyReport.TabStop = true;
            this.rbDailyReport.Text = "Daily report";
            this.rbDailyReport.UseVisualStyleBackColor = true;
            // 
            // rbWeeklyReport
            // 
            this.rbWeeklyReport.AutoSize = true;
            this.rbWeeklyReport.Location = new System.Drawing.Point(137, 19);
            this.rbWeeklyReport.Name = "rbWeeklyReport";
            this.rbWeeklyReport.Size = new System.Drawing.Size(91, 17);
            this.rbWeeklyReport.TabIndex = 18;
            this.rbWeeklyReport.Text = "Weekly report";
            this.rbWeeklyReport.UseVisualStyleBackColor = true;
            // 
            // uppdJobs
            // 
            this.uppdJobs.Document = this.uspdJobs;
            this.uppdJobs.Name = "uppdJobs";
            // 
            // uspdJobs
            // 
            appearance1.FontData.BoldAsString = "True";
            appearance1.FontData.SizeInPoints = 14F;
            this.uspdJobs.Header.Appearance = appearance1;
            this.uspdJobs.InitializeDayView += new Infragistics.Win.UltraWinSchedule.Printing.InitializeDayViewEventHandler(this.uspdJobs_InitializeDayView);
            this.uspdJobs.InitializeWeekView += new Infragistics.Win.UltraWinSchedule.Printing.InitializeWeekViewEventHandler(this.uspdJobs_InitializeWeekView);
            // 
            // uclJobs
            // 
            this.uclJobs.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2003;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.rbDailyReport);
            this.ultraGroupBox1.Controls.Add(this.rbWeeklyReport);
            this.ultraGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(276, 54);
            this.ultraGroupBox1.TabIndex = 19;
            this.ultraGroupBox1.Text = "Report type";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.dtStartDate);
            this.ultraGroupBox2.Controls.Add(this.dtEndDate);
            this.ultraGroupBox2.Controls.Add(this.lblEndDate);
            this.ultraGroupBox2.Controls.Add(this.lblStartDate);
            this.ultraGroupBox2.Location = new System.Drawing.Point(12, 72);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(276, 79);
            this.ultraGroupBox2.TabIndex = 20;
            this.ultraGroupBox2.Text = "Date type";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.rbShowAllJobs);
            this.ultraGroupBox3.Controls.Add(this.rbWorkHours);
            this.ultraGroupBox3.Location = new System.Drawing.Point(12, 154);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(276, 79);
            this.ultraGroupBox3.TabIndex = 21;
            this.ultraGroupBox3.Text = "Options";
            // 
            // rbWorkHours
            // 
            this.rbWorkHours.AutoSize = true;
            this.rbWorkHours.Checked = true;
            this.rbWorkHours.Location = new System.Drawing.Point(21, 19);
            this.rbWorkHours.Name = "rbWorkHours";
            this.rbWorkHours.Size = new System.Drawing.Size(246, 17);
            this.rbWorkHours.TabIndex = 18;
            this.rbWorkHours.Text = "Only show jobs occuring between 8AM to 5PM";
            this.rbWorkHours.UseVisualStyleBackColor = true;
            // 
            // rbShowAllJobs
            // 
            this.rbShowAllJobs.AutoSize = true;
            this.rbShowAllJobs.Location = new System.Drawing.Point(21, 42);
            this.rbShowAllJobs.Name = "rbShowAllJobs";
            this.rbShowAllJobs.Size = new System.Drawing.Size(157, 17);
            this.rbShowAllJobs.TabIndex = 19;
            this.rbShowAllJobs.Text = "Show jobs occuring anytime";
            this.rbShowAllJobs.UseVisualStyleBackColor = true;
            // 
            // PrintSettingsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 269);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrintPreview);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PrintSettingsDlg";
            this.Text = "Print settings";
            this.Load += new System.EventHandler(this.PrintSettingsDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
	}
}
