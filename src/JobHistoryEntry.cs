/*
 * Holds one job-history row as plain fields. It can be built from an SMO history DataRow, from a
 * SqlDataReader over snake_case history columns, or copied from another entry. The raw duration is
 * kept private and converted to a TimeSpan on each read. Status turns RunStatus into a display
 * string.
 */
using System;
using System.Data;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Smo;
using Infragistics.Win.UltraWinSchedule;
using System.Data.SqlClient;

namespace SQLjm
{
    /// <summary>
    /// this duplicates some information in JobHistory, but its a snapshot in time not the actual record
    /// </summary>
    public class JobHistoryEntry
    {
        public int InstanceID;
        public Guid JobID;
        public string JobName;
        public string Message;
        public string OperatorEmailed;
        public string OperatorNetsent;
        public string OperatorPaged;
        public int RetriesAttempted;
        public DateTime RunDate;
        /// <summary>
        /// The raw integer duration as it was read. RunDuration converts it with SQLDurationToSpan
        /// on every get, and the empty setter discards assignments, so only the constructors set
        /// it.
        /// </summary>
        private int m_runDuration;
        public TimeSpan RunDuration
        {
            get
            {
                return Utility.UsefulFunctions.SQLDurationToSpan(m_runDuration);
            }
            set
            {
            }
        }
        public int RunStatus;
        public string Server;
        public int SqlMessageID;
        public int SqlSeverity;
        public int StepID;
        public string StepName;

        /// <summary>
        /// DBNull becomes an empty string. Any other non-string value makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private string GetStringField(DataRow r, string column)
        { 
            if (r[column].GetType() == typeof(System.DBNull))
                return "";
            return (string)r[column];
        }
        private string GetStringField(SqlDataReader r, string column)
        {
            if (r[column].GetType() == typeof(System.DBNull))
                return "";
            return (string)r[column];
        }

        /// <summary>
        /// The integer and Guid columns are unboxed directly, so a DBNull or a value of another
        /// type in them throws.
        /// </summary>
        public JobHistoryEntry(DataRow row)
        {
            InstanceID = (int)row["InstanceID"];
            JobID = (Guid)row["JobID"];
            JobName = GetStringField(row,"JobName");
            Message = GetStringField(row, "Message");
            OperatorEmailed = GetStringField(row, "OperatorEmailed");
            OperatorNetsent = GetStringField(row, "OperatorNetsent");
            OperatorPaged = GetStringField(row, "OperatorPaged");
            RetriesAttempted = (int)row["RetriesAttempted"];
            RunDate = (DateTime)row["RunDate"];
            m_runDuration = (int)row["RunDuration"];
            RunStatus = (int)row["RunStatus"];
            Server = GetStringField(row, "Server");
            SqlMessageID = (int)row["SqlMessageID"];
            SqlSeverity = (int)row["SqlSeverity"];
            StepID = (int)row["StepID"];
            StepName = GetStringField(row, "StepName");
        }
        /// <summary>
        /// JobName and the three operator fields are not read in this constructor, so they stay
        /// null.
        /// </summary>
        public JobHistoryEntry(SqlDataReader reader)
        {
            InstanceID = (int)reader["instance_id"];
            JobID = (Guid)reader["job_id"];
            Message = GetStringField(reader, "message");
            RetriesAttempted = (int)reader["retries_attempted"];
            // run_date is packed as yyyymmdd and run_time as hhmmss. For example, run_time 93005
            // gives hour 9, minute 30, second 5. A zero or malformed run_date makes the DateTime
            // constructor throw ArgumentOutOfRangeException.
            int msSQLdate = (int)reader["run_date"];
            int msSQLtime = (int)reader["run_time"];
            int year = msSQLdate / 10000;
            int month =  (msSQLdate % 10000)/100;
            int day = msSQLdate % 100;
            int hour = msSQLtime / 10000;
            int minute = (msSQLtime % 10000) / 100;
            int second = msSQLtime % 100;
            RunDate = new DateTime(year,month,day,hour,minute,second);
            m_runDuration = (int)reader["run_duration"];
            RunStatus = (int)reader["run_status"];
            Server = GetStringField(reader, "server");
            SqlMessageID = (int)reader["sql_message_id"];
            SqlSeverity = (int)reader["sql_severity"];
            StepID = (int)reader["step_id"];
            StepName = GetStringField(reader, "step_name");
        }
        /// <summary>
        /// Copies every field, including the raw duration. Strings are immutable, so the copy is an
        /// independent snapshot.
        /// </summary>
        public JobHistoryEntry (JobHistoryEntry copyFrom)
        {
            InstanceID = copyFrom.InstanceID;
            JobID=copyFrom.JobID;
            JobName = copyFrom.JobName;
            Message = copyFrom.Message;
            OperatorEmailed = copyFrom.OperatorEmailed;
            OperatorNetsent = copyFrom.OperatorNetsent;
            OperatorPaged = copyFrom.OperatorPaged;
            RetriesAttempted = copyFrom.RetriesAttempted;
            RunDate = copyFrom.RunDate;
            m_runDuration = copyFrom.m_runDuration;
            RunStatus = copyFrom.RunStatus;
            Server = copyFrom.Server;
            SqlMessageID = copyFrom.SqlMessageID;
            SqlSeverity = copyFrom.SqlSeverity;
            StepID = copyFrom.StepID;
            StepName = copyFrom.StepName;
        }
        /// <summary>
        /// Any RunStatus value not listed here falls through to "shouldn't happen".
        /// </summary>
        public string Status()
        {
            switch((JobStatus) RunStatus)
            {
                case JobStatus.Failed: return "Failed";
                case JobStatus.Success: return "Success";
                case JobStatus.Wierdness: return "Wierdness";
                case JobStatus.Cancelled: return "Cancelled";
                case JobStatus.Running: return "Running";
                case JobStatus.Unknown: return "Unknown";
                case JobStatus.Disabled: return "Disabled";
            }
            return "shouldn't happen";
        }
    }
}
