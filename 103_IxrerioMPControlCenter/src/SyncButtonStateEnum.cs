namespace Ixrerio.MP.ControlCenter
{
    /// <summary>
    /// Success is zero, so a default value reads as success.
    /// </summary>
    public enum SyncButtonStateEnum
    {
        Success = 0,
        Syncing = 1,
        Failure = 2,
        NoConnection = 3,
        Aborted = 4,
        SilentSyncing = 5,
        // Named by 036 (SyncButton), which no version of the enum held; added at the end, no number moved.
        Mismatch = 6
    }
}
