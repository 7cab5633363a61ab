/*
 * Starts price list downloads and removes their stored search data. Each request first asks the
 * processor for a task already running under the same download key and awaits it if there is one.
 * Otherwise it fills a PriceListDownloadData and hands the processor an ordered list of steps: the
 * price list, then reference items, related items and one search index per culture code, with a
 * postal lookup put first for downloads by postal code. The properties set in
 * RegisterSingletonWithIoC are read without null checks, so they must be set before use.
 */
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Mobile.Lucene.Index;
using Newtonsoft.Json;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.ItemSearch;
using Shared.ItemSearch.Lucene;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Networking.NetworkTasks;
using Shared.PriceListDownload.WorkItems;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Jalterel.Core.Project.Busi;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables.Extensions;
using Core.Data;

namespace Shared.PriceListDownload
{
    public class PriceListDownloadManager : IPriceListDownloadManager
    {
        public IPreferences Preferences { get; set; }
        public IPriceListOperations PriceListOperations { get; set; }
        public IPriceListDownloadProcessor DownloadProcessor { get; set; }

        public IEnumerable<string> CultureCodes { get; set; }

        public bool IsPriceListCurrentlyDownloading(PriceListDownloadKey plDownloadKey)
        {
            float progress = DownloadProcessor.ProgressForPriceList(plDownloadKey);
            // -1 means the processor holds no entry for the key, and 1 means every step has run
            // but the entry is not yet removed. A new entry starts at 0, which counts as
            // downloading.
            return progress != -1 && progress != 1f;
        }

        public void CancelCurrentDownload(PriceListDownloadKey plDownloadKey)
        {
            DownloadProcessor.Cancel(plDownloadKey);
        }

        public float ProgressForPriceList(PriceListDownloadKey plDownloadKey)
        {
            return DownloadProcessor.ProgressForPriceList(plDownloadKey);
        }

        public async Task<PriceListKey> DownloadPriceListByKeyAsync(PriceListKey plKey, string profile = "--", bool downloadPriceListOnly = false)
        {
            PriceListDownloadKey plDownloadKey = new PriceListDownloadKey(plKey);

            Task<PriceListKey> task;
            // A second request for the same price list awaits the running chain, so its own
            // profile and flag are not used.
            if (DownloadProcessor.GetCurrentTask(plDownloadKey, out task))
            {
                return await task;
            }

            PriceListDownloadData downloadData = new PriceListDownloadData
            {
                PLKey = plKey,
                Xm8State = GlobalXm8StateWrapper.Xm8State,
                Profile = profile,
                FendanexID = Preferences.FendanexID
            };

            List<IPriceListDownloadWorkItem> workItems = DefaultWorkItems(downloadPriceListOnly);
            return (await DownloadProcessor.ProcessWorkItemsAsync(workItems, downloadData));
        }

        public async Task<PriceListKey> DownloadPriceListByPostalCodeAsync(string postalCode, string countryCode, string profile = "--")
        {
            PriceListDownloadKey key = PriceListDownloadKey.CreatePostal(countryCode, postalCode);

            Task<PriceListKey> task;
            if (DownloadProcessor.GetCurrentTask(key, out task))
            {
                return await task;
            }

            var downloadData = new PriceListDownloadData
            {
                PriceListPostalCode = postalCode,
                PriceListCountry = CountryCode.GetCode(CountryCode.GetFromCode(countryCode)),
                Xm8State = GlobalXm8StateWrapper.Xm8State,
                Profile = profile,
                FendanexID = Preferences.FendanexID
            };

            List<IPriceListDownloadWorkItem> workItems = DefaultWorkItems();
            // The postal lookup goes first because it sets PLKey, which the later steps read. The
            // processor calls each step's ShouldPerformWorkItem just before running it, so those
            // steps see the new key.
            workItems.Insert(0, new GetPLCodeFromZip());

            return (await DownloadProcessor.ProcessWorkItemsAsync(workItems, downloadData));
        }

        public Task DeletePriceListIndexesAsync(PriceListKey plKey)
        {
            return Task.Run(() => DeletePriceListIndexes(plKey));
        }

        public bool IsPriceListFullyDownloaded(PriceListKey plKey)
        {
            var workItems = DefaultWorkItems();
            var downloadData = new PriceListDownloadData
            {
                PLKey = plKey,
                Xm8State = GlobalXm8StateWrapper.Xm8State,
            };

            var plWorkItems = workItems.Where(item => !(item is DownloadPLItemIndex)).ToList();
            var indexWorkItems = workItems.Where(item => item is DownloadPLItemIndex).ToList();

            // True when no non-index step would need to run, meaning the price list and its
            // reference and related data are already stored.
            var shouldPlWorkItemsBePerformed = !plWorkItems.Any(item => item.ShouldPerformWorkItem(downloadData));
            // One culture's index with items is enough. With no culture codes this is false, and
            // so is the result.
            var isIndexFullyDownloaded =
                indexWorkItems.Any(item => (item as DownloadPLItemIndex).IsAnyIndexDownloaded(downloadData));

            return shouldPlWorkItemsBePerformed && isIndexFullyDownloaded;
        }

