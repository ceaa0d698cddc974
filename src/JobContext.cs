/*
 * Wraps each calendar appointment for a SQL Agent job in a context object that decides how the
 * appointment is titled, described and filtered in an Infragistics schedule view. The base
 * JobContext sets a context type, either historical or derived from a job schedule's frequency,
 * and Name, Description and ShouldShow switch on that type. Subclasses for running jobs, daily
 * summaries, single history entries and sub-day occurrences override those members. Descriptions
 * read job details and run-time statistics from the shared JobViewConfiguration, and list its
 * schedules by reading the JobContext held in each of its appointments' Tag. HandleShowDay and
 * BuildDayForReports call virtual appointment builders, which return empty lists in every class
 * here, then add the results to the calendar info and set their visibility.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Infragistics.Win.UltraWinSchedule;

namespace SQLjm
{
	// A single point on a DayView.
	public class JobContext
	{
		// The JobContext Unique Id
		public ulong m_jobContextID;
		// The parent Job View Configuration
		public JobViewConfiguration m_jvc;
		// The parent schedule.  Only applicable for Historical Event contexts.
		public ControlledJobSchedule m_jobSchedule;
		// What kind of event context this is.
		public JobContextTypes m_contextType;
		// Appointment this references.
		public Infragistics.Win.UltraWinSchedule.Appointment m_appt;
		
		// Create a JobContext
		public JobContext( Infragistics.Win.UltraWinSchedule.Appointment appt, JobViewConfiguration jvc )
		{
			// Every new context takes a fresh id; only Clone overwrites it, so a clone and its
			// source share one id.
			m_jobContextID = JobContextUniqueId.NewId();
			m_appt = appt;
			m_jvc = jvc;
			// this is a historical event job context.
			m_jobSchedule = null;
			// With no schedule the type is fixed as HistoricalEvent; each subclass built on this
			// constructor replaces it after the constructor returns.
			m_contextType = JobContextTypes.HistoricalEvent;
		}
		
		// This is a history creating context with a job schedule.
		public JobContext( Infragistics.Win.UltraWinSchedule.Appointment appt, JobViewConfiguration jvc, JobSchedule js )
		{
			m_jobContextID = JobContextUniqueId.NewId();
			m_appt = appt;
			m_jvc = jvc;
			// Wraps the SMO schedule in a new ControlledJobSchedule, which Description, Clone and
			// SubDayContext later read instead of js.
			m_jobSchedule = new ControlledJobSchedule(js);
			// Daily, Weekly, Monthly and MonthlyRelative all collapse to RecurrentEvent; Unknown
			// and any unlisted value fall to UnknownEvent.
			switch ( js.FrequencyTypes )
			{
				case FrequencyTypes.AutoStart:
					m_contextType = JobContextTypes.AutoStartEvent;
					break;
				case FrequencyTypes.Daily:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				case FrequencyTypes.Monthly:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				case FrequencyTypes.MonthlyRelative:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				case FrequencyTypes.OnIdle:
					m_contextType = JobContextTypes.IdleEvent;
					break;
				case FrequencyTypes.OneTime:
					m_contextType = JobContextTypes.OneTimeEvent;
					break;
				case FrequencyTypes.Unknown:
					m_contextType = JobContextTypes.UnknownEvent;
					break;
				case FrequencyTypes.Weekly:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				default:
					m_contextType = JobContextTypes.UnknownEvent;
					break;
			}

			// Override the context type if this schedule occurs multiple times in a day.
			if ( ( js.FrequencySubDayTypes == FrequencySubDayTypes.Hour )
				|| ( js.FrequencySubDayTypes == FrequencySubDayTypes.Minute ) 
				)
			{
				// An hourly or minute sub-day frequency wins over the switch whatever the
				// frequency type, so a Daily schedule repeating every 15 minutes ends as
				// RecurrentEventWithSubDay, and so does a OneTime or OnIdle schedule with a Minute
				// sub-day setting.
				m_contextType = JobContextTypes.RecurrentEventWithSubDay;
			} 
			return;
		}

		// This is a recurring context with a job schedule.
		public JobContext( Infragistics.Win.UltraWinSchedule.Appointment appt, JobViewConfiguration jvc, ControlledJobSchedule js )
		{
			m_jobContextID = JobContextUniqueId.NewId();
			m_appt = appt;
			m_jvc = jvc;
			// Same mapping as the JobSchedule constructor, read through ControlledJobSchedule's
			// FrequencyType and FrequencySubDayType; the base Clone and SubDayContext construct
			// through here.
			m_jobSchedule = new ControlledJobSchedule(js);
			switch ( js.FrequencyType )
			{
				case FrequencyTypes.AutoStart:
					m_contextType = JobContextTypes.AutoStartEvent;
					break;
				case FrequencyTypes.Daily:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				case FrequencyTypes.Monthly:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				case FrequencyTypes.MonthlyRelative:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				case FrequencyTypes.OnIdle:
					m_contextType = JobContextTypes.IdleEvent;
					break;
				case FrequencyTypes.OneTime:
					m_contextType = JobContextTypes.OneTimeEvent;
					break;
				case FrequencyTypes.Unknown:
					m_contextType = JobContextTypes.UnknownEvent;
					break;
				case FrequencyTypes.Weekly:
					m_contextType = JobContextTypes.RecurrentEvent;
					break;
				default:
					m_contextType = JobContextTypes.UnknownEvent;
					break;
			}
			// Same sub-day override as the JobSchedule constructor; a change to either mapping
			// needs the same change in the other.
			if ( ( js.FrequencySubDayType == FrequencySubDayTypes.Hour )
				|| ( js.FrequencySubDayType == FrequencySubDayTypes.Minute ) 
				)
			{
				m_contextType = JobContextTypes.RecurrentEventWithSubDay;
			}
			return;
		}
		
		// Overridden...
		public virtual JobContext Clone( JobContext contextToOverwrite )
		{
			// The constructor derives a type afresh from the schedule, so the source's id and type
			// are copied over it afterwards to make the clone match exactly.
			JobContext jc = new JobContext( m_appt, m_jvc, m_jobSchedule );
			jc.m_jobContextID = m_jobContextID;
			jc.m_contextType = m_contextType;
			return jc;
		}
		
		// Generate the event name based on the event type and the job name.
		public virtual string Name
		{
			get
			{					
				// Prefixes the job view's m_Name by event category; OneTimeEvent and SubDayEvent
				// show the bare name, while UnknownEvent, RunningEvent and any unlisted type do
				// not use the name at all.
				switch ( m_contextType )
				{
					case JobContextTypes.IdleEvent:
						return "On idle: " + m_jvc.m_Name;
						
					case JobContextTypes.AutoStartEvent:
						return "Auto start: " + m_jvc.m_Name;
	
					case JobContextTypes.OneTimeEvent:
						return m_jvc.m_Name;
	
					case JobContextTypes.RecurrentEvent:
					case JobContextTypes.RecurrentEventWithSubDay:
						return "Recurring: " + m_jvc.m_Name;
	
					case JobContextTypes.HistoricalEvent:
					case JobContextTypes.AllDayHistoricalEvent:
						return "History: " + m_jvc.m_Name;
	
					case JobContextTypes.SubDayEvent:
						return m_jvc.m_Name;
	
					case JobContextTypes.UnknownEvent:
						return "Unknown";
						
					case JobContextTypes.RunningEvent:
						return "Running";
	
					default:
						return "Unknown";
				}
			}
			// The setter discards assignments, so the name is always computed from the context
			// type.
			set {}
		}
		
		// Generate the event description from the job's specifics.
		public virtual string Description
		{
			get
			{
				// Description for upcoming first step schedules
				if ( m_contextType == JobContextTypes.AutoStartEvent )
				{
					// Estimated start is the appointment start and estimated end adds the job's
					// average run time, e.g. a 02:00 start with an average of 00:12:30 gives an
					// end of 02:12:30.
					DateTime appt_start = m_appt.StartDateTime;
					TimeSpan duration = m_jvc.AverageExecutionTime();
					string desc = "";
	
					desc  = string.Format("Server - {0}\n", m_jvc.m_parent.m_Name );
					desc += string.Format("Job name - {0}\n", m_jvc.m_jobName);
					desc += string.Format("Description - {0}\n", m_jvc.m_jobDescription);
					desc += string.Format("\n");
					desc += string.Format("Estimated Start Time - {0}\n", appt_start.ToString() );
					desc += string.Format("Estimated End Time - {0}\n", appt_start.Add( duration ).ToString() );
					desc += string.Format("Estimated Duration - {0}\n", duration.ToString() );
					desc += string.Format("\n");
					desc += string.Format("Minimum Runtime - {0}\n", m_jvc.MinExecutionTime().ToString());
					desc += string.Format("Average Runtime - {0}\n", m_jvc.AverageExecutionTime().ToString());
					desc += string.Format("Maximum Runtime - {0}\n", m_jvc.MaxExecutionTime().ToString());
					desc += string.Format("\n");
					desc += string.Format("Owner - {0}\n", m_jvc.m_jobOwner);
					// Auto-start contexts get this fixed line instead of a schedule list; the idle
					// block below differs from this one only in its closing line.
					desc += string.Format( "Job executes when SQL Agent starts.\n");
					return desc;
				}
				// Description for upcoming idle schedules
				if ( m_contextType == JobContextTypes.IdleEvent )
				{
					DateTime appt_start = m_appt.StartDateTime;
					TimeSpan duration = m_jvc.AverageExecutionTime();
					string desc = "";

					desc  = string.Format("Server - {0}\n", m_jvc.m_parent.m_Name );
					desc += string.Format("Job name - {0}\n", m_jvc.m_jobName);
					desc += string.Format("Description - {0}\n", m_jvc.m_jobDescription);
					desc += string.Format("\n");
					desc += string.Format("Estimated Start Time - {0}\n", appt_start.ToString() );
					desc += string.Format("Estimated End Time - {0}\n", appt_start.Add( duration ).ToString() );
					desc += string.Format("Estimated Duration - {0}\n", duration.ToString() );
					desc += string.Format("\n");
					desc += string.Format("Minimum Runtime - {0}\n", m_jvc.MinExecutionTime().ToString());
					desc += string.Format("Average Runtime - {0}\n", m_jvc.AverageExecutionTime().ToString());
					desc += string.Format("Maximum Runtime - {0}\n", m_jvc.MaxExecutionTime().ToString());
					desc += string.Format("\n");
					desc += string.Format("Owner - {0}\n", m_jvc.m_jobOwner);
					desc += string.Format( "Job executes when SQL Agent is idle.\n");
					return desc;
				}
				// Description for any upcoming scheduled job "instance head".
				if ( m_contextType == JobContextTypes.OneTimeEvent ||
					m_contextType == JobContextTypes.RecurrentEvent ||
					m_contextType == JobContextTypes.RecurrentEventWithSubDay
					)
				{
					// One-time, recurring and sub-day recurring contexts share the same header and
					// also list the job's schedules.
					DateTime appt_start = m_appt.StartDateTime;
					TimeSpan duration = m_jvc.AverageExecutionTime();
					string desc = "";
	
					desc  = string.Format("Server - {0}\n", m_jvc.m_parent.m_Name );
					desc += string.Format("Job name - {0}\n", m_jvc.m_jobName);
					desc += string.Format("Description - {0}\n", m_jvc.m_jobDescription);
					desc += string.Format("\n");
					desc += string.Format("Estimated Start Time - {0}\n", appt_start.ToString() );
					desc += string.Format("Estimated End Time - {0}\n", appt_start.Add( duration ).ToString() );
					desc += string.Format("Estimated Duration - {0}\n", duration.ToString() );
					desc += string.Format("\n");
					desc += string.Format("Minimum Runtime - {0}\n", m_jvc.MinExecutionTime().ToString());
					desc += string.Format("Average Runtime - {0}\n", m_jvc.AverageExecutionTime().ToString());
					desc += string.Format("Maximum Runtime - {0}\n", m_jvc.MaxExecutionTime().ToString());
					desc += string.Format("\n");
					desc += string.Format("Owner - {0}\n", m_jvc.m_jobOwner);
					desc += string.Format( "Schedules:\n");
					// Each appointment of the job view carries its JobContext in Tag; schedules
					// whose name contains SqlJmCreatedObject are left out, and every other
					// schedule is rendered by JobScheduleToString.
					foreach ( Infragistics.Win.UltraWinSchedule.Appointment app in m_jvc.m_appts )
					{
						JobContext tempContext = (JobContext)app.Tag;
						// A single appointment with no context in its Tag makes the whole
						// description empty rather than partial.
						if ( tempContext == null ) return "";
						if ( !tempContext.m_jobSchedule.Name.Contains("SqlJmCreatedObject") )
						{
							desc += string.Format( "          {0}\n", CalendarSupportHelpers.JobScheduleToString( tempContext.m_jobSchedule ) );
						}
					}
					return desc;
				}
				// Description for unknown upcoming schedule.
				// i.e., this is a non-cloned recurring job with a schedule in the past, so it can't determine the start times.
				if ( m_contextType == JobContextTypes.UnknownEvent )
				{
					// UnknownEvent, and every type not handled above, gets this fixed text unless
					// a subclass overrides Description.
					return "UNKNOWN EVENT.";
				}
				// This should never happen:
				return "UNKNOWN EVENT.";
			}
			set {}
		}
		
		// Returns true if flags calls for this appointment to be shown.
		public virtual bool ShouldShow( VisualSettings flags )
		{
			// A disabled job hides every context that uses this base filter before any flag is
			// read; RunningEvent, AllDayHistoricalEvent and HistoricalEvent override ShouldShow
			// without this check.
			if ( m_jvc.m_isEnabled == false ) return false;

			// m_bShowAll shows every listed category. Idle, auto-start and running contexts also
			// have their own flags. Scheduled, sub-day and unknown contexts appear only under
			// m_bShowAll. Historical types fall to the default and are hidden here.
			switch ( m_contextType )
			{
				case JobContextTypes.IdleEvent:
					return flags.m_bShowIdle || flags.m_bShowAll;

				case JobContextTypes.AutoStartEvent:
					return flags.m_bShowAgent || flags.m_bShowAll;

				case JobContextTypes.OneTimeEvent:
				case JobContextTypes.RecurrentEvent:
				case JobContextTypes.RecurrentEventWithSubDay:
				case JobContextTypes.SubDayEvent:
				case JobContextTypes.UnknownEvent:
					return flags.m_bShowAll;

				case JobContextTypes.RunningEvent:
					return flags.m_bShowRunning || flags.m_bShowAll;

				default:
					return false;
			}
		}
		
		// Remove this context from a day.
		public virtual void RemoveAppointment( UltraCalendarInfo uci, Appointment appt )
		{
			// The appointment is flagged removed before the check, so the flag stays set even when
			// the exception below is thrown.
			appt.IsRemoved = true;
			if ( m_contextType != JobContextTypes.SubDayEvent )
			{
				// Outside sub-day contexts, the appointment passed in must not be this context's
				// own m_appt; only sub-day contexts may remove their own appointment without an
				// exception.
				if ( m_appt == appt )
				{
					throw new Exception(
						"attempting to remove an appointment that shouldn't be in the UltraCalendarInfo."
						);
				}
			}
		}
		
		// For specialized contexts, returns the appointments they need. 
		public virtual List<Appointment> BuildAppointmentsWithinDay( UltraDayView dayView, UltraCalendarInfo uci, DateTime startTime, VisualSettings vs )
		{
			// Base contexts produce no extra appointments, so HandleShowDay adds nothing for them.
			return new List<Appointment>();
		}
		
		// For specialized contexts, builds their appointments and adds them to the calendar info object.
		public virtual void HandleShowDay( UltraDayView dayView, UltraCalendarInfo uci, DateTime startTime, VisualSettings vs )
		{
			// Calling this on a SubDayEvent context throws; other types go on to build and add
			// their appointments.
			if ( m_contextType == JobContextTypes.SubDayEvent )
			{
				throw new Exception("HandleShowDay not valid for subday appointment types.");
			}
			
			List<Appointment> appts = BuildAppointmentsWithinDay( dayView, uci, startTime, vs );
			foreach( Appointment appt in appts )
			{
				// Each built appointment takes the owner of this context's appointment before it
				// is added. Visibility is set after adding and requires both a watched job view
				// and a passing ShouldShow under the current settings.
				appt.Owner = m_appt.Owner;
				uci.Appointments.Add( appt );
				appt.Visible = ( m_jvc.IsWatched() && ShouldShow( vs ) );
			}
		}
		
		// For specialized contexts, returns the appointments they need for the Job Calendar Reports. 
		public virtual List<Appointment> BuildAppointmentsWithinDayForReports( int intervalToHide, UltraCalendarInfo uci, DateTime startTime, VisualSettings vs )
		{
			// Report counterpart of BuildAppointmentsWithinDay; the base returns an empty list, so
			// intervalToHide has no effect here.
			return new List<Appointment>();
		}
		
		// For specialized contexts, builds their appointments and adds them to the calendar info object for the Job Calendar Reports.
		public virtual void BuildDayForReports( int intervalToHide, UltraCalendarInfo uci, DateTime startTime, VisualSettings vs )
		{
			// Same rule as HandleShowDay: sub-day contexts throw, and other types add their report
			// appointments with the same owner and visibility handling.
			if ( m_contextType == JobContextTypes.SubDayEvent )
			{
				throw new Exception("BuildDayForReports not valid for subday appointment types.");
			}
			
			List<Appointment> appts = BuildAppointmentsWithinDayForReports( intervalToHide, uci, startTime, vs );
			foreach( Appointment appt in appts )
			{
				appt.Owner = m_appt.Owner;
				uci.Appointments.Add( appt );
				appt.Visible = ( m_jvc.IsWatched() && ShouldShow( vs ) );
			}
		}
		
		// Overridden if anything needs to be modified with respect to the server time.
		public virtual void TimeUpdate( DateTime serverTime, UltraCalendarInfo uci )
		{
			// No-op in the base; the server time and calendar info are ignored.
			return;
		}
		
		// Overridden when a Context is responsible for building subdays.
		public virtual void ClearDay( UltraCalendarInfo uci, DateTime startTime )
		{
			// No-op in the base; nothing is cleared.
			return;
		}
	}
	
	// A context that tracks running jobs
	public class RunningEvent : JobContext
	{

		// Constructor
		public RunningEvent( Infragistics.Win.UltraWinSchedule.Appointment appt, JobViewConfiguration jvc ) : base( appt, jvc )
		{
			// Replaces the HistoricalEvent type set by the base constructor and locks the
			// appointment against editing in the view.
			m_contextType = JobContextTypes.RunningEvent;
			appt.Locked = true;
			return;
		}

		// Overridden to return the correct kind of object.
		public override JobContext Clone( JobContext contextToOverwrite )
		{
			// The new RunningEvent's constructor resets the type and locks m_appt again before the
			// source id is copied.
			RunningEvent re = new RunningEvent( m_appt, m_jvc );
			re.m_jobContextID = m_jobContextID;
			return re;
		}
		
		// Overridden to essentially filter out these events to filter out
		// everything except running events if it need.
		public override bool ShouldShow( VisualSettings flags )
		{
			// Unlike the base filter, this ignores m_isEnabled and the stored type. It shows the
			// event only while the job view reports Running and the running or show-all flag is
			// set.
			return m_jvc.GetStatus() == JobStatus.Running && ( flags.m_bShowRunning || flags.m_bShowAll );
		}
		
		// Overridden to describe the running job and its progress.
		public override string Description
		{
			get
			{
				DateTime startTime = m_appt.StartDateTime;
				// The appointment's end time is taken as the current time, so elapsed time is end
				// minus start.
				DateTime currentTime = m_appt.EndDateTime;
				TimeSpan durationSoFar = currentTime - startTime;
				TimeSpan averageDuration = m_jvc.AverageExecutionTime();
				double percentageComplete = 0;
				// Guards against a zero average, in which case the ratio stays 0 and prints as 0%.
				// Otherwise, 30 minutes elapsed against a 60-minute average gives 0.5, which the
				// {0:0%} format shows as 50%; overruns show above 100%.
				if ( averageDuration.TotalSeconds > 0 )
				{
					percentageComplete = durationSoFar.TotalSeconds / averageDuration.TotalSeconds;
				}
				
				string desc = "";

				desc  = string.Format("Server - {0}\n", m_jvc.m_parent.m_Name );
				desc += string.Format("Job name - {0}\n", m_jvc.m_jobName);
				desc += string.Format("Description - {0}\n", m_jvc.m_jobDescription);
				desc += string.Format("\n");
				desc += string.Format("Status - In Progress\n" );
				desc += string.Format("\n");
				desc += string.Format("Start Time - {0}\n", startTime.ToString() );
				desc += string.Format("Estimated End Time - {0}\n", startTime.Add( averageDuration ).ToString() );
				desc += string.Format("Actual Duration - {0}\n", durationSoFar.ToString() );
				desc += string.Format("    % of average - {0:0%}\n", percentageComplete );
				desc += string.Format("\n");
				desc += string.Format("Minimum Runtime - {0}\n", m_jvc.MinExecutionTime().ToString());
				desc += string.Format("Average Runtime - {0}\n", m_jvc.AverageExecutionTime().ToString());
				desc += string.Format("Maximum Runtime - {0}\n", m_jvc.MaxExecutionTime().ToString());
				desc += string.Format("\n");
				desc += string.Format("Owner - {0}\n", m_jvc.m_jobOwner);
				desc += string.Format( "Schedules:\n");
				
				foreach ( Appointment app in m_jvc.m_appts )
				{
					JobContext tempContext = (JobContext)app.Tag;
					// Same schedule list as the base description, skipping names that contain
					// SqlJmCreatedObject; each Tag is cast and used directly.
					if ( !tempContext.m_jobSchedule.Name.Contains("SqlJmCreatedObject") )
					{
						desc += string.Format( "          {0}\n", CalendarSupportHelpers.JobScheduleToString( tempContext.m_jobSchedule ) );
					}
				}
				return desc;
			}
			
			set {}
		}
	}
	
	// A context that tracks when a day has a "summary" of processing for a given job.
	public class AllDayHistoricalEvent : JobContext
	{
		/// <summary>
		/// Counts are supplied by the caller and shown as given; ShouldShow compares each one
		/// against m_iTotalCount rather than against each other.
		/// </summary>
		public int m_iSuccessfulCount;
		public int m_iFailureCount;
		public int m_iTotalCount;
		
		// Constructor
		public AllDayHistoricalEvent( int iSuccessfulCount, int iFailureCount, int iTotalCount, Infragistics.Win.UltraWinSchedule.Appointment appt, JobViewConfiguration jvc ) : base( appt, jvc )
		{
			// Overrides the HistoricalEvent type chosen by the base constructor.
			m_contextType = JobContextTypes.AllDayHistoricalEvent;
			m_iSuccessfulCount = iSuccessfulCount;
			m_iFailureCount = iFailureCount;
			m_iTotalCount = iTotalCount;
			return;
		}
		
		// Overridden to return the correct kind of object.
		public override JobContext Clone( JobContext contextToOverwrite )
		{
			AllDayHistoricalEvent re = new AllDayHistoricalEvent( m_iSuccessfulCount, m_iFailureCount, m_iTotalCount, m_appt, m_jvc);
			re.m_jobContextID = m_jobContextID;
			return re;
		}
		
		// Overridden to describe the AllDayHistoricalEvent
		public override string Name
		{
			get
			{
				// For 4 successes in 5 runs of job view Nightly this reads "Multiple Executions:
				// Nightly (4 of 5 successful)"; the failure count does not appear in the name.
				return string.Format("Multiple Executions: {0} ({1} of {2} successful)", m_jvc.m_Name, m_iSuccessfulCount, m_iTotalCount );
			}
			
			set {}
		}

		// Overridden to describe the AllDayHistoricalEvent
		public override string Description
		{
			get
			{
				// Lists the three counts and the job's run-time statistics, but unlike the other
				// descriptions gives no owner and no schedule list.
				string tempStr = "";

				tempStr  = string.Format("Server - {0}\n", m_jvc.m_parent.m_Name );
				tempStr += string.Format("Job name - {0}\n", m_jvc.m_jobName);
				tempStr += string.Format("Description - {0}\n", m_jvc.m_jobDescription);
				tempStr += string.Format("\n");
				tempStr += string.Format("Successful Executions - {0}\n", m_iSuccessfulCount.ToString());
				tempStr += string.Format("Failed Executions - {0}\n", m_iFailureCount.ToString());
				tempStr += string.Format("Total Executions - {0}\n", m_iTotalCount.ToString());
				tempStr += string.Format("\n");
				tempStr += string.Format("Minimum Runtime - {0}\n", m_jvc.MinExecutionTime().ToString());
				tempStr += string.Format("Average Runtime - {0}\n", m_jvc.AverageExecutionTime().ToString());
				tempStr += string.Format("Maximum Runtime - {0}\n", m_jvc.MaxExecutionTime().ToString());
				tempStr += string.Format("\n");
				return tempStr;
			}
			set {}
		}


		// Overridden to essentially filter out these events to simplify the JobCalendar.
		public override bool ShouldShow( VisualSettings flags )
		{
			// m_bShowAll overrides everything; otherwise m_bFailed is checked before
			// m_bShowSuccessful, so when both are set only the failure test applies.
			if ( flags.m_bShowAll ) return true;
			if ( flags.m_bFailed )
			{
				// With the failed filter, a day is hidden only when every run succeeded: 3 of 3
				// successful is hidden, and 2 of 3 is shown.
				if ( m_iSuccessfulCount == m_iTotalCount )
				{
					return false;
				}
				else return true;
			}
			if ( flags.m_bShowSuccessful )
			{
				// With the successful filter, a day is hidden only when every run failed: 3
				// failures of 3 is hidden, and 1 failure of 3 is shown.
				if ( m_iFailureCount == m_iTotalCount )
				{
					return false;
				}
				else return true;
			}
			// Reached only when m_bShowAll is false, so with no flag set the summary is hidden.
			return flags.m_bShowAll;
		}
	}
	
	// A context that tracks historical events.
	public class HistoricalEvent : JobContext
	{
		public JobHistoryEntry m_historyEntry;
		
		public HistoricalEvent( Infragistics.Win.UltraWinSchedule.Appointment appt, JobHistoryEntry entry, JobViewConfiguration jvc ) : base( appt, jvc )
		{
			// The history entry supplies the status, message, run date and duration that the
			// description and filter use.
			m_historyEntry = entry;
			// Set explicitly, matching what the base constructor already chose.
			m_contextType = JobContextTypes.HistoricalEvent;
		}

		// Overridden...
		public override JobContext Clone( JobContext contextToOverwrite )
		{
			// Rebuilt from the same appointment, history entry and job view, keeping the source
			// id.
			HistoricalEvent context = new HistoricalEvent( m_appt, m_historyEntry, m_jvc);
			context.m_jobContextID = m_jobContextID;
			return context;
		}
		
		// Overridden...
		public override string Description
		{
			get
			{
				string tempStr = "";

				tempStr  = string.Format("Server - {0}\n", m_jvc.m_parent.m_Name );
				tempStr += string.Format("Job name - {0}\n", m_jvc.m_jobName);
				tempStr += string.Format("Description - {0}\n", m_jvc.m_jobDescription);
				tempStr += string.Format("\n");
				tempStr += string.Format("Status - {0}\n", m_historyEntry.Status() );
				tempStr += string.Format("Last Step Output - {0}\n", m_historyEntry.Message );
				tempStr += string.Format("\n");
				tempStr += string.Format("Start Time - {0}\n", m_historyEntry.RunDate.ToString() );
				// End time is derived rather than stored: run date plus run duration, so 01:00:00
				// plus 00:05:30 gives 01:05:30.
				tempStr += string.Format("End Time - {0}\n", m_historyEntry.RunDate.Add( m_historyEntry.RunDuration ).ToString() );
				tempStr += string.Format("Duration - {0}\n", m_historyEntry.RunDuration.ToString() );
				tempStr += string.Format("\n");
				tempStr += string.Format("Minimum Runtime - {0}\n", m_jvc.MinExecutionTime().ToString());
				tempStr += string.Format("Average Runtime - {0}\n", m_jvc.AverageExecutionTime().ToString());
				tempStr += string.Format("Maximum Runtime - {0}\n", m_jvc.MaxExecutionTime().ToString());
				tempStr += string.Format("\n");
				tempStr += string.Format("Owner - {0}\n", m_jvc.m_jobOwner);
				tempStr += string.Format( "Schedules:\n");
				foreach ( Appointment app in m_jvc.m_appts )
				{
					JobContext tempContext = (JobContext)app.Tag;
					if ( !tempContext.m_jobSchedule.Name.Contains("SqlJmCreatedObject") )
					{
						tempStr += string.Format( "          {0}\n", CalendarSupportHelpers.JobScheduleToString( tempContext.m_jobSchedule ) );
					}
				}
				return tempStr;
			}
			set {}
		}

		// Returns ture if this job failed.
		public bool Failed()
		{
			// Only run status 0 counts as failed here.
			return ( m_historyEntry.RunStatus == 0 );
		}

		// Returns true if this the status is cancelled.
		public bool Cancelled()
		{
			// Only run status 3 counts as cancelled here.
			return ( m_historyEntry.RunStatus == 3 );
		}

		// Overridden to filter by the run status.
		public override bool ShouldShow( VisualSettings flags )
		{
			// Failed and cancelled runs share the failed flag; with neither that flag nor show-all
			// set, they are hidden.
			if ( Failed() || Cancelled() )
			{
				return ( flags.m_bFailed || flags.m_bShowAll );
			}
			else
			{
				// For all other runs only status 1 can be hidden, and it needs the successful or
				// show-all flag to appear; any other status is always shown. Neither branch checks
				// whether the job is enabled.
				return ( ( m_historyEntry.RunStatus != 1 ) ||
					( flags.m_bShowSuccessful || flags.m_bShowAll ) );
			}
		}
	}
	
	// A context that tracks the remnants of a subday schedule.
	public class SubDayContext : JobContext
	{
		/// <summary>
		/// The context this one belongs to; the job view and schedule come from it, and Clone
		/// reuses it.
		/// </summary>
		public JobContext m_parent;
		
		/// <summary>
		/// The base constructor receives the parent's ControlledJobSchedule, so a type is first
		/// derived from that schedule and then replaced by SubDayEvent below.
		/// </summary>
		public SubDayContext( Appointment appt, JobContext parent ) : base( appt, parent.m_jvc, parent.m_jobSchedule )
		{
			m_parent = parent;
			// SubDayEvent makes HandleShowDay and BuildDayForReports throw, lets RemoveAppointment
			// remove this context's own appointment, and is shown by the base ShouldShow only
			// under m_bShowAll.
			m_contextType = JobContextTypes.SubDayEvent;
		}

		public override JobContext Clone( JobContext contextToOverwrite )
		{
			// The clone keeps the same parent and the source's id.
			SubDayContext jc = new SubDayContext( m_appt, m_parent );
			jc.m_jobContextID = m_jobContextID;
			return jc;
		}

		/// <summary>
		/// Gives each sub-day occurrence the scheduled-job description: estimated times from this
		/// occurrence's start and the job's average run time, followed by the job's schedule list.
		/// </summary>
		public override string Description
		{
			get
			{
				// Description for any upcoming scheduled job "instance head".
				DateTime appt_start = m_appt.StartDateTime;
				TimeSpan duration = m_jvc.AverageExecutionTime();
				string desc = "";

				desc  = string.Format("Server - {0}\n", m_jvc.m_parent.m_Name );
				desc += string.Format("Job name - {0}\n", m_jvc.m_jobName);
				desc += string.Format("Description - {0}\n", m_jvc.m_jobDescription);
				desc += string.Format("\n");
				desc += string.Format("Estimated Start Time - {0}\n", appt_start.ToString() );
				desc += string.Format("Estimated End Time - {0}\n", appt_start.Add( duration ).ToString() );
				desc += string.Format("Estimated Duration - {0}\n", duration.ToString() );
				desc += string.Format("\n");
				desc += string.Format("Minimum Runtime - {0}\n", m_jvc.MinExecutionTime().ToString());
				desc += string.Format("Average Runtime - {0}\n", m_jvc.AverageExecutionTime().ToString());
				desc += string.Format("Maximum Runtime - {0}\n", m_jvc.MaxExecutionTime().ToString());
				desc += string.Format("\n");
				desc += string.Format("Owner - {0}\n", m_jvc.m_jobOwner);
				desc += string.Format( "Schedules:\n");
				foreach ( Appointment app in m_jvc.m_appts )
				{
					JobContext tempContext = (JobContext)app.Tag;
					// Schedules whose name contains SqlJmCreatedObject are omitted, as in the
					// other schedule lists.
					if ( !tempContext.m_jobSchedule.Name.Contains("SqlJmCreatedObject") )
					{
						desc += string.Format( "          {0}\n", CalendarSupportHelpers.JobScheduleToString( tempContext.m_jobSchedule ) );
					}
				}						
				return desc;
			}			
			set {}
		}
	}
}
