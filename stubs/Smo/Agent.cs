// Stand-in for SMO's Microsoft.SqlServer.Management.Smo.Agent (SQL Server Agent jobs, steps, schedules,
// operators, alerts, proxies): objects over the shared server state of State.cs that create, alter, drop and
// rename with msdb's checks and identities, and start and stop jobs through the run engine of Run.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Microsoft.SqlServer.Management.Smo.Agent
{
	[Flags] public enum FrequencyTypes { Unknown = 0, OneTime = 1, Daily = 4, Weekly = 8, Monthly = 16, MonthlyRelative = 32, AutoStart = 64, OnIdle = 128 }
	[Flags] public enum FrequencySubDayTypes { Unknown = 0, Once = 1, Second = 2, Minute = 4, Hour = 8 }
	[Flags] public enum FrequencyRelativeIntervals { Unused = 0, First = 1, Second = 2, Third = 4, Fourth = 8, Last = 16 }
	[Flags] public enum WeekDays { Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, WeekDays = 62, Saturday = 64, WeekEnds = 65, EveryDay = 127 }
	public enum JobExecutionStatus { Executing = 1, BetweenRetries = 3, Idle = 4 }
	public enum CompletionAction { Never = 0, OnSuccess = 1, OnFailure = 2, Always = 3 }
	public enum AgentSubSystem { TransactSql = 1, ActiveScripting = 2, CmdExec = 3, Snapshot = 4, LogReader = 5, Distribution = 6, Merge = 7, QueueReader = 8, AnalysisQuery = 9, AnalysisCommand = 10, Ssis = 11 }
	public enum StepCompletionAction { QuitWithSuccess = 1, QuitWithFailure = 2, GoToNextStep = 3, GoToStep = 4 }
	[Flags] public enum JobStepFlags { AppendToLogFile = 2, AppendToJobHistory = 4, LogToTableWithOverwrite = 8, AppendToTableLog = 16, AppendAllCmdExecOutputToJobHistory = 32 }
	public enum AlertType { SqlServerEvent = 1, SqlServerPerformanceCondition = 2, NonSqlServerEvent = 3, WmiEvent = 4 }

	public class JobHistoryFilter
	{
		public DateTime StartRunDate { get; set; }
		public DateTime EndRunDate { get; set; }
		public Guid JobID { get; set; }
		public string JobName { get; set; }
	}

	public class JobServer : SqlSmoObject
	{
		JobCollection m_jobs;
		JobScheduleCollection m_shared;
		OperatorCollection m_operators;
		AlertCollection m_alerts;
		ProxyAccountCollection m_proxies;

		internal JobServer(Server s) { m_srv = s; }
		internal override string KeyName { get { return m_srv.Name; } }
		public Server Parent { get { return m_srv; } }
		public string Name { get { return m_srv.Name; } }
		public JobCollection Jobs { get { lock (this) return m_jobs ?? (m_jobs = new JobCollection(this)); } }
		public JobScheduleCollection SharedSchedules { get { lock (this) return m_shared ?? (m_shared = new JobScheduleCollection(this, null)); } }
		public OperatorCollection Operators { get { lock (this) return m_operators ?? (m_operators = new OperatorCollection(this)); } }
		public AlertCollection Alerts { get { lock (this) return m_alerts ?? (m_alerts = new AlertCollection(this)); } }
		public ProxyAccountCollection ProxyAccounts { get { lock (this) return m_proxies ?? (m_proxies = new ProxyAccountCollection(this)); } }

		public Job GetJobByID(Guid jobId)
		{
			Job j = Jobs.Find(jobId);
			if (j == null) { Jobs.Refresh(); j = Jobs.Find(jobId); }
			return j;
		}
	}

	public class Job : SqlSmoObject
	{
		readonly JobServer m_parent;
		JobStepCollection m_steps;
		JobScheduleCollection m_schedules;
		internal JobRow R { get { return (JobRow)m_r; } }

		public Job(JobServer jobServer, string name) { m_parent = jobServer; m_srv = jobServer.Parent; m_r = new JobRow { Name = name, Targeted = false }; }
		internal Job(JobServer jobServer, JobRow row) { m_parent = jobServer; m_srv = jobServer.Parent; Reread(row); }

		internal override object Key { get { return R.JobID; } }
		internal override string KeyName { get { return R.Name; } }
		internal override bool Sync(ServerState st) { JobRow r = st.FindJob(R.JobID); if (r != null) Reread(r); return r != null; }

		public JobServer Parent { get { return m_parent; } }
		public string Name { get { return R.Name; } set { Check(!m_exists, "SetName", "Use Rename to rename an existing job."); R.Name = value; } }
		public Guid JobID { get { return R.JobID; } }
		public string Description { get { return R.Description; } set { R.Description = value; D(); } }
		public string Category { get { return R.Category; } set { R.Category = value; D(); } }
		public string OwnerLoginName { get { return R.OwnerLoginName; } set { R.OwnerLoginName = value; D(); } }
		public bool IsEnabled { get { return R.IsEnabled; } set { R.IsEnabled = value; D(); } }
		public CompletionAction DeleteLevel { get { return R.DeleteLevel; } set { R.DeleteLevel = value; D(); } }
		public CompletionAction EmailLevel { get { return R.EmailLevel; } set { R.EmailLevel = value; D(); } }
		public CompletionAction EventLogLevel { get { return R.EventLogLevel; } set { R.EventLogLevel = value; D(); } }
		public CompletionAction NetSendLevel { get { return R.NetSendLevel; } set { R.NetSendLevel = value; D(); } }
		public CompletionAction PageLevel { get { return R.PageLevel; } set { R.PageLevel = value; D(); } }
		public string OperatorToEmail { get { return R.OperatorToEmail; } set { R.OperatorToEmail = value; D(); } }
		public string OperatorToNetSend { get { return R.OperatorToNetSend; } set { R.OperatorToNetSend = value; D(); } }
		public string OperatorToPage { get { return R.OperatorToPage; } set { R.OperatorToPage = value; D(); } }
		public int StartStepID { get { return R.StartStepID; } set { R.StartStepID = value; D(); } }
		public JobStepCollection JobSteps { get { lock (this) return m_steps ?? (m_steps = new JobStepCollection(this)); } }
		public JobScheduleCollection JobSchedules { get { lock (this) return m_schedules ?? (m_schedules = new JobScheduleCollection(m_parent, this)); } }

		/// <summary>
		/// Read live from the run table on every get; SMO instead reports the status fetched at the
		/// last load or Refresh, so a caller there must Refresh to see a change.
		/// </summary>
		public JobExecutionStatus CurrentRunStatus
		{
			get
			{
				if (!m_exists) return JobExecutionStatus.Idle;
				ServerState st = St;
				JobRun r;
				lock (st.Sync) return !st.Runs.TryGetValue(R.JobID, out r) ? JobExecutionStatus.Idle : r.Retrying ? JobExecutionStatus.BetweenRetries : JobExecutionStatus.Executing;
			}
		}

		void Validate(ServerState st, JobRow j, string op)
		{
			Check(!string.IsNullOrEmpty(j.Name) && j.Name.Length <= 128, op, "The specified @job_name ('" + j.Name + "') is invalid.");
			JobRow other = st.FindJob(j.Name);
			Check(other == null || other.JobID == j.JobID, op, "The specified @job_name ('" + j.Name + "') already exists.");
			foreach (var o in new[] { new[] { "notify_email_operator_name", j.OperatorToEmail }, new[] { "notify_netsend_operator_name", j.OperatorToNetSend }, new[] { "notify_page_operator_name", j.OperatorToPage } })
				Check(string.IsNullOrEmpty(o[1]) || st.Operators.Any(x => ServerState.Eq(x.Name, o[1])), op, "The specified @" + o[0] + " ('" + o[1] + "') does not exist.");
			Check(j.StartStepID >= 1, op, "The specified @start_step_id ('" + j.StartStepID + "') is invalid.");
		}

		JobRow Stored(ServerState st, string op)
		{
			CheckExists(op);
			JobRow j = st.FindJob(R.JobID);
			Check(j != null, op, "The specified @job_id ('" + R.JobID + "') does not exist.");
			return j;
		}

		public void Create()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				Check(!m_exists, "Create", "The job '" + R.Name + "' already exists.");
				Validate(st, R, "Create");
				JobRow j = (JobRow)R.Clone();
				j.JobID = Guid.NewGuid();
				if (string.IsNullOrEmpty(j.OwnerLoginName)) j.OwnerLoginName = m_srv.ConnectionContext.UserName;
				j.DateCreated = j.DateLastModified = DateTime.Now;
				j.Schedules = new List<int>();
				j.Steps = new List<StepRow>();
				st.Jobs.Add(j);
				st.Save();
				Reread(j);
			}
			m_parent.Jobs.Added(this);
		}

		public void Alter()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				JobRow cur = Stored(st, "Alter");
				JobRow j = (JobRow)Merge(cur);
				Validate(st, j, "Alter");
				j.DateLastModified = DateTime.Now;
				st.Jobs[st.Jobs.IndexOf(cur)] = j;
				st.Save();
				Reread(j);
			}
		}

		public void Rename(string newName)
		{
			ServerState st = St;
			lock (st.Sync)
			{
				if (!m_exists) { R.Name = newName; return; }
				JobRow cur = Stored(st, "Rename");
				JobRow j = (JobRow)cur.Clone();
				j.Name = newName;
				Validate(st, j, "Rename");
				cur.Name = newName;
				st.Save();
				R.Name = newName;
			}
		}

		public void Drop()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				st.DeleteJob(Stored(st, "Drop"));
				st.Save();
				m_exists = false;
			}
			m_parent.Jobs.Removed(this);
		}

		public void Refresh()
		{
			ServerState st = St;
			lock (st.Sync) Check(m_exists && Sync(st), "Refresh", "The job '" + R.Name + "' does not exist on the server.");
		}

		public void ApplyToTargetServer(string serverName)
		{
			ServerState st = St;
			lock (st.Sync)
			{
				JobRow j = Stored(st, "ApplyToTargetServer");
				Check(!j.Targeted, "ApplyToTargetServer", "Job '" + j.Name + "' is already targeted at server '" + st.Name + "'.");
				j.Targeted = true;
				st.Save();
				R.Targeted = true;
			}
		}

		public void AddSharedSchedule(int scheduleId)
		{
			ServerState st = St;
			ScheduleRow s;
			lock (st.Sync)
			{
				JobRow j = Stored(st, "AddSharedSchedule");
				s = st.FindSchedule(scheduleId);
				Check(s != null, "AddSharedSchedule", "The specified @schedule_id ('" + scheduleId + "') does not exist.");
				if (j.Schedules.Contains(scheduleId)) return;
				j.Schedules.Add(scheduleId);
				st.Save();
			}
			JobSchedules.Resync();
		}

		public void Start()
		{
			ServerState st = St;
			string user = m_srv.ConnectionContext.UserName;
			lock (st.Sync)
			{
				JobRow j = Stored(st, "Start");
				JobRun r;
				Check(st.AgentRunning, "Start", "SQLServerAgent is not currently running so it cannot be notified of this action.");
				Check(!st.Runs.TryGetValue(j.JobID, out r), "Start", "SQLServerAgent Error: Request to run job " + j.Name + " (from User " + user + ") refused because the job is already running from a request by " + (r == null ? "" : r.By) + ".");
				Check(j.Targeted, "Start", "Cannot start job '" + j.Name + "' (ID " + j.JobID + ") because it does not have any job server or servers defined. Associate the job with a job server by calling sp_add_jobserver.");
				Check(j.Steps.Count > 0, "Start", "Cannot start job '" + j.Name + "' because it has no steps.");
				JobRun.Begin(st, j, "User " + user);
			}
		}

		public void Stop()
		{
			ServerState st = St;
			string user = m_srv.ConnectionContext.UserName;
			JobRun r;
			lock (st.Sync)
			{
				JobRow j = Stored(st, "Stop");
				Check(st.Runs.TryGetValue(j.JobID, out r), "Stop", "SQLServerAgent Error: Request to stop job " + j.Name + " (from User " + user + ") refused because the job is not currently running.");
				r.Cancel("User " + user);
			}
			// SMO's Stop only sends sp_stop_job to the Agent and returns; this stub also waits up
			// to ten seconds for the run's thread to end, and returns whether or not it has.
			r.Thread.Join(10000);
		}

		public DataTable EnumHistory() { return EnumHistory(new JobHistoryFilter()); }

		public DataTable EnumHistory(JobHistoryFilter filter)
		{
			DataTable t = new DataTable("History");
			foreach (string c in new[] { "InstanceID:i", "SqlMessageID:i", "Message:s", "StepID:i", "StepName:s", "SqlSeverity:i", "JobID:g", "JobName:s", "RunStatus:i", "RunDate:d",
				"RunDuration:i", "OperatorEmailed:s", "OperatorNetsent:s", "OperatorPaged:s", "RetriesAttempted:i", "Server:s" })
				t.Columns.Add(c.Substring(0, c.Length - 2), c.EndsWith("i") ? typeof(int) : c.EndsWith("g") ? typeof(Guid) : c.EndsWith("d") ? typeof(DateTime) : typeof(string));
			ServerState st = St;
			lock (st.Sync)
			{
				Func<int, object> op = id => { OperatorRow o = st.Operators.Find(x => x.ID == id); return o == null ? (object)DBNull.Value : o.Name; };
				foreach (HistoryRow h in st.History.Where(h => h.JobID == R.JobID && (filter.StartRunDate == DateTime.MinValue || h.RunDate >= filter.StartRunDate)
					&& (filter.EndRunDate == DateTime.MinValue || h.RunDate <= filter.EndRunDate)).OrderByDescending(h => h.InstanceID))
					t.Rows.Add(h.InstanceID, h.SqlMessageID, h.Message, h.StepID, h.StepName, h.SqlSeverity, h.JobID, R.Name, h.RunStatus, h.RunDate,
						h.RunDuration, op(h.OperatorEmailed), op(h.OperatorNetsent), op(h.OperatorPaged), h.RetriesAttempted, h.Server ?? st.Name);
			}
			return t;
		}

		public DataTable EnumAlerts()
		{
			DataTable t = new DataTable("Alerts");
			t.Columns.Add("Name", typeof(string));
			t.Columns.Add("ID", typeof(int));
			t.Columns.Add("IsEnabled", typeof(bool));
			t.Columns.Add("AlertType", typeof(int));
			ServerState st = St;
			lock (st.Sync)
				foreach (AlertRow a in st.Alerts.Where(a => a.JobID == R.JobID && R.JobID != Guid.Empty))
					t.Rows.Add(a.Name, a.ID, a.IsEnabled, (int)(a.PerformanceCondition.Length > 0 ? AlertType.SqlServerPerformanceCondition : AlertType.SqlServerEvent));
			return t;
		}
	}

	public class JobCollection : SmoCollection<Job>
	{
		internal JobCollection(JobServer js) : base(js.Parent, st => st.Jobs.OrderBy(j => j.Name, StringComparer.OrdinalIgnoreCase).Select(j => (object)j.JobID),
			(st, k) => new Job(js, st.FindJob((Guid)k))) { }
	}

	public class JobStep : SqlSmoObject
	{
		readonly Job m_parent;
		StepRow R { get { return (StepRow)m_r; } }

		public JobStep(Job job, string name) { m_parent = job; m_srv = job.Parent.Parent; m_r = new StepRow { Name = name, Uid = Guid.NewGuid() }; }
		internal JobStep(Job job, StepRow row) { m_parent = job; m_srv = job.Parent.Parent; Reread(row); }

		internal override object Key { get { return R.Uid; } }
		internal override string KeyName { get { return R.Name; } }
		internal override bool Sync(ServerState st) { StepRow s = Find(st); if (s != null) Reread(s); return s != null; }
		StepRow Find(ServerState st) { JobRow j = st.FindJob(m_parent.JobID); return j == null ? null : j.Steps.Find(s => s.Uid == R.Uid); }

		public Job Parent { get { return m_parent; } }
		public string Name { get { return R.Name; } set { Check(!m_exists, "SetName", "Use Rename to rename an existing step."); R.Name = value; } }
		public int ID { get { return R.ID; } set { R.ID = value; D(); } }
		public AgentSubSystem SubSystem { get { return R.SubSystem; } set { R.SubSystem = value; D(); } }
		public string Command { get { return R.Command; } set { R.Command = value; D(); } }
		public int CommandExecutionSuccessCode { get { return R.CommandExecutionSuccessCode; } set { R.CommandExecutionSuccessCode = value; D(); } }
		public string DatabaseName { get { return R.DatabaseName; } set { R.DatabaseName = value; D(); } }
		public string DatabaseUserName { get { return R.DatabaseUserName; } set { R.DatabaseUserName = value; D(); } }
		public string Server { get { return R.Server; } set { R.Server = value; D(); } }
		public string OutputFileName { get { return R.OutputFileName; } set { R.OutputFileName = value; D(); } }
		public string ProxyName { get { return R.ProxyName; } set { R.ProxyName = value; D(); } }
		public JobStepFlags JobStepFlags { get { return R.JobStepFlags; } set { R.JobStepFlags = value; D(); } }
		public StepCompletionAction OnSuccessAction { get { return R.OnSuccessAction; } set { R.OnSuccessAction = value; D(); } }
		public int OnSuccessStep { get { return R.OnSuccessStep; } set { R.OnSuccessStep = value; D(); } }
		public StepCompletionAction OnFailAction { get { return R.OnFailAction; } set { R.OnFailAction = value; D(); } }
		public int OnFailStep { get { return R.OnFailStep; } set { R.OnFailStep = value; D(); } }
		public int RetryAttempts { get { return R.RetryAttempts; } set { R.RetryAttempts = value; D(); } }
		public int RetryInterval { get { return R.RetryInterval; } set { R.RetryInterval = value; D(); } }

		void Validate(ServerState st, JobRow j, StepRow s, string op)
		{
			Check(!string.IsNullOrEmpty(s.Name) && s.Name.Length <= 128, op, "The specified @step_name ('" + s.Name + "') is invalid.");
			Check(!j.Steps.Any(x => x.Uid != s.Uid && ServerState.Eq(x.Name, s.Name)), op, "The specified @step_name ('" + s.Name + "') already exists.");
			Check(Enum.IsDefined(typeof(AgentSubSystem), s.SubSystem), op, "The specified @subsystem ('" + s.SubSystem + "') is invalid.");
			Check(Enum.IsDefined(typeof(StepCompletionAction), s.OnSuccessAction) && (s.OnSuccessAction != StepCompletionAction.GoToStep || s.OnSuccessStep >= 1 && s.OnSuccessStep != s.ID),
				op, "The specified @on_success_step_id ('" + s.OnSuccessStep + "') is invalid.");
			Check(Enum.IsDefined(typeof(StepCompletionAction), s.OnFailAction) && (s.OnFailAction != StepCompletionAction.GoToStep || s.OnFailStep >= 1 && s.OnFailStep != s.ID),
				op, "The specified @on_fail_step_id ('" + s.OnFailStep + "') is invalid.");
			Check(s.RetryAttempts >= 0 && s.RetryInterval >= 0, op, "The specified @retry_attempts or @retry_interval is invalid.");
			Check(string.IsNullOrEmpty(s.ProxyName) || st.Proxies.Any(p => ServerState.Eq(p.Name, s.ProxyName)), op, "The specified @proxy_name ('" + s.ProxyName + "') does not exist.");
		}

		public void Create()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				Check(!m_exists, "Create", "The step '" + R.Name + "' already exists.");
				JobRow j = st.FindJob(m_parent.JobID);
				Check(j != null, "Create", "The specified @job_id ('" + m_parent.JobID + "') does not exist.");
				StepRow s = (StepRow)R.Clone();
				if (s.ID == 0) s.ID = j.Steps.Count + 1;
				Check(s.ID >= 1 && s.ID <= j.Steps.Count + 1, "Create", "The specified @step_id ('" + s.ID + "') is invalid (valid values are 1 to " + (j.Steps.Count + 1) + ").");
				Validate(st, j, s, "Create");
				// sp_add_jobstep: inserting before existing steps moves them down, and the jumps to them.
				foreach (StepRow x in s.ID > j.Steps.Count ? new List<StepRow>() : j.Steps)
				{
					if (x.ID >= s.ID) x.ID++;
					if (x.OnSuccessAction == StepCompletionAction.GoToStep && x.OnSuccessStep >= s.ID) x.OnSuccessStep++;
					if (x.OnFailAction == StepCompletionAction.GoToStep && x.OnFailStep >= s.ID) x.OnFailStep++;
				}
				j.Steps.Insert(s.ID - 1, s);
				st.Save();
				Reread(s);
			}
			m_parent.JobSteps.Added(this);
		}

		public void Alter()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				CheckExists("Alter");
				JobRow j = st.FindJob(m_parent.JobID);
				StepRow cur = Find(st);
				Check(cur != null, "Alter", "The specified @step_id ('" + R.ID + "') does not exist.");
				StepRow s = (StepRow)Merge(cur);
				s.ID = cur.ID;
				Validate(st, j, s, "Alter");
				j.Steps[j.Steps.IndexOf(cur)] = s;
				st.Save();
				Reread(s);
			}
		}

		public void Rename(string newName)
		{
			ServerState st = St;
			lock (st.Sync)
			{
				if (!m_exists) { R.Name = newName; return; }
				JobRow j = st.FindJob(m_parent.JobID);
				StepRow cur = Find(st);
				Check(cur != null, "Rename", "The specified @step_id ('" + R.ID + "') does not exist.");
				StepRow s = (StepRow)cur.Clone();
				s.Name = newName;
				Validate(st, j, s, "Rename");
				cur.Name = newName;
				st.Save();
				R.Name = newName;
			}
		}

		public void Drop()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				CheckExists("Drop");
				JobRow j = st.FindJob(m_parent.JobID);
				StepRow cur = Find(st);
				Check(cur != null, "Drop", "The specified @step_id ('" + R.ID + "') does not exist.");
				// sp_delete_jobstep: jumps to the step become quits, later steps move up, and so do jumps to them.
				j.Steps.Remove(cur);
				foreach (StepRow x in j.Steps)
				{
					if (x.ID > cur.ID) x.ID--;
					if (x.OnSuccessAction == StepCompletionAction.GoToStep && x.OnSuccessStep == cur.ID) { x.OnSuccessAction = StepCompletionAction.QuitWithSuccess; x.OnSuccessStep = 0; }
					else if (x.OnSuccessAction == StepCompletionAction.GoToStep && x.OnSuccessStep > cur.ID) x.OnSuccessStep--;
					if (x.OnFailAction == StepCompletionAction.GoToStep && x.OnFailStep == cur.ID) { x.OnFailAction = StepCompletionAction.QuitWithFailure; x.OnFailStep = 0; }
					else if (x.OnFailAction == StepCompletionAction.GoToStep && x.OnFailStep > cur.ID) x.OnFailStep--;
				}
				if (j.StartStepID > cur.ID || j.StartStepID > j.Steps.Count) j.StartStepID = Math.Max(1, j.StartStepID - 1);
				st.Save();
				m_exists = false;
			}
			m_parent.JobSteps.Removed(this);
			m_parent.JobSteps.Resync();
		}
	}

	public class JobStepCollection : SmoCollection<JobStep>
	{
		internal JobStepCollection(Job job) : base(job.Parent.Parent, st => Steps(st, job).OrderBy(s => s.ID).Select(s => (object)s.Uid),
			(st, k) => new JobStep(job, Steps(st, job).Find(s => s.Uid == (Guid)k))) { }

		static List<StepRow> Steps(ServerState st, Job job)
		{
			JobRow j = st.FindJob(job.JobID);
			return j == null ? new List<StepRow>() : j.Steps;
		}
	}

	public class JobSchedule : SqlSmoObject
	{
		readonly SqlSmoObject m_parent;   // the Job it was read through, or the JobServer
		ScheduleRow R { get { return (ScheduleRow)m_r; } }

		public JobSchedule(SqlSmoObject parent, string name)
		{
			m_parent = parent;
			m_srv = parent is Job ? ((Job)parent).Parent.Parent : ((JobServer)parent).Parent;
			m_r = new ScheduleRow { Name = name, ActiveStartDate = DateTime.Today };
		}

		internal JobSchedule(SqlSmoObject parent, ScheduleRow row) : this(parent, row.Name) { Reread(row); }

		internal override object Key { get { return R.ID; } }
		internal override string KeyName { get { return R.Name; } }
		Job ParentJob { get { return m_parent as Job; } }
		JobServer Server { get { return ParentJob != null ? ParentJob.Parent : (JobServer)m_parent; } }

		internal override bool Sync(ServerState st) { ScheduleRow s = Find(st); if (s != null) Reread(s); return s != null; }

		ScheduleRow Find(ServerState st)
		{
			ScheduleRow s = st.FindSchedule(R.ID);
			if (s == null || ParentJob == null) return s;
			JobRow j = st.FindJob(ParentJob.JobID);
			return j != null && j.Schedules.Contains(s.ID) ? s : null;
		}

		public SqlSmoObject Parent { get { return m_parent; } }
		public string Name { get { return R.Name; } set { Check(!m_exists, "SetName", "Use Rename to rename an existing schedule."); R.Name = value; } }
		public int ID { get { return R.ID; } }
		public SqlPropertyCollection Properties { get { return new SqlPropertyCollection(this); } }
		public bool IsEnabled { get { return R.IsEnabled; } set { R.IsEnabled = value; D(); } }
		public DateTime ActiveStartDate { get { return R.ActiveStartDate; } set { R.ActiveStartDate = value; D(); } }
		public DateTime ActiveEndDate { get { return R.ActiveEndDate; } set { R.ActiveEndDate = value; D(); } }
		public TimeSpan ActiveStartTimeOfDay { get { return R.ActiveStartTimeOfDay; } set { R.ActiveStartTimeOfDay = value; D(); } }
		public TimeSpan ActiveEndTimeOfDay { get { return R.ActiveEndTimeOfDay; } set { R.ActiveEndTimeOfDay = value; D(); } }
		public int FrequencyInterval { get { return R.FrequencyInterval; } set { R.FrequencyInterval = value; D(); } }
		public int FrequencyRecurrenceFactor { get { return R.FrequencyRecurrenceFactor; } set { R.FrequencyRecurrenceFactor = value; D(); } }
		public FrequencyRelativeIntervals FrequencyRelativeIntervals { get { return R.FrequencyRelativeIntervals; } set { R.FrequencyRelativeIntervals = value; D(); } }
		public int FrequencySubDayInterval { get { return R.FrequencySubDayInterval; } set { R.FrequencySubDayInterval = value; D(); } }
		public FrequencySubDayTypes FrequencySubDayTypes { get { return R.FrequencySubDayTypes; } set { R.FrequencySubDayTypes = value; D(); } }
		public FrequencyTypes FrequencyTypes { get { return R.FrequencyTypes; } set { R.FrequencyTypes = value; D(); } }

		public int JobCount { get { ServerState st = St; lock (st.Sync) return st.Jobs.Count(j => j.Schedules.Contains(R.ID)); } }

		public Guid[] EnumJobReferences()
		{
			ServerState st = St;
			lock (st.Sync) return st.Jobs.Where(j => j.Schedules.Contains(R.ID)).Select(j => j.JobID).ToArray();
		}

		// sp_verify_schedule's rules; dates are kept without time, times to whole seconds.
		void Validate(ScheduleRow s, string op)
		{
			s.ActiveStartDate = s.ActiveStartDate.Date;
			s.ActiveEndDate = s.ActiveEndDate.Date;
			s.ActiveStartTimeOfDay = TimeSpan.FromSeconds(Math.Floor(s.ActiveStartTimeOfDay.TotalSeconds));
			s.ActiveEndTimeOfDay = TimeSpan.FromSeconds(Math.Floor(s.ActiveEndTimeOfDay.TotalSeconds));
			FrequencyTypes f = s.FrequencyTypes;
			Check(!string.IsNullOrEmpty(s.Name) && s.Name.Length <= 128, op, "The specified @name ('" + s.Name + "') is invalid.");
			Check(new[] { 1, 4, 8, 16, 32, 64, 128 }.Contains((int)f), op, "The specified @freq_type is invalid (valid values are: 1, 4, 8, 16, 32, 64, 128).");
			// A one-time, auto-start or on-idle schedule keeps no interval, sub-day or recurrence values; for any
			// other kind an unset sub-day type is Once.
			if (f == FrequencyTypes.OneTime || f == FrequencyTypes.AutoStart || f == FrequencyTypes.OnIdle)
			{
				s.FrequencyInterval = s.FrequencySubDayInterval = s.FrequencyRecurrenceFactor = 0;
				s.FrequencySubDayTypes = FrequencySubDayTypes.Unknown;
				s.FrequencyRelativeIntervals = FrequencyRelativeIntervals.Unused;
			}
			else if (s.FrequencySubDayTypes == FrequencySubDayTypes.Unknown)
				s.FrequencySubDayTypes = FrequencySubDayTypes.Once;
			if (f == FrequencyTypes.AutoStart || f == FrequencyTypes.OnIdle) return;
			FrequencySubDayTypes sd = s.FrequencySubDayTypes;
			Check(new[] { 1, 2, 4, 8 }.Contains((int)sd) || f == FrequencyTypes.OneTime && sd == 0, op, "The specified @freq_subday_type is invalid (valid values are: 0x1, 0x2, 0x4, 0x8).");
			Check(sd != FrequencySubDayTypes.Second && sd != FrequencySubDayTypes.Minute && sd != FrequencySubDayTypes.Hour || s.FrequencySubDayInterval >= (sd == FrequencySubDayTypes.Second ? 10 : 1),
				op, "The specified @freq_subday_interval is invalid.");
			Check(f != FrequencyTypes.Daily || s.FrequencyInterval >= 1, op, "The specified @freq_interval is invalid.");
			Check(f != FrequencyTypes.Weekly || s.FrequencyInterval >= 1 && s.FrequencyInterval <= 127, op, "The specified @freq_interval is invalid.");
			Check(f != FrequencyTypes.Monthly || s.FrequencyInterval >= 1 && s.FrequencyInterval <= 31, op, "The specified @freq_interval is invalid.");
			Check(f != FrequencyTypes.MonthlyRelative || s.FrequencyInterval >= 1 && s.FrequencyInterval <= 10, op, "The specified @freq_interval is invalid.");
			Check(f != FrequencyTypes.MonthlyRelative || new[] { 1, 2, 4, 8, 16 }.Contains((int)s.FrequencyRelativeIntervals), op, "The specified @freq_relative_interval is invalid.");
			Check(f == FrequencyTypes.OneTime || f == FrequencyTypes.Daily || s.FrequencyRecurrenceFactor >= 1, op, "The specified @freq_recurrence_factor is invalid.");
			TimeSpan day = new TimeSpan(24, 0, 0);
			Check(s.ActiveStartTimeOfDay >= TimeSpan.Zero && s.ActiveStartTimeOfDay < day, op, "The specified @active_start_time is invalid.");
			Check(s.ActiveEndTimeOfDay >= TimeSpan.Zero && s.ActiveEndTimeOfDay < day, op, "The specified @active_end_time is invalid.");
			Check(s.ActiveStartDate.Year >= 1990, op, "The specified @active_start_date is invalid.");
			Check(s.ActiveEndDate >= s.ActiveStartDate, op, "@active_end_date cannot be before @active_start_date.");
		}

		public void Create()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				Check(!m_exists, "Create", "The schedule '" + R.Name + "' already exists.");
				JobRow j = ParentJob == null ? null : st.FindJob(ParentJob.JobID);
				Check(ParentJob == null || j != null, "Create", "The specified @job_id does not exist.");
				ScheduleRow s = (ScheduleRow)R.Clone();
				Validate(s, "Create");
				s.ID = st.NextId();
				st.Schedules.Add(s);
				if (j != null) j.Schedules.Add(s.ID);
				st.Save();
				Reread(s);
			}
			if (ParentJob != null) ParentJob.JobSchedules.Added(this); else Server.SharedSchedules.Added(this);
		}

		public void Alter()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				CheckExists("Alter");
				ScheduleRow cur = Find(st);
				Check(cur != null, "Alter", "The specified @schedule_id ('" + R.ID + "') does not exist.");
				ScheduleRow s = (ScheduleRow)Merge(cur);
				Validate(s, "Alter");
				st.Schedules[st.Schedules.IndexOf(cur)] = s;
				st.Save();
				Reread(s);
			}
		}

		public void Rename(string newName)
		{
			ServerState st = St;
			lock (st.Sync)
			{
				if (!m_exists) { R.Name = newName; return; }
				ScheduleRow cur = Find(st);
				Check(cur != null, "Rename", "The specified @schedule_id ('" + R.ID + "') does not exist.");
				Check(!string.IsNullOrEmpty(newName) && newName.Length <= 128, "Rename", "The specified @new_name ('" + newName + "') is invalid.");
				cur.Name = newName;
				st.Save();
				R.Name = newName;
			}
		}

		// Through a job: detach, and delete the schedule when no job uses it any more. Through the JobServer:
		// delete, which fails while jobs use it.
		public void Drop()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				CheckExists("Drop");
				ScheduleRow cur = Find(st);
				Check(cur != null, "Drop", "The specified @schedule_id ('" + R.ID + "') does not exist.");
				if (ParentJob != null) st.FindJob(ParentJob.JobID).Schedules.Remove(cur.ID);
				bool used = st.Jobs.Any(j => j.Schedules.Contains(cur.ID));
				Check(ParentJob != null || !used, "Drop", "The schedule was not deleted because it is being used by at least one other job. Use \"sp_detach_schedule\" to remove schedules from a job.");
				if (!used) st.Schedules.Remove(cur);
				st.Save();
				m_exists = false;
			}
			if (ParentJob != null) ParentJob.JobSchedules.Removed(this); else Server.SharedSchedules.Removed(this);
		}

		public void Refresh()
		{
			ServerState st = St;
			lock (st.Sync) Check(m_exists && Sync(st), "Refresh", "The schedule '" + R.Name + "' does not exist on the server.");
		}
	}

	public class JobScheduleCollection : SmoCollection<JobSchedule>
	{
		internal JobScheduleCollection(JobServer js, Job job) : base(js.Parent, st => Rows(st, job).Select(s => (object)s.ID),
			(st, k) => new JobSchedule(job ?? (SqlSmoObject)js, st.FindSchedule((int)k))) { }

		static IEnumerable<ScheduleRow> Rows(ServerState st, Job job)
		{
			JobRow j = job == null ? null : st.FindJob(job.JobID);
			return job == null ? st.Schedules.OrderBy(s => s.ID) : j == null ? Enumerable.Empty<ScheduleRow>() : j.Schedules.Select(st.FindSchedule).Where(s => s != null);
		}
	}

	public class Operator : SqlSmoObject
	{
		readonly JobServer m_parent;
		OperatorRow R { get { return (OperatorRow)m_r; } }

		public Operator(JobServer jobServer, string name) { m_parent = jobServer; m_srv = jobServer.Parent; m_r = new OperatorRow { Name = name }; }
		internal Operator(JobServer jobServer, OperatorRow row) { m_parent = jobServer; m_srv = jobServer.Parent; Reread(row); }

		internal override object Key { get { return R.ID; } }
		internal override string KeyName { get { return R.Name; } }
		internal override bool Sync(ServerState st) { OperatorRow o = st.Operators.Find(x => x.ID == R.ID); if (o != null) Reread(o); return o != null; }

		public string Name { get { return R.Name; } set { Check(!m_exists, "SetName", "Use Rename to rename an existing operator."); R.Name = value; } }
		public string CategoryName { get { return R.CategoryName; } set { R.CategoryName = value; D(); } }
		public string EmailAddress { get { return R.EmailAddress; } set { R.EmailAddress = value; D(); } }
		public bool Enabled { get { return R.Enabled; } set { R.Enabled = value; D(); } }
		public string NetSendAddress { get { return R.NetSendAddress; } set { R.NetSendAddress = value; D(); } }
		public string PagerAddress { get { return R.PagerAddress; } set { R.PagerAddress = value; D(); } }
		public WeekDays PagerDays { get { return R.PagerDays; } set { R.PagerDays = value; D(); } }
		public TimeSpan SaturdayPagerStartTime { get { return R.SaturdayPagerStartTime; } set { R.SaturdayPagerStartTime = value; D(); } }
		public TimeSpan SaturdayPagerEndTime { get { return R.SaturdayPagerEndTime; } set { R.SaturdayPagerEndTime = value; D(); } }
		public TimeSpan SundayPagerStartTime { get { return R.SundayPagerStartTime; } set { R.SundayPagerStartTime = value; D(); } }
		public TimeSpan SundayPagerEndTime { get { return R.SundayPagerEndTime; } set { R.SundayPagerEndTime = value; D(); } }
		public TimeSpan WeekdayPagerStartTime { get { return R.WeekdayPagerStartTime; } set { R.WeekdayPagerStartTime = value; D(); } }
		public TimeSpan WeekdayPagerEndTime { get { return R.WeekdayPagerEndTime; } set { R.WeekdayPagerEndTime = value; D(); } }

		void Validate(ServerState st, OperatorRow o, string op)
		{
			Check(!string.IsNullOrEmpty(o.Name) && o.Name.Length <= 128, op, "The specified @name ('" + o.Name + "') is invalid.");
			Check(!st.Operators.Any(x => x.ID != o.ID && ServerState.Eq(x.Name, o.Name)), op, "The specified @name ('" + o.Name + "') already exists.");
			Check(o.PagerDays >= 0 && (int)o.PagerDays <= 127, op, "The specified @pager_days is invalid (valid values are 0 through 127).");
		}

		public void Create()
		{
			CreateRow(st => st.Operators, Validate);
			m_parent.Operators.Added(this);
		}

		public void Alter() { AlterRow(st => st.Operators, Validate); }

		// Jobs name their operators here, so they follow the new name (msdb keeps the id).
		public void Rename(string newName)
		{
			ServerState st = St;
			lock (st.Sync)
			{
				if (!m_exists) { R.Name = newName; return; }
				OperatorRow cur = st.Operators.Find(x => x.ID == R.ID);
				Check(cur != null, "Rename", "The specified @name ('" + R.Name + "') does not exist.");
				OperatorRow o = (OperatorRow)cur.Clone();
				o.Name = newName;
				Validate(st, o, "Rename");
				foreach (JobRow j in st.Jobs)
				{
					if (ServerState.Eq(j.OperatorToEmail, cur.Name)) j.OperatorToEmail = newName;
					if (ServerState.Eq(j.OperatorToNetSend, cur.Name)) j.OperatorToNetSend = newName;
					if (ServerState.Eq(j.OperatorToPage, cur.Name)) j.OperatorToPage = newName;
				}
				cur.Name = newName;
				st.Save();
				R.Name = newName;
			}
		}

		public void Drop()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				CheckExists("Drop");
				OperatorRow cur = st.Operators.Find(x => x.ID == R.ID);
				Check(cur != null, "Drop", "The specified @name ('" + R.Name + "') does not exist.");
				foreach (JobRow j in st.Jobs)
				{
					if (ServerState.Eq(j.OperatorToEmail, cur.Name)) { j.OperatorToEmail = ""; j.EmailLevel = CompletionAction.Never; }
					if (ServerState.Eq(j.OperatorToNetSend, cur.Name)) { j.OperatorToNetSend = ""; j.NetSendLevel = CompletionAction.Never; }
					if (ServerState.Eq(j.OperatorToPage, cur.Name)) { j.OperatorToPage = ""; j.PageLevel = CompletionAction.Never; }
				}
				st.Operators.Remove(cur);
				st.Save();
				m_exists = false;
			}
			m_parent.Operators.Removed(this);
		}
	}

	public class OperatorCollection : SmoCollection<Operator>
	{
		internal OperatorCollection(JobServer js) : base(js.Parent, st => st.Operators.OrderBy(o => o.ID).Select(o => (object)o.ID),
			(st, k) => new Operator(js, st.Operators.Find(o => o.ID == (int)k))) { }
	}

	/// <summary>
	/// Only Create is offered here, while SMO's ProxyAccount also has Alter, Drop and Rename.
	/// </summary>
	public class ProxyAccount : SqlSmoObject
	{
		readonly JobServer m_parent;
		ProxyRow R { get { return (ProxyRow)m_r; } }

		public ProxyAccount(JobServer jobServer, string name) { m_parent = jobServer; m_srv = jobServer.Parent; m_r = new ProxyRow { Name = name }; }
		internal ProxyAccount(JobServer jobServer, ProxyRow row) { m_parent = jobServer; m_srv = jobServer.Parent; Reread(row); }

		internal override object Key { get { return R.ID; } }
		internal override string KeyName { get { return R.Name; } }
		internal override bool Sync(ServerState st) { ProxyRow p = st.Proxies.Find(x => x.ID == R.ID); if (p != null) Reread(p); return p != null; }

		public string Name { get { return R.Name; } set { Check(!m_exists, "SetName", "The name of an existing proxy cannot be set."); R.Name = value; } }
		public string CredentialName { get { return R.CredentialName; } set { R.CredentialName = value; D(); } }
		public string Description { get { return R.Description; } set { R.Description = value; D(); } }
		public bool IsEnabled { get { return R.IsEnabled; } set { R.IsEnabled = value; D(); } }

		public void Create()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				Check(!m_exists, "Create", "The proxy '" + R.Name + "' already exists.");
				Check(!string.IsNullOrEmpty(R.Name) && R.Name.Length <= 128, "Create", "The specified @proxy_name ('" + R.Name + "') is invalid.");
				Check(!st.Proxies.Any(x => ServerState.Eq(x.Name, R.Name)), "Create", "The specified @proxy_name ('" + R.Name + "') already exists.");
				// Only an empty credential name is refused; sp_add_proxy also refuses a credential
				// that does not exist on the server, which this stub never looks up.
				Check(!string.IsNullOrEmpty(R.CredentialName), "Create", "The specified @credential_name ('') does not exist.");
				ProxyRow p = (ProxyRow)R.Clone();
				p.ID = st.NextId();
				st.Proxies.Add(p);
				st.Save();
				Reread(p);
			}
			m_parent.ProxyAccounts.Added(this);
		}
	}

	public class ProxyAccountCollection : SmoCollection<ProxyAccount>
	{
		internal ProxyAccountCollection(JobServer js) : base(js.Parent, st => st.Proxies.OrderBy(p => p.ID).Select(p => (object)p.ID),
			(st, k) => new ProxyAccount(js, st.Proxies.Find(p => p.ID == (int)k))) { }
	}

	public class Alert : SqlSmoObject
	{
		readonly JobServer m_parent;
		AlertRow R { get { return (AlertRow)m_r; } }

		public Alert(JobServer jobServer, string name) { m_parent = jobServer; m_srv = jobServer.Parent; m_r = new AlertRow { Name = name }; }
		internal Alert(JobServer jobServer, AlertRow row) { m_parent = jobServer; m_srv = jobServer.Parent; Reread(row); }

		internal override object Key { get { return R.ID; } }
		internal override string KeyName { get { return R.Name; } }
		internal override bool Sync(ServerState st) { AlertRow a = st.Alerts.Find(x => x.ID == R.ID); if (a != null) Reread(a); return a != null; }

		public JobServer Parent { get { return m_parent; } }
		public string Name { get { return R.Name; } set { Check(!m_exists, "SetName", "The name of an existing alert cannot be set."); R.Name = value; } }
		public string DatabaseName { get { return R.DatabaseName; } set { R.DatabaseName = value; D(); } }
		public int DelayBetweenResponses { get { return R.DelayBetweenResponses; } set { R.DelayBetweenResponses = value; D(); } }
		public string EventDescriptionKeyword { get { return R.EventDescriptionKeyword; } set { R.EventDescriptionKeyword = value; D(); } }
		public bool IsEnabled { get { return R.IsEnabled; } set { R.IsEnabled = value; D(); } }
		public Guid JobID { get { return R.JobID; } set { R.JobID = value; D(); } }
		public int MessageID { get { return R.MessageID; } set { R.MessageID = value; D(); } }
		public string NotificationMessage { get { return R.NotificationMessage; } set { R.NotificationMessage = value; D(); } }
		public string PerformanceCondition { get { return R.PerformanceCondition; } set { R.PerformanceCondition = value ?? ""; D(); } }
		public int Severity { get { return R.Severity; } set { R.Severity = value; D(); } }

		// sp_verify_alert: one of severity, message id or performance condition; a condition names a known counter.
		void Validate(ServerState st, AlertRow a, string op)
		{
			Check(!string.IsNullOrEmpty(a.Name) && a.Name.Length <= 128, op, "The specified @name ('" + a.Name + "') is invalid.");
			Check(!st.Alerts.Any(x => x.ID != a.ID && ServerState.Eq(x.Name, a.Name)), op, "The specified @name ('" + a.Name + "') already exists.");
			// A non-zero message id is taken as it is, whereas sp_verify_alert also refuses one
			// that the server has no message for.
			Check((a.Severity != 0 ? 1 : 0) + (a.MessageID != 0 ? 1 : 0) + (a.PerformanceCondition.Length > 0 ? 1 : 0) == 1, op,
				"Supply either a non-zero message ID, non-zero severity, non-null performance condition, or non-null WMI namespace and query.");
			Check(a.Severity >= 0 && a.Severity <= 25, op, "The specified @severity ('" + a.Severity + "') is out of range (0 to 25).");
			Check(a.DelayBetweenResponses >= 0, op, "The specified @delay_between_responses is invalid.");
			Check(a.JobID == Guid.Empty || st.FindJob(a.JobID) != null, op, "The specified @job_id ('" + a.JobID + "') does not exist.");
			if (a.PerformanceCondition.Length == 0) return;
			string[] p = a.PerformanceCondition.Split('|');
			double v;
			Check(p.Length == 5 && "<=>".Contains(p[3]) && p[3].Length == 1 && double.TryParse(p[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v)
				&& st.Counters.Any(c => ServerState.Eq(c.Object, p[0]) && ServerState.Eq(c.Counter, p[1]) && (p[2].Length == 0 || ServerState.Eq(c.Instance, p[2]))), op,
				"The specified @performance_condition ('" + a.PerformanceCondition + "') is invalid: it must be 'object|counter|instance|comparator|value' naming a counter of this server.");
		}

		public void Create()
		{
			CreateRow(st => st.Alerts, Validate);
			m_parent.Alerts.Added(this);
		}

		public void Alter() { AlterRow(st => st.Alerts, Validate); }

		public void Rename(string newName)
		{
			ServerState st = St;
			lock (st.Sync)
			{
				if (!m_exists) { R.Name = newName; return; }
				AlertRow cur = st.Alerts.Find(x => x.ID == R.ID);
				Check(cur != null, "Rename", "The specified @name ('" + R.Name + "') does not exist.");
				Check(!string.IsNullOrEmpty(newName) && newName.Length <= 128 && !st.Alerts.Any(x => x.ID != cur.ID && ServerState.Eq(x.Name, newName)),
					"Rename", "The specified @new_name ('" + newName + "') is invalid or already exists.");
				cur.Name = newName;
				st.Save();
				R.Name = newName;
			}
		}

		public void Drop()
		{
			ServerState st = St;
			lock (st.Sync)
			{
				CheckExists("Drop");
				Check(st.Alerts.RemoveAll(x => x.ID == R.ID) > 0, "Drop", "The specified @name ('" + R.Name + "') does not exist.");
				st.Save();
				m_exists = false;
			}
			m_parent.Alerts.Removed(this);
		}
	}

	public class AlertCollection : SmoCollection<Alert>
	{
		internal AlertCollection(JobServer js) : base(js.Parent, st => st.Alerts.OrderBy(a => a.ID).Select(a => (object)a.ID),
			(st, k) => new Alert(js, st.Alerts.Find(a => a.ID == (int)k))) { }
	}
}
