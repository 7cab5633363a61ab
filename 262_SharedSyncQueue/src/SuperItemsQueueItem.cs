/*
 * A global queue task that refreshes the super-items data for a country, but only when the data is
 * needed. It fetches when the last successful sync is more than seven days old, or when the stored
 * country code differs from CountryCode. Only after a successful fetch does it record the current
 * time and country in preferences. A failed fetch is reported to the queue as Halted.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;

namespace Shared.SyncQueue
{
	public class SuperItemsQueueItem : IGlobalQueueTask
	{

		/// <summary>
		/// The comparison is strict. A last sync 8 days ago triggers a fetch, while one exactly 7.0
		/// days ago does not.
		/// </summary>
		private const double FetchTimerInDays = 7;
		/// <summary>
		/// Every instance reports this same constant identifier.
		/// </summary>
		private const string TaskIdentifier = "SuperItemsQueueItem";

		public string CountryCode { get; set; }

		public GlobalQueueTaskType Type
		{
			get { return GlobalQueueTaskType.SuperItems; }
		}

		public string Identifier
		{
			get { return TaskIdentifier; }
		}

		public int InstanceId { get; set; }

		public string UserCode { get; set; }

		public long UserXid { get; set; }

		public async Task<BasicQueueTaskResponse> Process()
		{
			QueueLogger.StartedProcessing(QueueItem.SuperItemsDownload);

			// Starts as true so that a skipped fetch still counts as success.
			bool didSucceed = true;

			bool shouldFetch = IsFetchTimerExpired() || !IsSameCountryCode();
			if (shouldFetch)
			{
				didSucceed = await ResolveFetchTask();

				if (didSucceed)
				{
					// DateTime.Now is compared with this stored value in IsFetchTimerExpired, so
					// both use local time.
					SetLastSynced(DateTime.Now);
					SetLastCountryCode();
				}
			}

			var response = new BasicQueueTaskResponse
			{
				Response = didSucceed ? BasicQueueResponse.Success : BasicQueueResponse.Halted
			};

			QueueLogger.FinishedProcessing(QueueItem.SuperItemsDownload, didSucceed);

			return response;
		}

		private Task<bool> ResolveFetchTask()
		{
			return IoCContainer.Instance.Resolve<ItemSearch.SuperItems.ISuperItemRepository>().FetchSuperItems(this.CountryCode);
		}

		private bool IsFetchTimerExpired()
		{
			// Each helper creates its own preferences object from the factory instead of sharing
			// one.
			IPreferences preference = FactoryManager.PreferenceFactory.Create();
			TimeSpan difference = DateTime.Now.Subtract(preference.LastSyncedSuperItems);
			return difference.TotalDays > FetchTimerInDays;
		}

		private void SetLastSynced(DateTime dateTime)
		{
			IPreferences preference = FactoryManager.PreferenceFactory.Create();
			preference.LastSyncedSuperItems = dateTime;
		}

		private bool IsSameCountryCode()
		{
			IPreferences preference = FactoryManager.PreferenceFactory.Create();
			return CountryCode == preference.SuperItemsCountryCode;
		}

		private void SetLastCountryCode()
		{
			IPreferences preference = FactoryManager.PreferenceFactory.Create();
			preference.SuperItemsCountryCode = CountryCode;
		}
	}
}