        public void DeleteAllPriceListIndexes()
        {
            using (var db = CreateDatabaseFactory().ItemSearchDatabase())
            {
                db.DropAllPriceListTables();
            }
        }

        #region Private Methods

        private IPriceListDownloadFactory CreateDatabaseFactory()
        {
            return new PriceListDownloadFactory(System.IO.Path.Combine(Preferences.DatabaseDir, "itemSearch.db"));
        }

        private List<IPriceListDownloadWorkItem> DefaultWorkItems(bool downloadPriceListOnly = false)
        {
            IPriceListDownloadFactory dbFactory = CreateDatabaseFactory();
            // Reference and related items are fetched in one English culture chosen by region, not
            // in the price list's culture.
            string refCulture = RegionUtil.IsGlobal ? "en-GB" : "en-US";

            // Order matters: the price list step comes first, then reference and related items,
            // then one index step per culture code. With downloadPriceListOnly, only the first
            // step is kept.
            List<IPriceListDownloadWorkItem> workItems = new List<IPriceListDownloadWorkItem>
            {
                new DownloadPriceList(PriceListOperations)
            };

            if (!downloadPriceListOnly)
            {
                workItems.Add(new DownloadPLReferenceItems(refCulture, dbFactory));
                workItems.Add(new DownloadPLRelatedItems(refCulture, dbFactory));
                workItems.AddRange(CultureCodes.Select(c => new DownloadPLItemIndex(c, dbFactory)));
            }

            return workItems;
        }

        private static IEnumerable<string> BuildCultureCodes()
        {
            List<string> cultureCodes = Language.GetSpecificCulturesAllowedInProduct(RegionUtil.IsGlobal)
                                                        .Keys
                                                        .ToArray()
                                                        .Select(s => s.Substring(0, 2).ToLower() + s.Substring(2))
                                                        .ToList();

            // This runs after lowercasing, so the match is against "pt-BR" exactly as written.
            cultureCodes.Remove("pt-BR");

            return cultureCodes;
        }

        private void DeletePriceListIndexes(PriceListKey plKey)
        {
            if (plKey.IsNullOrEmpty()) return;

            // The count stays at -1 when it can't be taken, and -1 is handled like a price list
            // that still exists.
            int plCount = -1;

            PriceListFilter plFilter = plKey.ToFilter() as PriceListFilter;
            if (plFilter != null)
            {
                // Clearing the culture keeps the count from being limited to the key's culture.
                plFilter.Culture = null;

                var xm8State = GlobalXm8StateWrapper.Xm8State;
                if (xm8State != null)
                {
                    plCount = xm8State.Xm8Tables.PriceList.Count(plFilter, 1);
                }
            }

            string plName = plKey.Name;
            var dbFactory = CreateDatabaseFactory();

            // A nonzero count, including -1, drops only this key's culture index. A count of 0
            // drops the index for every culture code and also removes the reference and related
            // tables below. For example, a count of 2 drops one index and keeps the rest.
            var cult = plCount != 0 ? new[] {plKey.Culture } : CultureCodes;
            foreach (string pCulture in cult)
            {
                using (var db = dbFactory.ItemSearchDatabase(plName, pCulture))
                {
                    db.DropPriceListTable();
                }
            }

            // The reference and related databases are opened by name alone, so they are kept while
            // any matching price list remains.
            if (plCount != 0) return;
            using (var db = dbFactory.ReferenceItemsDatabase(plName))
            {
                db.DeleteRefItemTable();
            }

            using (var db = dbFactory.RelatedItemsDatabase(plName))
            {
                db.DeleteRelatedItemsTable();
            }
        }
        #endregion

        /// <summary>
        /// Wires the dependencies and registers the instance as the IoC singleton. The culture
        /// codes are computed once, here.
        /// </summary>
        public static void RegisterSingletonWithIoC()
        {
            PriceListDownloadManager plDownloadManager = new PriceListDownloadManager();
            IPreferences preferences = FactoryManager.PreferenceFactory.Create();
            plDownloadManager.Preferences = preferences;
            plDownloadManager.PriceListOperations = new Xm8Operations.PriceListOperations();
            plDownloadManager.DownloadProcessor = new PriceListDownloadProcessor();
            plDownloadManager.CultureCodes = BuildCultureCodes();
            IoCContainer.Instance.RegisterAsSingleton<IPriceListDownloadManager, PriceListDownloadManager>(plDownloadManager);
        }
    }
}
