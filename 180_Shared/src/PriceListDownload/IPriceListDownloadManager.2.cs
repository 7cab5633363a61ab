using System.Threading.Tasks;
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    public interface IPriceListDownloadManager
    {
        /// <summary>
        /// Downloads are keyed by PriceListDownloadKey while finished price lists are keyed by
        /// PriceListKey.
        /// </summary>
        void CancelCurrentDownload(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// The default profile "--" is used when no carrier profile applies; downloadPriceListOnly
        /// leaves out the extra steps that follow the download.
        /// </summary>
        Task<PriceListKey> DownloadPriceListByKeyAsync(
            PriceListKey plKey,
            string profile = "--",
            bool downloadPriceListOnly = false);

        /// <summary>
        /// Resolves a price list from a postal code and country, then returns the key of the list
        /// that was downloaded.
        /// </summary>
        Task<PriceListKey> DownloadPriceListByPostalCodeAsync(
            string postalCode,
            string country,
            string profile = "--");

        Task DeletePriceListIndexesAsync(PriceListKey plKey);

        void DeleteAllPriceListIndexes();

        bool IsPriceListCurrentlyDownloading(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// Progress is a float for one download key; where nothing is downloading for that key, the
        /// value comes from the implementation.
        /// </summary>
        float ProgressForPriceList(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// Determines whether the price list for the specified key has been fully downloaded.
        /// 
        /// This method will wait for a current download task to finish before checking indexing tasks.
        /// </summary>
        /// <returns><c>true</c> if the price list is fully downloaded; otherwise, <c>false</c>.</returns>
        /// <param name="plKey">Price list key of the price list.</param>
        bool IsPriceListFullyDownloaded(PriceListKey plKey);
    }
}
