/*
 * Plain V2 queue entry built by the V1 migration, holding project, attachment, user and instance
 * data behind the estimate task interfaces.
 */
using System;
using Core.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Migration.V1
{
    [Preserve(AllMembers = true)]
    internal class EstimateQueueItemV2 : IEstimateQueueTaskData, IQueueTaskOwner, IEstimateQueueTaskAttachmentData
    {
        public string ProjectCode { get; set; }

        public string AttachmentGUID { get; set; }

        public AttachmentTypeEnum AttachmentType { get; set; }

        public string ProjectGUID { get; set; }

        public string ProfileCode { get; set; }

        public EstimateQueueTaskType Type { get; set; }

        public int InstanceId { get; set; }

        public string UserCode { get; set; }

        public long UserXid { get; set; }

        public bool BypassWifiOnly { get; set;  }

        /// <summary>
        /// Compares only the task type, so two entries for different projects with the same Type
        /// count as equal here.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData task)
        {
            return this.Type == task.Type;
        }
    }
}
