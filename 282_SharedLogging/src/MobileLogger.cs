using System.Collections.Generic;

namespace Shared.Logging
{
    /// <summary>
    /// Represents the levels of messages that we can log
    /// </summary>
    public enum MessageLevel
    {
        /// <summary>
        /// Ordered by severity; the filter level compares against this order.
        /// </summary>
        Debug = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
        Critical = 4,
        
        /// <summary>
        /// Unknown is the highest number, above Critical.
        /// </summary>
        Unknown = 5,
        // Named by 256 (Shared.Forms), which no version of the enum held; added at the end, no number moved.
        Medium = Unknown + 1,
    }

    /// <summary>
    /// Represents the levels of exceptions we can log
    /// </summary>
    public enum ExceptionLevel
    {
        /// <summary>
        /// An Error exception ranks above Info for ExceptionFilterLevel.
        /// </summary>
        Info = 0,
        Error = 1,
        // Named by 281 (Shared), which no version of the enum held; added at the end, no number moved.
        DEBUG,
        HANDLED,
        Exception,
        Minor,
        Unexpected,
        Unhandled,
        Warning,
        // Named by 281 (Shared) for a member this enum holds under another name; added at the end as the same number, no number moved.
        ERROR = Error,
        // Named by 256 (Shared.Forms), which no version of the enum held; added at the end, no number moved.
        Normal = Warning + 1,
        NonFatal,
        // Named by 256 (Shared.Forms) for a member this enum holds under another name; added at the end as the same number, no number moved.
        Handled = HANDLED,
    }

    /// <summary>
    /// Defines if a message contains PII (personally identifiable information)
    /// </summary>
    public enum MessageSensitivity
    {
        /// <summary>
        /// Anonymous is the default value of the enum, so an uninitialised field reads as
        /// Anonymous.
        /// </summary>
        Anonymous = 0,
        ContainsPII = 1,
        /// <summary>
        /// Unknown is separate from both, for messages whose PII content has not been decided.
        /// </summary>
        Unknown = 2,
        // Named by 281 (Shared), which no version of the enum held; added at the end, no number moved.
        None,
        Sensitive,
        NonUserData,
        FieldUser,
        SendAlways,
        Redact,
        // Named by 281 (Shared) for a member this enum holds under another name; added at the end as the same number, no number moved.
        SENSITIVE = Sensitive,
        // Named by 256 (Shared.Forms), which no version of the enum held; added at the end, no number moved.
        NonSensitive = Redact + 1,
        VeryLow,
        // Named by 275 (EldeRex), which no version of the enum held; added at the end, no number moved.
        NoSnapshot,
    }

    /// <summary>
    /// Logging messages and exceptions
    /// </summary>
    public interface IMobileLogger
    {
        /// <summary>
        /// Messages logged of a lower level will be ignored
        /// </summary>
        MessageLevel MessageFilterLevel { get; set; }

        /// <summary>
        /// Exceptions logged of a lower level will be ignored
        /// </summary>
        ExceptionLevel ExceptionFilterLevel { get; set; }

        /// <summary>
        /// If true, exceptions will not be thrown
        /// </summary>
        bool SilentMode { get; set; }

        /// <summary>
        /// Log a message with sensitivity and level
        /// </summary>
        /// <param name="level">The severity of the message to be logged</param>
        /// <param name="sensitivity">Whether the logged message contains any personally identifiable information</param>
        /// <param name="msg">The message to be logged</param>
        void Log(MessageLevel level, MessageSensitivity sensitivity, string msg);

        /// <summary>
        /// Log a message with a level
        /// </summary>
        /// <param name="level">The severity of the message to be logged</param>
        /// <param name="msg">The message to be logged</param>
        void Log(MessageLevel level, string msg);

        /// <summary>
        /// Log an exception with properties defining the context in which the exception occurred
        /// </summary>
        void LogException(System.Exception exception, IDictionary<string, string> properties = null);

        /// <summary>
        /// Log an exception with a level and properties defining the context in which the exception occurred
        /// </summary>
        /// <param name="level">The severity of the exception to be logged</param>
        /// <param name="exception">The exception to be logged</param>
        /// <param name="context">Other information helpful in debugging the exception.</param>
        void LogException(ExceptionLevel level, System.Exception exception, IDictionary<string, string> context = null);
    }
}
