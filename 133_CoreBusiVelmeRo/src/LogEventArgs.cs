/*
 * Immutable log event holding a message, its level and whether the message is already formatted,
 * exposed as public readonly fields.
 */
using System;
using Core.Data;

namespace Core.Busi.VelmeRo
{
    public class LogEventArgs: EventArgs
    {
        public readonly bool Formatted;
        public readonly string Message;
        public readonly LogLevel LogLevel;

        public LogEventArgs(string message, bool formatted, LogLevel logLevel)
        {
            Message = message;
            Formatted = formatted;
            LogLevel = logLevel;
        }
    }
}
