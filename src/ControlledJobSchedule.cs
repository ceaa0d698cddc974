using Infragistics.Win.UltraWinSchedule;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Common;
using Utility;
using System.Data.SqlClient;
using System.Diagnostics;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using System;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;
using Infragistics.Win;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using System.IO.Compression;

namespace SQLjm
{
	// ***********************************************************************************
	/// <summary>
	/// Uses to transfer chosen visual filtering to others forms.
	/// </summary>
	// ***********************************************************************************
	[Serializable]
	public class VisualSettings
	{
		public bool m_bShowRunning;
		public bool m_bShowIdle;
		public bool m_bShowAgent;
		public bool m_bFailed;
		public bool m_bShowSQLSafe;
		public bool m_bShowSuccessful;
		public bool m_bShowConflict;
		public bool m_bShowAll;
		public TimeSlotInterval m_timeSlot;
		public int m_hideHistoryAverage;
		public int m_hideRecurringFasterThanMin;

		[NonSerialized]
		public List<WatchItem> m_selectedWatchItems;

		public Color m_toolTipBackground1;
		public Color m_toolTipBackground2;
		public Color m_toolTipForeground;
		public GradientStyle m_toolTipGradientStyle;

		public VisualSettings()
		{
			m_bFailed = false;
			m_bShowAgent = false;
			m_bShowIdle = false;
			m_bShowRunning = false;
			m_bShowSQLSafe = false;
			m_bShowSuccessful = false;
			m_bShowConflict = false;
			// With every specific filter off, ShowAll is the only flag that lets schedules through
			// by default.
			m_bShowAll = true;
			m_timeSlot = TimeSlotInterval.FifteenMinutes;
			m_selectedWatchItems = new List<WatchItem>();
			m_toolTipBackground1 = Color.White;
			m_toolTipBackground2 = Color.Cornsilk;
			m_toolTipForeground = Color.Black;
			m_toolTipGradientStyle = GradientStyle.HorizontalBump;
			m_hideHistoryAverage = 50;
			m_hideRecurringFasterThanMin = 30;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Backward compatibility
			if (m_timeSlot == TimeSlotInterval.None)
			{
				// Files saved before the time slot setting existed read back as None, so they get
				// the fifteen minute default the constructor uses.
				m_timeSlot = TimeSlotInterval.FifteenMinutes;
			}

			// The watch item list is marked NonSerialized and comes back null after
			// deserialization, so it must be rebuilt here or every use of it would throw.
			m_selectedWatchItems = new List<WatchItem>();

			// Backward compatibility

			if (m_hideHistoryAverage == 0)
			{
				// Zero is treated as the value an older file left unset, which means a user can
				// never keep a stored zero; it always becomes 50.
				m_hideHistoryAverage = 50;
			}

			if (m_hideRecurringFasterThanMin == 0)
			{
				// Zero is likewise read as unset and replaced by the constructor default of 30
				// minutes.
				m_hideRecurringFasterThanMin = 30;
			}
		}

		/// <summary>
		/// Clears every filter including ShowAll, so afterwards nothing is shown until the caller
		/// turns one back on; the time slot and thresholds are left as they are.
		/// </summary>
		public void TurnOffAllFilters()
		{
			m_bFailed = false;
			m_bShowAgent = false;
			m_bShowIdle = false;
			m_bShowRunning = false;
			m_bShowSQLSafe = false;
			m_bShowSuccessful = false;
			m_bShowConflict = false;
			m_bShowAll = false;
		}
	}

	// ***********************************************************************************
	/// <summary>
	/// Wrapper for SMO JobSchedule class. SMO JobSchedule has a bit quirky API which
	/// is hard to use. This class abstracts JobSchedule, holds all information needed to work with
	/// it at hand and provides methods for manipulation from main thread.
	/// </summary>
	// ***********************************************************************************
	public class ControlledJobSchedule
	{
		/// <summary>
		/// SMO object this class wraps.
		/// </summary>
		public JobSchedule m_jobSchedule;

