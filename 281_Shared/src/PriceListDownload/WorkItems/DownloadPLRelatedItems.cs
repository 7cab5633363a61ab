/*
 * A price-list download work item that fills the local related-items table once per price list. It
 * runs only when that table does not yet exist in the database opened for the price list name. It
 * downloads a map from strings to string arrays for that name and the configured culture, and
 * creates the table from it. A database handle is opened and disposed separately for the check and
 * for the write.
 */
using System.Threading;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.ItemSearch;
using System.Collections.Generic;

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
            // A null PLKey gives a null name, which goes to the factory and the API as is.
            using (var database = _factory.RelatedItemsDatabase(downloadData.PLKey?.Name))
            {
                var relatedItemsTableExists = database.RelatedItemsTableExists();

                return !relatedItemsTableExists;
            }
        }

        public async Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            
            // Cancellation is checked only before and after the request. The request itself
            // receives no token.
            cancellationToken.ThrowIfCancellationRequested();

            var refItems = await DownloadRefItemsAsync(downloadData);

            cancellationToken.ThrowIfCancellationRequested();

            using (var database = _factory.RelatedItemsDatabase(downloadData.PLKey?.Name))
            {
                // The table is written only after the whole map has downloaded, so a failed
                // request leaves the table absent and the item eligible on the next run.
                database.CreateRelatedItemsTable(refItems);
            }

            // The same download data is returned with no changes.
            return downloadData;
        }

        private Task<Dictionary<string, string[]>> DownloadRefItemsAsync(PriceListDownloadData downloadData)
        {
            var bridge = NetworkApi.Resolve<IPriceListApi>();

            return bridge.Execute<Dictionary<string, string[]>>(api => api.GetRelatedItems(downloadData.PLKey?.Name, _culture));
        }
    }
}
