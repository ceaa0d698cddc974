using System;
using System.IO;
using System.Threading;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// A copy of the SQL Server stand-in's example servers in a temp folder, named by SQLJM_SERVERS
    /// before anything connects. Tests that reach a server share it and run one at a time.
    /// </summary>
    public class ServersFixture : IDisposable
    {
        public readonly string Folder;
        private readonly string m_oldFolder;

        public ServersFixture()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(d, "stubs", "Smo", "servers")))
            {
                d = Path.GetDirectoryName(d.TrimEnd(Path.DirectorySeparatorChar));
            }
            Folder = Path.Combine(Path.GetTempPath(), "sqljm-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (string f in Directory.GetFiles(Path.Combine(d, "stubs", "Smo", "servers"), "*.xml"))
            {
                File.Copy(f, Path.Combine(Folder, Path.GetFileName(f)));
            }
            // A server that tests may change: a copy of SQLQA03\REPORTS under another name.
            File.WriteAllText(Path.Combine(Folder, "SCRATCH.xml"), File.ReadAllText(Path.Combine(Folder, "SQLQA03_REPORTS.xml"))
                .Replace("name=\"SQLQA03\\REPORTS\" aliases=\"qa\"", "name=\"SCRATCH\""));
            m_oldFolder = Environment.GetEnvironmentVariable("SQLJM_SERVERS");
            Environment.SetEnvironmentVariable("SQLJM_SERVERS", Folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SQLJM_SERVERS", m_oldFolder);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        /// <summary>The context SQLjmConsole.SetupContext builds, without the window.</summary>
        public static SQLjmContext NewContext()
        {
            SQLjmContext c = new SQLjmContext();
            c.m_uci = new UltraCalendarInfo();
            c.m_settings = new SQLjmSettings();
            c.m_jam = new JobAppointmentManager(c, c.m_uci);
            return c;
        }

        /// <summary>
        /// The console's Register Server path for one name: the owner keyed by the name as typed,
        /// the server view, registration in the settings and the job load.
        /// </summary>
        public static JobServerViewConfiguration Register(SQLjmContext c, SQLServerLogin sl, bool stop = true)
        {
            Owner o = c.m_uci.Owners.Add(sl.m_serverName);
            JobServerViewConfiguration jsvc = new JobServerViewConfiguration(sl, o);
            c.m_settings.RegisterServer(jsvc);
            Load(c, jsvc, stop);
            return jsvc;
        }

        /// <summary>
        /// Loads the server's jobs and waits (bounded) for the refresh thread's first full pass,
        /// jobs then history, and stops it unless asked not to.
        /// </summary>
        public static void Load(SQLjmContext c, JobServerViewConfiguration jsvc, bool stop = true)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            JobsRefreshCompleted h = delegate(JobServerViewConfiguration s)
            {
                if (s == jsvc && s.IsSyncComplete())
                {
                    done.Set();
                }
            };
            c.m_jam.m_refreshCompleted += h;
            c.m_jam.LoadJobs(jsvc);
            bool passed = done.WaitOne(60000);
            if (stop || !passed)
            {
                jsvc.StopLoading();
            }
            c.m_jam.m_refreshCompleted -= h;
            Assert.True(passed, "no refresh pass of " + jsvc.m_Name + " within 60 s");
        }
    }

    [CollectionDefinition("Servers")]
    public class ServersCollection : ICollectionFixture<ServersFixture>
    {
    }
}
