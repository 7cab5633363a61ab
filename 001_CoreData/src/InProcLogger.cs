/*
 * Picks a unique log file name per instance, formats messages, and sends them to the console and
 * optionally to a Loupe logger. The constructor takes the folder and level from DebugMode, builds
 * a GUID-suffixed file name, and hooks process exit to Close. WriteLog runs Format, forwards every
 * entry to Loupe when that is enabled, and prints to the console only when the level passes the
 * threshold. LogException writes a detailed .err file and returns a message for the user. Close,
 * when a writer is open, closes it and then prunes logs older than the maximum age.
 */
namespace Core.Data
{
    using System.IO;
    using System;
    using System.Runtime.Versioning;
    using System.Linq;
    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;
    using CanBeNullAttribute = Core.Sys.NoRes.CanBeNullAttribute;
    using Core.Sys;
    public sealed class InProcLogger : IDisposable
    {
        /// <summary>
        /// Holds the last "user @ time" header that Format emitted, so an identical header on the
        /// next entry can be left out.
        /// </summary>
        private string _header;
        private readonly string _errPath;
        private int _level;
        private readonly int _constructedLogLevel;
        private readonly string _path;
        private readonly string _logName;
        private readonly string _logExtension;
        private readonly TimeSpan _maxAge;
        private StreamWriter _sw;
        private static bool? _externalCleanup;
        /// <summary>
        /// When false, Format only fills in parameters and adds no header, level prefix or
        /// indentation. InProcLog sets it to false.
        /// </summary>
        public bool AllowFormatting = true;
        private readonly string _filename;

        private bool _logToLoupe;
        private static readonly object _lockObj = new object();
        private ILoupeLogger _loupeLogger;

        #region Constructors

        /// <summary>
        /// An empty extension defaults to .log, so "trace" becomes trace.log. additionalFolder
        /// becomes part of _path, which pruning later scans. additionalPath only changes where the
        /// file name is placed.
        /// </summary>
        public InProcLogger(string logName, string additionalFolder, string additionalPath, TimeSpan maxAge)
        {
            _logName = Path.GetFileNameWithoutExtension(logName);
            _logExtension = Path.GetExtension(logName);
            if(string.IsNullOrEmpty(_logExtension))
                _logExtension = ".log";
            bool debug = DebugMode.AppLogPath != DefaultLogPath();
            // Error files go into an IXRERIO_QA folder. That folder sits inside the configured log
            // path when it differs from the default path, and inside the system temp path
            // otherwise.
            _errPath = Path.Combine(debug ? DebugMode.AppLogPath : Paths.SystemTempPath, "IXRERIO_QA");
            // The level is read once at construction. _level is the threshold that WriteLog
            // compares against.
            _level = _constructedLogLevel = DebugMode.AppLogLevel;
            _path = DebugMode.AppLogPath;
            if(!string.IsNullOrEmpty(additionalFolder))
                _path = Path.Combine(_path, additionalFolder);
            string path = _path;
            if (!string.IsNullOrEmpty(additionalPath))
                path = Path.Combine(path, additionalPath);
            
            _filename = GetLogFileName(path, BaseFilename);
            _maxAge = maxAge;
            // Each instance adds its own handler, so process exit closes every logger that was
            // built.
            AppDomain.CurrentDomain.ProcessExit += (o,e) =>
                {
                    Close();
                };
        }

        #endregion //Constructors

        #region Properties

        private string BaseFilename { get { return _logName + _logExtension; } }

        /// <summary>
        /// The check for an external.cleanup file in the log path runs once and is cached in a
        /// static field. Creating or removing that file later has no effect until the process
        /// restarts.
        /// </summary>
        public static bool ExternalCleanup
        {
            get
            {
                if(_externalCleanup == null)
                    _externalCleanup = File.Exists(Path.Combine(DebugMode.AppLogPath, "external.cleanup"));
                return (bool)_externalCleanup;
            }
        }

        public bool LogToLoupe
        {
            get { return _logToLoupe; }
        }

