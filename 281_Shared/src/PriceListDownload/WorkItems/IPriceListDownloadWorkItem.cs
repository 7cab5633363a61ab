/*
 * A single price list download step: ShouldPerformWorkItem gates it, and PerformWorkItemAsync
 * returns download data and observes a cancellation token.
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
