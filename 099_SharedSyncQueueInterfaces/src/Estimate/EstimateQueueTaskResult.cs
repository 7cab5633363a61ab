/*
 * Pairs an estimate bridge outcome with the exception behind it, if any.
 */
using System;

namespace Shared.SyncQueue.Interfaces.Estimate
{
    public class EstimateQueueTaskResult
    {
        public EstimateQueueBridgeResult Type { get; set; }
        public Exception InnerException { get; set; }
    }
}
