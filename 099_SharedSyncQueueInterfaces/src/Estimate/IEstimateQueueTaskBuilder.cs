/*
 * Collects estimate tasks for the project in ProjectGUID. Tasks are either added back from
 * existing task objects or created from a type, attachment data or check-in data. Build then turns
 * the collected tasks into one IEstimateQueueItem.
 */
using Core.Data;
using Xm8Operations;

namespace Shared.SyncQueue.Interfaces.Estimate
{
    public interface IEstimateQueueTaskBuilder
    {
        IXm8EstimateOperations Xm8Operations { get; set; }
        string ProjectGUID { get; set; }

        void AddExistingTask(IEstimateQueueTask task);
        void AddTask(EstimateQueueTaskType type, bool bypassWifiOnly = false);
        void AddAttachmentTask(string attachmentGuid, AttachmentTypeEnum attachmentType, bool bypassWifiOnly = false);
        void AddAttachmentAWSQueueTask(string attachmentGuid, AttachmentTypeEnum attachmentType, bool bypassWifiOnly = false);
        void AddCheckinTask(bool retainProjectStatus, bool bypassWifiOnly = false);

        IEstimateQueueItem Build();
    }
}
