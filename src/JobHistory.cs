/*
 * Caches one SQL Agent job's run history in memory and answers statistics from it.
 * RefreshJobHistory pulls rows through SMO's EnumHistory and keeps only rows whose instance ID is
 * new. It then sorts the list by run date and recomputes the average number of runs per day.
 * AddHistoricRecord adds single entries, and CalulateDailyAverage later sorts and averages them.
 * Statistics count only StepID 0 entries, which are whole-job outcomes. The list, the map and the
 * average are shared state guarded by one Mutex: CalculateAverageExecutionTime gives up after 250
 * ms, while the other timed readers go on without the lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Smo;
using Infragistics.Win.UltraWinSchedule;
using System.Diagnostics;
using Utility.SQLjmLog;
using System.Threading;

namespace SQLjm
{
    /// <summary>
    /// Cached run history for one job, indexed by instance ID, with daily and duration statistics.
    /// Readers wait up to 250 ms for m_editingHistory; writers wait until they hold it.
    /// </summary>
    public class JobHistory
    {
        /// <summary>
        /// A null job makes RefreshJobHistory return false without touching the cache.
        /// </summary>
        Job m_job;
        /// <summary>
        /// Holds step rows as well as whole-job rows. It is sorted by RunDate only after a refresh
        /// or a daily-average pass.
        /// </summary>
        public List<JobHistoryEntry> m_jobHistory;
        /// <summary>
        /// Filled together with m_jobHistory and keyed by InstanceID, so duplicate rows are found
        /// without scanning the list.
        /// </summary>
        Dictionary<int, JobHistoryEntry> m_jobEntryMap;
        /// <summary>
        /// Mean number of whole-job runs per calendar day, counting only days that had at least one
        /// run.
        /// </summary>
        public float m_averagePerDay;
        /// <summary>
        /// A Mutex is owned by the thread that acquires it, so ReleaseMutex must run on that same
        /// thread.
        /// </summary>
        public Mutex m_editingHistory;

        public JobHistory(Job j)
        {
            m_job = j;
            m_jobHistory = new List<JobHistoryEntry>();
            m_jobEntryMap = new Dictionary<int, JobHistoryEntry>();
            m_editingHistory = new Mutex();
        }

        /// <summary>
        /// Reads the map without taking the lock. Inside this class it is called only while the
        /// lock is held.
        /// </summary>
        public JobHistoryEntry FindInstance(int instanceID)
        {
            if (m_jobEntryMap.ContainsKey(instanceID))
            {
                return m_jobEntryMap[instanceID];
            }
            return null;
        }

        /// <summary>
        /// Orders entries by RunDate, earliest first, with nulls placed first. Entries with equal
        /// dates compare as 0, and List.Sort is not stable, so their relative order may change.
        /// </summary>
        private static int SortJobHistoryEntryTime(JobHistoryEntry a, JobHistoryEntry b)
        {
            if (a == b)
                return 0;
            if (a == null)  // close to impossible, but..
                return -1;
            if (b == null)  // close to impossible, but..
                return 1;
            if (a.RunDate == b.RunDate)
                return 0;
            if (a.RunDate < b.RunDate)
                return -1;
            if (a.RunDate > b.RunDate)
                return 1;
            return 0;
        }

        /// <summary>
        /// Returns true only when at least one new entry was added. It returns false when there is
        /// no job, when enumeration fails, or when nothing new arrived.
        /// </summary>
        public bool RefreshJobHistory()
        {
            if (m_job == null)
            {
                return false;
            }
            // LastExecution returns DateTime(0), with 0 ticks, when there is no whole-job entry.
            // The tick test tells that empty case apart, and backing off five minutes re-reads
            // runs near the boundary, whose duplicates are then dropped by instance ID.
            DateTime lastRefresh = LastExecution();
            if (lastRefresh.Ticks > 2000)
            {
                lastRefresh = lastRefresh.AddMinutes(-5);
            }
            DataTable dt = new DataTable();
            try
            {
                JobHistoryFilter jhf = new JobHistoryFilter();
                /* 
                 * using an older rev of sql server smo to build
                 * JobHistoryFilter is not implemented correctly any filtering data is just
                 * ignored
                 * */
                if (lastRefresh.Ticks > 2000)
                {
                    // see above the filter doesn't work
                    jhf.StartRunDate = lastRefresh;
                    jhf.EndRunDate = System.DateTime.Now;
                    jhf.JobID = m_job.JobID;
                    jhf.JobName = m_job.Name;
                    dt = m_job.EnumHistory(jhf);
                }
                else
                {
                    // With nothing cached yet, the whole history is requested.
                    dt = m_job.EnumHistory();
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the cache is left unchanged.
                Utility.SQLjmLog.Log.Error("Failure to enumerate job history.");
                Utility.SQLjmLog.Log.Error(ex);
                return false;
            }

            bool ret = false;
            // The history is edited only under the lock, however long a reader holds it.
            m_editingHistory.WaitOne();
            foreach (DataRow dr in dt.Rows)
            {
                JobHistoryEntry jhe = new JobHistoryEntry(dr);
                // Rows already cached are skipped, so overlapping fetches add nothing twice.
                if (FindInstance(jhe.InstanceID) == null)
                {
                    m_jobHistory.Add(jhe);
                    m_jobEntryMap[jhe.InstanceID] = jhe;
                    ret = true;
                }
            }
            // The averaging loop below groups consecutive entries by date, so it needs the list in
            // date order.
            m_jobHistory.Sort(SortJobHistoryEntryTime);

            m_averagePerDay = 0;
            if (m_jobHistory.Count > 0)
            {
                // Starting at MinValue makes the first whole-job entry open a new day. For runs on
                // Mon, Mon, Tue: Mon opens a day (days 1, count 1), the second Mon makes count 2,
                // and Tue adds 2 to the sum (days 2, count 1), giving (2+1)/2 = 1.5.
                DateTime day = DateTime.MinValue; ;
                int jobCount = 0;
                int sumRunDays = 0;
                int daysWithRuns = 0;
                foreach (JobHistoryEntry jhe in m_jobHistory)
                {
                    if (jhe.StepID == 0) // use only the whole job
                    {
                        if (jhe.RunDate.Date == day.Date)
                        {
                            jobCount++;
                        }
                        else
                        {
                            day = jhe.RunDate.Date;
                            sumRunDays += jobCount;
                            daysWithRuns++;
                            jobCount = 1;
                        }
                    }
                }
                if (daysWithRuns > 0)
                {
                    // The last day's count is added here because the loop never flushed it. 7 runs
                    // over 2 days give 3.5.
                    m_averagePerDay = (float)(sumRunDays + jobCount) / daysWithRuns;
                }
                else
                {
                    m_averagePerDay = 0;
                }
            }
            m_editingHistory.ReleaseMutex();
            return ret;
        }

        /// <summary>
        /// Returns false, changing nothing, when an entry with the same InstanceID is already
        /// cached.
        /// </summary>
        public bool AddHistoricRecord(JobHistoryEntry jhe)
        {
            // The duplicate check and the add are made under the lock. The list is not re-sorted,
            // so CalulateDailyAverage should follow a batch of additions.
            m_editingHistory.WaitOne();
            if (FindInstance(jhe.InstanceID) != null)
            {
                m_editingHistory.ReleaseMutex();
                return false;
            }

            m_jobHistory.Add(jhe);
            m_jobEntryMap[jhe.InstanceID] = jhe;
            m_editingHistory.ReleaseMutex();
            return true;
        }

        /// <summary>
        /// Computes the same daily average as RefreshJobHistory over whatever the list holds. The
        /// lock is released before m_averagePerDay is written.
        /// </summary>
        public void CalulateDailyAverage()
        {
            // The sort edits the list, so it waits for the lock as the other writers do.
            m_editingHistory.WaitOne();
            m_jobHistory.Sort(SortJobHistoryEntryTime);

            m_averagePerDay = 0;
            if (m_jobHistory.Count > 0)
            {
                DateTime day = DateTime.MinValue; ;
                int jobCount = 0;
                int sumRunDays = 0;
                int daysWithRuns = 0;
                foreach (JobHistoryEntry jhe in m_jobHistory)
                {
                    if (jhe.StepID == 0) // use only the whole job
                    {
                        if (jhe.RunDate.Date == day.Date)
                        {
                            jobCount++;
                        }
                        else
                        {
                            day = jhe.RunDate.Date;
                            sumRunDays += jobCount;
                            daysWithRuns++;
                            jobCount = 1;
                        }
                    }
                }
                m_editingHistory.ReleaseMutex();

                if (daysWithRuns > 0)
                {
                    m_averagePerDay = (float)(sumRunDays + jobCount) / daysWithRuns;
                }
                else
                {
                    m_averagePerDay = 0;
                }
            }
            else
            {
                m_editingHistory.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns the mean duration of successful whole-job runs in whole seconds, never below 60.
        /// Durations of 30 s and 100 s give 130/2 = 65 s, while 30 s and 40 s give 35, which is
        /// raised to 60.
        /// </summary>
        public TimeSpan CalculateAverageExecutionTime()
        {
            int count = 0;
            TimeSpan summedTime = new TimeSpan();

            // On timeout it returns the one-minute default without reading the list.
            if (!m_editingHistory.WaitOne(250, true))
                return new TimeSpan(0,1,0);
            foreach (JobHistoryEntry jhe in m_jobHistory)
            {
                if (jhe.RunStatus == (int)JobStatus.Success && jhe.StepID == 0)
                {
                    count++;
                    summedTime += jhe.RunDuration;
                }
            }
            m_editingHistory.ReleaseMutex();
            if (count > 0)
            {
                // TotalSeconds is truncated to an int before the integer division, so fractions of
                // a second are dropped twice.
                int seconds = (int)(summedTime.TotalSeconds) / count;
                if (seconds < 60)
                    seconds = 60;
                return new TimeSpan(0, 0, seconds);
            }
            return new TimeSpan(0, 1, 0);
        }
        /// <summary>
        /// Returns the shortest whole-job duration. The 999999-day start value is what comes back
        /// when there are no whole-job entries.
        /// </summary>
        public TimeSpan CalculateMinExecutionTime()
        {
            TimeSpan minTime = new TimeSpan(999999, 0, 0, 0, 0);
            bool locked = m_editingHistory.WaitOne(250, true);
            if (!locked)
            {
                Trace.WriteLine("CalculateMinExecutionTime: History Wait failed.");
            }
            // If the wait timed out, this loop reads the list without holding the lock.
            foreach (JobHistoryEntry jhe in m_jobHistory)
            {
                if (jhe.StepID == 0 && jhe.RunDuration < minTime)
                {
                    minTime = jhe.RunDuration;
                }
            }
            if (locked)
            {
                m_editingHistory.ReleaseMutex();
            }
            return minTime;
        }
        /// <summary>
        /// Returns the longest whole-job duration, or zero when there are no whole-job entries. If
        /// the wait times out, it reads without the lock.
        /// </summary>
        public TimeSpan CalculateMaxExecutionTime()
        {
            TimeSpan maxTime = new TimeSpan(0, 0, 0, 0, 0);
            bool locked = m_editingHistory.WaitOne(250, true);
            if (!locked)
            {
                Trace.WriteLine("CalculateMaxExecutionTime: History Wait failed.");
            }
            foreach (JobHistoryEntry jhe in m_jobHistory)
            {
                if (jhe.StepID == 0 && maxTime < jhe.RunDuration)
                {
                    maxTime = jhe.RunDuration;
                }
            }
            if (locked)
            {
                m_editingHistory.ReleaseMutex();
            }

            return maxTime;
        }

        /// <summary>
        /// Returns the latest whole-job RunDate, or DateTime(0) when there is none.
        /// RefreshJobHistory relies on that value to detect an empty cache.
        /// </summary>
        public DateTime LastExecution()
        {
            DateTime d = new DateTime(0);
            bool locked = m_editingHistory.WaitOne(250, true);
            if (!locked)
            {
                Trace.WriteLine("LastExecution: History Wait failed.");
            }
            foreach (JobHistoryEntry jhe in m_jobHistory)
            {
                if (jhe.StepID == 0 && jhe.RunDate > d)
                {
                    d = jhe.RunDate;
                }
            }
            if (locked)
            {
                m_editingHistory.ReleaseMutex();
            }
            return d;
        }

        public JobHistoryEntry LastExecutionEntry()
        {
            DateTime d = new DateTime(0);
            JobHistoryEntry ret = null;
            // If the wait times out, the list is searched without the lock. It returns null when
            // there is no step 0 entry.
            bool locked = m_editingHistory.WaitOne(250, true);
            if (!locked)
            {
                Trace.WriteLine("LastExecutionEntry: History Wait failed.");
            }
            foreach (JobHistoryEntry jhe in m_jobHistory)
            {
                if (jhe.RunDate > d && jhe.StepID == 0)
                {
                    d = jhe.RunDate;
                    ret = jhe;
                }
            }
            if (locked)
            {
                m_editingHistory.ReleaseMutex();
            }
            return ret;
        }

        /// <summary>
        /// Returns the day's whole-job entries in list order. It also sets lowestInterval to the
        /// smallest gap in whole minutes between consecutive returned runs, as passed through
        /// DropSeconds. With fewer than two distinct times, lowestInterval stays 9999999.
        /// </summary>
        public List<JobHistoryEntry> HistoricalExecutionsForADay(DateTime day, ref uint lowestInterval)
        {
            List<JobHistoryEntry> ret = new List<JobHistoryEntry>();
            lowestInterval = 9999999;
            JobHistoryEntry previous = null;
            bool locked = m_editingHistory.WaitOne(250, true);
            if (!locked)
            {
                Trace.WriteLine("HistoryicalExecutionsForADay: History Wait failed.");
            }
            foreach (JobHistoryEntry dr in m_jobHistory)
            {
                if (dr.RunDate.Date == day.Date && dr.StepID == 0)
                {
                    ret.Add(dr);

                    if (previous != null)
                    {
                        DateTime tdr = Utility.UsefulFunctions.DropSeconds(dr.RunDate);
                        DateTime tp = Utility.UsefulFunctions.DropSeconds(previous.RunDate);
                        // A run whose adjusted time equals the previous one is kept in the result,
                        // but it is skipped for the gap and does not become previous. So adjusted
                        // times 10:00, 10:00, 10:15 give a gap of 15.
                        if (tdr==tp)
                            continue;
                        TimeSpan delta = tdr - tp;
                        // The absolute value is truncated to whole minutes when cast to uint.
                        uint tspan = (uint)Math.Abs(delta.TotalMinutes);
                        if (tspan < lowestInterval)
                        {
                            lowestInterval = tspan;
                        }
                    }
                    previous = dr;
                }
            }
            if (locked)
            {
                m_editingHistory.ReleaseMutex();
            }
            return ret;
        }

        /// <summary>
        /// Takes no lock. An out-of-range index throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public JobHistoryEntry GetHistoryRecord(int index)
        {
            return m_jobHistory[index];
        }
    }
}
