// Stand-in for the Loupe (Gibraltar) agent's Log, for Ixrerio.Busi.ThirdParty's LoupeLogger. No Loupe
// server or session store is here: each message and exception is written as one trace line
// (severity, category, caption, description), which is where the program's trace listeners see it.
using System;
using System.Diagnostics;

namespace Gibraltar.Agent
{
    public enum LogMessageSeverity
    {
        None = 0,
        Critical = 1,
        Error = 2,
        Warning = 4,
        Information = 8,
        Verbose = 16
    }

    public enum LogWriteMode
    {
        Queued = 0,
        WaitForCommit = 1
    }

    public static class Log
    {
        private static bool _initialized;

        /// <summary>Raised once, when the agent starts, with the configuration the handlers may change.</summary>
        public static event EventHandler<LogInitializingEventArgs> Initializing;

        // A session opens and closes the agent's session file; there is no session store here, so they only
        // mark the trace. The first session start initializes the agent, giving Initializing's handlers its
        // configuration (nothing here reads it: no server is sent to).
        public static void StartSession()
        {
            if (!_initialized)
            {
                _initialized = true;
                var handler = Initializing;
                if (handler != null) handler(null, new LogInitializingEventArgs(new Configuration.AgentConfiguration()));
            }
            Trace.WriteLine("Loupe session started");
        }

        public static void EndSession()
        {
            Trace.WriteLine("Loupe session ended");
        }

        public static void Write(LogMessageSeverity severity, string logSystem, int skipFrames, Exception exception,
            LogWriteMode writeMode, string detailsXml, string category, string caption, string description,
            params object[] args)
        {
            var text = args != null && args.Length > 0 && description != null ? string.Format(description, args) : description;
            Trace.WriteLine(string.Format("{0} [{1}] {2}: {3}{4}", severity, category, caption, text,
                exception == null ? "" : " " + exception));
        }

        public static void RecordException(Exception exception, string category, bool canContinue)
        {
            Trace.WriteLine(string.Format("{0} [{1}] {2}", canContinue ? LogMessageSeverity.Error : LogMessageSeverity.Critical,
                category, exception));
        }
    }
}
