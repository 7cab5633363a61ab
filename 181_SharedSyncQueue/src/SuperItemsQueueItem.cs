/*
 * Refreshes super items for a country through the ISuperItemRepository at most once per seven-day
 * window. Process checks the LastSyncedSuperItems preference, fetches only when it is older than
 * seven days, and records the current local time only after a successful fetch. A failed fetch
 * returns Retry and leaves the timestamp unchanged. When the window hasn't expired, the task does
 * nothing and reports Success.
 */
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.ItemSearch.SuperItems;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using System;
using System.Threading.Tasks;

namespace Shared.SyncQueue
{
	public class SuperItemsQueueItem : IGlobalQueueTask
	{
		const double FetchTimerInDays = 7;

		const string TaskIdentifier = "SuperItemsQueueItem";

		public string CountryCode { get; set; }

        public GlobalQueueTaskType Type => GlobalQueueTaskType.SuperItemsDownload;

		/// <summary>
		/// Fixed for all instances, so GlobalQueue drops any new one while another is queued or
		/// running.
		/// </summary>
		public string Identifier => TaskIdentifier;

		public int InstanceId { get; set; }

		public string UserCode { get; set; }

		public long UserXid { get; set; }

		public async Task<BasicQueueTaskResponse> Process()
		{
			QueueLogger.StartedProcessing(QueueItem.SuperItemsDownload);
			bool success = true;

			if (IsFetchTimerExpired())
			{
				success = await ResolveFetchTask();

				if (success)
				{
                    SetLastSynced(DateTime.Now);
				}
			}

			var response = new BasicQueueTaskResponse
			{
				Response = success ? BasicQueueResponse.Success : BasicQueueResponse.Retry
			};

			QueueLogger.FinishedProcessing(QueueItem.SuperItemsDownload, success);
			return response;
		}

		Task<bool> ResolveFetchTask()
		{
			ISuperItemRepository repository = IoCContainer.Instance.Resolve<ISuperItemRepository>();
			return repository.FetchSuperItems(this.CountryCode);
		}

		bool IsFetchTimerExpired()
		{
			IPreferences prefs = FactoryManager.PreferenceFactory.Create();
			TimeSpan diff = DateTime.Now.Subtract(prefs.LastSyncedSuperItems);

			// The comparison is strictly greater. After exactly 7 days nothing is fetched, and at
			// 7.5 days a fetch runs.
			return diff.TotalDays > FetchTimerInDays;
		}

        void SetLastSynced(DateTime dateTime)
        {
			IPreferences prefs = FactoryManager.PreferenceFactory.Create();
            prefs.LastSyncedSuperItems = dateTime;
        }
    }
}