        public ILoupeLogger LoupeLogger
        {
            get { return _loupeLogger; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Does nothing unless a writer is open. Any failure while closing the writer or pruning is
        /// caught and discarded, so Close does not throw.
        /// </summary>
        public void Close()
        {
            if(_sw != null)
                try
                {
                    _sw.Close();
                    _sw = null;
                    RemoveOldLogs(_path, BaseFilename, _maxAge);
                }
                catch(Exception ex)
                {
                    ex.GetType();
                }
        }
        
 
        /// <summary>
        /// Returns the user-facing text, or null for two known messages that are suppressed before
        /// any file is written. For a null exception, both texts keep their generic defaults and an
        /// .err file is still written.
        /// </summary>
        public string LogException([CanBeNull]Exception e)
        {
            string message = "An unexpected error has occurred.";
            string inProcMessage = "Unhandled exception";
            if(e != null)
            {
                string basicMessage = e.Message;
                try
                {
                    message = string.Format("{0}\nError:  {1}", message, e.ToString());
                    inProcMessage = string.Format("{0}\n{1}\n\n{2}:\n{3}\n", DateTime.Now, ApplicationData.Version, inProcMessage, e.ToString());
                }
                catch
                {
                    message += "\nError:  " + basicMessage;
                    inProcMessage = string.Format("{0}\n{1}\n\n{2}:\n{3}\n", DateTime.Now, ApplicationData.Version, inProcMessage, basicMessage);
                }
                // Each inner exception is appended in turn. The loop stops at the first one with a
                // null Message, or when formatting one throws.
                for (Exception inner = e.InnerException; inner != null && inner.Message != null; inner = inner.InnerException)
                    try
                    {
                        inProcMessage = string.Format("{0}\n\nInner Exception: {1}", inProcMessage, inner);
                    }
                    catch
                    {
                        break;
                    }
            }
            if (message.IndexOf("An unexpected internal failure occured in the FileSystem component") >= 0 ||
                message.IndexOf("RemoveZipHandler") >= 0)
                return null;
            try
            {
                if(!Directory.Exists(_errPath))
                    Directory.CreateDirectory(_errPath);
                // Each error gets its own file, named by a new GUID with an .err extension.
                // Failures to create the folder or write the file are swallowed, so logging an
                // exception does not raise another one.
                File.WriteAllText(Path.ChangeExtension(Path.Combine(_errPath, Guid.NewGuid().ToString()), ".err"), inProcMessage);
            }
            catch { }
            if(LogToLoupe)
            {
                LoupeLogger.WriteException(e);
            }
            
            return message;
        }
        #endregion //Methods

        #region static methods

        /// <summary>
        /// For example, folder Logs and base name app.log give Logs/app_ followed by 32 hex digits
        /// and then .log. The dashes are removed from the GUID.
        /// </summary>
        internal static string GetLogFileName([NotNull]string path, [NotNull]string baseFilename)
        {
            string extra = Guid.NewGuid().ToString().Replace("-", "");
            return IncrementFilenameIfNeeded(Path.Combine(path, Path.GetFileNameWithoutExtension(baseFilename) +
                    "_" + extra + Path.GetExtension(baseFilename)));
        }
        [NotNull]
        private static string IncrementFilenameIfNeeded([NotNull]string baseFilename)
        {
            // If x.log exists, the method tries x_1.log, x_2.log and so on, and returns the first
            // name that is not on disk.
            if(!File.Exists(baseFilename))
                return baseFilename;
            string extension = Path.GetExtension(baseFilename)??string.Empty;
            string baseName = baseFilename.Substring(0, baseFilename.Length-extension.Length);
            int count = 1;
            string fileName;
            do
                fileName = string.Format("{0}_{1}{2}", baseName, count++, extension);
            while(File.Exists(fileName));
            return fileName;
        }

        /// <summary>
        /// Skips everything when ExternalCleanup is set. Otherwise it deletes files matching
        /// base-name*extension, for example app*.log, whose last write is older than now minus
        /// maxAge. It then recurses into each subfolder and removes that subfolder once it holds no
        /// files or folders. Failed deletes are ignored and retried on a later Close.
        /// </summary>
        private static void RemoveOldLogs([NotNull]string path, [NotNull]string baseFilename, TimeSpan maxAge)
        {
            if(ExternalCleanup)
                return;
            DateTime cutoff = DateTime.Now.Subtract(maxAge);
            string extension = Path.GetExtension(baseFilename);
#pragma warning disable 168
            foreach (string filename in Directory.EnumerateFiles(path, Path.GetFileNameWithoutExtension(baseFilename) + "*" + extension))
            {
                FileInfo fi = new FileInfo(filename);
                if (fi.LastWriteTime < cutoff)
                    try
                    {
                        File.Delete(fi.FullName);
                    }
                    catch
                    {
                        //don't care, next time
                    }
            }
            foreach(string directory in Directory.EnumerateDirectories(path))
            {
                RemoveOldLogs(directory, baseFilename, maxAge);
                if(!Directory.EnumerateFiles(directory).Any() && !Directory.EnumerateDirectories(directory).Any())
                    try { Directory.Delete(directory); } catch { }
            }
#pragma warning restore 168
        }
        /// <summary>
        /// With null prms the message is used as it stands; otherwise it is a format string. A
        /// header line is added only when the user or the second-resolution time differs from the
        /// previous entry. The level then prefixes the message: a single line follows "Level:"
        /// after a space, while a multi-line message starts on the next line, indented one level.
        /// Finally the whole entry is indented once more.
        /// </summary>
        private string Format(LogLevel level, string userID, string msg, params object[] prms)
        {
            string newMsg = prms == null ? msg : string.Format(msg, prms);
            if(!AllowFormatting)
                return newMsg;
            string header = string.Format("{0} @ {1}\r\n", userID, DateTime.Now);
            if(header == _header)
                header = string.Empty;
            else
                _header = header;
            // Replacing \n first turns any existing \r\n into \r\r\n, and the second replace
            // collapses that back, so every line break ends up as one \r\n.
            newMsg = newMsg.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
            newMsg = (newMsg.Contains("\r\n") ? "\r\n" + newMsg.Indent(1) : " " + newMsg);
            newMsg = string.Format("{0}:{1}", level, newMsg);
            newMsg = newMsg.Indent(1);
            return header + newMsg;
        }
        public static string DefaultLogPath() { return Paths.LogPath; }

        /// <summary>
        /// Loupe gets every entry before the level check. Its summary is the first 49 characters
        /// plus "..." for messages longer than 50. Only entries at or above _level reach the
        /// console, and the static lock stops lines from different instances from interleaving.
        /// </summary>
        public void WriteLog(LogLevel level, string userid, string msg, params object[] prms)
        {
            string print = Format(level, userid, msg, prms);
            if(LogToLoupe)
            {
                string summary = msg.Length > 50 ? msg.Substring(0, 49)+"..." : msg;
                LoupeLogger.WriteLog(level, print,summary, 3);
            }
            if(level < (LogLevel)_level)
                return;
            lock(_lockObj)
                Console.WriteLine(print);
        }
        #endregion  // functions

        #region IDisposable members

        /// <summary>
        /// Disposes only the writer. Unlike Close, it does not prune old logs.
        /// </summary>
        public void Dispose()
        {
            if(_sw != null)
            {
                _sw.Dispose();
                _sw = null;
            }
        }

        #endregion  // IDisposable members
    }
}
