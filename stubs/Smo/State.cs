// Stand-in for the SQL Server instances that SMO manages: each server's state (msdb's Agent tables, logins,
// databases, performance counters) kept in one XML file per server in the folder named by SQLJM_SERVERS,
// shared by every SMO object of the process and saved back after every change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace Microsoft.SqlServer.Management.Smo
{
	internal class Row
	{
		internal Row Clone() { return (Row)MemberwiseClone(); }
	}

	internal class LoginRow : Row { public string Name, Password = "", DefaultDatabase = "master", Language = "us_english"; public LoginType LoginType; public bool DenyWindowsLogin; public byte[] Sid; }
	internal class UserRow : Row { public string Name, Login = ""; public LoginType LoginType = LoginType.SqlLogin; }
	internal class DatabaseRow : Row { public string Name; public List<UserRow> Users = new List<UserRow>(); }
	internal class CounterRow : Row { public string Object, Counter, Instance = ""; }
	internal class ProxyRow : Row { public int ID; public string Name, CredentialName = "", Description = ""; public bool IsEnabled = true; }

	internal class IdRow : Row { public int ID; }

	internal class OperatorRow : IdRow
	{
		public string Name, EmailAddress = "", NetSendAddress = "", PagerAddress = "", CategoryName = "[Uncategorized]";
		public bool Enabled = true;
		public WeekDays PagerDays;
		public TimeSpan WeekdayPagerStartTime = new TimeSpan(8, 0, 0), WeekdayPagerEndTime = new TimeSpan(18, 0, 0),
			SaturdayPagerStartTime = new TimeSpan(8, 0, 0), SaturdayPagerEndTime = new TimeSpan(18, 0, 0),
			SundayPagerStartTime = new TimeSpan(8, 0, 0), SundayPagerEndTime = new TimeSpan(18, 0, 0);
	}

	internal class AlertRow : IdRow
	{
		public int Severity, MessageID, DelayBetweenResponses;
		public string Name, PerformanceCondition = "", DatabaseName = "", EventDescriptionKeyword = "", NotificationMessage = "";
		public bool IsEnabled = true;
		public Guid JobID;
	}

	internal class ScheduleRow : Row
	{
		public int ID, FrequencyInterval, FrequencySubDayInterval, FrequencyRecurrenceFactor;
		public string Name;
		public bool IsEnabled = true;
		public FrequencyTypes FrequencyTypes;
		public FrequencySubDayTypes FrequencySubDayTypes;
		public FrequencyRelativeIntervals FrequencyRelativeIntervals;
		public DateTime ActiveStartDate, ActiveEndDate = new DateTime(9999, 12, 31);
		public TimeSpan ActiveStartTimeOfDay, ActiveEndTimeOfDay = new TimeSpan(23, 59, 59);
	}

	internal class StepRow : Row
	{
		public Guid Uid;
		public int ID, CommandExecutionSuccessCode, OnSuccessStep, OnFailStep, RetryAttempts, RetryInterval;
		public string Name, Command = "", DatabaseName = "master", Server = "", DatabaseUserName = "", OutputFileName = "", ProxyName = "", Log = "";
		public AgentSubSystem SubSystem = AgentSubSystem.TransactSql;
		public StepCompletionAction OnSuccessAction = StepCompletionAction.GoToNextStep, OnFailAction = StepCompletionAction.QuitWithFailure;
		public JobStepFlags JobStepFlags;
		public DateTime LogDate;
	}

	internal class JobRow : Row
	{
		public Guid JobID;
		public string Name, Description = "", Category = "[Uncategorized (Local)]", OwnerLoginName = "", OperatorToEmail = "", OperatorToNetSend = "", OperatorToPage = "";
		public bool IsEnabled = true, Targeted = true;
		public CompletionAction DeleteLevel, EmailLevel, EventLogLevel = CompletionAction.OnFailure, NetSendLevel, PageLevel;
		public int StartStepID = 1;
		public DateTime DateCreated, DateLastModified;
		public List<int> Schedules = new List<int>();
		public List<StepRow> Steps = new List<StepRow>();
	}

	internal class HistoryRow : Row
	{
		public int InstanceID, StepID, SqlMessageID, SqlSeverity, RunStatus, RunDuration, OperatorEmailed, OperatorNetsent, OperatorPaged, RetriesAttempted;
		public Guid JobID;
		public string StepName = "", Message = "", Server;
		public DateTime RunDate;
	}

	/// <summary>One SQL Server instance: its file, its lock, its data and its running jobs.</summary>
	internal class ServerState
	{
		public string Name, Aliases = "", Version = "15.0.2000.5";
		public bool AgentRunning = true;
		public int Ids;
		public List<LoginRow> Logins = new List<LoginRow>();
		public List<DatabaseRow> Databases = new List<DatabaseRow>();
		public List<CounterRow> Counters = new List<CounterRow>();
		public List<OperatorRow> Operators = new List<OperatorRow>();
		public List<ProxyRow> Proxies = new List<ProxyRow>();
		public List<AlertRow> Alerts = new List<AlertRow>();
		public List<ScheduleRow> Schedules = new List<ScheduleRow>();
		public List<JobRow> Jobs = new List<JobRow>();
		public List<HistoryRow> History = new List<HistoryRow>();

		internal readonly object Sync = new object();
		internal readonly Dictionary<Guid, JobRun> Runs = new Dictionary<Guid, JobRun>();
		string m_path;
		DateTime m_mtime;

		static readonly Dictionary<string, ServerState> s_states = new Dictionary<string, ServerState>();

		internal static string Folder
		{
			get
			{
				string f = Environment.GetEnvironmentVariable("SQLJM_SERVERS");
				return string.IsNullOrEmpty(f) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sqljm", "servers") : f;
			}
		}

		internal static bool Eq(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		/// <summary>SMO's rule: "", ".", "(local)" and "localhost" name this machine; the instance part is kept.</summary>
		internal static string Normalize(string name)
		{
			name = (name ?? "").Trim();
			int i = name.IndexOf('\\');
			string host = i < 0 ? name : name.Substring(0, i);
			if (host == "" || host == "." || Eq(host, "(local)") || Eq(host, "localhost")) host = Environment.MachineName;
			return i < 0 ? host : host + name.Substring(i);
		}

		/// <summary>The state of the server that a typed name resolves to, or null (no such file).</summary>
		internal static ServerState Find(string name)
		{
			string key = Normalize(name);
			lock (s_states)
			{
				if (!Directory.Exists(Folder)) return null;
				foreach (string p in Directory.GetFiles(Folder, "*.xml"))
				{
					ServerState st = Get(p);
					if (st != null && (st.Name ?? "").Length > 0 && (Eq(Normalize(st.Name), key) ||
						st.Aliases.Split(';', ',').Any(a => a.Trim().Length > 0 && Eq(Normalize(a), key))))
						return st;
				}
			}
			return null;
		}

		/// <summary>Resolves and logs in as a client would, failing the way a real server does.</summary>
		internal static ServerState Connect(string name, bool loginSecure, string login, string password)
		{
			ServerState st = Find(name);
			if (st == null)
				throw new ConnectionFailureException("Failed to connect to server " + name + ".", new Exception("A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections. (provider: SQL Network Interfaces, error: 26 - Error Locating Server/Instance Specified)"));
			// With Windows authentication any caller is let in without the logins being looked at,
			// whereas a real server admits only a Windows login or group that it knows.
			if (!loginSecure)
				lock (st.Sync)
				{
					LoginRow l = st.Logins.Find(x => Eq(x.Name, login));
					if (l == null || l.LoginType != LoginType.SqlLogin || l.Password != (password ?? ""))
						throw new ConnectionFailureException("Failed to connect to server " + name + ".", new Exception("Login failed for user '" + login + "'."));
				}
			return st;
		}

		static ServerState Get(string path)
		{
			ServerState st;
			s_states.TryGetValue(path, out st);
			DateTime mtime = File.GetLastWriteTimeUtc(path);
			if (st != null && st.m_mtime == mtime) return st;
			try
			{
				ServerState loaded = (ServerState)Xml.Read(XElement.Load(path), typeof(ServerState));
				if (st == null) { st = loaded; st.m_path = path; s_states[path] = st; }
				lock (st.Sync)
				{
					foreach (FieldInfo f in typeof(ServerState).GetFields()) f.SetValue(st, f.GetValue(loaded));
					st.m_mtime = mtime;
					foreach (JobRow j in st.Jobs) foreach (StepRow s in j.Steps) if (s.Uid == Guid.Empty) s.Uid = Guid.NewGuid();
					st.Ids = new[] { st.Ids }.Concat(st.Operators.Select(x => x.ID)).Concat(st.Alerts.Select(x => x.ID)).Concat(st.Proxies.Select(x => x.ID))
						.Concat(st.Schedules.Select(x => x.ID)).Concat(st.History.Select(x => x.InstanceID)).Max();
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("SQL Server stand-in: cannot read " + path + ": " + e.Message);
			}
			return st;
		}

		/// <summary>Writes the state to its file (call under Sync).</summary>
		internal void Save()
		{
			string tmp = m_path + ".tmp";
			Xml.Write(this, "server").Save(tmp);
			try { File.Replace(tmp, m_path, null); }
			catch (Exception) { File.Copy(tmp, m_path, true); File.Delete(tmp); }
			m_mtime = File.GetLastWriteTimeUtc(m_path);
		}

		/// <summary>
		/// Get seeds Ids from the highest ID among operators, alerts, proxies, schedules and
		/// history rows, so one counter is shared by all of these; msdb numbers each of those
		/// tables separately.
		/// </summary>
		internal int NextId() { return ++Ids; }
		internal JobRow FindJob(Guid id) { return Jobs.Find(j => j.JobID == id); }
		internal JobRow FindJob(string name) { return Jobs.Find(j => Eq(j.Name, name)); }
		internal ScheduleRow FindSchedule(int id) { return Schedules.Find(s => s.ID == id); }

		/// <summary>Starts or stops the Agent (call without holding Sync); stopping cancels the running jobs.</summary>
		internal bool SetAgent(bool running)
		{
			List<JobRun> runs;
			lock (Sync)
			{
				if (AgentRunning == running) return false;
				AgentRunning = running;
				runs = Runs.Values.ToList();
				if (!running) foreach (JobRun r in runs) r.Cancel("Shutdown Sequence 0");
				Save();
			}
			if (!running) foreach (JobRun r in runs) r.Thread.Join(10000);
			return true;
		}

		/// <summary>sp_delete_job: the job, its history and the schedules no other job uses; alerts lose the job.</summary>
		internal void DeleteJob(JobRow job)
		{
			JobRun run;
			if (Runs.TryGetValue(job.JobID, out run)) { Runs.Remove(job.JobID); run.Cancel(null); }
			Jobs.Remove(job);
			History.RemoveAll(h => h.JobID == job.JobID);
			Schedules.RemoveAll(s => job.Schedules.Contains(s.ID) && !Jobs.Any(j => j.Schedules.Contains(s.ID)));
			foreach (AlertRow a in Alerts) if (a.JobID == job.JobID) a.JobID = Guid.Empty;
		}
	}

	/// <summary>Rows to and from XML attributes (a field per attribute, defaults left out; lists of rows as child elements).</summary>
	internal static class Xml
	{
		static string Elem(Type t) { return t.Name.Substring(0, t.Name.Length - 3).ToLowerInvariant(); }
		static string Attr(string f) { return f.All(char.IsUpper) ? f.ToLowerInvariant() : char.ToLowerInvariant(f[0]) + f.Substring(1); }

		static string Format(object v)
		{
			if (v == null) return null;
			if (v is bool) return (bool)v ? "true" : "false";
			if (v is DateTime) { DateTime d = (DateTime)v; return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture); }
			if (v is TimeSpan) return ((TimeSpan)v).ToString("c", CultureInfo.InvariantCulture);
			if (v is byte[]) return Convert.ToBase64String((byte[])v);
			if (v is List<int>) return string.Join(",", (List<int>)v);
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		static object Parse(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t == typeof(Guid)) return Guid.Parse(s);
			if (t == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
			if (t == typeof(TimeSpan)) return TimeSpan.Parse(s, CultureInfo.InvariantCulture);
			if (t == typeof(byte[])) return Convert.FromBase64String(s);
			if (t.IsEnum) return Enum.Parse(t, s, true);
			return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		internal static XElement Write(object row, string name = null)
		{
			Type t = row.GetType();
			object def = Activator.CreateInstance(t, true);
			XElement e = new XElement(name ?? Elem(t));
			foreach (FieldInfo f in t.GetFields())
			{
				object v = f.GetValue(row);
				if (v is IList && f.FieldType.IsGenericType && !(v is List<int>)) { foreach (object c in (IList)v) e.Add(Write(c)); continue; }
				string s = Format(v);
				if (s != null && s != Format(f.GetValue(def))) e.SetAttributeValue(Attr(f.Name), s);
			}
			return e;
		}

		internal static object Read(XElement e, Type t)
		{
			object row = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields())
			{
				XAttribute a = e.Attribute(Attr(f.Name));
				if (f.FieldType == typeof(List<int>))
				{
					if (a != null) ((List<int>)f.GetValue(row)).AddRange(a.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
				}
				else if (f.FieldType.IsGenericType)
				{
					Type it = f.FieldType.GetGenericArguments()[0];
					IList l = (IList)f.GetValue(row);
					foreach (XElement c in e.Elements(Elem(it))) l.Add(Read(c, it));
				}
				else if (a != null) f.SetValue(row, Parse(a.Value, f.FieldType));
			}
			return row;
		}
	}
}
