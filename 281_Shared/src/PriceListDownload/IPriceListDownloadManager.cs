/*
 * Price list download contract. Downloaded price lists are identified by PriceListKey, while
 * cancel, in-progress and progress queries take a PriceListDownloadKey. A download can start from
 * a key or from a postal code and country.
 */
using System.Threading.Tasks;

using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    public interface IPriceListDownloadManager
    {
        void CancelCurrentDownload(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// When omitted, profile is "--" and checkAllCultures is true; the postal-code overload
        /// uses the same defaults.
        /// </summary>
        Task<PriceListKey> DownloadPriceListByKeyAsync(PriceListKey plKey, string profile = "--", bool checkAllCultures = true);

        Task<PriceListKey> DownloadPriceListByPostalCodeAsync(string postalCode, string country, string profile = "--", bool checkAllCultures = true);

        Task DeletePriceListIndexesAsync(PriceListKey plKey);
        
        void DeleteAllPriceListIndexes();

        bool IsPriceListCurrentlyDownloading(PriceListDownloadKey plDownloadKey);

        float ProgressForPriceList(PriceListDownloadKey plDownloadKey);

        bool IsPriceListFullyDownloaded(PriceListKey plKey);
    }
}
