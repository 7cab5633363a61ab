using System.Collections.Generic;
using System.Threading.Tasks;

using Shared.PriceListDownload.WorkItems;

using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    /// <summary>
    /// Runs the download work items for a price list and tracks the tasks that are still running.
    /// </summary>
    public interface IPriceListDownloadProcessor
    {
        /// <summary>
        /// Will attempt to execute each IPriceListDownloadWorkItem in the order they are placed in the List.
        /// </summary>
        /// <param name="workItems"></param>
        /// <returns></returns>
        Task<PriceListKey> ProcessWorkItemsAsync(IEnumerable<IPriceListDownloadWorkItem> workItems, PriceListDownloadData downloadData);

        /// <summary>
        /// Immediately cancels the download of a given price list.
        /// </summary>
        /// <param name="plKey"></param>
        void Cancel(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// Given a pricelistkey and the current download state of the price list, return progress from 0.0 to 1.0
        /// </summary>
        float ProgressForPriceList(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// this is intended to be invoked by a manager class inorder to determine whether to wait on the result of a processed pricelist download,
        /// or to later query the download completion state if such is desired.
        /// </summary>
        /// <param name="plDownloadKey">the composite ket of the price kist</param>
        /// <param name="task">the current task that is actually downloading the price list</param>
        /// <returns>whether a download task exists for a given price list.</returns>
        bool GetCurrentTask(PriceListDownloadKey plDownloadKey, out Task<PriceListKey> task);
    }
}
