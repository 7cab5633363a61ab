/*
 * Collects tasks for one estimate and turns them into a queue item. Callers set the write-only
 * operations object and estimate key, which cannot be read back through this interface. They then
 * add tasks of several kinds, and call Build to get the resulting estimate queue item. Each add
 * method takes an optional wifi-only bypass flag that defaults to false.
 */
using Core.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using VALDANOR.Forms.Busi.FormActions;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueTaskBuilder
  {
    IXm8EstimateOperations Xm8Operations { set; }

    EstimateKeyPlus EstKey { set; }

    /// <summary>
    /// Adds a task object that already exists, instead of creating one from a type.
    /// </summary>
    void AddExistingTask(IEstimateQueueTask task);
    
    void AddTask(EstimateQueueTaskType type, bool bypassWifiOnly = false);

    /// <summary>
    /// Variant that carries a payload already serialized to a string.
    /// </summary>
    void AddTask(EstimateQueueTaskType type,
                 string serializedPayload,
                 bool bypassWifiOnly = false);

    void AddAttachmentTask(string attachmentGuid, AttachmentTypeEnum attachmentType, bool bypassWifiOnly = false);

    /// <summary>
    /// Attachment task variant for the AWS path; it takes the same arguments as AddAttachmentTask.
    /// </summary>
    void AddAttachmentAWSQueueTask(string attachmentGuid, 
                                   AttachmentTypeEnum attachmentType,
                                   bool bypassWifiOnly = false);

    void AddCheckinTask(bool retainProjectStatus, bool bypassWifiOnly = false);

    void AddFormActionTask(APIFormAction formAction, bool bypassWifiOnly = false);

    /// <summary>
    /// Form action variant that takes an attachment GUID, an explicit task type and a serialized
    /// payload instead of a form action object.
    /// </summary>
    void AddFormActionTask(string attachmentGuid,
                           EstimateQueueTaskType type, 
                           string serializedPayload, 
                           bool bypassWifiOnly = false);

    IEstimateQueueItem Build();
  }
}
