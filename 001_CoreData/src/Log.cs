/*
 * Static facade over one InProcLogger created in the static constructor. Every WriteLog overload
 * attaches ApplicationData.OSUser, and the overloads without a level use LogLevel.Message.
 */
using System;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.Data
{
    public static class Log
    {
        #region Private Static Fields

        private static readonly InProcLogger _logger;

        #endregion


        #region Constructors

        /// <summary>
        /// The logger is named after ApplicationData.Application and given a seven-day TimeSpan,
        /// cut to two days unless BuildType.Online is BuildOnline; the two nulls are passed on
        /// unchanged.
        /// </summary>
        static Log()
        {
	        string application = ApplicationData.Application.ToString();
	        TimeSpan remove = TimeSpan.FromDays(7);
	        if (BuildType.Online != BuildOnlineEnum.BuildOnline)
	        {
		        remove = TimeSpan.FromDays(2);
	        }
	        _logger = new InProcLogger(application, null, null, remove);
        }

        #endregion


        #region Public Static Properties

        public static ILoupeLogger LoupeLogger => _logger.LoupeLogger;

        #endregion


        #region Public Static Methods

        /// <summary>
        /// Passes null for the parameters when the caller supplies none.
        /// </summary>
        public static void WriteLog(string msg) { _logger.WriteLog(LogLevel.Message, ApplicationData.OSUser, msg, null); }

        public static void WriteLog(string msg, params object[] prms) { _logger.WriteLog(LogLevel.Message, ApplicationData.OSUser, msg, prms); }

        public static void WriteLog(LogLevel level, string msg) { _logger.WriteLog(level, ApplicationData.OSUser, msg, null); }

        public static void WriteLog(LogLevel level, string msg, params object[] prms) { _logger.WriteLog(level, ApplicationData.OSUser, msg, prms); }

        /// <summary>
        /// Returns whatever string the logger produces for the exception; e may be null.
        /// </summary>
        public static string LogException([CanBeNull] Exception e) { return _logger.LogException(e); }

        #endregion
    }
}
