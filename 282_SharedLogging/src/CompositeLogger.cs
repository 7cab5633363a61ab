/*
 * Sends each logging call to every child logger in an array, in array order. Setting a filter
 * level or SilentMode stores the value here and pushes it to every child. The getters return only
 * the stored copy, which starts at the enum or bool default because the constructor pushes
 * nothing.
 */
using System;
using System.Collections.Generic;

namespace Shared.Logging
{
    public class CompositeLogger : IMobileLogger
    {
        /// <summary>
        /// The array is kept as passed in, not copied. Its order decides which child sees a shared
        /// context dictionary first.
        /// </summary>
        private IMobileLogger[] _loggers;
        private MessageLevel _messageFilterLevel;
        private ExceptionLevel _exceptionFilterLevel;
        
        public CompositeLogger(IMobileLogger[] loggers)
        {
            _loggers = loggers;
        }

        private bool _silentMode;

        public MessageLevel MessageFilterLevel
        {
            get { return _messageFilterLevel; }
            set
            {
                _messageFilterLevel = value;
                foreach (IMobileLogger logger in _loggers)
                    logger.MessageFilterLevel = value;
            }
        }

        public ExceptionLevel ExceptionFilterLevel
        {
            get { return _exceptionFilterLevel; }
            set
            {
                _exceptionFilterLevel = value;
                foreach (IMobileLogger logger in _loggers)
                    logger.ExceptionFilterLevel = value;
            }
        }

        public bool SilentMode
        {
            get { return _silentMode; }
            set
            {
                _silentMode = value;
                foreach (IMobileLogger logger in _loggers)
                    logger.SilentMode = value;
            }
        }

        public void Log(MessageLevel level, MessageSensitivity sensitivity, string msg)
        {
            foreach (IMobileLogger logger in _loggers)
                logger.Log(level, sensitivity, msg);
        }

        public void Log(MessageLevel level, string msg)
        {
            this.Log(level, MessageSensitivity.Unknown, msg);
        }

        public void LogException(Exception exception, IDictionary<string, string> properties = null)
        {
            LogException(ExceptionFilterLevel, exception, properties);
        }

        /// <summary>
        /// Every child gets the same context object, so a change made by one child is visible to
        /// the children after it. An example is the memory entry that AnalyticsLogger adds. A child
        /// that throws stops the loop.
        /// </summary>
        public void LogException(ExceptionLevel level, Exception exception, IDictionary<string, string> context)
        {
            foreach (IMobileLogger logger in _loggers)
                logger.LogException(level, exception, context);
        }
    }
}
