/*
 * Carries the outcome of a data operation: a success flag, optional result text and an optional
 * exception. Failures can be logged as soon as they are created. Passing an exception always gives
 * the Error type, even when success is true.
 */
using System;
using Core.Data;

namespace Shared.Data
{
	public class DataResult
	{
        public bool Success { get { return DataResultType == DataResultType.Success; } }

        public string Result { get; }

        public Exception Exception { get; }

        public bool HasException { get { return Exception != null; } }

        public DataResultType DataResultType { get; set; }

        /// <summary>
        /// This static flag is shared by every instance and applies at construction time only.
        /// </summary>
        public static bool LogFailuresOnCreation { get; set; }

        public DataResult(bool success, string result = null, Exception exception = null)
        {
            // Example: new DataResult(true, null, ex) is Error, because the exception overrides
            // the flag.
            DataResultType = success && exception == null ? DataResultType.Success : DataResultType.Error;
            Result = result;
            Exception = exception;
            if (Exception != null) { DataResultType = DataResultType.Error; }
            if (LogFailuresOnCreation)
            {
                Log();
            }
        }

        public void Log()
        {
            // Nothing is logged for a success, or for a failure that has neither result text nor
            // an exception. DataResultType has a public setter, so Success can change after
            // construction.
            if (Success || (string.IsNullOrEmpty(Result) && Exception == null)) { return; }
            Core.Data.Log.WriteLog(LogLevel.Error, "DataResult: Result:" + Result);

            if (Exception != null)
            {
                Core.Data.Log.LogException(Exception);
            }
        }
    }
}
