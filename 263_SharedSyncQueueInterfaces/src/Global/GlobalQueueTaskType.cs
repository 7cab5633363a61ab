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
    SuperItemsDownload,
    // Named by 281 (Shared's NotificationQueueHandler, waiting on the notification-status tasks it queues) for a member this enum holds under another name; added at the end as the same number, no number moved.
    UpdateEmailNotification = NotificationStatusChange,
    // Named by 103 (Ixrerio.MP.ControlCenter: the cloud list's syncing rows), which no version of the enum held; added at the end, no number moved.
    CreateAssignmentTask = SuperItemsDownload + 1
  }
}
