/*
 * Identifies the attachment, by GUID and type, an attachment task handles.
 */
using Core.Data;

namespace Shared.SyncQueue.Interfaces.Estimate
{
    public interface IEstimateQueueTaskAttachmentData
    {
        string AttachmentGUID { get; set; }
        AttachmentTypeEnum AttachmentType { get; set; }
    }
}
