namespace Ixrerio.App.FieldApp
{
	using System.Collections.Generic;

	using Shared.SyncQueue;
	using Shared.SyncQueue.Interfaces.CRUD;

	using Ixrerio.Interface.ITables;

	/// <summary>
	/// Custom ITables extensions for priceListFilter.
	/// </summary>
	public class PriceListFilterExtensions : IPriceListFilterExtensions
	{
		private readonly List<string> _exclusions = new List<string>();

		public void OnAfterAdd(string plFilterCode)
		{
			if (_exclusions.Contains(plFilterCode))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueuePriceListFilter(CRUDQueueOperation.Add, plFilterCode);
		}

		public void OnAfterUpdate(string newCode, string oldCode)
		{
			if (_exclusions.Contains(newCode))
			{
				return;
			}

			// We'll treat this as an Update operation
			if (newCode == oldCode)
			{
				CRUDTaskEnqueuer.EnqueuePriceListFilter(CRUDQueueOperation.Update, newCode);
			}
			else
			{
				CRUDTaskEnqueuer.EnqueuePriceListFilter(CRUDQueueOperation.Delete, oldCode);
				CRUDTaskEnqueuer.EnqueuePriceListFilter(CRUDQueueOperation.Add, newCode);
			}
		}

		public void OnAfterDelete(string plFilterCode)
		{
			if (_exclusions.Contains(plFilterCode))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueuePriceListFilter(CRUDQueueOperation.Delete, plFilterCode);
		}

		public void AddExclusion(string newCode)
		{
			_exclusions.Add(newCode);
		}

		public void RemoveExclusion(string newCode)
		{
			_exclusions.Remove(newCode);
		}
	}
}
