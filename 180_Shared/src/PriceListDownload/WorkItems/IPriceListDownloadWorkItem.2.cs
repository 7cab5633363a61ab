/*
 * One step of a price list download: a check whether it applies to the given data, then an async,
 * cancellable run that returns download data.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Shared.PriceListDownload.WorkItems
{
    public interface IPriceListDownloadWorkItem
    {
        bool ShouldPerformWorkItem(PriceListDownloadData downloadData);
        Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData,
            CancellationToken cancellationToken);
    }
}
