/*
 * Times named test points. Start records the current tick count for an id, and Stop stamps the end
 * time, hands the entry to Logger and removes it, so the same id can be timed again. Every public
 * method returns at once unless Logger.Testing is on. An id started while testing was off has no
 * entry, so its Stop does nothing.
 */
using System;

namespace Core.Sys.Windows.Performance
{
    /// <summary>
    /// This class aims to create performance tests that we can compare overtime to verify that we are running lean and to look for bottlenecks in our code.
    /// </summary>
    public static class StopWatch
    {
        #region Private properties

        private static readonly TimerDictionary PerformanceTests = new TimerDictionary();

        #endregion

        #region Exposed methods

        public static void Start(Data.TestType id)
        {
            if (!Logger.Testing) return;
            
            AddEntry(id);
        }

        public static void Start(Data.TestType[] ids)
        {
            if (!Logger.Testing) return;
                        
            foreach (var id in ids) AddEntry(id);
        }

        public static void Stop(Data.TestType id)
        {
            if (!Logger.Testing) return;
            
            TimerEntry te;
            // An id never started, or already stopped, is skipped.
            if(!PerformanceTests.TryGetValue(id, out te)) return;
            te.StopTicks = DateTime.Now.Ticks;
            LogEntry(te);
        }

        public static void Stop(Data.TestType[] ids)
        {
            if (!Logger.Testing) return;
            
            foreach (var id in ids)
            {
                TimerEntry te;
                // All stop times are taken before any entry is written, so the file writes for
                // earlier ids do not add to the elapsed time of later ones.
                if (PerformanceTests.TryGetValue(id, out te)) te.StopTicks = DateTime.Now.Ticks;
            }

            foreach (var id in ids)
            {
                TimerEntry te;
                if (PerformanceTests.TryGetValue(id, out te)) LogEntry(te);
            }
        }

        #endregion

        #region Private methods

        private static void AddEntry(Data.TestType id)
        {
            // A second Start for an id that is still running is ignored, so its original start
            // time is kept.
            if(PerformanceTests.ContainsKey(id)) return;

            var te = new TimerEntry(id, DateTime.Now.Ticks);
            PerformanceTests.Add(te.Id, te);
        }

        private static void LogEntry(TimerEntry timerEntry)
        {
            Logger.LogEntry(timerEntry);
            PerformanceTests.Remove(timerEntry.Id);
        }

        #endregion
    }

    /// <summary>
    /// These members hide the Dictionary ones rather than override them, so the lock covers only
    /// calls made through a TimerDictionary-typed reference, as StopWatch makes them.
    /// </summary>
    public class TimerDictionary : global::System.Collections.Generic.Dictionary<Data.TestType, TimerEntry>
    {
        private readonly object _accessLock;

        public TimerDictionary()
        {
            _accessLock = new object();
        }

        public void Add(Data.TestType id, TimerEntry te)
        {
            lock (_accessLock) base.Add(id, te);
        }

        public void Remove(Data.TestType id)
        {
            lock (_accessLock) base.Remove(id);
        }

        public bool TryGetValue(Data.TestType id, out TimerEntry te)
        {
            lock (_accessLock) return base.TryGetValue(id, out te);
        }

        public bool ContainsKey(Data.TestType id)
        {
            lock (_accessLock) return base.ContainsKey(id);
        }
    }

    public class TimerEntry
    {
        public TimerEntry(Data.TestType id, long startTicks)
        {
            Id         = id;
            StartTicks = startTicks;
        }

        public Data.TestType Id         { get; set; }
        public long          StartTicks { get; set; }
        public DateTime      StartTime  { get { return new DateTime(StartTicks); } }
        public long          StopTicks  { get; set; }
        public DateTime      StopTime   { get { return new DateTime(StopTicks); } }
        /// <summary>
        /// checked makes an overflowing tick difference throw instead of wrapping around.
        /// </summary>
        public TimeSpan      Elapsed    { get { return new TimeSpan(checked(StopTicks - StartTicks)); } }
    }
}
