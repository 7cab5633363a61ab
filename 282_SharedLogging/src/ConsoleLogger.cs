/*
 * Writes messages and exceptions to standard output, applying its own message and exception
 * filters. Message sensitivity is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Logging
{
    public class ConsoleLogger : IMobileLogger
    {
        public MessageLevel MessageFilterLevel { get; set; } = MessageLevel.Info;

        public ExceptionLevel ExceptionFilterLevel { get; set; }

        public bool SilentMode { get; set; }

        public void Log(MessageLevel level, MessageSensitivity sensitivity, string msg)
        {
            if (ShouldSuppressMessageLevel(level)) return;
            // Output has the form "Warning: text", using the enum name of the level.
            Console.WriteLine(string.Format("{0}: {1}", level.ToString(), msg));
        }

        public void Log(MessageLevel level, string msg)
        {
            this.Log(level, MessageSensitivity.Unknown, msg);
        }

        public void LogException(Exception exception, IDictionary<string, string> properties = null)
        {
            this.LogException(this.ExceptionFilterLevel, exception, properties);
        }

        public void LogException(ExceptionLevel level, Exception exception, IDictionary<string, string> context)
        {
            if (exception == null || this.SilentMode || (int) level < (int) this.ExceptionFilterLevel) return;

            if (context != null)
            {
                // Context pairs are printed one per line as "key: value", before the exception's
                // full ToString text.
                Console.WriteLine(string.Join("\n", context.Select(prop => prop.Key + ": " + prop.Value)));
            }

            Console.WriteLine(exception);
        }

        private bool ShouldSuppressMessageLevel(MessageLevel level)
        {
            // Unknown is always suppressed, whatever the filter. Other levels are compared by
            // their integer values; the default filter is Info.
            return SilentMode || level == MessageLevel.Unknown || (int) level < (int) this.MessageFilterLevel;
        }
    }
}
