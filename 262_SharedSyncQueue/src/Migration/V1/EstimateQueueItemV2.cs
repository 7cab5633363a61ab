/*
 * Carries one estimate task in the newer task shape, filled from a legacy item before it is handed
 * to the queue saver.
 */
using Shared.SyncQueue.Interfaces.Estimate;
using Ixrerio.Interface.ITables;
using Core.Data;

namespace Shared.SyncQueue.Migration.V1
{
    [Preserve(AllMembers = true)]
    class EstimateQueueItemV2 : IEstimateQueueTaskData
    {
        #region IEstimateQueueTaskAttachmentData implementation

        public string AttachmentGUID { get; set; }

        public AttachmentTypeEnum AttachmentType { get; set; }

        #endregion

        #region IEstimateQueueTaskData implementation

        public EstimateKeyPlus EstKey { get; set; }

        public EstimateQueueTaskType Type { get; set; }

        #endregion

        #region IEstimateQueueTaskOwner implementation

        public int InstanceId { get; set; }

        public string UserCode { get; set; }

        public long UserXid { get; set; }

        #endregion

        /// <summary>
        /// The V1 migration never sets this, so migrated items keep false.
        /// </summary>
        public bool BypassWifiOnly { get; set; }

        /// <summary>
        /// Compares only Type, so two tasks for different estimates or users count as equal when
        /// their types match.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData task)
        {
            return Type == task.Type;
        }
    }
}
