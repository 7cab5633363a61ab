/*
 * Holds an optional handle object together with a settable cancelled flag.
 */
using Core.Sys;

namespace Core.Busi
{
	public class MILSearchCancellationHandle
	{
		[CanBeNull]
		public object Handle { get; set; }
		public bool IsCancelled { get; set; }
	}
}
