/*
 * Outcomes an estimate queue task can return, from plain success or failure to actions on the
 * estimate's other tasks.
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
