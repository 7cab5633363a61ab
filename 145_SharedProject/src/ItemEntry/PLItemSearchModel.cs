/*
 * Runs price-list searches against a search database in the preferences' database directory and
 * keeps the plain and super-item results. It turns them into lightweight TransferItemDocs and then
 * fills each one in with the full item on a worker thread, reporting the index through
 * TransferItemUpdated. A generation counter kept under a lock ties each background fill to the
 * list it started on; clearing or refilling bumps the counter, so an older loop stops.
 * GetTopResultTransferItemDoc picks one item from the last results, falling back to a misc item
 * built from the query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Shared.Interfaces;
using Shared.ItemSearch;
using Shared.ItemSearch.SuperItems;
using Shared.Managers;
using Shared.PriceListDownload;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Pricelist.Extensions;
using Xm8Operations;
using Shared.IoC;

namespace Shared.Project.ItemEntry
{
    public class PLItemSearchModel : IItemsListModel
    {
        /// <summary>
        /// Result cap handed to the search for each query.
        /// </summary>
        private const int MaxSearchDocs = 100;
        private readonly object _transferItemDocsLock = new object();
        /// <summary>
        /// Incremented under the lock each time TransferItemDocs is cleared; a background fill
        /// compares it with the value it started with and stops on a mismatch.
        /// </summary>
        private int _fillGeneration;

        private string _currentQuery;
        private IXm8ItemEntryOperations _xm8ItemEntryOps;
        private IPreferences _preferences;
        private TransferItemHelper _transferItemHelper;

        /// <summary>
        /// Called on the worker thread, after the lock is released, with the index of each entry
        /// just replaced.
        /// </summary>
        public Action<int> TransferItemUpdated { get; set; }

        public List<PLItem> PLSearchResults { get; private set; }

        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();

        public List<SuperItemSearchResult> SuperItemResults { get; private set; } = new List<SuperItemSearchResult>();

        public PLItemSearchModel(IXm8ItemEntryOperations xm8ItemEntryOps, ISelectedGroupsNotifier selectionNotifier)
        {
            PLSearchResults = new List<PLItem>();

            _xm8ItemEntryOps = xm8ItemEntryOps;
            _preferences = FactoryManager.PreferenceFactory.Create();

            _transferItemHelper = new TransferItemHelper(_xm8ItemEntryOps);
        }

        public void ClearPLSearchItems()
        {
            PLSearchResults.Clear();
        }

        public void ClearPreviousResults()
        {
            // Under the lock, and as a new generation, so a running fill loop stops.
            lock (_transferItemDocsLock)
            {
                _fillGeneration++;
                TransferItemDocs.Clear();
            }
        }

        public async Task PLSearchWithTransferItemsAsync(string query, CancellationToken token, bool isContentsOnly = false)
        {
            // The search is awaited, the list is rebuilt, and the background fill is started
            // without awaiting it, so this method returns once the basic entries are in place.
            await PLSearchAsync(query, token, isContentsOnly);

            // Get the full transfer item from the results
            lock (_transferItemDocsLock)
            {
                _fillGeneration++;
                TransferItemDocs.Clear();
                // Super-item entries come first, then plain results; a super-item with no default
                // item uses its prebuilt transfer item. The query is lazy, so GetBasicTransferItem
                // runs inside the lock during the foreach.
                IEnumerable<TransferItemDoc> basicSuperItemTransferItems = SuperItemResults.Select(searchResult =>
                    searchResult.DefaultItem == null ? searchResult.DefaultTransferItem : GetBasicTransferItem(searchResult.DefaultItem));

                IEnumerable<TransferItemDoc> basicTransferItems = PLSearchResults.Select(GetBasicTransferItem);
                foreach (TransferItemDoc transferItem in basicSuperItemTransferItems.Concat(basicTransferItems))
                {
                    TransferItemDocs.Add(transferItem);
                }
            }


            // Started after the lock is released and the new generation is set, so the loop
            // captures this fill's generation.
            GetFullTransferItemsAsync(token);
        }

        public async Task PLSearchAsync(string query, CancellationToken token, bool contentsItemsOnly = false)
        {
            _currentQuery = query;
            string assetsPath = Path.Combine(_preferences.DatabaseDir, "itemSearch.db");

            var priceListDownloadFactory = new PriceListDownloadFactory(assetsPath);
            using (IItemSearch luceneSearch = priceListDownloadFactory.ItemSearchDatabase(_xm8ItemEntryOps.PriceListName, _preferences.CultureCode, contentsItemsOnly))
            {
                // Both checks throw before any search runs, leaving the previous results
                // untouched; each failure carries its own resource message.
                if (!luceneSearch.PriceListExistsForAnyCulture())
                {
                    throw new ItemSearchTableNotFoundException(Res.RS.ERROR_PL_ITEM_SEARCH_CONVERSION);
                }

                if (!luceneSearch.PriceListExists())
                {
                    throw new ItemSearchTableNotFoundException(Res.RS.ERROR_PL_ITEM_SEARCH_BUILDING);
                }

                var superItemRepository = IoCContainer.Instance.Resolve<ISuperItemRepository>();
                // The cast throws InvalidCastException if the operations object does not implement
                // ITransferItemRetriever.
                var superItemSearch = new SuperItemSearch(luceneSearch, superItemRepository, _preferences.CultureCode, (SuperItemSearch.ITransferItemRetriever)_xm8ItemEntryOps);
                await superItemSearch.UpdateSearchAsync(query, token, MaxSearchDocs);

                // A cancelled search returns before assigning, so the previous results stay in
                // place; the search handle is still disposed by the using block.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                PLSearchResults = superItemSearch.ItemSearchResults;
                SuperItemResults = superItemSearch.SuperItemSearchResults;
            }
        }

        /// <summary>
        /// Replaces each basic item in place on a worker thread and reports its index. The loop
        /// stops once a newer search has refilled the list.
        /// </summary>
        private void GetFullTransferItemsAsync(CancellationToken token)
        {
            // Captured on the calling thread, right after the list was filled.
            int generation = _fillGeneration;
            Task.Run(() =>
            {
                for (var i = 0; i < TransferItemDocs.Count; i++)
                {
                    TransferItemDoc transferItem;
                    lock (_transferItemDocsLock)
                    {
                        // The index check covers a list that was cleared or shortened after the
                        // loop condition was read.
                        if (token.IsCancellationRequested || generation != _fillGeneration || i >= TransferItemDocs.Count)
                        {
                            return;
                        }

                        transferItem = TransferItemDocs[i];
                    }
                    // The lookup runs outside the lock, so other threads can clear or refill the
                    // list meanwhile; the generation is checked again before the write.
                    PLTransferItemResult result = GetTransferItemDoc(transferItem.Cat, transferItem.Sel, transferItem.Act);
                    lock (_transferItemDocsLock)
                    {
                        if (token.IsCancellationRequested || generation != _fillGeneration)
                        {
                            return;
                        }
                        TransferItemDocs[i] = result.TransferItem;
                    }
                    TransferItemUpdated?.Invoke(i);
                }
            }, token);
        }

        public async Task<PLTransferItemResult> GetTransferItemDocAsync(PLItem item)
        {
            return await Task.Run(() =>
            {
                return GetTransferItemDoc(item);
            });
        }

        private PLTransferItemResult GetTransferItemDoc(PLItem item)
        {
            string errorMessage;
            var transferItem = _xm8ItemEntryOps.GetTransferItemFromCatSel(item.TransCatSel, out errorMessage);

            // Serializes sketch evaluation among calls to this overload; the cat/sel/act overload
            // does not evaluate.
            lock (this)
            {
                _xm8ItemEntryOps.UpdateEvaluatedSketchCalc(transferItem);
            }

            return new PLTransferItemResult(transferItem, errorMessage);
        }

        public async Task<PLTransferItemResult> GetTransferItemDocAsync(string cat, string sel, string act)
        {
            return await Task.Run(() =>
            {
                return GetTransferItemDoc(cat, sel, act);
            });
        }

        public PLTransferItemResult GetTransferItemDoc(string cat, string sel, string act)
        {
            // An empty activity is passed on as null, so empty and missing activities are treated
            // alike.
            if (string.IsNullOrEmpty(act))
            {
                act = null;
            }

            string errorMessage = null;
            var result = _xm8ItemEntryOps.GetTransferItemFromCatSel(cat, sel, act, out errorMessage);
            return new PLTransferItemResult(result, errorMessage);
        }

        private TransferItemDoc GetBasicTransferItem(PLItem item)
        {
            string cat;
            string sel;
            string act;

            // Only the code pieces and the description are set; the full item is fetched later by
            // the background fill.
            ItemActivityDocHelpers.ExtractCodePieces(item.TransCatSel, out cat, out sel, out act);

            TransferItemDoc result = TransferItemDoc.Create();
            result.Cat = cat;
            result.Sel = sel;
            // A missing activity is replaced with the default for that cat and sel.
            result.Act = string.IsNullOrEmpty(act) ? _xm8ItemEntryOps.GetDefaultActivity(cat, sel) : act;
            result.Desc = item.ItemDescription;

            return result;
        }

        public async Task<TransferItemDoc> GetTopResultTransferItemDoc(string query)
        {
            // The order of preference is: the first super-item's prebuilt transfer item, returned
            // without a lookup; then its default item; then the first plain result; and, with no
            // results, a misc item built from the query. Any error message from the lookup is
            // dropped and only the item is returned.
            PLItem topResult = null;
            if (SuperItemResults.Count > 0)
            {
                var firstSuperItemResult = SuperItemResults.First();
                if (firstSuperItemResult.DefaultTransferItem != null)
                {
                    return firstSuperItemResult.DefaultTransferItem;
                }

                topResult = firstSuperItemResult.DefaultItem;
            }
            else if (PLSearchResults.Count > 0)
            {
                topResult = PLSearchResults[0];
            }

            PLTransferItemResult transferResult;
            if (topResult != null)
            {
                transferResult = await GetTransferItemDocAsync(topResult);
            }
            else
            {
                transferResult = new PLTransferItemResult(_transferItemHelper.GetMiscTransferItemDoc(query, true));
            }

            return transferResult.TransferItem;
        }
    }
}
