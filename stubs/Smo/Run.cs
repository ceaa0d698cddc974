// Stand-in for SQL Server Agent's job engine: a started job runs on a background thread through its steps
// (T-SQL steps read by a small statement reader: WAITFOR DELAY waits, RAISERROR of severity 11 or more fails;
// CmdExec steps run through /bin/sh -c), follows the steps' success and failure actions and retries, and
// writes the step and outcome rows of the job history.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace Microsoft.SqlServer.Management.Smo
{
	/// <summary>
	/// Runs one job on a background thread. Begin copies the job row and its steps, registers the
	/// run in the shared state and starts Run. Run walks the steps by their completion actions and
	/// retries, and writes a history row for each attempt. Finish then writes the outcome row,
	/// trims the history and applies the job's delete level. Cancel sets an event that the retry
	/// waits, WAITFOR DELAY and the shell polling all watch.
	/// </summary>
	internal class JobRun
	{
		const string AgentUser = "NT SERVICE\\SQLSERVERAGENT";
		static readonly Regex s_statement = new Regex(@"\G\s*(?:(?<go>GO\b|;)|WAITFOR\s+DELAY\s+N?'(?<delay>[^']*)'|RAISERROR\s*\(\s*(?:N?'(?<msg>(?:[^']|'')*)'|(?<num>\d+))\s*,\s*(?<sev>\d+)\s*,\s*\d+[^)]*\)(?:\s*WITH\s+\w+(?:\s*,\s*\w+)*)?" +
			@"|PRINT\s+N?'(?<print>(?:[^']|'')*)'|USE\s+\[?(?<use>[^\]\s;]+)\]?|(?:SELECT|SET|DECLARE)\b[^\r\n;]*)", RegexOptions.IgnoreCase);

		internal ServerState St;
		internal Guid JobID;
		internal string By, StopBy;
		internal volatile bool Retrying;
		internal Thread Thread;
		readonly ManualResetEvent m_stop = new ManualResetEvent(false);
		JobRow m_job;
		DateTime m_start;

		// Called under st.Sync by Job.Start.
		internal static void Begin(ServerState st, JobRow job, string by)
		{
			JobRun r = new JobRun { St = st, JobID = job.JobID, By = by, m_job = (JobRow)job.Clone(), m_start = DateTime.Now };
			r.m_job.Steps = job.Steps.Select(s => (StepRow)s.Clone()).ToList();
			st.Runs[job.JobID] = r;
			r.Thread = new Thread(r.Run) { IsBackground = true, Name = "Agent job " + job.Name };
			r.Thread.Start();
		}

		// by == null: the job was deleted, nothing is written.
		internal void Cancel(string by) { StopBy = by; m_stop.Set(); }

		class Result { public bool Ok, Cancelled; public string Message = "", Output = ""; public int Severity, MessageId; }

		void Run()
		{
			int status = 1, id = m_job.StartStepID, count = 0;
			StepRow last = null;
			try
			{
				while (count++ < 1000)
				{
					StepRow s = m_job.Steps.Find(x => x.ID == id);
					if (s == null) { status = 0; break; }
					int tries = 0;
					Result res;
					DateTime t0;
					while (true)
					{
						t0 = Now();
						res = Exec(s);
						if (res.Ok || res.Cancelled || tries >= s.RetryAttempts) break;
						WriteStep(s, res, t0, 2, tries);
						tries++;
						Retrying = true;
						res.Cancelled = m_stop.WaitOne(TimeSpan.FromMinutes(s.RetryInterval));
						Retrying = false;
						if (res.Cancelled) break;
					}
					last = s;
					WriteStep(s, res, t0, res.Cancelled ? 3 : res.Ok ? 1 : 0, tries);
					if (res.Cancelled) { status = 3; break; }
					status = res.Ok ? 1 : 0;
					StepCompletionAction act = res.Ok ? s.OnSuccessAction : s.OnFailAction;
					if (act == StepCompletionAction.QuitWithSuccess) { status = 1; break; }
					if (act == StepCompletionAction.QuitWithFailure) { status = 0; break; }
					id = act == StepCompletionAction.GoToStep ? (res.Ok ? s.OnSuccessStep : s.OnFailStep) : s.ID + 1;
					if (act == StepCompletionAction.GoToNextStep && !m_job.Steps.Any(x => x.ID == id)) break;
				}
			}
			catch (Exception e)
			{
				status = 0;
				Trace.WriteLine(e);
			}
			Finish(status, last);
		}

		static DateTime Now() { DateTime n = DateTime.Now; return n.AddTicks(-(n.Ticks % TimeSpan.TicksPerSecond)); }

		static int Duration(TimeSpan d) { int s = (int)Math.Max(0, d.TotalSeconds); return s / 3600 * 10000 + s / 60 % 60 * 100 + s % 60; }

		Result Exec(StepRow s)
		{
			Result r = new Result();
			// Only T-SQL and CmdExec steps run in this stub; any other subsystem, PowerShell for
			// one, fails at once, while the real Agent can run PowerShell steps.
			if (s.SubSystem == AgentSubSystem.TransactSql) RunSql(s, r);
			else if (s.SubSystem == AgentSubSystem.CmdExec) Shell(s, r);
			else r.Message = "Unable to start execution of step " + s.ID + " (reason: The " + s.SubSystem + " subsystem failed to load [see the SQLAGENT.OUT file for details]; The job has been suspended).  The step failed.";
			if (r.Output.Length > 0 && s.OutputFileName.Length > 0)
				try
				{
					if ((s.JobStepFlags & JobStepFlags.AppendToLogFile) != 0) File.AppendAllText(s.OutputFileName, r.Output);
					else File.WriteAllText(s.OutputFileName, r.Output);
				}
				catch (Exception e) { r.Message += " Warning: cannot open the output file " + s.OutputFileName + " (" + e.Message + ")."; }
			return r;
		}

		// The statements a T-SQL step may hold here: WAITFOR DELAY, RAISERROR, PRINT, USE, SELECT, SET, DECLARE.
		void RunSql(StepRow s, Result r)
		{
			List<string> msgs = new List<string>();
			Func<string, bool> db = n => new[] { "master", "msdb", "model", "tempdb" }.Contains(n.ToLowerInvariant()) || St.Databases.Any(d => ServerState.Eq(d.Name, n));
			bool ok;
			lock (St.Sync) ok = db(s.DatabaseName);
			string text = Regex.Replace(s.Command, @"--[^\r\n]*|/\*.*?\*/", " ", RegexOptions.Singleline);
			if (!ok) { Fail(r, msgs, "Cannot open database \"" + s.DatabaseName + "\" requested by the login. The login failed.", 4060, 11, "42000"); text = ""; }
			for (int pos = 0; pos < text.Length && text.Substring(pos).Trim().Length > 0;)
			{
				// Any statement the pattern does not cover fails the step with error 2812, where
				// the real database engine would run it.
				Match m = s_statement.Match(text, pos);
				if (!m.Success || m.Length == 0)
				{
					string st = text.Substring(pos).Trim().Split('\n')[0].Trim();
					Fail(r, msgs, "The SQL Server stand-in cannot run the statement '" + st + "' (it runs WAITFOR DELAY, RAISERROR, PRINT, USE, SELECT, SET and DECLARE).", 2812, 16, "42000");
					break;
				}
				pos = m.Index + m.Length;
				if (m.Groups["delay"].Success)
				{
					TimeSpan d;
					if (!TimeSpan.TryParse(m.Groups["delay"].Value, out d)) { Fail(r, msgs, "Syntax error converting datetime from character string.", 241, 16, "22007"); break; }
					if (m_stop.WaitOne(d)) { r.Cancelled = true; msgs.Add("The step was cancelled (stopped) as the result of a stop job request."); break; }
				}
				else if (m.Groups["sev"].Success)
				{
					int sev = int.Parse(m.Groups["sev"].Value), num = m.Groups["num"].Success ? int.Parse(m.Groups["num"].Value) : 50000;
					string msg = m.Groups["msg"].Success ? m.Groups["msg"].Value.Replace("''", "'") : "Error " + num + ", severity " + sev + ".";
					if (sev >= 11) { Fail(r, msgs, msg, num, sev, "42000"); break; }
					msgs.Add(msg + " [SQLSTATE 01000] (Message " + num + ")");
				}
				else if (m.Groups["print"].Success) msgs.Add(m.Groups["print"].Value.Replace("''", "'") + " [SQLSTATE 01000] (Message 0)");
				else if (m.Groups["use"].Success)
				{
					lock (St.Sync) ok = db(m.Groups["use"].Value);
					if (!ok) { Fail(r, msgs, "Database '" + m.Groups["use"].Value + "' does not exist. Make sure that the name is entered correctly.", 911, 16, "08004"); break; }
				}
			}
			r.Ok = r.MessageId == 0 && !r.Cancelled;
			r.Output = string.Join(Environment.NewLine, msgs) + (msgs.Count > 0 ? Environment.NewLine : "");
			r.Message = "Executed as user: " + AgentUser + ". " + string.Join("  ", msgs) + (r.Cancelled ? "" : r.Ok ? "  The step succeeded." : "  The step failed.");
		}

		static void Fail(Result r, List<string> msgs, string msg, int num, int sev, string state)
		{
			msgs.Add(msg + " [SQLSTATE " + state + "] (Error " + num + ")");
			r.MessageId = num;
			r.Severity = sev;
		}

		void Shell(StepRow s, Result r)
		{
			// CmdExec steps go through /bin/sh -c here, while SQL Server Agent on Windows runs
			// them through the Windows command shell.
			ProcessStartInfo psi = new ProcessStartInfo("/bin/sh", "-c '" + s.Command.Replace("'", "'\\''") + "'")
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true };
			int code = -1;
			try
			{
				using (Process p = Process.Start(psi))
				{
					var o = p.StandardOutput.ReadToEndAsync();
					var e = p.StandardError.ReadToEndAsync();
					while (!p.WaitForExit(100))
						if (m_stop.WaitOne(0)) { try { p.Kill(); } catch (Exception) { } r.Cancelled = true; break; }
					p.WaitForExit();
					r.Output = o.Result + e.Result;
					if (!r.Cancelled) code = p.ExitCode;
				}
			}
			catch (Exception e) { r.Output = e.Message; }
			r.Ok = !r.Cancelled && code == s.CommandExecutionSuccessCode;
			string output = r.Output.Length > 1024 && (s.JobStepFlags & JobStepFlags.AppendAllCmdExecOutputToJobHistory) == 0 ? r.Output.Substring(0, 1024) : r.Output;
			r.Message = "Executed as user: " + AgentUser + ". " + output.Trim() + (r.Cancelled ? "  The step was cancelled (stopped) as the result of a stop job request." :
				"  Process Exit Code " + code + ".  The step " + (r.Ok ? "succeeded." : "failed."));
		}

		void WriteStep(StepRow s, Result r, DateTime t0, int status, int tries)
		{
			lock (St.Sync)
			{
				JobRow j = St.FindJob(JobID);
				if (j == null || StopBy == null && m_stop.WaitOne(0)) return;
				St.History.Add(new HistoryRow { InstanceID = St.NextId(), JobID = JobID, StepID = s.ID, StepName = s.Name, RunDate = t0, RunDuration = Duration(Now() - t0),
					RunStatus = status, Message = r.Message, SqlMessageID = r.MessageId, SqlSeverity = r.Severity, RetriesAttempted = tries, Server = St.Name });
				StepRow stored = j.Steps.Find(x => x.Uid == s.Uid);
				bool append = (s.JobStepFlags & JobStepFlags.AppendToTableLog) != 0;
				if (stored != null && status != 2 && (append || (s.JobStepFlags & JobStepFlags.LogToTableWithOverwrite) != 0))
				{
					stored.Log = (append ? stored.Log : "") + r.Output;
					stored.LogDate = DateTime.Now;
				}
				St.Save();
			}
		}

		void Finish(int status, StepRow last)
		{
			lock (St.Sync)
			{
				JobRun cur;
				if (St.Runs.TryGetValue(JobID, out cur) && cur == this) St.Runs.Remove(JobID);
				JobRow j = St.FindJob(JobID);
				if (j == null || StopBy == null && m_stop.WaitOne(0)) return;
				string how = status == 3 ? "was stopped prior to completion by " + StopBy + "." : status == 1 ? "succeeded." : "failed.";
				Func<CompletionAction, string, int> notify = (level, op) =>
				{
					OperatorRow o = St.Operators.Find(x => ServerState.Eq(x.Name, op));
					bool hit = level == CompletionAction.Always || level == CompletionAction.OnSuccess && status == 1 || level == CompletionAction.OnFailure && status == 0;
					return hit && o != null && o.Enabled ? o.ID : 0;
				};
				St.History.Add(new HistoryRow { InstanceID = St.NextId(), JobID = JobID, StepID = 0, StepName = "(Job outcome)", RunDate = m_start.AddTicks(-(m_start.Ticks % TimeSpan.TicksPerSecond)),
					RunDuration = Duration(DateTime.Now - m_start), RunStatus = status, Server = St.Name,
					Message = "The job " + how + "  The Job was invoked by " + By + ".  The last step to run was step " + (last == null ? m_job.StartStepID + " (?)" : last.ID + " (" + last.Name + ")") + ".",
					OperatorEmailed = notify(j.EmailLevel, j.OperatorToEmail), OperatorNetsent = notify(j.NetSendLevel, j.OperatorToNetSend), OperatorPaged = notify(j.PageLevel, j.OperatorToPage) });
				// The Agent's history limits: 100 rows per job, 1000 in all, oldest first.
				foreach (HistoryRow h in St.History.Where(h => h.JobID == JobID).OrderByDescending(h => h.InstanceID).Skip(100).ToList()) St.History.Remove(h);
				foreach (HistoryRow h in St.History.OrderByDescending(h => h.InstanceID).Skip(1000).ToList()) St.History.Remove(h);
				if (j.DeleteLevel == CompletionAction.Always || j.DeleteLevel == CompletionAction.OnSuccess && status == 1 || j.DeleteLevel == CompletionAction.OnFailure && status == 0)
					St.DeleteJob(j);
				St.Save();
			}
		}
	}
}
