using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility.SQLjmLog;

namespace SQLjm
{
	/// <summary>
	/// Helpers shared by the calendar, the job managers and the editing pages.
	/// </summary>
	public class SQLJmSupport
	{
		private const string AGENTSERVICE = "N'SQLServerAGENT'";

		#region Calendar

		/// <summary>
		/// The appointments of the calendar within the range, occurrences of recurring ones
		/// included and removed ones left out, sorted by start.
		/// </summary>
		public static Appointment[] GetAppointmentsInRange(UltraCalendarInfo uci, DateTime start, DateTime end)
		{
			List<Appointment> appts = new List<Appointment>();
			foreach (Appointment a in uci.GetAppointmentsInRange(start, end))
			{
				if (!a.IsRemoved)
				{
					appts.Add(a);
				}
			}
			// OrderBy keeps the calendar's order among equal starts.
			return appts.OrderBy(a => a.StartDateTime).ToArray();
		}

		/// <summary>
		/// The all day appointments of the day.
		/// </summary>
		public static List<Appointment> GetAllDayEvents(UltraCalendarInfo uci, DateTime day)
		{
			List<Appointment> allDay = new List<Appointment>();
			foreach (Appointment a in GetAppointmentsInRange(uci, day.Date, day.Date.AddDays(1).AddSeconds(-1)))
			{
				if (a.AllDayEvent)
				{
					allDay.Add(a);
				}
			}
			return allDay;
		}

		/// <summary>
		/// A copy of a job view's appointment for a calendar. Its tag is a copy of the
		/// JobContext with the same id, still pointing at the job view's own appointment, which
		/// is how the copies are matched with their source later.
		/// </summary>
		public static Appointment CloneAppointment(Appointment appt)
		{
			Appointment clone = new Appointment(appt.StartDateTime, appt.EndDateTime);
			clone.Subject = appt.Subject;
			clone.Description = appt.Description;
			clone.AllDayEvent = appt.AllDayEvent;
			clone.Locked = appt.Locked;
			clone.BarColor = appt.BarColor;
			clone.Appearance.AlphaLevel = appt.Appearance.AlphaLevel;
			clone.Appearance.ForegroundAlpha = appt.Appearance.ForegroundAlpha;
			// By key, so that a copy added to another calendar (the print preview's) finds the
			// owner of the same name there.
			clone.OwnerKey = appt.OwnerKey;

			// An occurrence (the print preview copies those) becomes a single appointment of its day.
			AppointmentRecurrence r = appt.Recurrence;
			if (r != null && appt.RecurringAppointmentRoot == null)
			{
				AppointmentRecurrence cr = new AppointmentRecurrence();
				cr.OccurrenceDuration = r.OccurrenceDuration;
				cr.PatternType = r.PatternType;
				cr.PatternFrequency = r.PatternFrequency;
				cr.PatternInterval = r.PatternInterval;
				cr.PatternDayOfMonth = r.PatternDayOfMonth;
				cr.PatternDaysOfWeek = r.PatternDaysOfWeek;
				cr.PatternOccurrenceOfDayInMonth = r.PatternOccurrenceOfDayInMonth;
				cr.RangeStartDate = r.RangeStartDate;
				cr.RangeLimit = r.RangeLimit;
				cr.RangeEndDate = r.RangeEndDate;
				clone.Recurrence = cr;
			}

			JobContext jc = appt.Tag as JobContext;
			if (jc != null)
			{
				clone.Tag = jc.Clone(null);
			}
			clone.Visible = appt.Visible;
			return clone;
		}

		#endregion

		#region Server objects

		/// <summary>
		/// The name of an object the program creates on a server (a copied operator, proxy or
		/// schedule). The same source name always gives the same name, so a second copy finds
		/// the object made by the first, and the prefix lets the clean-up find them.
		/// </summary>
		public static string GenerateInteralSqlJMObjectName(string name)
		{
			string generated = SQLjmConfiguration.SQLCREATEDOBJECTNAME + name;
			// sysname holds 128 characters
			return generated.Length > 128 ? generated.Substring(0, 128) : generated;
		}

		/// <summary>
		/// Adds a copy of a step of another job to the target job. A step that runs under a
		/// proxy uses the proxy copied with the job, which has the generated name.
		/// </summary>
		public static void CopyAndAddStep(Job targetJob, JobStep sourceStep)
		{
			JobStep step = new JobStep(targetJob, sourceStep.Name);
			step.SubSystem = sourceStep.SubSystem;
			step.Command = sourceStep.Command;
			step.DatabaseName = sourceStep.DatabaseName;
			step.DatabaseUserName = sourceStep.DatabaseUserName;
			step.Server = sourceStep.Server;
			step.CommandExecutionSuccessCode = sourceStep.CommandExecutionSuccessCode;
			step.OnSuccessAction = sourceStep.OnSuccessAction;
			step.OnSuccessStep = sourceStep.OnSuccessStep;
			step.OnFailAction = sourceStep.OnFailAction;
			step.OnFailStep = sourceStep.OnFailStep;
			step.RetryAttempts = sourceStep.RetryAttempts;
			step.RetryInterval = sourceStep.RetryInterval;
			step.OutputFileName = sourceStep.OutputFileName;
			step.JobStepFlags = sourceStep.JobStepFlags;
			if (sourceStep.ProxyName != null && sourceStep.ProxyName.Trim().Length > 0
				&& sourceStep.Parent.Parent.Parent.Information.Version.Major > 8)
			{
				step.ProxyName = GenerateInteralSqlJMObjectName(sourceStep.ProxyName);
			}
			step.Create();
		}

