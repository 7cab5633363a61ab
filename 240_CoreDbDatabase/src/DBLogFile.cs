/*
 * Writes database messages to a lazily opened in-process log. Under a lock, Log decides once
 * whether logging is on: it is on when forced, or when debug mode is initialised with database
 * logging enabled. Until debug mode is initialised, that decision is retried on every call. If
 * debug mode is initialised with database logging off, no log is ever opened and messages are
 * dropped.
 */
using System;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Db.Database
{
	public class DBLogFile
	{
		#region Properties
		public static bool ForceLogging
		{
			get
			{
				return _forceLogging;
			}
		}
		#endregion Properties

		#region Public functions

		readonly static object _lockObject = new object();
		static Core.Data.InProcLog _logFile;
		private static bool _forceLogging = false;

		public static bool _initialized = false;
		internal static void Log(string message)
		{
			lock (_lockObject)
			{
				if (!_initialized)
				{
					if (ForceLogging || Core.Data.DebugMode.IsInitialized)
					{
						if (ForceLogging || Core.Data.DebugMode.LogDatabase)
						{
							string folder = null;
							TimeSpan ts = new TimeSpan(7, 0, 0, 0);
							// Builds other than the online server log into a Database folder with
							// a two-day span instead of seven days.
							if (Core.Data.BuildType.Online != Core.Data.BuildOnlineEnum.OnlineServer)
							{
								folder = "Database";
								ts = new TimeSpan(2, 0, 0, 0);
							}
							_logFile = new Core.Data.InProcLog();
							_logFile.Open("Database.log", folder, null, ts);
						}
						_initialized = true;
					}
				}
			}
			if (_logFile != null)
			{
				_logFile.WriteLog(LogLevel.Message, message);
			}
		}
		#endregion Public functions
	}
}
