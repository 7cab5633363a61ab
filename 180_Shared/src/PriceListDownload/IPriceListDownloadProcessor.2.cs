using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.PriceListDownload.WorkItems;
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    public interface IPriceListDownloadProcessor
    {
        /// <summary>
        /// Runs the work items in order and passes each one's returned download data to the next.
        /// </summary>
        Task<PriceListKey> ProcessWorkItemsAsync(
            IEnumerable<IPriceListDownloadWorkItem> workItems, PriceListDownloadData downloadData);

        void Cancel(PriceListDownloadKey plDownloadKey);

        float ProgressForPriceList(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// Returns true/false if there is currently a task downloading the price list
        /// with the unique identifier (plDownloadkey).
        /// </summary>
        bool GetCurrentTask(PriceListDownloadKey plDownloadKey, out Task<PriceListKey> task);
    }
}
