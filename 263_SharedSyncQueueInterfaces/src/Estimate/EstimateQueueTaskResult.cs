/*
 * Holds what an estimate task's Process call returns: the outcome kind and, when present, the
 * exception behind it.
 */
using System;
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Interfaces.Estimate
{
	public class EstimateQueueTaskResult
	{
		public EstimateQueueBridgeResult Type { get; set; }
        public Exception InnerException { get; set; }
	}
}
