using System;
using System.IO;
using System.Data.Common;
using Core.Data;

namespace Core.Db.Database
{
	internal class SQLLogFile
	{
		static LogClass _logFile;
		public static bool _initialized = false;

		internal static bool IsLogging
		{
			get
			{
				if (!_initialized)
				{
					if (DebugMode.LogSQL)
					{
						// Opened only if SQL logging is on at first use; later changes to the
						// setting are ignored.
						_logFile = new LogClass(new LogOption[] { new LogOption(LogOption.OutputEnum.File, LogOption.ModeEnum.Create), new LogOption(LogOption.OutputEnum.File, LogOption.ModeEnum.Append) });
						_logFile.Open("Sql.log");
					}
					_initialized = true;
				}
				return _logFile != null;
			}
		}

		/// <summary>
		/// Null when logging is off; LogException and LogEnd accept that null and do nothing.
		/// </summary>
		internal static LogInfo LogBegin(string command, string databaseName)
		{
			if (!IsLogging)
			{
				return null;
			}
			return new LogInfo(command, databaseName);
		}

		internal static void LogException(LogInfo logInfo, Exception exception)
		{
			if (logInfo == null)
			{
				return;
			}
			logInfo.Exception = exception;
		}

		internal static void LogEnd(LogInfo logInfo, object result)
		{
			if (logInfo == null)
			{
				return;
			}
			DateTime end = DateTime.Now;
			TimeSpan duration = end.Subtract(logInfo.Start);
			string message = string.Format(
"{0} {1} {2}: {3} result: {4}{5}",
				logInfo.Start.ToString(@"yyyyMMdd.HHmmss"),
				string.Format("{0:0}{1:00}{2:00}{3:00}.{4:000}", duration.Days, duration.Hours, duration.Minutes, duration.Seconds, duration.Milliseconds),
				logInfo.DatabaseName,
				logInfo.Command,
				result==null?"null":result.ToString(),
				logInfo.Exception==null?"":string.Format(" exception: ({0})", logInfo.Exception.Message)
				);

			Log(message);
		}

		private static void Log(string message)
		{
			if (!IsLogging)
			{
				return;
			}
			_logFile.Log(message);
		}
	}

	/// <summary>
	/// Information about an SQL command.
	/// </summary>
	public class LogInfo
	{
		/// <summary>
		/// The command text.
		/// </summary>
		public string Command;
		/// <summary>
		/// The name of the database the command runs against.
		/// </summary>
		public string DatabaseName;

		/// <summary>
		/// The time the command started.
		/// </summary>
		public DateTime Start;
        /// <summary>
        /// The exception thrown by the command, if any.
        /// </summary>
		public Exception Exception;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogInfo"/> class and records the start time.
		/// </summary>
		/// <param name="command">The command text.</param>
		/// <param name="databaseName">The name of the database.</param>
		public LogInfo(string command, string databaseName)
		{
			Command = command;
			DatabaseName = databaseName;
			// Local clock time, subtracted in LogEnd to give the logged duration.
			Start = DateTime.Now;
		}
	}
}
