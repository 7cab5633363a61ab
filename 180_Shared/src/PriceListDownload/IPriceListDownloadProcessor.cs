/*
 * Declares the runner that executes an ordered list of download steps once per download key, with
 * per-key progress and cancellation, and a lookup of the task already running so that duplicate
 * requests can await it.
 */
using Ixrerio.Interface.ITables;
using Shared.PriceListDownload.WorkItems;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.PriceListDownload
{
    public interface IPriceListDownloadProcessor
    {
        void Cancel(PriceListDownloadKey plDownloadKey);

        float ProgressForPriceList(PriceListDownloadKey plDownloadKey);

        bool GetCurrentTask(PriceListDownloadKey plDownloadKey, out Task<PriceListKey> task);

        Task<PriceListKey> ProcessWorkItemsAsync(IEnumerable<IPriceListDownloadWorkItem> workItems, PriceListDownloadData downloadData);
    }
}
