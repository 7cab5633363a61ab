/*
 * Sync-before-uninstall outcomes; the zero default is Success.
 */
namespace Ixrerio.MP.Proj.Model
{
    public enum SyncBeforeUninstallResult
    {
        Success,
        LostInternetConnection,
        Aborted,
        Deauthenticated,
        SuccessBackedUpLocally
    }
}
