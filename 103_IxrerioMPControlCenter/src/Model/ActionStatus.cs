/*
 * Sync-related states, with None as zero, then syncing, pending upload or download, and deleting.
 */
namespace Ixrerio.MP.ControlCenter.Model
{
    public enum ActionStatus
    {
        None = 0,
        Syncing = 1,
        PendingUpload = 2,
        PendingDownload = 3,
        Deleting = 4
    }
}
