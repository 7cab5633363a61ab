
/*
 * Declares the version-one queue enumerations: internal add, update and delete operations and
 * public task kinds with fixed numeric values.
 */
namespace Shared.SyncQueue.Migration.V1
{
    internal enum QueueOperationsV1 { None, Add, Update, Delete };


    #region Task Model Enumerations

    public enum QueueTaskTypeV1
    {
        /// <summary>
        /// Unknown is -1, outside the zero-based numbers of the named task kinds.
        /// </summary>
        Unknown = -1,
        CheckOutEstimate = 0,
        SaveProjectQueueTask = 1,
        AddAttachmentQueueTask = 2,
        CheckInQueueTask = 3,
        CompleteProjectQueueTask = 4,
        SyncProjectQueueTask = 5,
        DownloadProjectThumbnail = 6,
        Macro = 7,
        CompleteProjectCreateFieldAssignmentTask = 8,
    }

    #endregion
}
