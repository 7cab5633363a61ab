/*
 * Mutable per-item counters and result history, updated by the queue processor after each handled
 * outcome.
 */
using System.Collections.Generic;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using Shared.SyncQueue.Interfaces.Data;

namespace Shared.SyncQueue.QueueProcessor 
{
	public class QueueProcessorItemStatistics
		: IQueueProcessorItemStatistics
	{
		/// <summary>
		/// Results exposes this list itself, not a copy, so later AddResult calls show up to anyone
		/// enumerating it.
		/// </summary>
		List<ProcessItemResult> _results = new List<ProcessItemResult>();

		public int SuccessCount { get; set; }
		public int FailedCount { get; set; }
		public int AttemptsCount { get; set; }
		public bool Failed { get; set; }
		public IEnumerable<ProcessItemResult> Results { get { return _results; } }
		public int RetryDelay { get; set; }

		public void AddResult(ProcessItemResult result)
		{
			_results.Add(result);
		}
	}
}
