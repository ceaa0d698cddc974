using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTree;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>The jobs of the main window, each through its tool as a user clicks it.</summary>
    [Collection("Servers")]
    public class ConsoleTests
    {
        private static int ms_copies;
        private readonly ServersFixture m_servers;

        public ConsoleTests(ServersFixture servers)
        {
            m_servers = servers;
        }

        /// <summary>A fresh copy of an example server under a new name, for one test to change.</summary>
        private string Copy(string file, string nameAndAliases)
        {
            string name = "CON" + Interlocked.Increment(ref ms_copies);
            File.WriteAllText(Path.Combine(m_servers.Folder, name + ".xml"),
                File.ReadAllText(Path.Combine(m_servers.Folder, file)).Replace(nameAndAliases, "name=\"" + name + "\""));
            return name;
        }

        private string Dev()
        {
            return Copy("SQLDEV02.xml", "name=\"SQLDEV02\" aliases=\"(local);dev\"");
        }

        private string Qa()
        {
            return Copy("SQLQA03_REPORTS.xml", "name=\"SQLQA03\\REPORTS\" aliases=\"qa\"");
        }

        private static JobServer OnServer(string name)
        {
            return new Server(new ServerConnection(name)).JobServer;
        }

        /// <summary>The calendar's appointments of a job that are not removed.</summary>
        private static Appointment[] InCalendar(ConsoleHarness h, JobViewConfiguration jvc)
        {
            return h.Context.m_uci.Appointments.Cast<Appointment>()
                .Where(a => !a.IsRemoved && ((JobContext)a.Tag).m_jvc == jvc).ToArray();
        }

        [Fact]
        public void StartShowsServersJobsAndRuns()
        {
            string dev = Dev();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                JobServerViewConfiguration jsvc = h.Server(dev);
                UltraTreeNode server = h.Tree.Nodes[0].Nodes[0];
                Assert.Equal(dev, server.Text);
                Assert.Equal(jsvc.m_jobViews.Select(j => j.m_Name), server.Nodes.Cast<UltraTreeNode>().Select(n => n.Text));
                // Status icons and tooltips follow the job status; a failed job marks its server.
                UltraTreeNode nightly = h.Node(jsvc.FindJobViewConfiguration("Nightly schema build"));
                Assert.Equal((int)JobStatus.Failed, nightly.DataKey);
                Assert.Equal((int)JobStatus.Failed, nightly.Override.NodeAppearance.Image);
                Assert.Equal((int)JobStatus.ServiceFailed, server.DataKey);
                // Each schedule and past run of the job views is in the calendar, in the server's lane.
                JobViewConfiguration refresh = jsvc.FindJobViewConfiguration("Refresh SalesDev from production");
                Assert.Equal(refresh.m_appts.Concat(refresh.m_historicAppts).Select(a => ((JobContext)a.Tag).m_jobContextID).OrderBy(x => x),
                    InCalendar(h, refresh).Where(a => a.Visible).Select(a => ((JobContext)a.Tag).m_jobContextID).OrderBy(x => x));
                Assert.All(InCalendar(h, refresh), a => Assert.Same(h.Context.m_uci.Owners[dev], a.Owner));
            }
        }

        [Fact]
        public void RegisterAndUnregisterAServer()
        {
            string dev = Dev();
            string qa = Qa();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(dev)))
            {
                string message = null;
                // Two names, the second the same server again: it is registered once.
                h.Click("Register Server", null, f =>
                {
                    if (f is SQLjm.Wizard_Pages.RegisterServerWizard)
                    {
                        ConsoleHarness.Find<TextBox>(f, "tbServers").Text = qa + ";" + qa.ToLower();
                        ConsoleHarness.Find<Button>(f, "bnNext").PerformClick();
                        ConsoleHarness.Find<Button>(f, "bnFinish").PerformClick();
                    }
                    else
                    {
                        message = f.Text;
                        f.DialogResult = DialogResult.OK;
                    }
                });
                Assert.Equal("Server already registered.", message);
                Assert.Equal(new[] { dev, qa }, h.Context.m_settings.GetRegisteredServersList());
                JobServerViewConfiguration jsvc = h.Server(qa);
                ConsoleHarness.WaitFor(() => h.Synced(jsvc), "the new server's jobs");
                Assert.Equal(2, h.Node(jsvc).Nodes.Count);
                Assert.NotEmpty(h.Context.m_uci.Appointments.Cast<Appointment>().Where(a => !a.IsRemoved && a.Owner.Key == qa));

                h.Menu(h.Node(jsvc));
                h.Click("Unregister", null, ConsoleHarness.Yes);
                Assert.Null(h.Node(jsvc));
                Assert.Null(h.Server(qa));
                Assert.Equal(new[] { dev }, h.Context.m_settings.GetRegisteredServersList());
                Assert.Empty(h.Context.m_uci.Appointments.Cast<Appointment>().Where(a => !a.IsRemoved && a.Owner.Key == qa));
            }
        }

        [Fact]
        public void ChangeTheLoginOfAServer()
        {
            string qa = Qa();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(qa, "sa", "wrong")))
            {
                JobServerViewConfiguration jsvc = h.Server(qa);
                Assert.Equal(JobStatus.ServiceUnknown, jsvc.GetStatus());
                // A server that can't be reached offers only the login and unregistering.
                h.Menu(h.Node(jsvc));
                Assert.Equal(new[] { "ChangeLogin", "Unregister" }, h.Shown().OrderBy(k => k));
                h.Click("ChangeLogin", null, f =>
                {
                    Assert.True(ConsoleHarness.Find<RadioButton>(f, "rbSqlLogin").Checked);
                    ConsoleHarness.Find<TextBox>(f, "tbPassword").Text = "qa-sa";
                    ConsoleHarness.Find<Button>(f, "bnOK").PerformClick();
                });
                Assert.Equal("qa-sa", h.Context.m_settings.m_serverConfigurations[0].m_login.m_password);
                ConsoleHarness.WaitFor(() => jsvc.m_jobViews.Count == 2 && h.Synced(jsvc), "the jobs with the new login");
                Assert.Equal(JobStatus.ServiceStopped, jsvc.GetStatus());
            }
        }

        [Fact]
        public void StartAndStopTheAgent()
        {
            string qa = Qa();
            using (ConsoleHarness h = new ConsoleHarness(new SQLServerLogin(qa)))
            {
                JobServerViewConfiguration jsvc = h.Server(qa);
                UltraTreeNode node = h.Node(jsvc);
                Assert.Equal(Color.Red, node.Override.NodeAppearance.ForeColor);
                h.Menu(node);
                Assert.DoesNotContain("Stop Agent", h.Shown());
                h.Click("Start Agent");
                Assert.True(SQLJmSupport.IsAgentRunning(OnServer(qa)));
                Assert.NotEqual((int)JobStatus.ServiceStopped, node.DataKey);
                Assert.Equal(Color.Black, node.Override.NodeAppearance.ForeColor);

                h.Menu(node);
                Assert.DoesNotContain("Start Agent", h.Shown());
                h.Click("Stop Agent", null, ConsoleHarness.Yes);
                Assert.False(SQLJmSupport.IsAgentRunning(OnServer(qa)));
                Assert.Equal((int)JobStatus.ServiceStopped, node.DataKey);
            }
        }
    }
}
