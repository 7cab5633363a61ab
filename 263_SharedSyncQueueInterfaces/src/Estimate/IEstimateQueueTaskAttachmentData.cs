/*
 * Identifies the attachment, by GUID and type, that an estimate task handles.
 */
using Core.Data;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueTaskAttachmentData
  {
    string AttachmentGUID { get; }

    AttachmentTypeEnum AttachmentType { get; }
  }
}
