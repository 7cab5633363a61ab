/*
 * Contract for one download step: the processor calls ShouldPerformWorkItem just before the step
 * runs, and PerformWorkItemAsync returns the data for the next step, or null to fail the download.
 */
using Shared.Networking.NetworkTasks;
using Shared.SyncQueue.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.PriceListDownload.WorkItems
{
    public interface IPriceListDownloadWorkItem
    {
        bool ShouldPerformWorkItem(PriceListDownloadData downloadData);
        Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken);
    }
}
