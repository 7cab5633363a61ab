/*
 * Outcomes an estimate task can report, ranging from plain success to pausing, stopping or
 * re-enqueuing the estimate.
 */
namespace Shared.SyncQueue.Interfaces.Estimate
{
    public enum EstimateQueueBridgeResult
    {
        Success,
        Failed,
        RetryItem,
        StopProcessingEstimate,
        DeleteAttachmentTask,
        SaveAndReenqueue,
        DeleteNonAttachmentTasks,
        PauseEstimate
    }
}
