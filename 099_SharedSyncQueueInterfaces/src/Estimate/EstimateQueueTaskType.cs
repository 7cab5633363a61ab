/*
 * Kinds of task an estimate queue item can hold; attachment and check-in tasks also have builder
 * methods that take their extra data.
 */
namespace Shared.SyncQueue.Interfaces.Estimate
{
    public enum EstimateQueueTaskType
    {
        SaveProjectQueueTask,
        AddAttachmentQueueTask,
        CheckInQueueTask,
        CompleteProjectQueueTask,
        SyncProjectQueueTask,
        CompleteProjectCreateFieldAssignmentTask,
        MissingImageCheckQueueTask,
        VerifyImageUploadQueueTask,
        AddAttachmentAWSQueueTask,
        MissingVideoCheckQueueTask,
        VerifyVideoUploadQueueTask
    }
}
