/*
 * Adapts the sketch library's logger interface onto an IMobileLogger. Messages at or above
 * FilterLevel are converted to a MessageLevel and passed on as Anonymous, and exceptions are
 * passed on at Error. The wrapped logger then applies its own filters as well.
 */
using System;
using Sketch.Interface;

namespace Shared.Logging
{
    public class SketchLocalLogger : ISketchLogger
    {
        public SketchLogLevel FilterLevel { get; set; } = SketchLogLevel.Information;

        private IMobileLogger PassThroughLogger { get; }

        public SketchLocalLogger(IMobileLogger passThroughLogger)
        {
            if (passThroughLogger == null) { throw new ArgumentNullException(nameof(passThroughLogger) + " on " + nameof(SketchLocalLogger) + " cannot be null"); }
            PassThroughLogger = passThroughLogger;
        }

        public bool IsEnabled(SketchLogLevel level)
        {
            // Relies on the enum order of SketchLogLevel; None never logs even if the filter is at
            // or below it.
            return FilterLevel <= level && level != SketchLogLevel.None;
        }

        public void Log(SketchLogLevel level, string msg)
        {
            // Because the sensitivity is Anonymous, a SerializedLogger underneath also writes
            // sketch messages to its non-PII file.
            if (IsEnabled(level)) PassThroughLogger.Log(GetMessageLevelFromSketchMessageLevel(level), MessageSensitivity.Anonymous, msg);
        }

        public void LogException(Exception exception)
        {
            // FilterLevel is not checked here; only the wrapped logger's exception filter applies.
            PassThroughLogger.LogException(ExceptionLevel.Error, exception, null);
        }

        private MessageLevel GetMessageLevelFromSketchMessageLevel(SketchLogLevel sketchLogLevel)
        {
            switch(sketchLogLevel)
            {
                case SketchLogLevel.Critical:
                    return MessageLevel.Critical;
                case SketchLogLevel.Debug:
                // Trace has no MessageLevel of its own, so it shares Debug.
                case SketchLogLevel.Trace:
                    return MessageLevel.Debug;
                case SketchLogLevel.Error:
                    return MessageLevel.Error;
                case SketchLogLevel.Information:
                    return MessageLevel.Info;
                case SketchLogLevel.Warning:
                    return MessageLevel.Warning;
                // None and any other value map to Unknown, which the console and file loggers
                // always suppress.
                default:
                    return MessageLevel.Unknown;
            }
        }
    }
}
