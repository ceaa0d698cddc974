/*
 * Saves a console-like state through the settings, then loads it into a fresh context as a
 * simulated restart and checks that view options, window sizes, refresh rate, registered servers
 * and their logins survive. Replaying start-up loading then shows that a job hidden before saving
 * stays hidden, and that unregistering removes a server by name regardless of case. Finally,
 * missing or unreadable saved data makes Load return false and leaves the defaults in place. The
 * user's registry value, and the parent key if it was absent, are restored afterwards.
 */
using System.Linq;
using Infragistics.Win.UltraWinSchedule;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// Joins the shared collection so that the fixture's server folder is set before anything
    /// connects, and so this test never runs alongside others that reach servers.
    /// </summary>
    [Collection("Servers")]
    public class SettingsTests
    {
        private const string VALUE = "Settings";

        /// <summary>
        /// On null, deletes the value but keeps the key; the false argument keeps a missing value
        /// from throwing. Restores the earlier state and simulates nothing saved or unreadable
        /// data.
        /// </summary>
        private static void SetSaved(byte[] data)
        {
            if (data != null)
            {
                Registry.SetValue(SQLjmConfiguration.USERREGKEY, VALUE, data, RegistryValueKind.Binary);
                return;
            }
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(SQLjmConfiguration.USERREGKEYNOROOT, true))
            {
                if (k != null)
                {
                    k.DeleteValue(VALUE, false);
                }
            }
        }

        [Fact]
        public void SavedSettingsComeBackAfterARestart()
        {
            // Captures the prior value and whether the parent key existed, so that finally can put
            // the registry back as it was.
            byte[] before = Registry.GetValue(SQLjmConfiguration.USERREGKEY, VALUE, null) as byte[];
            bool existed;
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\Melretro"))
            {
                existed = k != null;
            }
            try
            {
                SQLjmContext c = ServersFixture.NewContext();
                ServersFixture.Register(c, new SQLServerLogin("qa"));
                JobServerViewConfiguration prod = ServersFixture.Register(c, new SQLServerLogin("SQLPROD01", "sa", "Pr0d-sa!2026"));
                prod.FindJobViewConfiguration("Export orders").Hide(c.m_settings);
                // A server loaded from a connection has no login of its own.
                c.m_jam.LoadJobs(new ServerConnection("SQLDEV02"), c.m_uci);
                // Index 2 is the connection-loaded server, added after the two registered ones; it
                // was not loaded through the fixture's bounded wait, so it is stopped here.
                c.m_jam.m_servers[2].StopLoading();
                VisualSettings vs = c.m_settings.m_vs;
                vs.m_bShowAll = false;
                vs.m_bFailed = true;
                vs.m_timeSlot = TimeSlotInterval.FiveMinutes;
                vs.m_hideHistoryAverage = 7;
                c.m_settings.m_mainFormWidth = 900;
                c.m_settings.m_navPanelFormHeigth = 450;
                c.m_settings.m_serverRefreshRate = 12;
                // What the console saves on closing.
                c.m_settings.m_serverConfigurations = c.m_jam.m_servers;
                c.m_settings.Save();

                // A second context simulates the restart: its settings must come only from what
                // Save wrote.
                SQLjmContext r = ServersFixture.NewContext();
                Assert.True(r.m_settings.Load());
                vs = r.m_settings.m_vs;
                Assert.False(vs.m_bShowAll);
                Assert.True(vs.m_bFailed);
                Assert.Equal(TimeSlotInterval.FiveMinutes, vs.m_timeSlot);
                Assert.Equal(7, vs.m_hideHistoryAverage);
                Assert.Equal(900, r.m_settings.m_mainFormWidth);
                Assert.Equal(450, r.m_settings.m_navPanelFormHeigth);
                Assert.Equal(12, r.m_settings.m_serverRefreshRate);
                // Each pair is the name as registered and the server it names, in registration
                // order: the alias "qa" maps to SQLQA03\REPORTS, and the other names map to
                // themselves.
                Assert.Equal(new[] { "qa|SQLQA03\\REPORTS", "SQLPROD01|SQLPROD01", "SQLDEV02|SQLDEV02" },
                    r.m_settings.GetRegisteredServersPairList().Select(p => p.m_str1 + "|" + p.m_str2).ToArray());
                JobServerViewConfiguration qa = r.m_settings.m_serverConfigurations[0];
                prod = r.m_settings.m_serverConfigurations[1];
                Assert.True(qa.m_login.m_bWindowsAuthentication);
                Assert.False(prod.m_login.m_bWindowsAuthentication);
                Assert.Equal("sa", prod.m_login.m_userName);
                Assert.Equal("Pr0d-sa!2026", prod.m_login.m_password);

                // The console's start-up: each saved server gets its owner and loads its jobs,
                // and the job hidden before the restart stays hidden.
                foreach (JobServerViewConfiguration jsvc in r.m_settings.m_serverConfigurations)
                {
                    // Owners belong to the calendar of the new context, so each loaded
                    // configuration needs a fresh one before its jobs load.
                    jsvc.m_jobOwner = r.m_uci.Owners.Add(jsvc.m_Name);
                    ServersFixture.Load(r, jsvc);
                }
                Assert.Equal(JobStatus.ServiceStopped, qa.GetStatus());
                Assert.Equal(2, qa.m_jobViews.Count);
                Assert.Equal(8, prod.m_jobViews.Count);
                JobViewConfiguration export = prod.FindJobViewConfiguration("Export orders");
                Assert.False(export.IsWatched());
                // Hidden means unwatched, with every appointment of the job invisible.
                Assert.All(export.m_appts, a => Assert.False(a.Visible));
                Assert.True(prod.FindJobViewConfiguration("Index maintenance").IsWatched());
                Assert.Equal(3, r.m_settings.m_serverConfigurations[2].m_jobViews.Count);

                // Unregistering is by name, whatever the case.
                r.m_settings.UnregisterServer("sqlprod01");
                Assert.Equal(new[] { "qa", "SQLDEV02" }, r.m_settings.GetRegisteredServersList().ToArray());

                // Nothing saved, or something unreadable: Load says so and the defaults stay.
                SetSaved(null);
                SQLjmSettings none = new SQLjmSettings();
                // With no saved value, Load fails, and the settings keep their empty server list
                // and a refresh rate of 30.
                Assert.False(none.Load());
                Assert.Empty(none.m_serverConfigurations);
                Assert.Equal(30, none.m_serverRefreshRate);
                SetSaved(new byte[] { 1, 2, 3 });
                // Three arbitrary bytes cannot be read back, so Load fails again and m_bShowAll
                // keeps its default of true.
                Assert.False(none.Load());
                Assert.True(none.m_vs.m_bShowAll);
            }
            finally
            {
                SetSaved(before);
                // The parent key is deleted only if this test created it.
                if (!existed)
                {
                    Registry.CurrentUser.DeleteSubKeyTree(@"Software\Melretro", false);
                }
            }
        }
    }
}
