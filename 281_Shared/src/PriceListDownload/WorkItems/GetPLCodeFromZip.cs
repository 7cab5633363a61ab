/*
 * A work item that resolves a price list code from a country and postal code. It runs only when
 * both values are non-empty. It asks the price list API for the matching info, using the profile
 * as well. It then replaces PLKey with a key made from the current instance and the returned code,
 * leaving the culture null.
 */
using System.Threading;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload.WorkItems
{
    public class GetPLCodeFromZip : IPriceListDownloadWorkItem
    {
        public bool ShouldPerformWorkItem(PriceListDownloadData downloadData)
        {
            return (!string.IsNullOrEmpty(downloadData.PriceListCountry) &&
                    !string.IsNullOrEmpty(downloadData.PriceListPostalCode));
        }

        public async Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            // Cancellation is checked only before the request. The request itself receives no
            // token.
            cancellationToken.ThrowIfCancellationRequested();

            var result = await GetPriceListInfoAsync(downloadData);

            // Any earlier PLKey is overwritten. The null culture is what later items see as
            // PLKey.Culture.
            downloadData.PLKey = new PriceListKey(downloadData.Xm8State.Instance, result.Code, null);

            return downloadData;
        }
        
        private Task<PriceListInfoResponse> GetPriceListInfoAsync(PriceListDownloadData downloadData)
        {
            var bridge = NetworkApi.Resolve<IPriceListApi>();

            return bridge.Execute(api => api.GetPriceListInfoByZip(downloadData.PriceListPostalCode, downloadData.PriceListCountry, downloadData.Profile));
        }
    }
}
