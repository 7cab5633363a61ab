/*
 * Adapts the application's logger interface to the Gibraltar Loupe agent. Application log levels
 * are mapped to Loupe severities, and entries are filed under fixed category names.
 */
using Core.Data;
using Gibraltar.Agent;
using Log = Gibraltar.Agent.Log;
using System;

namespace Ixrerio.Busi.ThirdParty
{
    public class LoupeLogger : ILoupeLogger
    {
        public void WriteLog(LogLevel level, string message, string summary, int skips)
        {
            // Unmapped levels throw here, so WriteLog passes that exception to its caller.
            var loupeLevel = LoupeLogMessageSeverityExtensions.FromLogLevel(level);

            // Queued mode returns without waiting for the entry to be written. The skips value is
            // the number of stack frames to skip, so the entry is attributed to the right caller.
            // The summary becomes the caption and the message the description.
            Log.Write(
                loupeLevel,
                "",
                skips,
                null,
                LogWriteMode.Queued,
                null,
                LoupeCategories.LogMessage,
                summary,
                message
            );
        }

        public void WriteException(Exception exception)
        {
            // The true argument records the exception as one the application can continue from.
            Log.RecordException(exception, LoupeCategories.Exception, true);
        }
    }

    public static class LoupeLogMessageSeverityExtensions
    {
        public static LogMessageSeverity FromLogLevel(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Message:
                    return LogMessageSeverity.Information;

                case LogLevel.Warning:
                    return LogMessageSeverity.Warning;

                case LogLevel.Error:
                    return LogMessageSeverity.Error;

                case LogLevel.Essential:
                    return LogMessageSeverity.Critical;

                // Any level outside the four mapped ones, such as a cast integer, is rejected.
                default:
                    throw new ArgumentOutOfRangeException(
                        "logLevel",
                        logLevel,
                        null
                    );
            }
        }
    }

    /// <summary>
    /// Only Exception and LogMessage are used in this file.
    /// </summary>
    public static class LoupeCategories
    {
        public const string Exception = "Exception";
        public const string AppEngineLog = "AppEngineLog";
        public const string Unhandled = "Unhandled";
        public const string LogMessage = "LogMessage";
    }
}
