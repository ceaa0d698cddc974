namespace SQLjm
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Threading;
	using System.Data;
	using System.Data.SqlClient;
	using Microsoft.SqlServer.Management.Common;
	using Microsoft.SqlServer.Management.Smo;
	using Microsoft.SqlServer.Management.Smo.Agent;
	using Infragistics.Win.UltraWinSchedule;
	using System.Windows.Forms;
	using Utility;

	/// <summary>
	/// This is the object class for each server that is connected.  In addition
	/// to the server meta-information it can contain multiple JobViewConfigurations
	/// that allow tracking of the view for a specific job on the particular server.
	/// </summary>
	[Serializable]
	public class JobServerViewConfiguration : WatchItem
	{
		private TimeSpan m_diffFromCurrent;
		private float m_timeZoneFromGMT;
		public SQLServerLogin m_login;
		public List<JobViewConfiguration> m_jobViews;

		// These are not serialized
		[NonSerialized]
		public Server m_server;
		[NonSerialized]
		public Owner m_jobOwner;
		[NonSerialized]
		public PassComplete m_passComplete;

		// These are variable applicable per-subsession
		[NonSerialized]
		private bool m_bStopRefreshing;
		[NonSerialized]
		private EventWaitHandle m_eStopRefreshing;
		[NonSerialized]
		private Thread m_refreshThread;
		[NonSerialized]
		private bool m_bRefreshing;
		[NonSerialized]
		private bool m_bHoldRefreshing;
		[NonSerialized]
		private bool m_bSyncComplete = false;
		[NonSerialized]
		public int m_iRefreshCount;
		[NonSerialized]
		private bool m_bFullHistoryLoaded;
        [NonSerialized]
        public string m_sRealName;

		/// <summary>
		/// Create a job server view with the particular connection settings.
		/// This is normally called with new settings that define a new server.
		/// </summary>
		/// <param name="login"></param>
		/// <param name="jobOwner"></param>
		public JobServerViewConfiguration(SQLServerLogin login, Owner jobOwner)
		{
			m_login = login;
            m_sRealName = m_login.GetRealName();
            // An empty real name marks the server as ServiceUnknown. UpdateStatus then reports
            // every job as agent-unknown and never queries the agent.
            if (0 == m_sRealName.Length)
            {
                m_status = JobStatus.ServiceUnknown;
            }
			m_server = new Server(m_login.GetServerConnection());
			m_Name = m_server.Name;
			m_watched = true;
			m_jobOwner = jobOwner;
			m_jobViews = new List<JobViewConfiguration>();
			m_iRefreshCount = 0;
			m_bFullHistoryLoaded = false;
		}

		/// <summary>
		/// Called to create a job server view with a connection not based on login.  This is mainly
		/// used for local test connection scenarios.  In this case we leave the login null.
		/// </summary>
		/// <param name="server"></param>
		/// <param name="jobOwner"></param>
		public JobServerViewConfiguration(Server server, Owner jobOwner)
		{
			m_server = server;
			m_Name = m_server.Name;
			m_watched = true;
			m_jobOwner = jobOwner;
			m_jobViews = new List<JobViewConfiguration>();
			m_bFullHistoryLoaded = false;
		}

		/// <summary>
		/// Create a new job view based on the name of an existing server and settings for that server
		/// from the last time the program ran.
		/// </summary>
		/// <param name="server"></param>
		/// <param name="jobOwner"></param>
		/// <param name="savedSettings"></param>
		public JobServerViewConfiguration(Server server, Owner jobOwner, JobServerViewConfiguration savedSettings)
		{
			m_watched = savedSettings.m_watched;
			m_server = server;
			m_Name = m_server.Name;
			m_jobOwner = jobOwner;
			m_jobViews = new List<JobViewConfiguration>();
			// The owner's visibility follows the watched flag carried over from the saved session,
			// so a hidden server stays hidden after restart.
			m_jobOwner.Visible = m_watched;
			m_iRefreshCount = 0;
			m_bFullHistoryLoaded = false;
		}

		/// <summary>
		/// This function is called when a session is unserialized.  It allows us to re-populate the
		/// non-serialized objects.  Most importantly the connection to the SQL server.
		/// </summary>
		/// <param name="context"></param>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			if (null == m_jobViews)
			{
				m_jobViews = new List<JobViewConfiguration>();
			}

			foreach (JobViewConfiguration jvc in m_jobViews)
			{
				jvc.m_parent = this;
				// m_jobOwner is not serialized and is still null at this point. The appointments
				// are re-owned with null until a constructor or caller sets an owner.
				jvc.m_currentlyRunningAppt.Owner = m_jobOwner;
			}
            // m_login is serialized, but it is null for servers built from a Server object. Such a
            // server is reached again by its name with Windows authentication.
            if (null == m_login)
            {
                m_login = new SQLServerLogin(m_Name);
            }
            m_sRealName = m_login.GetRealName();
			m_bFullHistoryLoaded = false;
		}

		/// <summary>
		/// This returns whether or not the full history is loaded
		/// </summary>
		/// <returns></returns>
		public bool IsHistoryLoaded()
		{
			return m_bFullHistoryLoaded;
		}

		/// <summary>
		/// This pulls the entire history from the server instead of the incremental history that we
		/// normally rely on.  It is time consuming so it is called in a seperate thread or at a separate
		/// time when we are not trying to get status refreshes.   In our case we call this once at the
		/// beginning of the session just to make it complete.
		/// </summary>
		internal void LoadHistory()
		{
			using (SQLjmLog.Log.InfoCall())
			{
				SQLjmLog.Log.Info("Loading History For " + m_server.Name);
				SqlConnection sqlconn = m_server.ConnectionContext.SqlConnectionObject;
				bool bDisconnect = false;
				if (sqlconn.State == ConnectionState.Closed)
				{
					bDisconnect = true;
					try
					{
						sqlconn.Open();
					}
					catch (Exception exc)
					{
						SQLjmLog.Log.Error("Unable to Load history - Open Connection Failed! ", exc);
						return;
					}

				}
				// First we load all the sysoperators entries to resolve the operator ids to text
				Dictionary<int, string> operatorTable = new Dictionary<int,string>();
				operatorTable[0] = "";
				using (SqlCommand operatorCmd = new SqlCommand("Use msdb\n select * from sysoperators", sqlconn))
				{
					operatorCmd.CommandType = CommandType.Text;
					try
                    {
                        SQLjmLog.Log.Info("Select sysoperators For " + m_server.Name);
                        using (SqlDataReader reader = operatorCmd.ExecuteReader())
                        {
                            // Each row maps an operator id to its name so the history rows read
                            // below can show names instead of ids. Id 0 was pre-mapped to an empty
                            // string, so history rows with no operator resolve without a lookup
                            // failure.
                            while (reader.Read())
                            {
                                int id = (int)reader["id"];
                                String name = (String)reader["name"];
                                operatorTable[id] = name;
                            }
                        }
                        SQLjmLog.Log.Info("Select sysoperators Complete For " + m_server.Name);
					}
					catch (Exception exc)
					{
						SQLjmLog.Log.Error("Unable to Load history - select from sysoperators failed! ", exc);
					}
				}
				// Create a dictionary to help search for history entries for specific jobs
				Dictionary<Guid, JobViewConfiguration> jvd = new Dictionary<Guid, JobViewConfiguration>();
				foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
				{
					jvd[jvc.m_jobID] = jvc;
				}
				// Now go pull the history
				bool bLoaded = false;
				using (SqlCommand cmd = new SqlCommand("Use msdb\nselect top 2000 * from sysjobhistory\nORDER BY dbo.sysjobhistory.run_date DESC", sqlconn))
				{
					cmd.CommandType = CommandType.Text;
					try
                    {
                        SQLjmLog.Log.Info("Select sysjobhistory For " + m_server.Name);
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                JobHistoryEntry jhe = new JobHistoryEntry(reader);
                                // Resolve the operator id's into a useable format for display purposes.
                                // An id that is not in the table, such as a deleted operator's,
                                // shows no name, as id 0 does.
                                string name;
                                int id = (int)reader["operator_id_emailed"];
                                jhe.OperatorEmailed = operatorTable.TryGetValue(id, out name) ? name : "";
                                id = (int)reader["operator_id_netsent"];
                                jhe.OperatorNetsent = operatorTable.TryGetValue(id, out name) ? name : "";
                                id = (int)reader["operator_id_paged"];
                                jhe.OperatorPaged = operatorTable.TryGetValue(id, out name) ? name : "";
                                // Append it to the associated job.
                                if (jvd.ContainsKey(jhe.JobID))
                                {
                                    JobViewConfiguration jvc = jvd[jhe.JobID];
                                    jhe.JobName = jvc.m_jobName;
                                    jvc.AddHistoryEntry(jhe);
                                }
							}
						}
                        SQLjmLog.Log.Info("Select sysjobhistory Complete For " + m_server.Name);
                        bLoaded = true;
					}
					catch (Exception exc)
					{
						SQLjmLog.Log.Error("Unable to Load history - select from sysjobhistory failed! ", exc);
					}
				}
				// The connection is closed only if this method opened it, which leaves a
				// connection the caller already had open as it was.
				if (bDisconnect)
				{
					sqlconn.Close();
				}
				// Construct the averages from the history information
				foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
				{
					jvc.CalulateDailyAverage();
				}
				// The flag is set only when the history query succeeded. After a failure the refresh
				// thread retries the full load on its next pass.
				m_bFullHistoryLoaded = bLoaded;
			}
		}

		/// <summary>
		/// This tells a currently running thread to pause whatever it is doing.  It only asks it to pause and
		/// does not guarantee that it has done so.  See PauseRefreshingAndWait
		/// </summary>
		/// <returns></returns>
		public bool PauseRefreshing()
		{
			// A hold is set only while no pass is running. During a pass this call changes nothing
			// and returns false, so callers must check the return value or use
			// PauseRefreshingAndWait.
			if(!m_bRefreshing)
			{
				m_bHoldRefreshing = true;
			}
			return m_bHoldRefreshing;
		}
		/// <summary>
		/// This will pause a thread and wait for it to actually pause before returning.
		/// </summary>
		public void PauseRefreshingAndWait()
		{
			// This polls every 100 ms until the hold is set, which happens once a running pass has
			// ended. The caller clears the hold with ReleasePausedRefreshing.
			while(!PauseRefreshing())
			{
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Return whether we are currently refreshing
		/// </summary>
		/// <returns></returns>
		public bool IsRefreshing()
		{
			return m_bRefreshing;
		}

		/// <summary>
		/// Return whether we have complete synced or not.
		/// </summary>
		/// <returns></returns>
		public bool IsSyncComplete()
		{
			return m_bSyncComplete;
		}

		/// <summary>
		/// Tell the pause to end.  This does not guarantee refreshing occurs immediately
		/// </summary>
		public void ReleasePausedRefreshing()
		{
			m_bHoldRefreshing = false;
		}

		/// <summary>
		/// Whether or not we are currently paused
		/// </summary>
		/// <returns></returns>
		public bool IsPaused()
		{
			return m_bHoldRefreshing;
		}

		/// <summary>
		/// This is a public method for connecting the job to the server.  It is normally only
		/// called when a session is being serialized in.  It creates the necessary objects
		/// that do not get serialized directly.
		/// </summary>
		public void Connect()
		{
			m_server = new Server(m_login.GetServerConnection());
			// If we don't have any jobs we should create a new job collection
			if (null == m_jobViews)
			{
				m_jobViews = new List<JobViewConfiguration>();
			}
			GetServerTime();
		}

		/// <summary>
		/// This is used to connect back to the server to cancel a job.  It is required because our
		/// thread already has an active connection to the server.  This causes issues if we are 
		/// trying to communicate from the GUI thread
		/// </summary>
		/// <returns></returns>
		public Server ConnectForClient()
		{
			return new Server(m_login.GetServerConnection());
		}

		/// <summary>
		/// This object is hideable indicating it will be skipped when refreshing
		/// </summary>
		/// <param name="settings"></param>
		public override void Hide(SQLjmSettings settings)
		{
			m_watched = false;
			m_jobOwner.Visible = false;
		}

		/// <summary>
		/// This object is showable indicating it will be refreshed
		/// </summary>
		/// <param name="settings"></param>
		public override void Show(SQLjmSettings settings)
		{
			m_watched = true;
			m_jobOwner.Visible = true;
		}

		/// <summary>
		/// When a node is right-clicked on in a context menu it creates a connection
		/// that can be used to look this up to see if the server is being watched or not
		/// </summary>
		/// <returns></returns>
		public override string NodeType()
		{
			return "Server";
		}

		/// <summary>
		/// This allows you to ask whether this server contains a particular JobViewConfiguration
		/// object.
		/// </summary>
		/// <param name="jvc"></param>
		/// <returns></returns>
		public bool HasJobViewConfiguration(JobViewConfiguration jvc)
		{
			return m_jobViews.Contains(jvc);
		}

		/// <summary>
		/// This will search the list of views for one that matches the name.
		/// </summary>
		/// <param name="jobName"></param>
		/// <returns></returns>
		public JobViewConfiguration FindJobViewConfiguration(string jobName)
		{
			foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
			{
				if (jvc.m_Name == jobName)
				{
					return jvc;
				}
			}
			return null;
		}

		/// <summary>
		/// Remove the associated calendar appointment from the given calendar.  Again this is
		/// used in scenarios like shutting down or removing a server.
		/// </summary>
		/// <param name="uci"></param>
		public void DropAllAppointment(UltraCalendarInfo uci)
		{
			foreach (JobViewConfiguration jvc in m_jobViews)
			{
				jvc.DropAllAppointments(uci);
			}
		}

		/// <summary>
		/// Updates the status of the particular inidividual server.  First we check whether it is
		/// in Unknown status or Stopped status.  Then we need to roll up the status of all of its
		/// children.  This involves updating each child and then looking at the number of them that
		/// failed.  If any job is in the Failed status and it is configured as being watched then
		/// we will roll it uo.
		/// </summary>
		/// <returns></returns>
		public bool UpdateStatus()
		{
			JobStatus origStatus = m_status;
			// While the service is unknown, the server status is never recalculated here. Only
			// RefreshJobs setting ServiceSuccess gets the server out of this state.
			if (JobStatus.ServiceUnknown == m_status)
			{
				foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
				{
					jvc.AgentStatusUnknown();
				}
				return (origStatus != m_status);
			}
			if (SQLJmSupport.IsAgentRunning(m_server.JobServer))
			{
				m_status = JobStatus.ServiceSuccess;
				// The loop runs over ToArray copies because the GUI thread can add or remove job
				// views while the refresh thread updates them.
				foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
				{
					jvc.UpdateStatus();
					// The server is marked Failed only for failures in watched jobs, and any one
					// such job is enough. Failures in hidden jobs leave the service status as it
					// is.
					if (jvc.IsWatched() && jvc.GetStatus() == JobStatus.Failed)
					{
						m_status = JobStatus.ServiceFailed;
					}
				}
			}
			else
			{
				m_status = JobStatus.ServiceStopped;
				foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
				{
					jvc.AgentStopped();
				}
			}
			return (origStatus != m_status);
		}


		/// <summary>This is used after live updates of job statuses and starts to
		/// determine if there is any roll up changes need for a consolidated job
		/// status at the server level.</summary>
		public bool RollupStatus()
		{
			JobStatus origStatus = m_status;

			// A stopped or unknown service takes priority over job results. In those states this
			// method keeps the status as it is and returns false.
			if (JobStatus.ServiceStopped != m_status
				&& JobStatus.ServiceUnknown != m_status)
			{
				m_status = JobStatus.ServiceSuccess;
				foreach (JobViewConfiguration jvc in m_jobViews)
				{
					if (jvc.IsWatched() && jvc.GetStatus() == JobStatus.Failed)
					{
						m_status = JobStatus.ServiceFailed;
						break;
					}
				}
			}

			return (origStatus != m_status);
		}
		private void GetServerTime()
		{
			// Only the host part of an "host\instance" name is passed to the remote-time lookup.
			string[] names = m_server.Name.Split('\\');
			// The fallback makes the offset zero, so GetRemoteTime returns local time whenever the
			// remote lookup fails.
			DateTime rt = DateTime.Now;  // if unable - use local time as remote
			try
			{
				rt = UsefulFunctions.RemoteTime(names[0], ref m_timeZoneFromGMT);
			}
			catch (Exception exc)
			{
				SQLjmLog.Log.Error(exc);
			}
			// Here m_diffFromCurrent = remote minus local, which GetRemoteTime adds to the current
			// local time.
			m_diffFromCurrent = rt - DateTime.Now;
		}

		public DateTime GetRemoteTime()
		{
			return DateTime.Now.Add(m_diffFromCurrent);
		}

		/// <summary>
		/// This is similar to the watch i a new session has
		/// been created from serialization.  Since serialized
		/// objects don't preserve their selected state we use
		/// this to reselect a selected object.
		/// </summary>
		/// <param name="vs"></param>
		public override void Select(VisualSettings vs)
		{
			if (!m_watched)
			{
				return;
			}
			foreach (JobViewConfiguration jvc in m_jobViews)
			{
				jvc.Select(vs);
			}
		}

		private static bool CompareJobs(object lo, object ro)
		{
			JobViewConfiguration jvc = (JobViewConfiguration)lo;
			Job j = (Job)ro;

			return jvc.CompareJob(j);
		}

		private void CleanupSharedSchedules()
		{
			int version = 0;
			try
			{
				version = m_server.Information.Version.Major;
			}
			catch(Exception)
			{
				return;
			}

			// Shared schedules are only looked at when the major version is above 8. Any failure
			// to read the version skips cleanup completely.
			if (version > 8)
			{
				List<ControlledJobSchedule> jbToDel = new List<ControlledJobSchedule>();

				foreach (JobSchedule js in m_server.JobServer.SharedSchedules)
				{
					// The length check keeps Substring from throwing on names shorter than the
					// prefix. Only schedules whose names start with this prefix are ever dropped.
					if (js.Name.Length >= SQLjmConfiguration.SQLCREATEDOBJECTNAME.Length)
					{
						if (js.Name.Substring(0, SQLjmConfiguration.SQLCREATEDOBJECTNAME.Length).CompareTo(SQLjmConfiguration.SQLCREATEDOBJECTNAME) == 0)
						{
							// A matching schedule is removed if it is disabled or if no job uses
							// it.
							if (!js.IsEnabled || js.JobCount == 0)
							{
								jbToDel.Add(new ControlledJobSchedule(js));
							}
						}
					}
				}
				// Schedules are collected first and dropped afterwards, so the SharedSchedules
				// collection is not changed while it is being enumerated.
				foreach (ControlledJobSchedule js in jbToDel)
				{
					js.Drop();
				}
			}
		}

		/// <summary>
		/// This performs the actual refreshing without holding the Refreshing bit true
		/// This was separated out to facilitate doing it once in the startup.   Also
		/// These are things that are less time critical and should be done less often
		/// because they are very time consuming.
		/// </summary>
		/// <param name="settings"></param>
		private bool DoSlowOperations(SQLjmSettings settings)
		{
			if (!m_bFullHistoryLoaded)
			{
				LoadHistory();
				// The first pass after a full load always returns true, which makes the refresh
				// thread redo its pass after a short wait. Shared schedule cleanup only runs on
				// later passes.
				foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
				{
					jvc.HandleHistoryChanges(settings);
					// UpdateStatus runs once per job, so the server status follows each job's
					// history changes as they happen.
					UpdateStatus();
				}
				return true;
			}
			else
			{
				// Here we need to build up a list of each job and determine if the history for
				// this job ought to be refreshed.

				bool changesDetected = false;
				foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
				{
					changesDetected |= jvc.RefreshHistory();
					jvc.HandleHistoryChanges(settings);
					UpdateStatus();
				}
				CleanupSharedSchedules();
				return changesDetected;
			}
		}

		/// <summary>
		/// Create a new job view configuration based on an existing job and SQL object.
		/// </summary>
		/// <param name="j"></param>
		/// <returns></returns>
		public JobViewConfiguration AddJob(Job j)
		{
			JobViewConfiguration jvc = new JobViewConfiguration(this, j);
			this.m_jobViews.Add(jvc);
			return jvc;
		}

		/// <summary>
		/// Refresh the jobs for the given server.  In calculating job changes we currently
		/// match on name.  This is potentially a big problem because there is nothing
		/// stopping a user from renaming a job and starting a new one with the same name.
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		private bool RefreshJobs(SQLjmSettings settings)
		{
			try
			{
				// The SMO job list is refreshed before the diff, so deleted or renamed jobs on the
				// server are seen in this pass.
				m_server.JobServer.Jobs.Refresh();
			}
			catch (ConnectionFailureException cfe)
			{ // if we're not connected, then set our status to unknown and return
				SQLjmLog.Log.Error("Connection Exception caught in RefreshJobs");
				SQLjmLog.Log.Error(cfe);
				// A lost connection forces ServiceUnknown, and UpdateStatus then puts every job
				// into agent-unknown. The next successful refresh sets ServiceSuccess again.
				m_status = JobStatus.ServiceUnknown;
				UpdateStatus();
				return false;
			}
			catch (Exception exc)
			{
				SQLjmLog.Log.Error("Exception caught in RefreshJobs");
				SQLjmLog.Log.Error(exc);
				return false;
			}
			// The status is reset to ServiceSuccess so that UpdateStatus, called later in this
			// method, checks the agent again instead of staying unknown.
			m_status = JobStatus.ServiceSuccess;
			ListDiffs ld = new ListDiffs(new ListDiffCompare(CompareJobs));

			// Now we've got to determine if any changes have occured to the structure of the
			// server.  This involves adding and deleting jobs.  We allow the listdiff class
			// to do our work for us by explaining how to compare a job view configuration to
			// a job.
			foreach (Job j in m_server.JobServer.Jobs)
			{
				// Find the associated job in our list
				JobViewConfiguration jvc = FindJobViewConfiguration(j.Name);
				// either we found it in our list or we didn't.
				if (jvc != null)
				{
					// make sure the job is associated with that entry.
					if (!jvc.HasJob())
					{
						// Views restored from a saved session have no SMO Job yet, so they are
						// bound by name here. A renamed job therefore looks like one removal plus
						// one addition.
						jvc.AssociateJob(j);
					}
				}
				// Report this job into the left-right listdiff.  Left being our existing list, right being the
				// job view list of the server.
				ld.AddToRight(j);
			}
			foreach (JobViewConfiguration jvc in this.m_jobViews.ToArray())
			{
				ld.AddToLeft(jvc);
			}

			// Now compare the lists
			ld.MatchEmUp();

			// If the level of matching changes we will need to drop or add jobview configurations.
			if (ld.ChangesDetected)
			{
				// unlink the removed entries from the list
				foreach (JobViewConfiguration jvc in ld.m_toRemove)
				{
					this.m_jobViews.Remove(jvc);
				}
				// we have to create a jvc for each leftover job.
				foreach (Job j in ld.m_toAdd)
				{
					this.AddJob(j);
				}
			}

			bool rv = ld.ChangesDetected;
			// Ok now we have a list of jobs for this server that matches those in the job server
			// all that is left to do is refresh the status of those jobs
			foreach (JobViewConfiguration jvc in m_jobViews.ToArray())
			{
				try
				{
					jvc.RefreshRemoteObjects();
				}
				catch (Exception exc)
				{
					SQLjmLog.Log.Error("Exception caught in RefreshJobs");
					SQLjmLog.Log.Error(exc);
					// If one job fails to refresh, the rest of the pass is abandoned and false is
					// returned. Neither the refresh count nor UpdateStatus advances.
					return false;
				}
				if (!jvc.HasCurrentAppointment())
				{
					// Each job gets a placeholder appointment with near-zero tick times, so it
					// always has a running-appointment object before its schedules are refreshed.
					Appointment appt = new Appointment(new DateTime(100), new DateTime(200));
					appt.Tag = new RunningEvent(appt, jvc);
					jvc.SetCurrentAppointment(appt);
				}

				rv |= jvc.RefreshSchedules(settings);
			}
			rv |= UpdateStatus();
			m_iRefreshCount++;

			return rv;
		}

		/// <summary>
		/// This is the actual thread that does the refreshing.  It is responsible for calling the
		/// refreshing of jobs and then advertising those changes to the client.  When alll jobs are
		/// completed refreshing it will continously wait and only start refreshing again at the refresh
		/// rate specified in the settings.
		/// </summary>
		/// <param name="o"></param>
		private void LoadingThread(object o)
		{
			// In this case o is our settings
			SQLjmSettings settings = (SQLjmSettings)o;
			m_bHoldRefreshing = false;
			bool bNeedRefresh = false;
			while (!m_bStopRefreshing)
			{
				m_bSyncComplete = false;
				// Reset our event which is used to get this thread to automatically stop
				// When we are inactive we refresh every 1 second
				m_eStopRefreshing.Reset();
				if (m_bHoldRefreshing)
				{
					// While on hold, the loop wakes every second to check for a stop or release.
					m_eStopRefreshing.WaitOne(1000, false);
				}
				else
				{
					m_bRefreshing = true;
					// A pending request from the last slow pass forces a pass-complete
					// notification even when RefreshJobs finds nothing new.
					bool rv = RefreshJobs(settings) || bNeedRefresh;
					m_bRefreshing = false;
					if (rv)
					{
						InvokePassComplete();
					}
					// Sync is marked complete after the first job pass, before the slow history
					// operations run.
					m_bSyncComplete = true;
					try
					{
						bNeedRefresh = DoSlowOperations(settings);
						if (bNeedRefresh)
						{
							InvokePassComplete();
						}
					}
					catch (Exception e)
					{
						SQLjmLog.Log.Error(e);
						System.Diagnostics.Trace.WriteLine(e);
						m_status = JobStatus.ServiceUnknown;
						UpdateStatus();
					}

					if (!bNeedRefresh)
					{
						// The rate is in seconds. After slow operations find changes, the wait is
						// a tenth of it; a rate of 30 gives a 3000 ms wait instead of 30000 ms.
						m_eStopRefreshing.WaitOne(settings.m_serverRefreshRate * 1000, false);
					}
					else
					{
						m_eStopRefreshing.WaitOne(settings.m_serverRefreshRate * 100, false);
					}
				}
			}
		}

		public void InvokePassComplete()
		{
			if(m_passComplete != null)
			{
				m_passComplete(this);
			}
		}

		public void RefreshNow()
		{
			m_eStopRefreshing.Set();
		}

		/// <summary>
		/// This starts a thread up to worry about loading the actual data for this server.
		/// </summary>
		/// <param name="settings"></param>
		public void StartLoading(SQLjmSettings settings)
		{
			// The event doubles as the "started" marker, so each instance can only be started
			// once.
			if (null != m_eStopRefreshing)
			{
				throw new Exception("StartLoading is being called on a server that is already active");
			}
			m_eStopRefreshing = new EventWaitHandle(false, EventResetMode.ManualReset);
			m_bStopRefreshing = false;
			m_refreshThread = new Thread(new ParameterizedThreadStart(LoadingThread));
			m_refreshThread.Start(settings);
		}

		/// <summary>
		/// Sets that the thread should stop once it gets a chance.  This will quietly
		/// and safely end the thread.
		/// </summary>
		public void SingalStop()
		{
			m_bStopRefreshing = true;
			m_eStopRefreshing.Set(); // wakeup
		}

		/// <summary>
		/// This checks whether the thread is still live.  It is useful for watching
		/// to see if the thread actually ended once it has been signaled
		/// </summary>
		/// <returns></returns>
		public bool IsAlive()
		{
			return (null != m_refreshThread && m_refreshThread.IsAlive);
		}

		/// <summary>
		/// This actually aborts the thread.  It will throw exceptions.  It is useful
		/// in the scenarios where we are forcibly trying to shutdown.
		/// </summary>
		public void AbortRefresh()
		{
			m_refreshThread.Abort();
		}
		/// <summary>
		/// This signals a stop and then waits for a little while to allow the thread
		/// to actually stop on its own.  If it does not it forcibly aborts it.
		/// </summary>
		public void StopLoading()
		{
			SingalStop();
			int loopCount = 0;
			// The thread gets up to 100 × 250 ms, about 25 seconds, to finish before it is
			// aborted.
			while (IsAlive() && loopCount++ < 100)
			{
				Thread.Sleep(250);
			}
			if (IsAlive())
			{
				AbortRefresh();
			}
		}

		/// <summary>
		/// Add a blank job with the lowest defined suffix '(x)'
		/// </summary>
		/// <param name="settings"></param>
		public void AddJob(SQLjmSettings settings)
		{
			// A separate connection is used because the refresh thread holds the main one.
			Server s = ConnectForClient();
			string newJobText = "New Job";
			string newJobName = newJobText;
			int suffix = 0;
			// Free names are found by probing "New Job", then "New Job (0)", "New Job (1)" and so
			// on.
			while (s.JobServer.Jobs.Contains(newJobName))
			{
				newJobName = string.Format("{0} ({1})", newJobText, suffix++);
			}
			Job j = new Job(s.JobServer, newJobName);
			// This actually creates it on the server
			j.Create();
			// This sets up permissions for everyone since we created it.
			j.ApplyToTargetServer("(local)");
			
			JobViewConfiguration jvc = new JobViewConfiguration(this, j);
			if (jvc.EditForAdd(settings))
			{
				// Now associate this with me
				m_jobViews.Add(jvc);		// the object list entry
				this.RefreshNow();			// the server view
			}
			else
			{
				// The job was already created on the server, so cancelling the edit has to drop
				// it.
				jvc.Drop();
			}
		}

		public void RemoveJob(JobViewConfiguration jvc)
		{
			m_jobViews.Remove(jvc);
		}


	}

}
