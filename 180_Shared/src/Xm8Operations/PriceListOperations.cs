/*
 * Checks for and adds price list records in the Ixrerio price list table. The existence check is
 * limited to the price list profiles from the core tables, and the add reports its result through
 * a task that completes from a callback.
 */
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using System;
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
	public class PriceListOperations : global::Xm8Operations.IPriceListOperations
	{
		public bool ExistsInDatabase(IXm8State xm8State, PriceListKey key)
		{
			var filter = key.ToFilter() as PriceListFilter;
			filter.Profiles = xm8State.CoreTables.GetPriceListProfiles(false);
			// Counts at most one match, which is enough to tell whether a record exists.
			return xm8State.Xm8Tables.PriceList.Count(filter, 1) > 0;
		}

		public Task<bool> AddToDatabaseAsync(IXm8State xm8State, PriceListData data)
		{
			var completionSource = new TaskCompletionSource<bool>();
			var task = Task.Run(() =>
			{
				try
				{
					var priceListTable = xm8State.Xm8Tables.PriceList;
					priceListTable.AddAsync(data, result =>
					{
						if (result)
						{
							completionSource.SetResult(true);
						}
						else
						{
							try
							{
								// A failed add still gives true when a matching record already
								// exists.
								priceListTable.CountAsync(data.ToFilter() as PriceListFilter, maxCount: 1, recCountCallback: count => completionSource.SetResult(count > 0));
							}
							catch (Exception ex)
							{
								completionSource.TrySetException(ex);
							}
						}
					});
				}
				catch (Exception ex)
				{
					completionSource.TrySetException(ex);
				}
			});

			// The returned task completes from the add or count callback, or faults when either
			// call throws; not when Task.Run finishes.
			return completionSource.Task;
		}
	}
}
