/*
 * Estimate queue item for a project check-in: the base item keyed by the project identifier, plus
 * a flag saying whether project status is retained.
 */
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Estimate
{
    public class CheckInQueueItem : EstimateQueueItem, IEstimateCheckinTaskData
    {
        public bool RetainProjectStatus { get; set; }

        public CheckInQueueItem(string projectGuid) : base(projectGuid)
        {
        }
    }
}