		private SqlPropertyCollection m_jsProperties;
		public FrequencySubDayTypes FrequencySubDayType;
		public int FrequencySubDayInterval;
		public DateTime ActiveStartDate, ActiveEndDate;
		public TimeSpan ActiveStartTimeOfDay, ActiveEndTimeOfDay;
		public int FrequencyInterval;
		public int FrequencyRecurrenceFactor;
		public string Name;
		public bool IsEnabled;
		public FrequencyTypes FrequencyType;
		public FrequencyRelativeIntervals FrequencyRelativeInterval;
		public int ID;    //Last ID that was checked against the server

		/// <summary>
		/// Constructing the wrapper out of the already existing SMO object.
		/// </summary>
		/// <param name="js">SMO JobSchedule object hold info about existing JobSchedule</param>
		public ControlledJobSchedule(JobSchedule js)
		{
			m_jobSchedule = js;
			m_jsProperties = js.Properties;
			// Values are read through the property bag by name and cast directly, so a missing
			// property or a different runtime type throws here rather than later.
			FrequencySubDayType = (FrequencySubDayTypes)m_jsProperties["FrequencySubDayTypes"].Value;
			FrequencySubDayInterval = (int)m_jsProperties["FrequencySubDayInterval"].Value;
			ActiveStartDate = (DateTime)m_jsProperties["ActiveStartDate"].Value;
			ActiveEndDate = (DateTime)m_jsProperties["ActiveEndDate"].Value;
			ActiveStartTimeOfDay = (TimeSpan)m_jsProperties["ActiveStartTimeOfDay"].Value;
			ActiveEndTimeOfDay = (TimeSpan)m_jsProperties["ActiveEndTimeOfDay"].Value;
			FrequencyInterval = (int)m_jsProperties["FrequencyInterval"].Value;
			FrequencyRecurrenceFactor = (int)m_jsProperties["FrequencyRecurrenceFactor"].Value;
			IsEnabled = (bool)m_jsProperties["IsEnabled"].Value;
			FrequencyType = (FrequencyTypes)m_jsProperties["FrequencyTypes"].Value;
			FrequencyRelativeInterval = (FrequencyRelativeIntervals)m_jsProperties["FrequencyRelativeIntervals"].Value;
			// ID is captured when the wrapper is built and compared in Equals, so a wrapper goes
			// stale once the server assigns a new ID.
			ID = js.ID;
			Name = m_jobSchedule.Name;
		}

		/// <summary>
		/// Copying constructor
		/// </summary>
		/// <param name="js">Control JobSchedule object to copy</param>
		public ControlledJobSchedule(ControlledJobSchedule js)
		{
			// The property bag is not copied; the ID is, so a copy compares equal to its source
			// in Equals until a field is changed.
			FrequencySubDayType = js.FrequencySubDayType;
			FrequencySubDayInterval = js.FrequencySubDayInterval;
			ActiveStartDate = js.ActiveStartDate;
			ActiveEndDate = js.ActiveEndDate;
			ActiveStartTimeOfDay = js.ActiveStartTimeOfDay;
			ActiveEndTimeOfDay = js.ActiveEndTimeOfDay;
			FrequencyInterval = js.FrequencyInterval;
			FrequencyRecurrenceFactor = js.FrequencyRecurrenceFactor;
			IsEnabled = js.IsEnabled;
			FrequencyType = js.FrequencyType;
			FrequencyRelativeInterval = js.FrequencyRelativeInterval;
			m_jobSchedule = js.m_jobSchedule;
			Name = js.Name;
			ID = js.ID;
		}

