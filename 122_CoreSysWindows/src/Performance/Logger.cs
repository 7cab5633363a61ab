/*
 * Appends timing results to a log file, only while Testing is on. The folder and file name are
 * built lazily on first use and kept for the life of the process, so all entries of one run go to
 * a single file named with a fresh GUID inside a folder under the temp path. Failures such as an
 * unwritable folder are swallowed, so timing never disturbs the caller.
 */
using System;
using System.IO;

namespace Core.Sys.Windows.Performance
{
    public static class Logger
    {
        #region Constant strings

        private const string TimingDirectoryName = "JalterelTiming";
        private const string TimingFilePrefix    = "Timing_";
        private const string LogFileExtension    = ".log";

        #endregion

        #region Private strings

        private static string _fileName;
        private static string _fullFileName;
        private static string _logDirectory;

        private static string FileName
        {
            get
            {
                if (string.IsNullOrEmpty(_fileName)) _fileName = TimingFilePrefix + Guid.NewGuid() + LogFileExtension;

                return _fileName;
            }
        }

        private static string FullFileName
        {
            get
            {
                if (string.IsNullOrEmpty(_fullFileName)) _fullFileName = Path.Combine(LogDirectory, FileName);

                return _fullFileName;
            }
        }

        private static string LogDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(_logDirectory))
                {
                    var tempDir = Path.GetTempPath();
                    _logDirectory = Path.Combine(tempDir, TimingDirectoryName);
                }

                return _logDirectory;
            }
        }

        #endregion

        #region Exposed methods

        public static bool Testing { get; set; }

        public static void LogEntry(TimerEntry te)
        {
            if (!Testing) return;

            try
            {
                if (!Directory.Exists(LogDirectory)) Directory.CreateDirectory(LogDirectory);
                // Each entry opens the file, appends one line and closes it again, so lines
                // already written stay on disk if the process ends abruptly.
                using (TextWriter writer = File.AppendText(FullFileName)) { writer.WriteLine(GetFormattedEntry(te)); }
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        #endregion

        #region Private methods

        private static string GetFormattedEntry(TimerEntry te)
        {
            // Ticks are 100 ns units: a start of 1,000 and a stop of 16,000 give 15,000 ticks,
            // logged as 1.5 elapsed milliseconds.
            return string.Format("Test id: {0}, Start time: {1}, Stop time: {2}, Elapsed milliseconds: {3}", te.Id.ToString(), te.StartTime, te.StopTime, te.Elapsed.TotalMilliseconds);
        }

        #endregion
    }
}
