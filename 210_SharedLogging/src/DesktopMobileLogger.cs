using System;

namespace Shared.Logging
{
    /// <summary>
    /// Sends messages to Core.Data.Log and to the console, never writing Debug messages.
    /// </summary>
    public class DesktopMobileLogger : IMobileLogger
    {
        public MessageLevel FilterLevel
        {
            get { return _filterLevel; }
            set { _filterLevel = value; }
        }

        public bool SilentMode { get; set; }

        public void Log(MessageLevel level, string msg)
        {
          Log(level, MessageSensitivity.Unknown, msg);
        }

        public void Log(MessageLevel level, MessageSensitivity sensitivity, string msg)
        {

            if (ShouldSuppressMessageLevel(level))
            {
                return;
            }

            // Debug passes the filter when FilterLevel is Debug but is still never written.
            if (level != MessageLevel.Debug)
            {
                Core.Data.Log.WriteLog(MessageLevelToLogLevel(level), msg);
                Console.WriteLine($"{level.ToString()}: {msg}");
            }
        }

        /// <summary>
        /// Logs the exception, including inner ones, only when the level passes the filter and is
        /// not Debug.
        /// </summary>
        public void Log(MessageLevel level, Exception exception)
        {
            if (ShouldSuppressMessageLevel(level))
            {
                return;
            }

            if (level != MessageLevel.Debug)
            {
                LogException(exception);
            }
        }

        private MessageLevel _filterLevel = MessageLevel.Info;

        private bool ShouldSuppressMessageLevel(MessageLevel level)
        {
            return SilentMode || level == MessageLevel.Unknown || IsMessageLeveltFilteredOut(level);
        }

        private bool IsMessageLeveltFilteredOut(MessageLevel msgLevel)
        {
            return (FilterLevel > msgLevel);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug(string msg)
        {
            Core.Data.Log.WriteLog(MessageLevelToLogLevel(MessageLevel.Info), msg);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void DebugLogException(Exception exception)
        {
            LogException(exception);
        }

        /// <summary>
        /// Walks the InnerException chain, printing and recording each link; SilentMode and
        /// FilterLevel are not checked.
        /// </summary>
        public void LogException(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            Console.WriteLine(exception.Message);
            Console.WriteLine(exception.StackTrace);

            Core.Data.Log.LoupeLogger.WriteException(exception);
            LogException(exception.InnerException);
        }

        private static Core.Data.LogLevel MessageLevelToLogLevel(MessageLevel messageLevel)
        {
            switch (messageLevel)
            {

                case MessageLevel.Unknown:
                    return Core.Data.LogLevel.LogInfo;
                case MessageLevel.Debug:
                    return Core.Data.LogLevel.LogInfo;
                case MessageLevel.Info:
                    return Core.Data.LogLevel.LogInfo;
                case MessageLevel.Warning:
                    return Core.Data.LogLevel.LogWarning;
                case MessageLevel.Error:
                    return Core.Data.LogLevel.LogError;
                case MessageLevel.Critical:
                    return Core.Data.LogLevel.LogCritical;
                default:
                    // Reached only for values outside the declared MessageLevel members, such as a
                    // cast integer.
                    throw new ArgumentOutOfRangeException("messageLevel", messageLevel, null);
            }
        }

    }
}
