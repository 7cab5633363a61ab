using System;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Static class that acts as our logger infrastructure.
	/// </summary>
	public static class Log
	{
		private static readonly InProcLogger _logger;

		/// <summary>
		/// Initialize the Log Static class.
		/// </summary>
		static Log()
		{

			string appId = ApplicationData.Application.ToString();
			// Log files rotate every seven days, or every two days for Online builds.
			TimeSpan frequency = new TimeSpan(7, 0, 0, 0);
			if (Convert.ToInt32(BuildType.Online) != 0)
			{
				frequency = new TimeSpan(2, 0, 0, 0);
			}

			// Use the default naming
			_logger = new InProcLogger(appId, null, null, frequency);
		}

		/// <summary>
		/// Property that returns the filename that is currently logging to..
		/// </summary>
		public static string Filename
		{
			get { return _logger.Filename; }
		}

		/// <summary>
		/// The Loupe logger that the programs set at start (DatabaseMaintenance, DataMigrationTool); with LogToLoupe
		/// on, every message and exception is also written to it.
		/// </summary>
		public static ILoupeLogger LoupeLogger
		{
			get { return _logger.LoupeLogger; }
			set { _logger.LoupeLogger = value; }
		}

		public static bool LogToLoupe
		{
			get { return _logger.LogToLoupe; }
			set { _logger.LogToLoupe = value; }
		}

		/// <summary>
		/// Closes the current log file.
		/// </summary>
		public static void Close()
		{
			_logger.Close();			
		}

		/// <summary>
		/// Writes a message to the log.
		/// </summary>
		/// <param name="msg">String containing a message to be written to the log</param>
		public static void WriteLog(string msg)
		{
			// Always log at message level for this method
			_logger.WriteLog(LogLevel.Message, ApplicationData.OSUser, msg, null);
		}

		/// <summary>
		/// Writes a log message to the log
		/// </summary>
		/// <param name="msg">String format for a message to be written to the log</param>
		/// <param name="prms">Outputs from Format string are dumped to the log file.</param>
		public static void WriteLog(string msg, params object[] prms)
		{
			// Always log at message level for this method
			_logger.WriteLog(LogLevel.Message, ApplicationData.OSUser, msg, prms);
		}

		/// <summary>
		/// Writes a messages to the log
		/// </summary>
		/// <param name="level">LogLevel Enumeration defining the tracing level.</param>
		/// <param name="msg">String containing a message to be written to the log</param>
		public static void WriteLog(LogLevel level, string msg)
		{
			_logger.WriteLog(level, ApplicationData.OSUser, msg, null);
		}

		/// <summary>
		/// Writes a message to the log
		/// </summary>
		/// <param name="level">LogLevel Enumeration defining the tracing level.</param>
		/// <param name="msg">String format for a message to be written to the log</param>
		/// <param name="prms">Outputs from Format string are dumped to the log file.</param>
		public static void WriteLog(LogLevel level, string msg, params object[] prms)
		{
			_logger.WriteLog(level, ApplicationData.OSUser, msg, prms);
		}

		/// <summary>
		/// Sets the level below which messages are no longer written.
		/// </summary>
		public static void SetLogLevel(LogLevel level)
		{
			_logger.SetLogLevel(level);
		}

		/// <summary>
		/// Restores the application's log level after SetLogLevel.
		/// </summary>
		public static void RevertLogLevelToConstructed()
		{
			_logger.RevertLogLevelToConstructed();
		}

		/// <summary>
		/// Log's the detailed information of an exception
		/// </summary>
		/// <param name="e"> Exception to be processed</param>
		/// <example>try {...} catch(Exception e) { Log.LogException(e); }</example>
		public static string LogException([CanBeNull] Exception e)
		{
			return _logger.LogException(e);
		}
	}
}
