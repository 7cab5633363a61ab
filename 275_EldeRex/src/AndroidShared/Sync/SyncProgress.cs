/*
 * Immutable progress report for a sync run, carrying the operation, the profile code it concerns
 * and a float percent.
 */
namespace EldeRex.AndroidShared.Sync
{
    public class SyncProgress
    {
        public readonly SyncOperation Operation;

        public readonly string ProfileCode;

        public readonly float Percent;

        public SyncProgress(SyncOperation operation, string profileCode, float percent)
        {
            this.Operation = operation;
            this.ProfileCode = profileCode;
            this.Percent = percent;
        }
    }
}
