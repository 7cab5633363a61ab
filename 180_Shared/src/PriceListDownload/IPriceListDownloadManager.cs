/*
 * Declares the service for fetching a price list and its search data, either by key or by postal
 * code. It also lets callers watch or cancel a running download and remove stored indexes. Running
 * downloads are tracked by PriceListDownloadKey, so the progress and cancel calls take that key,
 * while download and delete calls take a PriceListKey.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Sketch.Busi;
using Sketch.Busi.Search;
using Sketch.Busi.Search.ResultItems;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Sys;
using Sketch.UI.Logic;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Interface.ITables.Extensions;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings;
using Mobile.Lucene.Index;
using Mobile.Lucene.Query;
using Mobile.Lucene.Query.Query;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.ItemSearch;
using Shared.ItemSearch.Lucene;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Networking.NetworkTasks;
using Shared.PriceListDownload.WorkItems;
using Shared.Res;
using Shared.Settings;
using Shared.SyncQueue.Interfaces;
using Shared.Util;
using System.Collections.Generic;
using System.Threading.Tasks;
using TinyMessenger;
using Shared.PriceListDownload;
using Xm8Operations;

namespace Shared.PriceListDownload
{
    public interface IPriceListDownloadManager
    {
        IEnumerable<string> CultureCodes { get; set; }

        bool IsPriceListCurrentlyDownloading(PriceListDownloadKey plDownloadKey);

        float ProgressForPriceList(PriceListDownloadKey plDownloadKey);

        void CancelCurrentDownload(PriceListDownloadKey plDownloadKey);

        /// <summary>
        /// In PriceListDownloadManager, a request for a key that is already downloading awaits the
        /// running task; downloadPriceListOnly leaves out the reference, related and index steps.
        /// </summary>
        Task<PriceListKey> DownloadPriceListByKeyAsync(PriceListKey plKey, string profile = "--", bool downloadPriceListOnly = false);
        Task<PriceListKey> DownloadPriceListByPostalCodeAsync(string postalCode, string countryCode, string profile = "--");
        Task DeletePriceListIndexesAsync(PriceListKey plKey);
        void DeleteAllPriceListIndexes();
        /// <summary>
        /// In PriceListDownloadManager, this is true only when no non-index step would run and at
        /// least one culture's index has items.
        /// </summary>
        bool IsPriceListFullyDownloaded(PriceListKey plKey);
    }
}