		#endregion

		#region SQL Server Agent

		/// <summary>
		/// Whether the server's SQL Server Agent service runs. False when that can't be told.
		/// </summary>
		public static bool IsAgentRunning(JobServer jobServer)
		{
			try
			{
				return IsAgentRunning(jobServer.Parent.ConnectionContext);
			}
			catch (Exception e)
			{
				Log.Error("Unable to query the agent of " + jobServer.Name);
				Log.Error(e);
				return false;
			}
		}

		private static bool IsAgentRunning(ServerConnection conn)
		{
			object state = conn.ExecuteScalar("EXEC master.dbo.xp_servicecontrol N'QUERYSTATE', " + AGENTSERVICE);
			return state is string && ((string)state).StartsWith("Running", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Starts (stop false) or stops (stop true) the server's SQL Server Agent and waits up to
		/// 20 seconds for it to get there. Returns false when it didn't.
		/// </summary>
		public static bool StartStopAgent(JobServer jobServer, bool stop)
		{
			// A connection of its own: the server's refresh thread uses the server's one.
			ServerConnection conn = jobServer.Parent.ConnectionContext.Copy();
			try
			{
				if (IsAgentRunning(conn) != stop)
				{
					return true;
				}
				conn.ExecuteNonQuery("EXEC master.dbo.xp_servicecontrol " + (stop ? "N'STOP', " : "N'START', ") + AGENTSERVICE);
				for (int i = 0; i < 40; i++)
				{
					if (IsAgentRunning(conn) != stop)
					{
						return true;
					}
					Thread.Sleep(500);
				}
				return false;
			}
			catch (Exception e)
			{
				Log.Error("Unable to " + (stop ? "stop" : "start") + " the agent of " + jobServer.Name);
				Log.Error(e);
				return false;
			}
			finally
			{
				conn.Disconnect();
			}
		}

		#endregion

		#region Misc

		public static Exception InnerMost(Exception e)
		{
			while (e.InnerException != null)
			{
				e = e.InnerException;
			}
			return e;
		}

		/// <summary>
		/// "[a]]b]" gives "a]b"; a name without brackets is returned as it is.
		/// </summary>
		public static string DropBrackets(string name)
		{
			if (name.Length >= 2 && name[0] == '[' && name[name.Length - 1] == ']')
			{
				return name.Substring(1, name.Length - 2).Replace("]]", "]");
			}
			return name;
		}

		/// <summary>
		/// Has the server parse the text without running it. On failure error holds an exception
		/// whose InnerException tells what is wrong.
		/// </summary>
		public static bool TestSQLSyntax(ServerConnection conn, string sqlText, ref Exception error)
		{
			try
			{
				conn.ExecuteNonQuery("SET PARSEONLY ON\n" + sqlText + "\nSET PARSEONLY OFF");
				return true;
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e : new Exception(e.Message, e);
				return false;
			}
			finally
			{
				conn.Disconnect();
			}
		}

		/// <summary>
		/// Saves the rows of the table the grid shows to an Excel (XML spreadsheet) file that the
		/// user picks. Columns that hold objects rather than values are left out.
		/// </summary>
		public static void SaveToExcelFile(UltraGrid grid, string title)
		{
			DataTable table = grid.DataSource as DataTable;
			if (null == table)
			{
				return;
			}
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Title = "Save " + title;
				dlg.Filter = "Excel XML spreadsheet (*.xml)|*.xml|All files (*.*)|*.*";
				dlg.DefaultExt = "xml";
				dlg.FileName = title + ".xml";
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				List<DataColumn> columns = new List<DataColumn>();
				foreach (DataColumn c in table.Columns)
				{
					if (c.DataType.IsPrimitive || c.DataType == typeof(string) || c.DataType == typeof(DateTime) || c.DataType == typeof(decimal))
					{
						columns.Add(c);
					}
				}

				StringBuilder sb = new StringBuilder();
				sb.Append("<?xml version=\"1.0\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n");
				sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n");
				sb.AppendFormat("<Worksheet ss:Name=\"{0}\"><Table>\n", SecurityElement.Escape(title.Length > 31 ? title.Substring(0, 31) : title));
				sb.Append("<Row>");
				foreach (DataColumn c in columns)
				{
					AppendCell(sb, c.Caption);
				}
				sb.Append("</Row>\n");
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
					{
						continue;
					}
					sb.Append("<Row>");
					foreach (DataColumn c in columns)
					{
						AppendCell(sb, row[c].ToString());
					}
					sb.Append("</Row>\n");
				}
				sb.Append("</Table></Worksheet></Workbook>\n");
				try
				{
					File.WriteAllText(dlg.FileName, sb.ToString(), Encoding.UTF8);
				}
				catch (Exception e)
				{
					Log.Error(e);
					MessageBox.Show(e.Message, "Unable to save " + dlg.FileName);
				}
			}
		}

		private static void AppendCell(StringBuilder sb, string text)
		{
			sb.AppendFormat("<Cell><Data ss:Type=\"String\">{0}</Data></Cell>", SecurityElement.Escape(text));
		}

		#endregion
	}
}
