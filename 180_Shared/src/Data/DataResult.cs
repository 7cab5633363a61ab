/*
 * Wraps the outcome of a data operation: a result string, an optional exception, and a
 * DataResultType. Any exception forces Error, even when success is true. Success without an
 * exception gives Success, and anything else gives Failure. While the static LogFailuresOnCreation
 * is true, each new result calls Log.
 */
using Core.Data;
using System;

namespace Shared.Data
{
    public class DataResult
    {
        public bool Success => this.DataResultType == DataResultType.Success;
        public string Result { get; }
        public Exception Exception { get; }
        public bool HasException => (null != Exception);
        public DataResultType DataResultType { get; set; }

        public static bool LogFailuresOnCreation { get; set; } = false;

        public DataResult(bool success, string result = null, Exception exception = null)
        {
            this.DataResultType = success && exception == null ? DataResultType.Success : DataResultType.Failure;

            Result = result;
            Exception = exception;
            if (Exception != null)
                DataResultType = DataResultType.Error;

            if (LogFailuresOnCreation)
                Log();
        }

        public void Log()
        {
            // Successes are skipped. So are failures that carry neither result text nor an
            // exception, since they have nothing to record.
            if (Success || (string.IsNullOrEmpty(Result) && Exception == null))
                return;

            Core.Data.Log.WriteLog(LogLevel.Debug, $"{nameof(DataResult)}: {nameof(Result)}:{Result}");

            if (Exception != null)
                Core.Data.Log.LogException(Exception);
        }
    }
}
