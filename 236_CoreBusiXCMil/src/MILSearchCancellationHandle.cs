using Core.Sys.NoRes;

namespace Core.Busi.XCMil
{
	/// <summary>
	/// A state object that can be used to cancel possibly running DoMilSearch requests for the current thread
	/// </summary>
	public class MILSearchCancellationHandle
	{
		/// <summary>
		/// Only set and never read by the shown code.
		/// </summary>
		private object _handle;

		[CanBeNull]
		public object Handle
		{
			set { _handle = value; }
		}

		/// <summary>
		/// Flag set by the caller; the shown code never checks it.
		/// </summary>
		public bool IsCancelled { get; set; }
	}
}
