/*
 * Kinds of global queue task, reported through IGlobalQueueTaskData.Type.
 */
namespace Shared.SyncQueue.Interfaces.Global
{
    public enum GlobalQueueTaskType
    {
        DownloadThumbnail,
        CheckoutProject,
        NotificationStatusChange,
        SupplementalCorrectionCheckout,
        DownloadVideoThumbnails,
        SuperItemsDownload
    }
}
