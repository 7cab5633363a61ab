/*
 * Forwards exceptions, and nothing else, to the shared AnalyticsWrapper instance; both message
 * overloads are left empty. Each forwarded exception carries the caller's context plus a
 * memory-usage entry.
 */
using System;
using System.Collections.Generic;

namespace Shared.Logging
{
    public class AnalyticsLogger : IMobileLogger
    {
        public MessageLevel MessageFilterLevel { get; set; }

        public bool SilentMode { get; set; }

        public void Log(MessageLevel level, MessageSensitivity sensitivity, string msg)
        {
            // Do not log messages to analytics
        }

        public void Log(MessageLevel level, string msg)
        {
            // Do not log messages to analytics
        }

        public ExceptionLevel ExceptionFilterLevel { get; set; } = ExceptionLevel.Error;

        public void LogException(Exception exception, IDictionary<string, string> properties = null)
        {
            this.LogException(this.ExceptionFilterLevel, exception, properties);
        }

        public void LogException(ExceptionLevel level, Exception exception, IDictionary<string, string> context)
        {
            AnalyticsWrapper sharedInstance = AnalyticsWrapper.SharedInstance;
            // The call is dropped if the logger is silenced, if no shared wrapper exists yet, if
            // the level is below the filter when compared as integer values, or if the exception
            // is null.
            if (SilentMode || sharedInstance == null || (int) level < (int) ExceptionFilterLevel || exception == null)
            {
                return;
            }

            if (context == null)
            {
                context = new Dictionary<string, string>();
            }

            // The entry goes into the caller's own dictionary and stays there after the call.
            // GC.GetTotalMemory(false) reads the heap size without forcing a collection.
            context.Add(new KeyValuePair<string, string>(AnalyticsStrings.LoggingKey.MemoryUsage, GC.GetTotalMemory(false).ToString()));

            sharedInstance.LogException(exception, context);
        }
    }
}
