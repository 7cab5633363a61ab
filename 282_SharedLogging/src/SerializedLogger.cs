/*
 * Appends log entries to daily UTF-16 text files in one directory, plus a second daily file that
 * receives only messages marked Anonymous. Each write rebuilds the path from the local date, so
 * output moves to a new file when the day changes. A static lock shared by all instances
 * serialises writes. When the directory already exists, the constructor prunes old dated files and
 * a legacy file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Shared.Logging
{
    public class SerializedLogger : IMobileLogger
    {
        private const int MaxKeptDays = 10;
        private const string LogFileNamePrefix = "SerializedLogger_";
        /// <summary>
        /// The quotes make the prefix and extension literal text, so formatting a date fills in
        /// only yyyy-MM-dd. Rotation parses file names back into dates with the same strings.
        /// </summary>
        private const string LogFileNameFormat = "'" + LogFileNamePrefix + "'yyyy-MM-dd'.txt'";
        private const string LogFileNameNonPIIFormat = "'" + LogFileNamePrefix + "Non_PII_'yyyy-MM-dd'.txt'";
        /// <summary>
        /// This name matches neither date format, so rotation skips it and only the constructor
        /// deletes it.
        /// </summary>
        private const string OldLogFileName = LogFileNamePrefix + "Logs.txt";

        private static object _locker = new object();
        private readonly string LogFileDirectory;
        private string CurrentLogFilePath => Path.Combine(LogFileDirectory, DateTime.Now.Date.ToString(LogFileNameFormat, CultureInfo.InvariantCulture));

        public string CurrentLogFileWithNonPIIPath => Path.Combine(LogFileDirectory, DateTime.Now.Date.ToString(LogFileNameNonPIIFormat, CultureInfo.InvariantCulture));

        public IEnumerable<string> AllLogFilePaths
        {
            get
            {
                // This relies on the trailing separator the constructor adds. EnumerateFiles
                // returns paths that begin with the directory as given, so the main, non-PII and
                // legacy files all match.
                string pathPrefix = LogFileDirectory + LogFileNamePrefix;
                return Directory.EnumerateFiles(this.LogFileDirectory).Where(x => x.StartsWith(pathPrefix, StringComparison.Ordinal));
            }
        }

        public MessageLevel MessageFilterLevel { get; set; } = MessageLevel.Info;

        public SerializedLogger(string logFileDirectory)
        {
            // An empty path throws here. The added separator lets later code join names by plain
            // concatenation.
            if (logFileDirectory[logFileDirectory.Length - 1] != Path.DirectorySeparatorChar)
            {
                logFileDirectory += Path.DirectorySeparatorChar;
            }

            this.LogFileDirectory = logFileDirectory;
            if (!Directory.Exists(this.LogFileDirectory))
            {
                Directory.CreateDirectory(this.LogFileDirectory);
            }
            else
            {
                RotateLogFilesIfNeeded();
                string oldLogFile = LogFileDirectory + OldLogFileName;
                if (File.Exists(oldLogFile))
                {
                    File.Delete(oldLogFile);
                }
            }
        }

        public void RotateLogFilesIfNeeded()
        {
            foreach (string filePath in AllLogFilePaths)
            {
                DateTime fileDate;
                if (DateTime.TryParseExact(Path.GetFileName(filePath), LogFileNameFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out fileDate)
                    || DateTime.TryParseExact(Path.GetFileName(filePath), LogFileNameNonPIIFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out fileDate))
                {
                    int fileAge = (DateTime.Now.Date - fileDate).Days;
                    // Ages are whole days between local dates. A file dated ten days ago gives 10
                    // and is deleted; one dated nine days ago gives 9 and is kept, so today plus
                    // nine earlier days remain. A negative age means the name is dated after
                    // today, and that file is removed too.
                    if (fileAge >= MaxKeptDays || fileAge < 0)
                    {
                        File.Delete(filePath);
                    }
                }
            }
        }

        public ExceptionLevel ExceptionFilterLevel { get; set; }

        public bool SilentMode { get; set; }

        public void Log(MessageLevel level, MessageSensitivity sensitivity, string msg)
        {
            if (this.ShouldSuppressMessageLevel(level)) return;

            lock (_locker)
            {
                try
                {
                    string timestamp = DateTimeOffset.Now.ToString(null, CultureInfo.InvariantCulture);

                    // Anonymous messages go to both files. Any other sensitivity, including
                    // Unknown from the shorter overload, goes only to the main file.
                    if(sensitivity == MessageSensitivity.Anonymous)
                    {
                        this.WriteToLogFile(this.CurrentLogFileWithNonPIIPath, level, msg, timestamp);
                    }

                    this.WriteToLogFile(this.CurrentLogFilePath, level, msg, timestamp);
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Only access-denied failures are caught and reported through a new
                    // ConsoleLogger. Other exceptions from the write reach the caller.
                    ConsoleLogger logger = new ConsoleLogger();
                    logger.Log(MessageLevel.Warning, MessageSensitivity.Anonymous, "Encountered exception while writing to the serialized log:");
                    logger.LogException(ExceptionLevel.Error, ex, null);
                }
            }
        }

        public void Log(MessageLevel level, string msg)
        {
            this.Log(level, MessageSensitivity.Unknown, msg);
        }

        private void WriteToLogFile(string filePath, MessageLevel level, string msg, string timestamp)
        {
            // FileMode.Append creates a missing file, and FileShare.Read lets readers open it
            // during the write. StreamWriter writes the UTF-16 byte order mark only at position
            // zero, so it appears once per file.
            using(var stream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                using (StreamWriter writer = new StreamWriter(stream, Encoding.Unicode))
                {
                    writer.WriteLine(string.Format("{0} - {1}: {2}\n", timestamp, level, msg));
                    writer.WriteLine("_________________________________________________________________________________\n\n");
                }
            }
        }

        public void LogException(Exception exception, IDictionary<string, string> properties = null)
        {
            // This overload uses Error as the level rather than ExceptionFilterLevel. It is
            // dropped whenever the filter's integer value exceeds Error's.
            LogException(ExceptionLevel.Error, exception, properties);
        }

        public void LogException(ExceptionLevel level, Exception exception, IDictionary<string, string> context)
        {
            if (exception == null || this.SilentMode || (int)level < (int)this.ExceptionFilterLevel) return;

            if (context != null)
            {
                string properties = string.Join("\n", context.Select(prop => prop.Key + ": " + prop.Value));
                // Context and exception are written as Critical and Anonymous, so they reach both
                // files. They still pass through the silent check and message filter in Log.
                this.Log(MessageLevel.Critical, MessageSensitivity.Anonymous, properties);
            }

            this.Log(MessageLevel.Critical, MessageSensitivity.Anonymous, exception.ToString());
        }

        private bool ShouldSuppressMessageLevel(MessageLevel level)
        {
            return SilentMode || level == MessageLevel.Unknown || (int)level < (int)MessageFilterLevel;
        }
    }

}