		/// <summary>
		/// Copies field. Difference with copying constructor: does not create a new object but initializes an old one.
		/// </summary>
		/// <param name="js">ControlledJobSchedule to copy</param>
		public void CopyFields(ControlledJobSchedule js)
		{
			// Unlike the copying constructor, this leaves ID untouched, so the target keeps
			// whatever ID it had before; the property bag is not copied either.
			FrequencySubDayType = js.FrequencySubDayType;
			FrequencySubDayInterval = js.FrequencySubDayInterval;
			ActiveStartDate = js.ActiveStartDate;
			ActiveEndDate = js.ActiveEndDate;
			ActiveStartTimeOfDay = js.ActiveStartTimeOfDay;
			ActiveEndTimeOfDay = js.ActiveEndTimeOfDay;
			FrequencyInterval = js.FrequencyInterval;
			FrequencyRecurrenceFactor = js.FrequencyRecurrenceFactor;
			IsEnabled = js.IsEnabled;
			FrequencyType = js.FrequencyType;
			FrequencyRelativeInterval = js.FrequencyRelativeInterval;
			m_jobSchedule = js.m_jobSchedule;
			Name = js.Name;
		}

		/// <summary>
		/// The hash is per instance while Equals compares field values, so two equal wrappers can
		/// hash differently and hashed collections will not treat them as the same key.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Compares this ControlledJobSchedule to another ControlledjobSchedule
		/// </summary>
		/// <param name="obj">ControlledJobSchedule to compare it to</param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// A direct cast, so passing null gives a NullReferenceException on the first
			// comparison and passing another type throws InvalidCastException instead of returning
			// false.
			ControlledJobSchedule js = (ControlledJobSchedule)obj;

			if (FrequencySubDayType != js.FrequencySubDayType)
			{
				return false;
			}

			if (FrequencySubDayInterval != js.FrequencySubDayInterval)
			{
				return false;
			}

			if (ActiveStartDate != js.ActiveStartDate)
			{
				return false;
			}

			if (ActiveEndDate != js.ActiveEndDate)
			{
				return false;
			}

			if (ActiveStartTimeOfDay != js.ActiveStartTimeOfDay)
			{
				return false;
			}

			if (ActiveEndTimeOfDay != js.ActiveEndTimeOfDay)
			{
				return false;
			}

			if (FrequencyInterval != js.FrequencyInterval)
			{
				return false;
			}

			if (FrequencyRecurrenceFactor != js.FrequencyRecurrenceFactor)
			{
				return false;
			}

			if (IsEnabled != js.IsEnabled)
			{
				return false;
			}

			if (FrequencyType != js.FrequencyType)
			{
				return false;
			}

			if (FrequencyRelativeInterval != js.FrequencyRelativeInterval)
			{
				return false;
			}

			// ID takes part in equality, so wrappers of the same schedule taken before and after a
			// server change of ID are not equal.
			if (ID != js.ID)
			{
				return false;
			}

			if (Name != js.Name)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Copy the schedule to Job View Configuration.
		/// </summary>
		/// <param name="jvc">Job View Configuration to copy schedule to</param>
		/// <returns>Copied object or null if during copying process was executed into a problem</returns>
		public ControlledJobSchedule Copy( JobViewConfiguration jvc, string newName )
		{
			// Connect to the server and find job for this configuration
			Server server = new Server( jvc.m_parent.m_login.GetServerConnection() );
			// The job is looked up by the configuration name on a fresh connection, not through
			// the wrapped schedule's own parent.
			Job job = server.JobServer.Jobs[ jvc.m_Name ];

			// If job doesn't exist log it
			if (job == null)
			{
				// Returns null instead of throwing because this runs on worker threads; callers
				// must check for null.
				SQLjmLog.Log.Info( jvc.m_Name + " not found.  Copy fail." );
				// This gets called all the time from within a thread so CAN'T throw exception
				return null;
			}

			// Otherwise create a new schedule with specified name...
			JobSchedule newJS = new JobSchedule( job, newName );

			// copy all settings over...
			newJS.FrequencySubDayTypes = FrequencySubDayType;
			newJS.FrequencySubDayInterval = FrequencySubDayInterval;
			newJS.ActiveStartDate = ActiveStartDate;
			newJS.ActiveEndDate = ActiveEndDate;
			newJS.ActiveStartTimeOfDay = ActiveStartTimeOfDay;
			newJS.ActiveEndTimeOfDay = ActiveEndTimeOfDay;
			newJS.FrequencyInterval = FrequencyInterval;
			newJS.FrequencyRecurrenceFactor = FrequencyRecurrenceFactor;
			newJS.IsEnabled = IsEnabled;
			newJS.FrequencyTypes = FrequencyType;
			newJS.FrequencyRelativeIntervals = FrequencyRelativeInterval;

			// ...and create it
			try
			{
				// A create failure is logged and reported as null, and no partial schedule is left
				// because nothing else was attached yet.
				newJS.Create();
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex );
				SQLjmLog.Log.Error( "Exception in newJS.Create()" );
				SQLjmLog.Log.Error( ex );
				return null;
			}

