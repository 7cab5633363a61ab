/*
 * Holds at most one InProcLogger: Open replaces any current logger with a new one, WriteLog
 * forwards messages tagged with ApplicationData.OSUser, and Close shuts the logger and clears it.
 * WriteLog and Close do nothing while no logger is open.
 */
using System;

namespace Core.Data {
	public class InProcLog {
		private InProcLogger _logger;

		~InProcLog() {
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
		}

		/// <summary>
		/// Only an explicit Dispose closes the logger; the finalizer passes false and leaves it
		/// alone.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				Close();
			}
		}

		public String Filename {
			get { return _logger.Filename;}
		}

		public void Open(String filename, String additionalFolder, String additionalPath, TimeSpan maxAge) {
			if (_logger != null) {
				Close();
			}

			_logger = new InProcLogger(filename, additionalFolder, additionalPath, maxAge) {
				AllowFormatting = false
			};
		}

		public void WriteLog(LogLevel level, String msg) {
			if (_logger == null) {
				return;
			}

			_logger.WriteLog(level, ApplicationData.OSUser, msg, null);
		}

		public void Close() {
			if (_logger == null) {
				return;
			}

			_logger.Close();
			_logger = null;
		}
	}
}
