/*
 * Exposes an IsDesktop flag that is constantly true in this code.
 */
namespace Shared.SyncQueue
{
    internal static class MobileSpecific
    {
        internal static bool IsDesktop => true;
    }
}
