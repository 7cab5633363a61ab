/*
 * Groups an estimate's tasks under one Identifier, which success messages read as the project
 * GUID.
 */
using System.Collections.Generic;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.Estimate
{
    public interface IEstimateQueueItem : IQueueItem, IQueueTaskOwner
    {
        IEnumerable<IEstimateQueueTask> Tasks { get; set; }
        bool BypassWifiOnly { get; }
    }
}
