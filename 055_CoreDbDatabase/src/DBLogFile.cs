/*
 * Writes database log messages through a log that is created on the first Log call, and only when
 * DebugMode.LogDatabase is set; otherwise messages are dropped.
 */
using System.IO;
using Core.Data;

namespace Core.Db.Database
{
	internal class DBLogFile
	{
		static LogClass _logFile;
		public static bool _initialized = false;

		internal static void Log(string message)
		{
			if (!_initialized)
			{
				if (DebugMode.LogDatabase)
				{
					_logFile = new LogClass(new LogOption[] {
						new LogOption(LogOption.OutputEnum.File, LogOption.ModeEnum.Create),
						new LogOption(LogOption.OutputEnum.File, LogOption.ModeEnum.Append),
						new LogOption(LogOption.OutputEnum.Trace, LogOption.ModeEnum.Create) });
					_logFile.Open("Database.log");										
				}
				// Set even when logging is off, so the debug flag is read only once, and turning
				// it on later has no effect unless _initialized is reset.
				_initialized = true;
			}
			if (_logFile != null)
			{
				_logFile.Log(message);
			}
		}
	}
}
