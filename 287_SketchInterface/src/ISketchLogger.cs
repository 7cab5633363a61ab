/*
 * Logs messages and exceptions by level, with a settable filter level and an enabled check.
 */
using System;

namespace Sketch.Interface
{
    public interface ISketchLogger
    {
        SketchLogLevel FilterLevel { get; set; }
        bool IsEnabled(SketchLogLevel level);
        void Log(SketchLogLevel level, string msg);
        void LogException(Exception exception);
    }
}
