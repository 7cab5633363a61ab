/*
 * Reports that this build is not a desktop one.
 */
namespace Shared.SyncQueue
{
	internal static class MobileSpecific
	{
		internal static bool IsDesktop
		{
			get { return false; }
		}
	}
}
