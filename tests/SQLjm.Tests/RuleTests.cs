using System;
using System.Data;
using System.Threading;
using Infragistics.Win.UltraWinSchedule;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;
using Xunit;

namespace SQLjm.Tests
{
    [Collection("Servers")]
    public class RuleTests
    {
        [Fact]
        public void ListDiffsPairsEachItemOnceAndSaysWhatToAddAndRemove()
        {
            // As the refresh uses it: left what we show, right what the server has, compared as
            // compare(left, right) even when the two sides hold different types.
            ListDiffs ld = new ListDiffs((l, r) => ((int)l).ToString() == (string)r);
            foreach (int l in new[] { 1, 2, 2, 3 }) ld.AddToLeft(l);
            foreach (string r in new[] { "2", "3", "4" }) ld.AddToRight(r);
            ld.MatchEmUp();
            Assert.Equal(new object[] { 2, 3 }, ld.m_matching);
            Assert.Equal(new object[] { 1, 2 }, ld.m_toRemove);
            Assert.Equal(new object[] { "4" }, ld.m_toAdd);
            Assert.True(ld.ChangesDetected);

            // Matching again starts afresh; lists that pair up completely are no change.
            ListDiffs same = new ListDiffs((l, r) => ((int)l).ToString() == (string)r);
            same.AddToLeft(7);
            same.AddToRight("7");
            same.MatchEmUp();
            same.MatchEmUp();
            Assert.Equal(new object[] { 7 }, same.m_matching);
            Assert.False(same.ChangesDetected);
        }

        [Fact]
        public void HistoryAveragesAndRunDurations()
        {
            // What a job's description shows, from its history as the refresh reads it.
            SQLServerLogin sl = new SQLServerLogin("SQLPROD01");
            JobServerViewConfiguration jsvc = new JobServerViewConfiguration(sl, new UltraCalendarInfo().Owners.Add("p"));
            Job job = jsvc.m_server.JobServer.Jobs["Index maintenance"];
            JobViewConfiguration jvc = new JobViewConfiguration(jsvc, job);
            Assert.True(jvc.RefreshHistory());
            // Six outcomes on six days: runs of 5 and 6 s, one failed run of 1:01 (kept as 101).
            Assert.Equal(1, jvc.GetCompleteJobHistory().m_averagePerDay);
            Assert.Equal(TimeSpan.FromSeconds(5), jvc.MinExecutionTime());
            Assert.Equal(TimeSpan.FromSeconds(61), jvc.MaxExecutionTime());
            // Shorter than a minute on average: drawn a minute long.
            Assert.Equal(TimeSpan.FromMinutes(1), jvc.AverageExecutionTime());
            int rows = jvc.GetCompleteJobHistory().m_jobHistory.Count;
            Assert.False(jvc.RefreshHistory());
            Assert.Equal(rows, jvc.GetCompleteJobHistory().m_jobHistory.Count);

            // The same rows added one by one as LoadHistory adds them, with longer runs: the
            // average takes only the successful ones.
            JobViewConfiguration jvc2 = new JobViewConfiguration(jsvc, job);
            foreach (DataRow dr in job.EnumHistory().Rows)
            {
                if ((int)dr["StepID"] == 0)
                {
                    dr["RunDuration"] = (int)dr["RunStatus"] == 1 ? 230 : 13502;
                }
                Assert.True(jvc2.AddHistoryEntry(new JobHistoryEntry(dr)));
            }
            Assert.False(jvc2.AddHistoryEntry(new JobHistoryEntry(job.EnumHistory().Rows[0])));
            jvc2.CalulateDailyAverage();
            Assert.Equal(1, jvc2.GetCompleteJobHistory().m_averagePerDay);
            Assert.Equal(new TimeSpan(0, 2, 30), jvc2.AverageExecutionTime());
            Assert.Equal(new TimeSpan(1, 35, 2), jvc2.MaxExecutionTime());
        }

        [Fact]
        public void HistoryHeldLongByAnotherThread()
        {
            Job job = new JobServerViewConfiguration(new SQLServerLogin("SQLPROD01"), new UltraCalendarInfo().Owners.Add("p"))
                .m_server.JobServer.Jobs["Index maintenance"];
            JobHistory h = new JobHistory(job);
            int[] seen = new int[2];
            // Another thread holds the history for a second, longer than the 250 ms wait.
            Func<Thread> hold = delegate
            {
                ManualResetEvent held = new ManualResetEvent(false);
                Thread t = new Thread(delegate()
                {
                    h.m_editingHistory.WaitOne();
                    held.Set();
                    seen[0] = h.m_jobHistory.Count;
                    Thread.Sleep(1000);
                    seen[1] = h.m_jobHistory.Count;
                    h.m_editingHistory.ReleaseMutex();
                });
                t.Start();
                held.WaitOne();
                return t;
            };

            // The refresh waits for it instead of changing the history under it.
            Thread holder = hold();
            Assert.True(h.RefreshJobHistory());
            holder.Join();
            Assert.Equal(new[] { 0, 0 }, seen);
            Assert.Equal(job.EnumHistory().Rows.Count, h.m_jobHistory.Count);

            // The last run read meanwhile is the last whole-job run, not the step row after it.
            holder = hold();
            JobHistoryEntry last = h.LastExecutionEntry();
            holder.Join();
            Assert.Equal(0, last.StepID);
            Assert.Equal(new DateTime(2026, 12, 12, 2, 0, 0), last.RunDate);
        }
    }
}
