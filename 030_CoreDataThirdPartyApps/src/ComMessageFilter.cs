using System;
using System.Runtime.InteropServices;

namespace Core.Data.ThirdPartyApps
{
    /// <summary>
    /// Registered as the process's COM message filter so that outgoing calls the server rejects as
    /// busy are retried for a while instead of failing at once.
    /// </summary>
    public class ComMessageFilter : IOleMessageFilter
    {

		/// <summary>
		/// Initialized from a const, so the order of the two fields does not matter: 30000 ms gives
		/// 300,000,000 ticks at 10,000 ticks per millisecond.
		/// </summary>
		public static long NumberOfTicksToAllowRetry = TimeSpan.FromMilliseconds(NumberOfMSToAllowRetry).Ticks;

		private const int NumberOfMSToAllowRetry = 30000;

		[DllImport("Ole32.dll")]
		private static extern int CoRegisterMessageFilter(IOleMessageFilter newfilter, out IOleMessageFilter oldfilter);

		/// <summary>
		/// call from application startup
		/// </summary>
		public static void Register()
		{
			var newFilter = new ComMessageFilter();
			IOleMessageFilter oldFilter;
			// The previous filter is discarded, so Revoke puts back no filter at all rather than
			// the one that was there before.
			CoRegisterMessageFilter(newFilter, out oldFilter);		// register it
		}

		/// <summary>
		/// call from application shutdown
		/// </summary>
		public static void Revoke()
		{
			IOleMessageFilter oldFilter;
			CoRegisterMessageFilter(null, out oldFilter);			// unregister it
		}

		// IOleMessageFilter functions

		int IOleMessageFilter.HandleInComingCall(int dwCallType,
							 IntPtr hTaskCaller,
							 int dwTickCount,
							 IntPtr lpInterfaceInfo)
		{
			return (int)Sys.MSGCALLSTAT.MSGCALLSTAT_ACCEPT;
		}

		int IOleMessageFilter.RetryRejectedCall(IntPtr hTaskCallee,
									  int dwTickCount,
									  int dwRejectType)
		{
			// Only a retry-later rejection is retried; dwTickCount counts the ms since the call
			// began, so retries stop once 30000 ms have passed.
			if (dwRejectType == 2) // SERVERCALL_RETRYLATER
			{
				// check time could mean something was wrong with call
				if (dwTickCount > NumberOfMSToAllowRetry)
					return -1;
				// Retry the thread call immediately if return >=0 & 
				// <100.
				return 99;
			}
			// Too busy; cancel call.
			return -1;
		}

		int IOleMessageFilter.MessagePending(IntPtr hTaskCallee,
									int dwTickCount,
									int dwPendingType)
		{
			//Return the flag PENDINGMSG_WAITDEFPROCESS.
			return (int)Sys.PENDINGMSG.PENDINGMSG_WAITDEFPROCESS;
		}
    }
}
