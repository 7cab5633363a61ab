/*
 * First step of a postal-code download. It asks the price list service which price list serves the
 * postal code, country and profile, then sets PLKey from the returned code so that the later steps
 * use that price list.
 */
using Shared.Networking.Api;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload.WorkItems
{
    public class GetPLCodeFromZip : IPriceListDownloadWorkItem
    {
        public bool ShouldPerformWorkItem(PriceListDownloadData downloadData)
        {
            // Runs only when both country and postal code are set, so downloads by key skip it.
            return !string.IsNullOrEmpty(downloadData.PriceListCountry) && !string.IsNullOrEmpty(downloadData.PriceListPostalCode);
        }

        public async Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var plInfo = await GetPriceListInfoAsync(downloadData);

            // The new key has no culture. Xm8State must be set because its Instance is read.
            downloadData.PLKey = new PriceListKey(downloadData.Xm8State.Instance, plInfo.Code, null);

            return downloadData;
        }

        private Task<Ixrerio.Data.NetworkingModels.PriceListInfoResponse> GetPriceListInfoAsync(PriceListDownloadData downloadData)
        {
            return NetworkApi.Resolve<IPriceListApi>()
                             .Execute((api) => api.GetPriceListInfoByZip(downloadData.PriceListPostalCode, downloadData.PriceListCountry, downloadData.Profile));
        }
    }
}
