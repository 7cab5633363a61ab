/*
 * Accepts every logging call and discards it.
 */
using System;
using System.Collections.Generic;

namespace Shared.Logging
{
    public class NullMobileLogger : IMobileLogger
    {
        public MessageLevel MessageFilterLevel
        {
            // MessageFilterLevel always reports Unknown and SilentMode always reports true,
            // because their setters discard the value. ExceptionFilterLevel, by contrast, stores
            // whatever is set.
            get { return MessageLevel.Unknown; }
            set { }
        }

        public ExceptionLevel ExceptionFilterLevel { get; set; }

        public bool SilentMode
        {
            get { return true; }
            set { }
        }

        public void Log(MessageLevel level, MessageSensitivity sensitivity, string msg)
        {
            // NOP
        }

        public void Log(MessageLevel level, string msg)
        {
            // NOP
        }

        public void LogException(Exception exception, IDictionary<string, string> properties = null)
        {
            // NoOp
        }

        public void LogException(ExceptionLevel level, Exception exception, IDictionary<string, string> context)
        {
            // NoOp
        }
        /// <summary>
        /// This extra overload takes a MessageLevel, which none of the other loggers here has. It
        /// also does nothing.
        /// </summary>
        public void LogException(MessageLevel level, Exception exception, IDictionary<string, string> properties = null)
        {
            // NoOp
        }
    }
}
