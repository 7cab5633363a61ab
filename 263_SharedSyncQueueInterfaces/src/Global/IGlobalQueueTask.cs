using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.Global
{
  /// <summary>
  /// A task of the global queue (downloads, checkouts, notifications): a basic queue task that also
  /// says which kind of global task it is. Written from its implementers in Shared.SyncQueue
  /// (CheckoutProjectQueueItem, DownloadThumbnailQueueItem, SuperItemsQueueItem and the like).
  /// </summary>
  public interface IGlobalQueueTask : IBasicQueueTask, IGlobalQueueTaskData
  {
  }
}
