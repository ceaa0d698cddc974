using System;

namespace Utility
{
	/// <summary>
	/// Small conversions shared by the history and schedule code.
	/// </summary>
	public class UsefulFunctions
	{
		/// <summary>
		/// The agent keeps run durations as a number of the form HHMMSS (e.g. 13502 is 1:35:02).
		/// </summary>
		public static TimeSpan SQLDurationToSpan(int sqlDuration)
		{
			return new TimeSpan(sqlDuration / 10000, (sqlDuration / 100) % 100, sqlDuration % 100);
		}

		public static DateTime DropSeconds(DateTime dt)
		{
			return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0, dt.Kind);
		}

		/// <summary>
		/// A time of day in the user's long time format.
		/// </summary>
		public static string TimeSpanToLongTimeString(TimeSpan ts)
		{
			return DateTime.Today.Add(ts).ToLongTimeString();
		}

		/// <summary>
		/// The current time on a machine and its offset from GMT in hours. Only this machine's
		/// clock can be read; for any other machine this throws, and callers use local time.
		/// </summary>
		public static DateTime RemoteTime(string machineName, ref float timeZoneFromGMT)
		{
			if (!IsThisMachine(machineName))
			{
				throw new NotSupportedException("The time of " + machineName + " can't be read from here; local time is used.");
			}
			DateTime now = DateTime.Now;
			timeZoneFromGMT = (float)TimeZone.CurrentTimeZone.GetUtcOffset(now).TotalHours;
			return now;
		}

		private static bool IsThisMachine(string machineName)
		{
			string name = machineName.Trim();
			return name.Length == 0 || name == "." || name == "127.0.0.1"
				|| String.Compare(name, "(local)", true) == 0
				|| String.Compare(name, "localhost", true) == 0
				|| String.Compare(name, Environment.MachineName, true) == 0;
		}
	}
}
