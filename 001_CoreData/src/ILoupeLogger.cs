/*
 * Contract for writing leveled log messages with a summary and an integer skip count, and for
 * logging exceptions.
 */
using System;

namespace Core.Data
{
    public interface ILoupeLogger
    {
        void WriteLog(LogLevel level, string message, string summary, int skips);
        void WriteException(System.Exception exception);
    }

    public enum LogLevel
    {
        Message,
        Warning,
        Error,
        Essential,
    }
}
