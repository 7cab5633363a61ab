/*
 * Immutable pairing of a sync operation with the ProfileSyncTask result it produced, set only
 * through the constructor.
 */
using Shared.SyncData;

namespace EldeRex.AndroidShared.Sync
{
    public class SyncResult
    {
        public readonly SyncOperation Operation;

        public readonly ProfileSyncTask.ProfileSyncResult Result;

        public SyncResult(SyncOperation operation, ProfileSyncTask.ProfileSyncResult result)
        {
            Operation = operation;
            Result = result;
        }
    }
}
