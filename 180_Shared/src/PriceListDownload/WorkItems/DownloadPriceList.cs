/*
 * Download step that fetches a price list document and adds it to the local price list store; it
 * is skipped when the store already holds the price list for the state and key. The fetched bytes
 * are loaded into a PLDoc, converted for the state's instance and saved. A failed load, conversion
 * or save returns null, which the processor turns into a failed download.
 */
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables.Extensions;

namespace Shared.PriceListDownload.WorkItems
{
    public class DownloadPriceList : IPriceListDownloadWorkItem
    {
        private IPriceListOperations _priceListOperations;

        public DownloadPriceList(IPriceListOperations priceListOperations)
        {
            _priceListOperations = priceListOperations;
        }

        public bool ShouldPerformWorkItem(PriceListDownloadData downloadData)
        {
            return !_priceListOperations.ExistsInDatabase(downloadData.Xm8State, downloadData.PLKey);
        }

        public async Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            byte[] priceListResponse = null;
            // Failed tries of both kinds share one count: one timeout followed by two empty
            // responses reaches 3 and gives up.
            int tryCount = 0;
            // Async timeouts and empty responses are retried: three failed tries give up with Unknown,
            // and other errors pass straight through.
            do
            {
                try
                {
                    // Cancellation is checked only at the top of each try. The five-second wait
                    // between tries blocks the thread and does not watch the token.
                    cancellationToken.ThrowIfCancellationRequested();
                    priceListResponse = await DownloadPriceListAsync(downloadData);
                    if (priceListResponse == null && ++tryCount >= 3)
                    {
                        throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown);
                    }
                }
                catch (NetworkTaskException ex) when (ex.Error == NetworkTaskException.ErrorType.AsyncTaskTimeout)
                {
                    // if AsyncTaskTimeout retry.
                    if (++tryCount >= 3)
                    {
                        throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown);
                    }

                    // wait before retrying
                    Thread.Sleep(5 * 1000);
                }
            } while (priceListResponse == null);

            cancellationToken.ThrowIfCancellationRequested();

            PLDoc pl = new PLDoc();
            if (pl.Load(priceListResponse) == false)
            {
                return null;
            }

            // Xm8State must be set here, because its Instance is read without a null check.
            var plData = pl.ToData(downloadData.Xm8State.Instance);
            if (plData == null)
            {
                return null;
            }

            return await _priceListOperations.AddToDatabaseAsync(downloadData.Xm8State, plData) ? downloadData : null;
        }

        private async Task<byte[]> DownloadPriceListAsync(PriceListDownloadData downloadData)
        {
            // Sends the price list name and culture, the profile and the state's culture code.
            var priceListResponse = await NetworkApi.Resolve<IPriceListApi>()
                                                    .Execute((api) => api.GetPriceList(downloadData.PLKey?.Name, downloadData.PLKey?.Culture, downloadData.Profile, downloadData?.Xm8State?.CultureCode));

            // Null bytes make the loop ask again, counting a try.
            return priceListResponse.PLBytes;
        }
    }
}
