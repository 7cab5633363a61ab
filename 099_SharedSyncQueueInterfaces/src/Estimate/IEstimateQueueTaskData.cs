/*
 * Shared data of estimate tasks: project GUID, task type, Wi-Fi-only bypass flag and owner, with
 * equality defined over this data.
 */
using System;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.Estimate
{
    public interface IEstimateQueueTaskData : IQueueTaskOwner, IEquatable<IEstimateQueueTaskData>
    {
        string ProjectGUID { get; set; }
        EstimateQueueTaskType Type { get; }
        bool BypassWifiOnly { get; set; }
    }
}
