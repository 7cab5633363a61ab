/*
 * Static helpers that each build one AnalyticsEvent under the Queue category, attach string
 * parameters and log it. Booleans are added as "True" or "False" through bool.ToString(). For
 * example, EnqueuedItem(QueueItem.SuperItemsDownload) adds "Queue Item Type: " = "Super Items
 * Download" and "Is from database: " = "False".
 */
using System;

namespace Shared.Logging
{
	public static class QueueLogger
	{
		private const string QueueItemType = "Queue Item Type: ";
		private const string Succeeeded = "Succeeeded";
		private const string FromDatabase = "Is from database: ";

		public static void EnqueuedItem(QueueItem queueItem, bool isFromDatabase = false)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Queue, Logging.Queue.EnqueueItem);
			evt.AddParameter(QueueItemType, queueItem.Value);
			evt.AddParameter(FromDatabase, isFromDatabase.ToString());
			evt.Log();
		}

		public static void StartedProcessing(QueueItem queueItem)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Queue, Logging.Queue.ProcessItem, true);
			evt.AddParameter(QueueItemType, queueItem.Value);
			evt.Log();
		}

		/// <summary>
		/// Uses the same type, detail and true flag as StartedProcessing, but ends with EndLog
		/// rather than Log.
		/// </summary>
		public static void FinishedProcessing(QueueItem queueItem, bool isSuccess)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Queue, Logging.Queue.ProcessItem, true);
			evt.AddParameter(QueueItemType, queueItem.Value);
			evt.AddParameter(Succeeeded, isSuccess.ToString());
			evt.EndLog();
		}

		public static void InsertedToDatabase(string itemType)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Queue, Logging.Queue.InsertItemToDatabase);
			evt.AddParameter(QueueItemType, itemType);
			evt.Log();
		}

		public static void DeletedFromDatabase(string itemType)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Queue, Logging.Queue.DeleteItemFromDatabase);
			evt.AddParameter(QueueItemType, itemType);
			evt.Log();
		}
	}
}
