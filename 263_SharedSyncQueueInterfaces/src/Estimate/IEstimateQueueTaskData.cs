/*
 * Data shared by every estimate task: owner details, estimate key, task type and the wifi-only
 * bypass flag. Tasks can also be compared for equality.
 */
using System;
using Shared.SyncQueue.Interfaces.Shared;

using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueTaskData : IQueueTaskOwner, IEquatable<IEstimateQueueTaskData>
  {
    EstimateKeyPlus EstKey { get; set; }

    EstimateQueueTaskType Type { get; }

    bool BypassWifiOnly { get; set; }
  }
}