			// Only servers with a major version above 8 have shared schedules, so on older servers
			// the copy stays attached to just the one job.
			if (server.Information.Version.Major > 8)
			{
				// The original is found again by this wrapper's Name under the target job; if it
				// is not there, there is nothing to share and the copy stays with that job alone.
				JobSchedule origSchedule = job.JobSchedules[Name];

				if (origSchedule != null && origSchedule.JobCount > 0)
				{
					Guid[] jobGuids = origSchedule.EnumJobReferences();
					JobServer js = null;
					// A shared schedule can be owned by the JobServer itself or by a Job, and both
					// paths lead to the JobServer needed to resolve job IDs.
					if (origSchedule.Parent.GetType() == typeof(JobServer))
						js = (JobServer)origSchedule.Parent;
					else
						js = ((Job)origSchedule.Parent).Parent;

					foreach (Guid guid in jobGuids)
					{
						Job itJob = js.GetJobByID(guid);
						// Every job using the original schedule is given the new one too, so the
						// copy reaches the same set of jobs; any failure here throws to the caller
						// after the new schedule already exists.
						itJob.AddSharedSchedule(newJS.ID);
					}
				}
			}

			// create new wrapper and return it
			return new ControlledJobSchedule(newJS);
		}

		/// <summary>
		/// This method drops this JobSchedule on the server. After this method in called
		/// ControlledJobSchedule should be thrown away.
		/// </summary>
		public bool Drop()
		{
			// Try...
			try
			{
				// Fields are reset only after the server drop succeeds; on failure the wrapper
				// keeps its old values and false is returned.
				m_jobSchedule.Drop();

				// Clear all fields to default values
				m_jobSchedule = null;
				m_jsProperties = null;
				FrequencySubDayType = 0;
				FrequencySubDayInterval = 0;
				ActiveStartDate = DateTime.MinValue;
				ActiveEndDate = DateTime.MinValue;
				ActiveStartTimeOfDay = new TimeSpan();
				ActiveEndTimeOfDay = new TimeSpan();
				FrequencyInterval = 0;
				FrequencyRecurrenceFactor = 0;
				IsEnabled = false;
				FrequencyType = 0;
				// Last is set as a reset value because the enum has no zero member the other
				// fields use.
				FrequencyRelativeInterval = FrequencyRelativeIntervals.Last;
				ID = 0;
				// The placeholder name marks a dropped wrapper; it should not be used for server
				// calls again, since m_jobSchedule is now null.
				Name = "dropped";
				return true;
			}
			catch( Exception ex )
			{
				SQLjmLog.Log.Error( "Exception in ControlledJobSchedule.Drop()" );
				SQLjmLog.Log.Error( ex );
				return false;
			}
		}

		/// <summary>
		/// Renames this ControlledJobSchedule on the server.
		/// </summary>
		/// <param name="newName">New name</param>
		public bool Rename( string newName )
		{
			try
			{
				m_jobSchedule.Rename( newName );
				// Rename is followed by Alter, and Name and ID are read back from the SMO object
				// so the wrapper matches what the server now holds.
				m_jobSchedule.Alter();
				Name = m_jobSchedule.Name;
				ID = m_jobSchedule.ID;
				return true;
			}
			catch( Exception ex )
			{
				SQLjmLog.Log.Error( "Exception in ControlledJobSchedule.Rename()" );
				SQLjmLog.Log.Error( ex );
				return false;
			}
		}

