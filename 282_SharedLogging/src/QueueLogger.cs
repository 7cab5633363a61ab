/*
 * Logs queue activity under the Queue category. Enqueues and database inserts and deletes are
 * single events. Item processing is an interval that StartedProcessing opens and
 * FinishedProcessing closes with a success flag. Every event records the item type under one
 * shared key.
 */
using System;
using Sketch;
namespace Shared.Logging
{
	public static class QueueLogger
	{
		#region Constants
		/// <summary>
		/// Two of these keys end in a colon and a space, and that text is part of the key itself.
		/// </summary>
		const string QueueItemType = "Queue Item Type: ";
		const string Succeeeded = "Succeeeded";
		const string FromDatabase = "Is from database: ";
		#endregion

		#region Public Methods
		public static void EnqueuedItem(QueueItem queueItem, bool isFromDatabase = false)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Queue, Queue.EnqueueItem, isInterval: false);
			analyticsEvent.AddParameter(QueueItemType, queueItem.Value);
			analyticsEvent.AddParameter(FromDatabase, isFromDatabase.ToString());
			analyticsEvent.Log();
		}

		public static void StartedProcessing(QueueItem queueItem)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Queue, Queue.ProcessItem, isInterval: true);
			analyticsEvent.AddParameter(QueueItemType, queueItem.Value);
			analyticsEvent.Log();
		}

		public static void FinishedProcessing(QueueItem queueItem, bool isSuccess)
		{
			// The end event adds the item type again because it is a new object that carries none
			// of the start event's parameters.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Queue, Queue.ProcessItem, isInterval: true);
			analyticsEvent.AddParameter(QueueItemType, queueItem.Value);
			analyticsEvent.AddParameter(Succeeeded, isSuccess.ToString());
			analyticsEvent.EndLog();
		}

		/// <summary>
		/// Takes the item type as a plain string rather than a QueueItem, yet logs it under the
		/// same key as the other methods.
		/// </summary>
		public static void InsertedToDatabase(string itemType)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Queue, Queue.InsertItemToDatabase, isInterval: false);
			analyticsEvent.AddParameter(QueueItemType, itemType);
			analyticsEvent.Log();
		}

		public static void DeletedFromDatabase(string itemType)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Queue, Queue.DeleteItemFromDatabase, isInterval: false);
			analyticsEvent.AddParameter(QueueItemType, itemType);
			analyticsEvent.Log();
		}
		#endregion
	}
}
