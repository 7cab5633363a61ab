using Shared;
using Shared.ItemSearch;
using Shared.ItemSearch.SuperItems;
using Shared.PriceListDownload;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist.Extensions;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Provides a model for managing a list of Price List search results as both TransferItemDocs and PLItems.
    /// </summary>
    public class PLItemSearchModel : IItemsListModel
    {
        private const int MaxSearchDocs = 100;
        private readonly object _transferItemDocsLock = new object();
        private int _fillGeneration;
        private readonly IXm8ItemEntryOperations _xm8ItemEntryOps;
        private readonly Interfaces.IPreferences _preferences;
        private readonly TransferItemHelper _transferItemHelper;
        private readonly bool _contentsItemsOnly;

        public Action<int> TransferItemUpdated { get; set; }

        public IEnumerable<PLItem> PLSearchResults { get; private set; }

        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();

        public IEnumerable<SuperItemSearchResult> SuperItemResults { get; private set; } = new List<SuperItemSearchResult>();

        /// <summary>
        /// Constructs a new PLItemSearchModel.
        /// </summary>
        /// <param name="xm8ItemEntryOps">A service provider that can convert codes to TransferItemDocs.</param>
        /// <param name="transferItemHelper">An object that can generate MISC TransferItemDocs.</param>
        /// <param name="contentsItemsOnly">Whether the search should only include Contents items.</param>
        public PLItemSearchModel(IXm8ItemEntryOperations xm8ItemEntryOps, TransferItemHelper transferItemHelper, bool contentsItemsOnly)
        {
            _xm8ItemEntryOps = xm8ItemEntryOps;
            _transferItemHelper = transferItemHelper;
            _contentsItemsOnly = contentsItemsOnly;
            _preferences = Managers.FactoryManager.PreferenceFactory.Create();

            PLSearchResults = new List<PLItem>();
        }

        /// <summary>
        /// Clears the model's PLItems.
        /// </summary>
        public void ClearPLSearchItems()
        {
            PLSearchResults = new List<PLItem>();
        }

        /// <summary>
        /// Clears the model's TransferItemDocs.
        /// </summary>
        public void ClearPreviousResults()
        {
            // Under the lock, and as a new generation, so a running fill loop stops.
            lock (_transferItemDocsLock)
            {
                _fillGeneration++;
                TransferItemDocs.Clear();
            }
        }

        /// <summary>
        /// Performs a new Price List search using the search indexes and fills TransferItemDocs and PLItems.
        /// </summary>
        /// <param name="query">The search string.</param>
        /// <param name="token">Token to handle cancellation of the search.</param>
        /// <returns>Task to be awaited while executing PL Search</returns>
        public async Task PLSearchWithTransferItemsAsync(string query, CancellationToken token)
        {
            await PLSearchAsync(query, token);

            // Superseded slots are dropped before the basic docs go in; the list is then filled
            // with super item docs first, then plain hits, and the indices reported through
            // TransferItemUpdated refer to that order.
            lock (_transferItemDocsLock)
            {
                _fillGeneration++;
                TransferItemDocs.Clear();
                // A super item with no DefaultItem contributes its prebuilt DefaultTransferItem as is,
                // so it is not turned into a basic doc from a PLItem.
                var superItemsTentativeDocs = SuperItemResults.Select(searchResult => searchResult.DefaultItem == null ? searchResult.DefaultTransferItem : GetBasicTransferItem(searchResult.DefaultItem));
                var allTentativeTransferItemDocs = PLSearchResults.Select(GetBasicTransferItem);

                foreach (var transferItemDoc in superItemsTentativeDocs.Concat(allTentativeTransferItemDocs))
                {
                    TransferItemDocs.Add(transferItemDoc);
                }
            }

            // Not awaited: the search returns as soon as the basic docs are listed, and full docs
            // replace them in place on a background thread afterwards.
            GetFullTransferItemsAsync(token);
        }

        /// <summary>
        /// Performs a new Price List search using the search indexes and fills TransferItemDocs and PLItems.
        /// </summary>
        /// <param name="query">The search string.</param>
        /// <param name="token">Token to handle cancellation of the search.</param>
        /// <returns>Task to be awaited while executing PL Search</returns>
        /// <exception cref="ItemSearchTableNotFoundException">If no item search table exists.</exception>
        public async Task PLSearchAsync(string query, CancellationToken token)
        {
            var itemSearchDBPath = Path.Combine(_preferences.DatabaseDir, "itemSearch.db");
            var priceListDownloadFactory = new PriceListDownloadFactory(itemSearchDBPath);
            using (var luceneSearch = priceListDownloadFactory.ItemSearchDatabase(_xm8ItemEntryOps.PriceListName, _preferences.CultureCode, _contentsItemsOnly))
            {
                if (!luceneSearch.PriceListExistsForAnyCulture())
                {
                    throw new ItemSearchTableNotFoundException(RS.ERROR_PL_ITEM_SEARCH_CONVERSION);
                }

                if (!luceneSearch.PriceListExists())
                {
                    throw new ItemSearchTableNotFoundException(RS.ERROR_PL_ITEM_SEARCH_BUILDING);
                }

                var superItemRepo = Shared.IoC.IoCContainer.Instance.Resolve<ISuperItemRepository>();
                var superItemsSearch = new SuperItemSearch(luceneSearch, superItemRepo, _preferences.CultureCode);

                // MaxSearchDocs caps how many documents the index search returns, at 100.
                await superItemsSearch.UpdateSearchAsync(query, token, MaxSearchDocs);

                // On cancellation the previous PLSearchResults and SuperItemResults are kept, so
                // callers still see the last completed search.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                PLSearchResults = superItemsSearch.ItemSearchResults;
                SuperItemResults = superItemsSearch.SuperItemSearchResults;
            }
        }

        private void GetFullTransferItemsAsync(CancellationToken token)
        {
            // The loop replaces entries of a list the caller also reads; each replacement is
            // announced by index through TransferItemUpdated, which runs on the worker thread.
            int generation = _fillGeneration;
            Task.Run(() =>
            {
                // Count is read on every pass, so clearing the list for a newer search ends this
                // loop early.
                for (int i = 0; i < TransferItemDocs.Count; i++)
                {
                    TransferItemDoc transferItemOrigin;
                    lock (_transferItemDocsLock)
                    {
                        if (token.IsCancellationRequested || generation != _fillGeneration || i >= TransferItemDocs.Count)
                        {
                            return;
                        }

                        transferItemOrigin = TransferItemDocs[i];
                    }
                    var transferItemResult = GetTransferItemDoc(transferItemOrigin.Cat, transferItemOrigin.Sel, transferItemOrigin.Act);
                    // Checked again after the lookup so a cancelled search never writes a stale
                    // doc over a newer search's list.
                    lock (_transferItemDocsLock)
                    {
                        if (token.IsCancellationRequested || generation != _fillGeneration)
                        {
                            return;
                        }

                        TransferItemDocs[i] = transferItemResult.TransferItem;
                    }
                    TransferItemUpdated?.Invoke(i);
                }
            }, token);
        }

        /// <summary>
        /// Conversts a PLItem to a TransferItemDoc (full) asynchronously.
        /// </summary>
        /// <param name="item">The PLItem to convert.</param>
        /// <returns>A task that will return a PLTransferItemResult.</returns>
        public async Task<PLTransferItemResult> GetTransferItemDocAsync(PLItem item)
        {
            return await Task.Run(() => { return GetTransferItemDoc(item); });
        }

        /// <summary>
        /// Conversts a PLItem to a TransferItemDoc, creating a MISC item if necessary.
        /// Also returns the error returned fetching the item doc.
        /// </summary>
        /// <param name="item">The PLItem to convert.</param>
        /// <returns>A PLTransferItemResult that contains the result and errors, if any.</returns>
        private PLTransferItemResult GetTransferItemDoc(PLItem item)
        {
            string errorMessage;
            TransferItemDoc transferItemDoc = _xm8ItemEntryOps.GetTransferItemFromCatSel(item.TransCatSel, out errorMessage);
            return new PLTransferItemResult(transferItemDoc, errorMessage);
        }

        /// <summary>
        /// Conversts a code to a TransferItemDoc asynchronously.
        /// </summary>
        /// <param name="cat">The category.</param>
        /// <param name="sel">The selector.</param>
        /// <param name="act">The activity.</param>
        /// <returns>A task that will return a PLTransferItemResult.</returns>
        public async Task<PLTransferItemResult> GetTransferItemDocAsync(string cat, string sel, string act)
        {
            return await Task.Run(() => { return GetTransferItemDoc(cat, sel, act); });
        }

        /// <summary>
        /// Conversts a category, selector, and activity to a TransferItemDoc, creating a MISC item if necessary.
        /// Also returns the error returned fetching the item doc.
        /// </summary>
        /// <param name="cat">The category.</param>
        /// <param name="sel">The selector.</param>
        /// <param name="act">The activity.</param>
        /// <returns>A PLTransferItemResult that contains the result and errors, if any.</returns>
        public PLTransferItemResult GetTransferItemDoc(string cat, string sel, string act)
        {
            // An empty activity is passed on as null.
            if (String.IsNullOrEmpty(act))
            {
                act = null;
            }
            string errorMessage = null;
            TransferItemDoc transferItemDoc = _xm8ItemEntryOps.GetTransferItemFromCatSel(cat, sel, act, out errorMessage);
            return new PLTransferItemResult(transferItemDoc, errorMessage);
        }

        private TransferItemDoc GetBasicTransferItem(PLItem item)
        {
            string cat, sel, act;
            item.TransCatSel.ExtractCodePieces(out cat, out sel, out act);
            TransferItemDoc transferItemDoc = TransferItemDoc.Create();
            transferItemDoc.Cat = cat;
            transferItemDoc.Sel = sel;
            // Codes without an activity get the default activity for that category and selector,
            // so the basic doc always carries an activity code.
            transferItemDoc.Act = string.IsNullOrEmpty(act) ? _xm8ItemEntryOps.GetDefaultActivity(cat, sel) : act;
            transferItemDoc.Desc = item.ItemDescription;
            return transferItemDoc;
        }

        /// <summary>
        /// Performs a search for the top search result asynchronously and constructs a TransferItemDoc.
        /// </summary>
        /// <returns>A task that will return a TransferItemDoc.</returns>
        public async Task<TransferItemDoc> GetTopResultTransferItemDoc(string query)
        {
            PLItem topResultPLItem = null;
            PLTransferItemResult transferItemResult;

            // A super item hit outranks plain hits; its ready-made DefaultTransferItem is returned
            // without any lookup.
            if (SuperItemResults.Any())
            {
                var superItem = SuperItemResults.First();
                if (superItem.DefaultTransferItem != null)
                {
                    return superItem.DefaultTransferItem;
                }

                topResultPLItem = superItem.DefaultItem;
            }

            else if (PLSearchResults.Any())
            {
                topResultPLItem = PLSearchResults.First();
            }

            if (topResultPLItem != null)
            {
                transferItemResult = await GetTransferItemDocAsync(topResultPLItem);
            }
            else
            {
                // With no hits at all, the query text itself becomes a MISC item.
                transferItemResult = new PLTransferItemResult(_transferItemHelper.GetMiscTransferItemDoc(query, true));
            }

            return transferItemResult.TransferItem;
        }
    }
}
