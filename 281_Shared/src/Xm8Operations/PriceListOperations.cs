/*
 * Checks for and adds price list records in the state's price list table. The existence check
 * counts rows that match the key's filter, limited to the state's price list profiles. The add
 * runs on a background task and falls back to a count when the add reports failure.
 */
using Ixrerio.Interface.ITables;
using System;
using System.Threading.Tasks;
using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class PriceListOperations : IPriceListOperations
    {
        public bool ExistsInDatabase(IXm8State xm8State, PriceListKey key)
        {
            PriceListFilter priceListFilter = key.ToFilter() as PriceListFilter;

            // The profiles set here overwrite whatever the key's filter carried, so matches are
            // limited to the state's price list profiles.
            priceListFilter.Profiles = xm8State.GetPriceListProfiles(false);
            
            return xm8State.Xm8Tables.PriceList.Count(priceListFilter, 1) > 0;
        }

        public Task<bool> AddToDatabaseAsync(IXm8State xm8State, PriceListData data)
        {
            // Turns the table's callback-based AddAsync and CountAsync into a single Task the
            // caller can await.
            var completionSource = new TaskCompletionSource<bool>();

            Task.Run(() =>
            {
                try
                {
                    var priceListTable = xm8State.Xm8Tables.PriceList;

                    priceListTable.AddAsync(data, (result) =>
                    {
                        if (result)
                        {
                            completionSource.SetResult(true);
                        }
                        else
                        {
                            try
                            {
                                // A failed add still yields true when a matching record exists,
                                // for example one stored earlier.
                                priceListTable.CountAsync(data.ToFilter() as PriceListFilter, 1, (count) =>
                                {
                                    completionSource.SetResult(count > 0);
                                });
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

            // The task completes when the add callback, or the follow-up count, sets the
            // result, or when either call throws; if no callback is ever made and nothing is
            // thrown, the task never completes.
            return completionSource.Task;
        }
    }
}
