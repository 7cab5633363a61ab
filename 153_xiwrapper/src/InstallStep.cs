/*
 * Holds one version's install settings and the outcome of installing it. SetFailure records the
 * reason and log file together, and disposing the step also disposes its VersionControl, doing the
 * work at most once.
 */
using System;
using Core.Data;

namespace xiwrapper
{
	internal class InstallStep :IDisposable
	{
		private bool _disposed;

		internal InstallVersion Version;
		internal bool Configure;
		internal VersionControl Control;

		internal bool Failed { get; private set; }
		internal string Reason { get; private set; }
		internal string LogFile { get; private set; }

		internal void SetFailure(string reason, string logFile)
		{ Failed = true; Reason = reason; LogFile = logFile; }

		~InstallStep()
		{ Dispose(false); }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			if (disposing) {
				if (Control != null)
					Control.Dispose();
			}

			_disposed = true;
		}
	}
}
