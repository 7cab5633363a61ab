/*
 * Holds shutdown state. SetShutdown records that a shutdown happened and why, and
 * GetShutdownExitCode turns that reason into an exit code equal to the enum's integer value, or 0
 * when none was recorded. IsShutdownExitCode maps an exit code back by scanning every enum value.
 */
using Core.Sys;

namespace Core.Data {
	public class ShutdownInfo {
		public bool ShuttingDown;
		public string Message;
		public bool MessageShown;
		public bool Restart = false;

		public bool Shutdown { get; private set; }
		public ShutdownReason ShutdownReason { get; private set; }

		public void Reset() {
			// ShutdownReason is left as it was; with Shutdown false, GetShutdownExitCode no longer
			// reads it.
			Shutdown = false;
			ShuttingDown = false;
			Message = null;
			MessageShown = false;
			Restart = false;
		}

		public void SetShutdown(ShutdownReason reason) {
			Shutdown = true;
			ShutdownReason = reason;
		}

		public int GetShutdownExitCode() {
			if (Shutdown) {
				return GetShutdownExitCode(ShutdownReason);
			}

			return 0;
		}

		public static bool IsShutdownExitCode(int exitCode, out ShutdownReason shutdownReason) {
			foreach (ShutdownReason iter in SysEnum<ShutdownReason>.GetValues(typeof (ShutdownReason))) {
				if (exitCode == (int) iter) {
					shutdownReason = iter;
					return true;
				}
			}

			// default value, hint to the caller that their test will need to be bounded with the bool check
			shutdownReason = ShutdownReason.NoLicenses; 
			return false;
		}

		public static int GetShutdownExitCode(ShutdownReason shutdownReason) {
			return (int)shutdownReason;
		}
	}
}
