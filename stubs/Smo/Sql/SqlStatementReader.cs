// Stand-in for the query processor of SQL Server: reads the few statements the program sends (msdb tables,
// xp_servicecontrol, SET PARSEONLY, the server file dialogs' procedures) and answers them from the stand-in's
// server state and this machine's file system. No general SQL: any other statement is an error.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo.Sql
{
    /// <summary>A SQL Server error: number, severity and the message.</summary>
    public class SqlStatementException : Exception
    {
        public readonly int Number;
        public readonly int Class;
        public readonly int State = 1;

        public SqlStatementException(int number, int severity, string message) : base(message)
        {
            Number = number;
            Class = severity;
        }
    }

    /// <summary>One statement's answer: a result set, or a change of database.</summary>
    internal class SqlResult
    {
        public DataTable Table;
        public string Database;
        public string OldDatabase;
    }

    public static class SqlStatementReader
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant;
        // A value: N'literal', @parameter or a number.
        private const string Arg = @"(N?'(?:[^']|'')*'|@\w+|-?\d+)";
        private const string Master = @"master\.(?:dbo|sys)\.";
        // A string expression: literals and variables joined by +, and REPLACE(a, b, c) of those.
        private const string Term = @"(?:REPLACE\s*\(\s*" + Arg + @"\s*,\s*" + Arg + @"\s*,\s*" + Arg + @"\s*\)|" + Arg + ")";
        private static readonly Regex s_parseOnly = new Regex(@"^\s*SET\s+PARSEONLY\s+ON\b(.*?)(?:\bSET\s+PARSEONLY\s+OFF\s*;?\s*)?$", Opt);
        private static readonly Regex s_space = new Regex(@"\G(?:\s|;|--[^\n]*|/\*.*?\*/)*", Opt);
        private static readonly Regex s_use = new Regex(@"\GUSE\s+(\[[^\]]+\]|\w+)", Opt);
        private static readonly Regex s_operators = new Regex(@"\GSELECT\s+\*\s+FROM\s+" + Msdb("sysoperators"), Opt);
        private static readonly Regex s_history = new Regex(@"\GSELECT\s+TOP\s+(\d+)\s+\*\s+FROM\s+" + Msdb("sysjobhistory") +
            @"\s+ORDER\s+BY\s+(?:dbo\.sysjobhistory\.)?run_date\s+DESC", Opt);
        // The log of one step, found by job_id and step_id.
        private static readonly Regex s_stepLogs = new Regex(@"\GSELECT\s+log\s+FROM\s+" + Msdb("sysjobstepslogs") + @"\s+WHERE\s+step_uid\s+IN\s*\(\s*SELECT\s+step_uid\s+FROM\s+(?:msdb\.dbo\.)?sysjobsteps\s+WHERE\s+job_id\s*=\s*"
            + Arg + @"\s+AND\s+step_id\s*=\s*" + Arg + @"\s*\)\s+ORDER\s+BY\s+log_id", Opt);
        private static readonly Regex s_service = new Regex(@"\GEXEC\s+" + Master + @"xp_servicecontrol\s+" + Arg + @"\s*,\s*" + Arg, Opt);
        private static readonly Regex s_dirTree = new Regex(@"\GEXEC\s+" + Master + @"xp_dirtree\s+" + Arg + @"\s*,\s*" + Arg + @"\s*,\s*" + Arg, Opt);
        private static readonly Regex s_bulk = new Regex(@"\GSELECT\s+BulkColumn\s+FROM\s+OPENROWSET\s*\(\s*BULK\s+" + Arg + @"\s*,\s*SINGLE_CLOB\s*\)\s*AS\s+\w+", Opt);
        private static readonly Regex s_fixedDrives = new Regex(@"\GEXEC\s+" + Master + @"xp_fixeddrives", Opt);
        private static readonly Regex s_declare = new Regex(@"\GDECLARE\s+(@\w+)\s+\w+(?:\s*\(\s*(?:max|\d+)\s*\))?", Opt);
        private static readonly Regex s_set = new Regex(@"\GSET\s+(@\w+)\s*=\s*(" + Term + @"(?:\s*\+\s*" + Term + ")*)", Opt);
        private static readonly Regex s_term = new Regex(@"\G\s*\+?\s*" + Term, Opt);
        private static readonly Regex s_execString = new Regex(@"\GEXEC(?:UTE)?\s*\(\s*(@\w+)\s*\)", Opt);
        private static readonly Regex s_end = new Regex(@"\G(?=\s|;|$)", Opt);
        private static readonly Regex[] s_forms = { s_use, s_operators, s_history, s_stepLogs, s_service, s_dirTree, s_bulk, s_fixedDrives, s_declare, s_set, s_execString };

        /// <summary>A table name in msdb: msdb.dbo.t or t (group db set when msdb is named).</summary>
        private static string Msdb(string table)
        {
            return @"(?:(?<db>msdb)\.dbo\.)?" + table;
        }

        public static object ExecuteScalar(string serverName, string sql)
        {
            List<SqlResult> results = Run(serverName, sql);
            foreach (SqlResult r in results)
            {
                if (r.Table != null)
                {
                    return r.Table.Rows.Count > 0 ? r.Table.Rows[0][0] : null;
                }
            }
            return null;
        }

        public static int ExecuteNonQuery(string serverName, string sql)
        {
            Run(serverName, sql);
            // None of the statements read here changes rows, so like SqlCommand this gives -1.
            return -1;
        }

        private static List<SqlResult> Run(string serverName, string sql)
        {
            ServerState st = ServerState.Find(serverName);
            if (st == null)
            {
                throw new SqlStatementException(53, 20, "A network-related or instance-specific error occurred while establishing a connection to SQL Server. (provider: SQL Network Interfaces, error: 26 - Error Locating Server/Instance Specified)");
            }
            string db = "master";
            List<SqlResult> results = new List<SqlResult>();
            Run(st, sql, null, ref db, results);
            return results;
        }

        /// <summary>
        /// Reads the batch statement by statement, adding each answer to results; the first statement it
        /// can't answer throws SqlStatementException, leaving the answers so far in results.
        /// </summary>
        internal static void Run(ServerState st, string sql, IDictionary<string, object> pars, ref string db, List<SqlResult> results)
        {
            Match m = s_parseOnly.Match(sql);
            if (m.Success)
            {
                CheckSyntax(m.Groups[1].Value);
                return;
            }
            // The whole batch is read before any of it runs, as SQL Server parses a batch before it executes it.
            List<KeyValuePair<int, Match>> statements = new List<KeyValuePair<int, Match>>();
            for (int pos = s_space.Match(sql, 0).Length; pos < sql.Length; pos += s_space.Match(sql, pos).Length)
            {
                int k = 0;
                while (k < s_forms.Length && (m = Try(s_forms[k], sql, pos)) == null)
                {
                    k++;
                }
                if (k == s_forms.Length)
                {
                    string near = Regex.Match(sql.Substring(pos), @"^\S{1,40}").Value;
                    throw new SqlStatementException(102, 15, "Incorrect syntax near '" + near + "'. The SQL Server stand-in does not read this statement.");
                }
                statements.Add(new KeyValuePair<int, Match>(k, m));
                pos += m.Length;
            }
            Dictionary<string, object> vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, object> p in pars ?? vars)
            {
                vars[p.Key] = p.Value;
            }
            pars = vars;
            foreach (KeyValuePair<int, Match> s in statements)
            {
                SqlResult r = new SqlResult();
                m = s.Value;
                switch (s.Key)
                {
                    case 0:
                        string name = m.Groups[1].Value.Trim('[', ']');
                        if (!ServerData.HasDatabase(st, name))
                        {
                            throw new SqlStatementException(911, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
                        }
                        r.OldDatabase = db;
                        r.Database = db = name;
                        break;
                    case 1:
                        InMsdb(m, db, "sysoperators");
                        r.Table = Operators(st);
                        break;
                    case 2:
                        InMsdb(m, db, "sysjobhistory");
                        r.Table = History(st, int.Parse(m.Groups[1].Value));
                        break;
                    case 3:
                        InMsdb(m, db, "sysjobstepslogs");
                        r.Table = StepLogs(st, Value(m.Groups[1].Value, pars), Value(m.Groups[2].Value, pars));
                        break;
                    case 4:
                        r.Table = ServiceControl(st, Value(m.Groups[1].Value, pars) as string, Value(m.Groups[2].Value, pars) as string);
                        break;
                    case 5:
                        r.Table = DirTree(Value(m.Groups[1].Value, pars) as string, Int(m.Groups[2], pars), Int(m.Groups[3], pars));
                        break;
                    case 6:
                        r.Table = Bulk(Value(m.Groups[1].Value, pars) as string);
                        break;
                    case 7:
                        // The drive the machine's temp folder is on: "C" on Windows, "/" on Unix.
                        string root = Path.GetPathRoot(Path.GetTempPath());
                        // SQL Server's xp_fixeddrives lists a row for each fixed drive. This gives
                        // exactly one row, with the free space shifted down to whole megabytes.
                        r.Table = Table("drive", typeof(string), "MB free", typeof(int));
                        r.Table.Rows.Add(root.TrimEnd('\\', ':'), (int)(new DriveInfo(root).AvailableFreeSpace >> 20));
                        break;
                    case 8:
                        if (vars.ContainsKey(m.Groups[1].Value))
                        {
                            throw new SqlStatementException(134, 15, "The variable name '" + m.Groups[1].Value + "' has already been declared. Variable names must be unique within a query batch or stored procedure.");
                        }
                        // Only the variable's name is kept; its declared type and length are
                        // dropped. Later SETs store the text as it is, without the conversion or
                        // truncation SQL Server applies.
                        vars[m.Groups[1].Value] = null;
                        continue;
                    case 9:
                        Value(m.Groups[1].Value, pars);
                        vars[m.Groups[1].Value] = Concat(m.Groups[2].Value, pars);
                        continue;
                    default:
                        // EXEC (@sql) runs the text as a batch of its own, which doesn't see this batch's variables.
                        Run(st, Value(m.Groups[1].Value, pars) as string ?? "", null, ref db, results);
                        continue;
                }
                results.Add(r);
            }
        }

        private static Match Try(Regex re, string sql, int pos)
        {
            Match m = re.Match(sql, pos);
            return m.Success && s_end.IsMatch(sql, pos + m.Length) ? m : null;
        }

        private static void InMsdb(Match m, string db, string table)
        {
            if (!m.Groups["db"].Success && !string.Equals(db, "msdb", StringComparison.OrdinalIgnoreCase))
            {
                throw new SqlStatementException(208, 16, "Invalid object name '" + table + "'.");
            }
        }

        private static object Value(string arg, IDictionary<string, object> pars)
        {
            if (arg.StartsWith("@"))
            {
                object v;
                if (pars == null || !pars.TryGetValue(arg, out v))
                {
                    throw new SqlStatementException(137, 15, "Must declare the scalar variable \"" + arg + "\".");
                }
                return v is DBNull ? null : v;
            }
            if (arg.EndsWith("'"))
            {
                return arg.Substring(arg.IndexOf('\'') + 1, arg.Length - arg.IndexOf('\'') - 2).Replace("''", "'");
            }
            return int.Parse(arg);
        }

        private static string Concat(string expr, IDictionary<string, object> pars)
        {
            StringBuilder sb = new StringBuilder();
            for (Match t = s_term.Match(expr, 0); t.Success && t.Length > 0; t = s_term.Match(expr, t.Index + t.Length))
            {
                object v = Value(t.Groups[t.Groups[4].Success ? 4 : 1].Value, pars);
                if (!t.Groups[4].Success && v != null)
                {
                    string find = Value(t.Groups[2].Value, pars) as string, with = Value(t.Groups[3].Value, pars) as string;
                    v = find == null || with == null ? null : find.Length == 0 ? v : v.ToString().Replace(find, with);
                }
                if (v == null)
                {
                    // CONCAT_NULL_YIELDS_NULL: a NULL part makes the whole string NULL.
                    return null;
                }
                sb.Append(v);
            }
            return sb.ToString();
        }

        private static int Int(Group g, IDictionary<string, object> pars)
        {
            return Convert.ToInt32(Value(g.Value, pars));
        }

        private static DataTable Table(params object[] columns)
        {
            DataTable t = new DataTable();
            for (int i = 0; i < columns.Length; i += 2)
            {
                t.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
            return t;
        }

        private static object Null(object o)
        {
            return o ?? DBNull.Value;
        }

        private static DataTable Operators(ServerState st)
        {
            // Of sysoperators' columns the program reads only these two.
            DataTable t = Table("id", typeof(int), "name", typeof(string));
            lock (st.Sync)
            {
                foreach (OperatorRow o in st.Operators.OrderBy(o => o.ID))
                {
                    t.Rows.Add(o.ID, o.Name);
                }
            }
            return t;
        }

        private static DataTable History(ServerState st, int top)
        {
            DataTable t = Table("instance_id", typeof(int), "job_id", typeof(Guid), "step_id", typeof(int), "step_name", typeof(string),
                "sql_message_id", typeof(int), "sql_severity", typeof(int), "message", typeof(string), "run_status", typeof(int),
                "run_date", typeof(int), "run_time", typeof(int), "run_duration", typeof(int), "operator_id_emailed", typeof(int),
                "operator_id_netsent", typeof(int), "operator_id_paged", typeof(int), "retries_attempted", typeof(int), "server", typeof(string));
            lock (st.Sync)
            {
                // Rows with the same run_date come here in descending instance_id order. SQL
                // Server gives no fixed order for ties under ORDER BY run_date DESC.
                foreach (HistoryRow h in st.History.OrderByDescending(h => h.RunDate.Date).ThenByDescending(h => h.InstanceID).Take(top))
                {
                    DateTime d = h.RunDate;
                    t.Rows.Add(h.InstanceID, h.JobID, h.StepID, Null(h.StepName), h.SqlMessageID, h.SqlSeverity, Null(h.Message), h.RunStatus,
                        d.Year * 10000 + d.Month * 100 + d.Day, d.Hour * 10000 + d.Minute * 100 + d.Second, h.RunDuration,
                        h.OperatorEmailed, h.OperatorNetsent, h.OperatorPaged, h.RetriesAttempted, h.Server ?? st.Name);
                }
            }
            return t;
        }

        /// <summary>The log of the step with this job_id and step_id (NULL matches none).</summary>
        private static DataTable StepLogs(ServerState st, object jobId, object stepId)
        {
            DataTable t = Table("log", typeof(string));
            lock (st.Sync)
            {
                // sysjobstepslogs holds one row per step that logged to the table, in the order they were written.
                var logs = from j in st.Jobs from s in j.Steps where (s.Log.Length > 0 || s.LogDate > DateTime.MinValue)
                           && string.Equals(j.JobID.ToString(), Convert.ToString(jobId), StringComparison.OrdinalIgnoreCase) && s.ID == Convert.ToInt32(stepId)
                           orderby s.LogDate select s.Log;
                foreach (string log in logs)
                {
                    t.Rows.Add(log);
                }
            }
            return t;
        }

        private static DataTable ServiceControl(ServerState st, string action, string service)
        {
            // Only the Agent service is known here, so any other service name gets error 1060,
            // even one that SQL Server's xp_servicecontrol would control.
            if (!string.Equals(service, "SQLServerAGENT", StringComparison.OrdinalIgnoreCase))
            {
                throw new SqlStatementException(22003, 16, "xp_servicecontrol() returned error 1060, 'The specified service does not exist as an installed service.'");
            }
            switch ((action ?? "").ToUpperInvariant())
            {
                case "QUERYSTATE":
                    DataTable t = Table("Current Service State", typeof(string));
                    lock (st.Sync)
                    {
                        t.Rows.Add(st.AgentRunning ? "Running." : "Stopped.");
                    }
                    return t;
                case "START":
                    if (!st.SetAgent(true))
                    {
                        throw new SqlStatementException(22003, 16, "xp_servicecontrol() returned error 1056, 'An instance of the service is already running.'");
                    }
                    return null;
                case "STOP":
                    if (!st.SetAgent(false))
                    {
                        throw new SqlStatementException(22003, 16, "xp_servicecontrol() returned error 1062, 'The service has not been started.'");
                    }
                    return null;
                default:
                    throw new SqlStatementException(22003, 16, "xp_servicecontrol() does not take the action '" + action + "'.");
            }
        }

        // The stand-in's servers run on this machine, so their file system is this machine's.
        private static DataTable DirTree(string path, int depth, int files)
        {
            DataTable t = Table("subdirectory", typeof(string), "depth", typeof(int), "file", typeof(int));
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                AddEntries(t, path, 1, depth, files != 0);
            }
            return t;
        }

        private static void AddEntries(DataTable t, string path, int level, int depth, bool files)
        {
            string[] dirs, names;
            try
            {
                dirs = Directory.GetDirectories(path).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).ToArray();
                names = files ? Directory.GetFiles(path).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).ToArray() : new string[0];
            }
            catch (Exception)
            {
                return;
            }
            foreach (string d in dirs)
            {
                t.Rows.Add(d, level, 0);
                if (depth == 0 || level < depth)
                {
                    AddEntries(t, Path.Combine(path, d), level + 1, depth, files);
                }
            }
            foreach (string f in names)
            {
                t.Rows.Add(f, level, 1);
            }
        }

        private static DataTable Bulk(string path)
        {
            DataTable t = Table("BulkColumn", typeof(string));
            try
            {
                // The file is decoded as UTF-8 here. SQL Server's SINGLE_CLOB reads it as varchar
                // text in the current database's collation.
                t.Rows.Add(File.ReadAllText(path, Encoding.UTF8));
            }
            catch (Exception)
            {
                throw new SqlStatementException(4860, 16, "Cannot bulk load. The file \"" + path + "\" does not exist or you don't have file access rights.");
            }
            return t;
        }

        /// <summary>
        /// SET PARSEONLY: a check of what a parser can see without a grammar: strings, quoted names, comments
        /// and parentheses must be closed. GO lines separate batches.
        /// </summary>
        private static void CheckSyntax(string text)
        {
            text = Regex.Replace(text, @"^[ \t]*GO[ \t]*\r?$", "", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            int depth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char close = c == '\'' ? '\'' : c == '"' ? '"' : c == '[' ? ']' : '\0';
                if (close != '\0')
                {
                    int j = i + 1;
                    while (j < text.Length && !(text[j] == close && (j + 1 >= text.Length || text[j + 1] != close)))
                    {
                        j += text[j] == close ? 2 : 1;
                    }
                    if (j >= text.Length)
                    {
                        string rest = text.Substring(i + 1).TrimEnd();
                        throw new SqlStatementException(105, 15, "Unclosed quotation mark after the character string '" + rest + "'.");
                    }
                    i = j;
                }
                else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    int j = text.IndexOf('\n', i);
                    i = j < 0 ? text.Length : j;
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int j = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (j < 0)
                    {
                        throw new SqlStatementException(113, 15, "Missing end comment mark '*/'.");
                    }
                    i = j + 1;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')' && --depth < 0)
                {
                    throw new SqlStatementException(102, 15, "Incorrect syntax near ')'.");
                }
            }
            if (depth > 0)
            {
                Match last = Regex.Match(text, @"(\S+)\s*$");
                throw new SqlStatementException(102, 15, "Incorrect syntax near '" + (last.Success ? last.Groups[1].Value : "(") + "'.");
            }
        }
    }

    /// <summary>What the TDS listener asks of a server: logins, databases, version.</summary>
    internal static class ServerData
    {
        /// <summary>A name with a backslash is a Windows login (see SqlEndpoint); SMO's checks decide.</summary>
        public static bool CheckLogin(string typedName, string user, string password)
        {
            try
            {
                bool windows = user.IndexOf('\\') >= 0;
                return ServerState.Connect(typedName, windows, windows ? null : user, windows ? null : password) != null;
            }
            catch (ConnectionFailureException)
            {
                return false;
            }
        }

        public static string DefaultDatabase(ServerState st, string user)
        {
            lock (st.Sync)
            {
                LoginRow l = st.Logins.FirstOrDefault(x => string.Equals(x.Name, user, StringComparison.OrdinalIgnoreCase));
                return l != null && !string.IsNullOrEmpty(l.DefaultDatabase) && HasDatabase(st, l.DefaultDatabase) ? l.DefaultDatabase : "master";
            }
        }

        public static bool HasDatabase(ServerState st, string name)
        {
            if (new[] { "master", "msdb", "model", "tempdb" }.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }
            lock (st.Sync)
            {
                return st.Databases.Any(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        public static int[] Version(ServerState st)
        {
            int[] v = { 15, 0, 2000 };
            string[] parts = (st.Version ?? "").Split('.');
            for (int i = 0; i < 3 && i < parts.Length; i++)
            {
                int.TryParse(parts[i], out v[i]);
            }
            return v;
        }
    }
}