		/// <summary>
		/// Only pushes the fields into the SMO object; nothing reaches the server until Alter runs,
		/// and Name is not applied here, renaming goes through Rename.
		/// </summary>
		public void Apply()
		{
            m_jobSchedule.FrequencySubDayTypes = FrequencySubDayType;
            m_jobSchedule.FrequencySubDayInterval = FrequencySubDayInterval;
            m_jobSchedule.ActiveStartDate = ActiveStartDate;
            m_jobSchedule.ActiveEndDate = ActiveEndDate;
            m_jobSchedule.ActiveStartTimeOfDay = ActiveStartTimeOfDay;
            m_jobSchedule.ActiveEndTimeOfDay = ActiveEndTimeOfDay;
            m_jobSchedule.FrequencyInterval = FrequencyInterval;
            m_jobSchedule.FrequencyRecurrenceFactor = FrequencyRecurrenceFactor;
            m_jobSchedule.IsEnabled = IsEnabled;
            m_jobSchedule.FrequencyTypes = FrequencyType;
            m_jobSchedule.FrequencyRelativeIntervals = FrequencyRelativeInterval;
		}

		/// <summary>
		/// Alter the JobSchedule on the server with new settings
		/// </summary>
		/// <returns>True if altered, false if some problem occured</returns>
        private bool Alter()
		{
			// Try to alter...
			try
            {
                m_jobSchedule.Alter();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                SQLjmLog.Log.Error("Exception in ControlledJobSchedule.Alter()");
                SQLjmLog.Log.Error(ex);
                return false;
            }

			return true;
		}

