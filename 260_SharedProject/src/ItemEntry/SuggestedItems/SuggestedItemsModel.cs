using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Shared.Data;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Util;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.Project.ItemEntry.SuggestedItems
{
    internal partial class SuggestedItemsModel : ISelectedGroupsObserver, IDisposable
    {
        private const int DefaultNumberOfItems = 20;
        /// <summary>
        /// Seconds allowed for each suggestions request, longer than the default because the
        /// service may first have to open its similarity database.
        /// </summary>
        private const int RequestTimeoutOverride = 15;
        
        // The call is expected to take a longer time if the database for the similarity search has to be opened.
        // Due to this, a longer timeout is set for the request.
        private readonly INetworkErrorBridge<VelroFenNetApi> _bridge = NetworkApi.Resolve<VelroFenNetApi>(requestTimeoutOverride: RequestTimeoutOverride);
        private readonly TransferItemHelper _transferItemHelper;
        private readonly IDisposable _selectedGroupsUnsubscriber;
        private readonly IAddedItemsManager _addedItemsManager;

        /// <summary>
        /// Lifetime cache for handling device rotation.
        /// </summary>
        private readonly ConcurrentDictionary<string, SuggestedItemsCachedResult> _suggestedItemsCache;

        internal IXm8ItemEntryOperations Xm8ItemEntryOperations { get; }
        internal IEnumerable<int> SelectedGroups { get; private set; }
        public bool IsContentsOnly { get; private set; }
        
        private const string UsrMisc = "USRMISC";
        private const string AllUK = "ALL_UK";

        // Room codes
        private const string NonRoom = "Non_Room";
        private const string Unknown = "Unknown";
        private const string SuggestedItemsUnknownRoomCode = "$";

        
        internal SuggestedItemsModel(IXm8ItemEntryOperations itemEntryOps, 
                                        ISelectedGroupsNotifier selectionNotifier,
                                        IAddedItemsManager addedItemsManager,
                                        ConcurrentDictionary<string,SuggestedItemsCachedResult> suggestedItemsCache,
                                        TransferItemHelper transferItemHelper,
                                        bool isContentsOnly)
        {
            Xm8ItemEntryOperations = itemEntryOps;
            _transferItemHelper = transferItemHelper;
            SelectedGroups = Enumerable.Empty<int>();
            // Registering calls SelectedGroupsUpdated straight away, so SelectedGroups may already
            // be replaced before the remaining fields below are assigned.
            _selectedGroupsUnsubscriber = selectionNotifier.RegisterSelectedGroupsObserver(this); // it calls SelectedGroupsUpdated upon register
            _addedItemsManager = addedItemsManager;
            _suggestedItemsCache = suggestedItemsCache;
            IsContentsOnly = isContentsOnly;
        }
        
        /// <summary>
        /// A quick call to check if we have a cache entry that matches the current contents search filter, used to check if we should switch loader icons which don't apply for cached searches
        /// </summary>
        /// <returns>If we have a cached result that matches the filter</returns>
        public bool HasCachedSuggestedItems(PLCategoryType categoryType = PLCategoryType.None)
        {
            // Building the request reads estimate data; any failure here means the real request
            // will also fail, so no loading indicator is needed.
            try
            {
                var itemRequest = CreateFrequentlyUsedItemsRequest(categoryType);
                string requestKeyForCaching = GetRequestKeyForCaching(itemRequest);
                return _suggestedItemsCache.ContainsKey(requestKeyForCaching);
            }
            catch (Exception)
            {
                // If an exception was thrown, that indicates the request is going to fail and we will show the network
                // error screen without needing to display a loading indicator. Therefore, we report false
                return false;
            }
        }

        /// <summary>
        /// Gets a list of Suggested Items from the service, the list of items are constructed by:
        /// Getting a list of frequently requested items from the service,
        /// filtering out Items where the catsel does not exist,
        /// and getting the highest rank 20 items in that list.
        /// </summary>
        /// <param name="categoryType">Category type to filter the results</param>
        /// <param name="cancellationToken">Cancellation token for the search</param>
        /// <returns>List of suggested items matching the applied filters</returns>
        public async Task<SuggestedItemsResult> GetSuggestedItemsAsync(PLCategoryType categoryType, CancellationToken cancellationToken)
        {
            try
            {
                var itemRequest = CreateFrequentlyUsedItemsRequest(categoryType);
                SuggestedItemsCachedResult result = TryGetCachedSuggestedItemsResult(itemRequest);
                if (result is null)
                {
                    var response = await ExecuteSuggestedItemsNetworkTaskAsync(api => api.BISuggestedItems(itemRequest)).ConfigureAwait(false);
                    var catSelResponse = FilterInvalidCatSels(response.Items);
                    var categoryRanks = ConvertCatCodesToSuggestedItemCategories(response.CategoryRanks, cancellationToken);

                    // A category-filtered response carries no category ranks, so the ranks are
                    // borrowed from the cached unfiltered result; they stay null if that result
                    // was never cached.
                    if (itemRequest.CategoryCodes?.Any() is true)
                    {
                        // If the result came back as filtered, we won't get any category rank results, so we need
                        // to attempt to grab the cached category ranks from the unfiltered search
                        var unfilteredRequest = CreateFrequentlyUsedItemsRequest();
                        categoryRanks = TryGetCachedSuggestedItemsResult(unfilteredRequest)?.Categories;
                    }

                    // GetOrAdd keeps whichever result reached the cache first if two requests for
                    // the same key overlap, so both callers see the same entry.
                    result = _suggestedItemsCache.GetOrAdd(GetRequestKeyForCaching(itemRequest), key => new SuggestedItemsCachedResult
                    {
                        CategorySelectorPairs = catSelResponse.Select(catSel => catSel.CategoryCode + catSel.SelectorCode).ToList(),
                        Categories = categoryRanks
                    });
                }

                // Null categories, as from a filtered search with no cached unfiltered result,
                // lead to the empty-items view even when category-selector pairs exist.
                if (result?.CategorySelectorPairs is not null && result.Categories is not null)
                {
                    // Only the first 20 pairs are resolved, in the order the service ranked them;
                    // items dropped during resolution are not replaced from further down the list.
                    var catSels = result.CategorySelectorPairs.Take(DefaultNumberOfItems);
                    var transferItems = await GetTransferItemDocsAsync(catSels, cancellationToken);
                    return new SuggestedItemsResult(transferItems, result.Categories);
                }

                // When the result is not null, but the CatSels and categories are null, we need to display the no items view
                // so we pass an empty list for the Items to indicate this to the UI
                return new SuggestedItemsResult(new List<TransferItemDoc>(), null);
            }
            catch (Exception ex)
            {
                // Errors are returned inside the result instead of thrown, so callers must check
                // Exception; Items is null in that case.
                return new SuggestedItemsResult(null, null, ex);
            }
        }

        private async Task<Ixrerio.Data.NetworkingModels.SuggestedItems> ExecuteSuggestedItemsNetworkTaskAsync(Func<VelroFenNetApi, Task<Ixrerio.Data.NetworkingModels.SuggestedItems>> networkTask)
        {
            // Fails fast with a NoInternet error when there is no preferred connection, without
            // touching the network bridge.
            if (!IoCContainer.Instance.Resolve<INetworkState>().HasPreferredConnection)
            {
                var message = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.NoInternet, 
                                                                             -1);
                throw new NetworkTaskException(NetworkTaskException.ErrorType.NoInternet, message);
            }


            try
            {
                var result = await _bridge.Execute(networkTask);

                // Missing lists are replaced with empty ones so callers can filter and enumerate
                // the response without null checks.
                if (result.Items == null)
                    result.Items = new List<Ixrerio.Data.NetworkingModels.SuggestedItem>();

                if (result.CategoryRanks == null)
                    result.CategoryRanks = new List<Ixrerio.Data.NetworkingModels.SuggestedItem>();

                return result;
            }
            catch (Exception ex)
            {
                var log = IoCContainer.Instance.Resolve<IMobileLogger>();
                log?.LogException(ex);
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }

        /// <summary>
        /// Returns a list of suggested items based on the most recent Item added
        /// </summary>
        /// <param name="cancellationToken">Cancellation token for the search</param>
        /// <returns></returns>
        public async Task<SuggestedItemsResult> GetSuggestedItemsForRecentlyAddedItemsAsync(CancellationToken cancellationToken)
        {
            var itemRequest = CreateSimilarityItemRequest();
            // With no added items there is nothing to compare against, so no request is sent and
            // both lists come back null.
            if(itemRequest.SelectedItems.Any())
                return await GetSuggestedItemsForRequestAsync(itemRequest, cancellationToken);

            return new SuggestedItemsResult(null, null);
        }

        private async Task<SuggestedItemsResult> GetSuggestedItemsForRequestAsync(SearchSuggestedItemsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Kick off the request
                var suggestedItemsResponse = await ExecuteSuggestedItemsNetworkTaskAsync(api => api.BISuggestedItems(request)).ConfigureAwait(false);
                var catSelResponse = FilterInvalidCatSels(suggestedItemsResponse.Items);

                // Codes are joined with no separator here to match the format of
                // TransferItemDoc.GetCode, unlike the underscore used in requests.
                IEnumerable<string> catSels = catSelResponse.Select(suggestedItem => suggestedItem.CategoryCode + suggestedItem.SelectorCode);
                var transferItems = await GetTransferItemDocsAsync(catSels, cancellationToken);
                var rankedCategories = ConvertCatCodesToSuggestedItemCategories(suggestedItemsResponse.CategoryRanks, cancellationToken);
                return new SuggestedItemsResult(transferItems, rankedCategories);
            }
            catch (Exception ex)
            {
                return new SuggestedItemsResult(null, null, ex);
            }
        }

        private TransferItemDoc GetNewestItem()
        {
            return _addedItemsManager.AddedItems.LastOrDefault();
        }

        private List<string> GetSelectedGroupCatSelsForRequest()
        {
            return _addedItemsManager
                .AddedItems
                .Select(FormatCatSelForRequest)
                .Distinct()
                .ToList();
        }

        private string FormatCatSelForRequest(TransferItemDoc item)
        {
            // Request format joins category and selector with an underscore, for example "WTR" and
            // "DRY" become "WTR_DRY".
            return item.Cat + "_" + item.Sel;
        }
        private SearchSuggestedItemsRequest CreateSimilarityItemRequest()
        {
            var newestItem = GetNewestItem();
            // Only the newest added item is sent as the selection; every distinct added item is
            // sent as TotalItems.
            var ld = newestItem is null ? new List<TransferItemDoc>() : new List<TransferItemDoc> { newestItem };
            var selectedItemsString = ld.Select(item => FormatCatSelForRequest(item)).ToList();

            return new SearchSuggestedItemsRequest
            {
                SelectedItems = selectedItemsString,
                TotalItems    = GetSelectedGroupCatSelsForRequest(),
                Mfn = Xm8ItemEntryOperations.EDPL.ED.EstimateDoc.XNetInfo.TransactionID,
                Guid = Xm8ItemEntryOperations.EDPL.ED.ProjectID,
                State = GetPropertyAddressState(),
                SearchItemType = GetItemSearchType()
            };
        }

        /// <inheritdoc />
        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            SelectedGroups = newSelectedGroups;
        }
        
        private List<SuggestedItemsCategory> ConvertCatCodesToSuggestedItemCategories(List<Ixrerio.Data.NetworkingModels.SuggestedItem> categoryRanks, CancellationToken cancellationToken)
        {
            // Grouping by category type keeps the order in which each type first appears in the
            // ranks; category codes not in the price list are skipped.
            Dictionary<PLCategoryType, SuggestedItemsCategory> result = new Dictionary<PLCategoryType, SuggestedItemsCategory>();

            foreach (var catsel in categoryRanks)
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (!Xm8ItemEntryOperations.IsCategoryInPriceList(catsel.CategoryCode))
                    continue;

                var categoryType = PLCategoryTypeHelper.GetPLCategoryTypeFromCategoryCode(catsel.CategoryCode);
                if (result.ContainsKey(categoryType))
                    result[categoryType].AddCategoryCode(catsel.CategoryCode);
                else
                {
                    var newCat = new SuggestedItemsCategory(categoryType);
                    newCat.AddCategoryCode(catsel.CategoryCode);
                    result.Add(categoryType, newCat);
                }
            }

            return result.Values.ToList();
        }

        private async Task<List<TransferItemDoc>> GetTransferItemDocsAsync(IEnumerable<string> catSels, CancellationToken cancellationToken)
        {
            // The sequence is materialised before the background task starts so it is enumerated
            // only once, on this thread.
            var immutableCatSels = catSels.ToList();
            return await Task.Run(() =>
            {
                var transferItems = new List<TransferItemDoc>();
                foreach (var catsel in immutableCatSels)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // Misc codes all map to the one misc item, so repeated misc codes give
                    // repeated entries.
                    if (_transferItemHelper.IsMiscItem(catsel))
                    {
                        transferItems.Add(_transferItemHelper.GetMiscTransferItemDoc(string.Empty, false));
                    }
                    else
                    {
                        // GetTransferItemFromCatsel should not return Null Transfer item doc.
                        // if it somehow does, the item selector shared code will not handle it correctly, therefore
                        // the transfer item may not be added and therefore Suggested Items count will not match what we display.
                        var transferItemDoc = Xm8ItemEntryOperations.GetTransferItemFromCatSel(catsel, out var exceptionMessage);

                        // Confirm the exception message is empty and the item code matches the requested catsel
                        if (string.IsNullOrWhiteSpace(exceptionMessage) && transferItemDoc.GetCode() == catsel)
                            transferItems.Add(transferItemDoc);
                    }
                }

                return transferItems;
            }, cancellationToken);
        }

        private List<Ixrerio.Data.NetworkingModels.SuggestedItem> FilterInvalidCatSels(List<Ixrerio.Data.NetworkingModels.SuggestedItem> items)
        {
            List<Ixrerio.Data.NetworkingModels.SuggestedItem> catSels = new List<Ixrerio.Data.NetworkingModels.SuggestedItem>();
            // These removals modify the response list passed in, so the caller's response no
            // longer holds the removed items either.
            items.RemoveAll(item => !Xm8ItemEntryOperations.IsCategorySelectorInPriceList(item.CategoryCode,item.SelectorCode)); // Filter invalid CatSels
            // USRMISC is removed even when the price list contains it.
            items.RemoveAll(item => item.CategoryCode + item.SelectorCode == UsrMisc); //Filter out USRMISC
            items.ForEach(item => catSels.Add(item));

            return catSels;
        }

        private SearchSuggestedItemsRequest.SearchItemTypeEnum GetItemSearchType()
        {
            return IsContentsOnly ? SearchSuggestedItemsRequest.SearchItemTypeEnum.Contents : SearchSuggestedItemsRequest.SearchItemTypeEnum.Default;
        }

        private string GetSelectedTypeOfLoss()
        {
            return Xm8ItemEntryOperations.CoverageLossInfo?.TOLDesc ?? string.Empty;
        }

        public delegate bool GetGroupingDoc(int selectorId, out GroupingDoc groupingDoc);

        /// <summary>
        /// Gets a distinct collection of Room Type strings from the selected group collection
        /// </summary>
        /// <param name="getGroupingDoc">The get grouping doc delegate from current Workflow Model, this is to avoid having to write the grouping retrieval logic here</param>
        /// <param name="selectedGroups">The collection of selected groups</param>
        /// <returns>the distinct room storage strings from the selected group collection</returns>
        internal List<string> GetRoomTypesFromSelectedGroups(GetGroupingDoc getGroupingDoc, IEnumerable<int> selectedGroups)
        {
            // Create a hash to get distinct values
            var selectedTypes = new HashSet<string>();

            if (selectedGroups == null)
                return selectedTypes.ToList();

            foreach (var groupId in selectedGroups)
            {
                var success = getGroupingDoc(groupId, out var groupingDoc);
                if (success && groupingDoc != null)
                {
                    // A grouping type of Unknown or empty is sent as the unknown room code;
                    // non-room groupings are left out entirely, so an all non-room selection sends
                    // no room types.
                    if (groupingDoc.GroupingTypeStorageString == Unknown ||
                        string.IsNullOrEmpty(groupingDoc.GroupingTypeStorageString))
                    {
                        // Add $ as room code for unknown Room Types with no room code
                        // The backend will interpret this as a "No Room Code" Room Type
                        selectedTypes.Add(SuggestedItemsUnknownRoomCode);
                    }
                    else if (groupingDoc.GroupingTypeStorageString != NonRoom)
                    {
                        selectedTypes.Add(groupingDoc.GroupingTypeStorageString);
                    }
                }
            }

            return selectedTypes.ToList();
        }

        internal string GetPropertyAddressState()
        {
            // We hard-coded ALL_UK for state for any customer in the UK
            if (RegionUtil.AppRegion is Core.Data.ApplicationRegionEnum.Europe)
            {
                return AllUK;
            }

            var estimateData = Xm8ItemEntryOperations.EDPL?.ED;
            if (estimateData is null)
            {
                return string.Empty;
            }
                        
            var clientDoc = estimateData.EstimateDoc.Contacts.Client;
            // Takes the state of the first address of type Property that has one; client addresses
            // of other types are ignored, and an empty string is returned when none qualifies.
            if (clientDoc.Addresses.GetFirst(out var clientDocAddressDoc))
            {
                do
                {
                    if (clientDocAddressDoc.Type == "Property" && !string.IsNullOrWhiteSpace(clientDocAddressDoc.State))
                    {
                        return clientDocAddressDoc.State;
                    }

                } while (clientDoc.Addresses.GetNext(ref clientDocAddressDoc));
            }

            return string.Empty;
        }

        /// <summary>
        /// Try to find the cached suggested items response in the cache.
        /// </summary>
        /// <param name="itemRequest">Item request, which has filled values.</param>
        /// <returns>null when not found, List of cached suggested items when found.</returns>
        private SuggestedItemsCachedResult TryGetCachedSuggestedItemsResult(SearchSuggestedItemsRequest itemRequest)
        {
            var requestKeyForCaching = GetRequestKeyForCaching(itemRequest);

            if (_suggestedItemsCache != null && 
                _suggestedItemsCache.TryGetValue(requestKeyForCaching, out var cachedResult))
            {
                return cachedResult;
            }
            
            return null;
        }

        /// <summary>
        /// Build a string, which uniquely represents the request for caching purposes.
        /// </summary>
        /// <param name="itemRequest">Request, which should represent the search filter.</param>
        /// <returns>Key which can be used for saving/retrieving data from the cache</returns>
        private string GetRequestKeyForCaching(SearchSuggestedItemsRequest itemRequest)
        {
            // Parts are joined without separators, so distinct filter values could give the same
            // key, for example state "AB" with room "C" and state "A" with room "BC".
            var roomTypesString = itemRequest.RoomTypes != null
                ? string.Join(",", itemRequest.RoomTypes)
                : string.Empty;

            var categoriesString = itemRequest.CategoryCodes != null 
                ? string.Join(",", itemRequest.CategoryCodes)
                : string.Empty;

            return itemRequest.TypeOfLoss +
                   itemRequest.State + 
                   roomTypesString +
                   categoriesString +
                   itemRequest.Guid +
                   itemRequest.Mfn + 
                   itemRequest.SearchItemType.ToString();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
                _selectedGroupsUnsubscriber.Dispose();
        }
    }
}
