/*
 * Messenger message about an estimate queue item whose task is slow or completed. It carries the
 * item as content and the state as a settable property.
 */
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Interfaces.Messages
{
  /// <summary>
  /// Slow is zero, so a default state value means Slow.
  /// </summary>
  public enum QueueTaskState
  {
    Slow = 0,
    Completed
  }

  public class ExtendedTaskMessage : TinyMessenger.GenericTinyMessage<IEstimateQueueItem>
  {
    public ExtendedTaskMessage(object sender,
      QueueTaskState taskState,
      IEstimateQueueItem item):base(sender, item)
    {
      TaskState = taskState;
    }

    public QueueTaskState TaskState { get; set; }
  }

}