        public bool ApplyAndAlter()
        {
            // Apply must come first or Alter would send the SMO object's old values.
            Apply();
            return Alter();
        }
	}

	// ***********************************************************************************
	/// <summary>
	/// Just a bunch of fucntions useful when working with ScheduleCalendar.
	/// </summary>
	// ***********************************************************************************
	public class CalendarSupportHelpers
	{
		/// <summary>
		/// Converts day of the month to string in format nd, st, th or rd...
		/// </summary>
		/// <param name="iday">Day of the month</param>
		public static string DayOfMonthToString( Int32 iday )
		{
			// Takes the last digit to choose the suffix, for example 22 gives 2 and so "22nd".
			Int32 imod = iday % 10;
			string sday = "";

			// 11th, 12th and 13th
			if( iday % 100 >= 11 && iday % 100 <= 13 )
				imod = 0;

			switch( imod )
			{
				case 1:
				{
					sday = "st";
					break;
				}
				case 2:
				{
					sday = "nd";
					break;
				}
				case 3:
				{
					sday = "rd";
					break;
				}
				case 0:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				{
					sday = "th";
					break;
				}
				default:
				{
					// Only a negative day reaches here, since a negative remainder matches none of
					// the cases, so -1 gives "-1zz".
					sday = "zz";
					break;
				}
			}

			return iday.ToString() + sday;
		}

		/// <summary>
		/// Converts interval to weekdays to string.
		/// </summary>
		/// <param name="weekbits">Interval</param>
		public static string WeekIntervalToString( UInt64 weekbits )
		{
			WeekDays week = (WeekDays)weekbits;

			// Whole day groups are named first, so an exact match of all days, weekdays or
			// weekends never lists single days.
			if( week == WeekDays.EveryDay )
				return "every day";
			else if( week == WeekDays.WeekDays )
				return "weekdays";
			else if( week == WeekDays.WeekEnds )
				return "weekends";

			string res = "";

			if( ( week & WeekDays.Sunday ) > 0 )
			{
				// if this is not first day in string add comma
				if( res.Trim().Length > 0 )
					res += ", ";

				res += "Sunday";
			}
			if( ( week & WeekDays.Monday ) > 0 )
			{
				// if this is not first day in string add comma
				if( res.Trim().Length > 0 )
					res += ", ";

				res += "Monday";
			}
			if( ( week & WeekDays.Tuesday ) > 0 )
			{
				// if this is not first day in string add comma
				if( res.Trim().Length > 0 )
					res += ", ";

				res += "Tuesday";
			}
			if( ( week & WeekDays.Wednesday ) > 0 )
			{
				// if this is not first day in string add comma
				if( res.Trim().Length > 0 )
					res += ", ";

				res += "Wednesday";
			}
			if( ( week & WeekDays.Thursday ) > 0 )
			{
				// if this is not first day in string add comma
				if( res.Trim().Length > 0 )
					res += ", ";

				res += "Thursday";
			}
			if( ( week & WeekDays.Friday ) > 0 )
			{
				// if this is not first day in string add comma
				if( res.Trim().Length > 0 )
					res += ", ";

				res += "Friday";
			}
			if( ( week & WeekDays.Saturday ) > 0 )
			{
				// if this is not first day in string add comma
				if( res.Trim().Length > 0 )
					res += ", ";

				res += "Saturday";
			}

			// Replace last comma with ' and '
			int lastComma = res.LastIndexOf( "," );

			if( lastComma > -1 )
			{
				res = res.Remove( lastComma, 1 );
				res = res.Insert( lastComma, " and" );
			}

			return res;
		}

		/// <summary>
		/// Converts ControlledJobSchedule to human readable format for displaying
		/// in tooltip.
		/// </summary>
		/// <param name="js">Schedule to display</param>
		public static string JobScheduleToString( ControlledJobSchedule js )
		{
			switch( js.FrequencyType )
			{
				case FrequencyTypes.AutoStart:
					return "Occurs when SQL Agent starts.";
				case FrequencyTypes.Daily:
				case FrequencyTypes.Monthly:
				case FrequencyTypes.Weekly:
				case FrequencyTypes.MonthlyRelative:
					return RecurringToString( js );
				case FrequencyTypes.OnIdle:
					return "Start whenever the CPUs become idle.";
				case FrequencyTypes.OneTime:
					return "Occurs at " + js.ActiveStartDate.ToShortDateString() +
						" " + UsefulFunctions.TimeSpanToLongTimeString( js.ActiveStartTimeOfDay );
				case FrequencyTypes.Unknown:
					return "UNKNOWN";
                default:
                    return "UNKNOWN";
			}
		}

		/// <summary>
		/// Converts recurring ControlledJobSchedule to human readable format for displaying
		/// in tooltip.
		/// </summary>
		/// <param name="js">Schedule to display</param>
        public static string RecurringToString(ControlledJobSchedule js)
        {
            string freqType = "";
            switch (js.FrequencyType)
            {
                case FrequencyTypes.Daily:
                {
                    if (js.FrequencyInterval == 1)
                        freqType = "Occurs every day";
                    else
                        freqType = string.Format("Occurs every {0} days", js.FrequencyInterval);

                    break;
                }

                case FrequencyTypes.Monthly:
                {
                    if (js.FrequencyRecurrenceFactor == 1)
                        freqType = string.Format("Occurs every month on day {0} of the month", js.FrequencyInterval);
                    else
                        freqType = string.Format("Occurs every {0} months on day {1} of the month", js.FrequencyRecurrenceFactor, js.FrequencyInterval);

                    break;
                }

                case FrequencyTypes.Weekly:
                {
                    if (js.FrequencyRecurrenceFactor == 1)
                        freqType = string.Format("Occurs every week on ", js.FrequencyRecurrenceFactor) + WeekIntervalToString((UInt64)js.FrequencyInterval);
                    else
                        freqType = string.Format("Occurs every {0} weeks on ", js.FrequencyRecurrenceFactor) + WeekIntervalToString((UInt64)js.FrequencyInterval);

                    break;
                }

                case FrequencyTypes.MonthlyRelative:
                {
                    string relativeName = "";
                    switch (js.FrequencyRelativeInterval)
                    {
                        case FrequencyRelativeIntervals.First:
                            {
                                relativeName = "first";
                                break;
                            }

                        case FrequencyRelativeIntervals.Fourth:
                            {
                                relativeName = "fourth";
                                break;
                            }

                        case FrequencyRelativeIntervals.Last:
                            {
                                relativeName = "last";
                                break;
                            }

                        case FrequencyRelativeIntervals.Second:
                            {
                                relativeName = "second";
                                break;
                            }

                        case FrequencyRelativeIntervals.Third:
                            {
                                relativeName = "third";
                                break;
                            }
                    }
                    string freqString = "";
                    // FrequencyInterval is read here as a day kind and not as a bit mask of days;
                    // a value matching no case leaves the day name empty.
                    SQLDMOMonthDay dayToRun = (SQLDMOMonthDay)js.FrequencyInterval;
                    switch (dayToRun)
                    {
                        case SQLDMOMonthDay.Sunday:
                            {
                                freqString = "Sunday";
                                break;
                            }

                        case SQLDMOMonthDay.Monday:
                            {
                                freqString = "Monday";
                                break;
                            }

                        case SQLDMOMonthDay.Tuesday:
                            {
                                freqString = "Tuesday";
                                break;
                            }

                        case SQLDMOMonthDay.Wednesday:
                            {
                                freqString = "Wednesday";
                                break;
                            }

                        case SQLDMOMonthDay.Thursday:
                            {
                                freqString = "Thursday";
                                break;
                            }

                        case SQLDMOMonthDay.Friday:
                            {
                                freqString = "Friday";
                                break;
                            }

                        case SQLDMOMonthDay.Saturday:
                            {
                                freqString = "Saturday";
                                break;
                            }

                        case SQLDMOMonthDay.Day:
                            {
                                freqString = "day";
                                break;
                            }

                        case SQLDMOMonthDay.WeekDays:
                            {
                                freqString = "Weekday";
                                break;
                            }

                        case SQLDMOMonthDay.WeekendDays:
                            {
                                freqString = "Weekend day";
                                break;
                            }
                    }

                    if (js.FrequencyRecurrenceFactor == 1)
                        freqType = string.Format("Occurs every month on {0} {1} of the month", relativeName, freqString);
                    else
                        freqType = string.Format("Occurs every {0} months on the {1} {2} of the month", js.FrequencyRecurrenceFactor, relativeName, freqString);

                    break;
                }

                case FrequencyTypes.AutoStart:
                case FrequencyTypes.OnIdle:
                default:
                    break;
            }

            string sub = "";

            // An odd sub-day type value is taken as a single run at the start time; even values
            // are read as repeats across the start and end times.
            if((js.FrequencySubDayType & FrequencySubDayTypes.Once) == 0)
            {
                // The enum name is used directly as the unit, for example an interval of 15 with
                // Minute gives "every 15 Minute(s) between".
                if( js.FrequencySubDayInterval == 1 )
                    sub = string.Format("every {0} {1} between {2} and {3}.", js.FrequencySubDayInterval, js.FrequencySubDayType.ToString(), UsefulFunctions.TimeSpanToLongTimeString(js.ActiveStartTimeOfDay), UsefulFunctions.TimeSpanToLongTimeString(js.ActiveEndTimeOfDay));
                else
                    sub = string.Format("every {0} {1}(s) between {2} and {3}.", js.FrequencySubDayInterval, js.FrequencySubDayType.ToString(), UsefulFunctions.TimeSpanToLongTimeString(js.ActiveStartTimeOfDay), UsefulFunctions.TimeSpanToLongTimeString(js.ActiveEndTimeOfDay));
            }
            else
            {
                sub = string.Format("at {0}", UsefulFunctions.TimeSpanToLongTimeString(js.ActiveStartTimeOfDay));
            }

            string activeDate = "";

            // Show the end date only if one is set
            if( js.ActiveEndDate.Year > 1000 && js.ActiveEndDate.Year < 4000 )
                activeDate = "Schedule will be used between " + js.ActiveStartDate.ToShortDateString() + " and " + js.ActiveEndDate.ToShortDateString();
            else
                activeDate = "Schedule will be used starting on " + js.ActiveStartDate.ToShortDateString();

            // The three parts are joined with single spaces, so an unknown frequency type gives
            // text that starts with a space.
            return freqType + " " + sub + " " + activeDate;
        }
    }
}
