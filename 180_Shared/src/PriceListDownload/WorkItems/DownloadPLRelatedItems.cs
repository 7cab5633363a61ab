/*
 * Download step that fetches a price list's related items, a map from each key to an array of
 * strings, and stores them in that name's related-items database. The step is skipped once the
 * table exists. It requests the fixed culture given by the manager, not the price list's own
 * culture.
 */
using Shared.ItemSearch;
using Shared.Networking.Api;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.PriceListDownload.WorkItems
{
    public class DownloadPLRelatedItems : IPriceListDownloadWorkItem
    {
        private string _culture;
        private IPriceListDownloadFactory _factory;

        public DownloadPLRelatedItems(string culture, IPriceListDownloadFactory factory)
        {
            _culture = culture;
            _factory = factory;
        }

        public bool ShouldPerformWorkItem(PriceListDownloadData downloadData)
        {
            using (var db = _factory.RelatedItemsDatabase(downloadData.PLKey?.Name))
            {
                return !db.RelatedItemsTableExists();
            }
        }

        public async Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var result = await DownloadRefItemsAsync(downloadData);

            // A cancel during the download leaves the table uncreated, so the step runs again on
            // the next download of this price list.
            cancellationToken.ThrowIfCancellationRequested();

            using (var db = _factory.RelatedItemsDatabase(downloadData.PLKey?.Name))
            {
                db.CreateRelatedItemsTable(result);
            }

            return downloadData;
        }

        private Task<Dictionary<string, string[]>> DownloadRefItemsAsync(PriceListDownloadData downloadData)
        {
            return NetworkApi.Resolve<IPriceListApi>()
                             .Execute((api) => api.GetRelatedItems(downloadData.PLKey?.Name, _culture));
        }
    }
}
