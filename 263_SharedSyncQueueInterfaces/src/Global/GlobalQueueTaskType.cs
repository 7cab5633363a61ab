namespace Shared.SyncQueue.Interfaces.Global
{
  /// <summary>
  /// DownloadThumbnail is pinned to zero. Add new types at the end.
  /// </summary>
  public enum GlobalQueueTaskType
  {
    DownloadThumbnail = 0,
    CheckoutProject,
    NotificationStatusChange,
    SupplementalCorrectionCheckout,
    DownloadVideoThumbnails,
    SuperItemsDownload
  }
}
