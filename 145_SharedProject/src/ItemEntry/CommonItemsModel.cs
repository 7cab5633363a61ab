/*
 * Fetches suggested common line items and ranked categories from a network API for the current
 * type of loss, property state and selected rooms, and caches the results in a dictionary keyed by
 * those inputs. Both fetch methods build a CommonItemsParameters and return a cached entry when
 * one is present. Otherwise they call ExecuteCommonItemsNetworkTaskAsync, filter the reply against
 * the price list and store it. Selected group ids arrive through SelectedGroupsUpdated from the
 * notifier the constructor registers with, and Dispose removes that registration. The file also
 * holds the parameter key type, whose value equality drives cache lookups, and the result wrapper
 * carrying items, an exception and a filter status.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Busi;
using Shared.Data;
using Shared.Extensions;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Util;
using Sketch.Interface;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using Shared.Project.ItemEntry.SuggestedItems;
using static Shared.Res.RS;

namespace Shared.Project.ItemEntry
{
    public class CommonItemsModel : ISelectedGroupsObserver, IDisposable
    {
        /// <summary>
        /// Passed into every CommonItemsParameters built here, so it also forms part of each cache
        /// key.
        /// </summary>
        private const int DefaultNumberOfItems        = 20;
        /// <summary>
        /// Handed to NetworkApi.Resolve when the _bridge field is initialised, before the
        /// constructor body runs.
        /// </summary>
        private const int RequestTimeoutOverride      = 15;
        /// <summary>
        /// Compared against the joined category and selector code, so an item whose two codes
        /// concatenate to this value is dropped from results.
        /// </summary>
        private const string UsrMisc                  = "USRMISC";
        /// <summary>
        /// Grouping type storage string of a non-room group; such groups add no room type and get
        /// no display name.
        /// </summary>
        private const string NonRoom                  = "Non_Room";
        private readonly IPreferences _preferences;
        private readonly IXm8ItemEntryOperations _xm8ItemEntryOps;
        private readonly TransferItemHelper _transferItemHelper;
        private readonly IDisposable _selectedGroupsUnsubscriber;
        private readonly ITranslator _translator;
        private IEnumerable<int> _selectedGroups;
        private readonly INetworkErrorBridge<VelroFenNetApi> _bridge = NetworkApi.Resolve<VelroFenNetApi>(null, RequestTimeoutOverride);
        /// <summary>
        /// Supplied by the caller, so entries can outlive this model. One entry per parameter set
        /// can hold both item pairs and ranked categories.
        /// </summary>
        private readonly ConcurrentDictionary<CommonItemsParameters, SuggestedItemsCachedResult> _commonItemsCache;

        public bool IsCommonItemsSupported
        {
            get
            {
                // Always true outside the global region; inside it, true only for the en-GB and
                // en-AU culture codes.
                var cultureCode = _preferences.CultureCode;
                return !RegionUtil.IsGlobal || cultureCode == "en-GB" || cultureCode == "en-AU";
            }
        }

        /// <summary>
        /// Selected groups start empty, so room types stay empty until the notifier reports a
        /// selection. The registration handle is kept so Dispose can unregister this observer.
        /// </summary>
        public CommonItemsModel(
                IXm8ItemEntryOperations   itemEntryOps,
                ISelectedGroupsNotifier   selectionNotifier,
                ITranslator               translator,
                ConcurrentDictionary<
                CommonItemsParameters,
                SuggestedItemsCachedResult>  commonItemsCache)
         {
            _xm8ItemEntryOps            = itemEntryOps;
            _preferences                = FactoryManager.PreferenceFactory.Create();
            _transferItemHelper         = new TransferItemHelper(_xm8ItemEntryOps);
            _translator                 = translator;
            _selectedGroups             = Enumerable.Empty<int>();
            _selectedGroupsUnsubscriber = selectionNotifier.RegisterSelectedGroupsObserver(this);
            _commonItemsCache           = commonItemsCache;
        }

        /// <summary>
        /// The category type picks the category codes from previously cached ranked categories, so
        /// calling GetRankedCategoriesAsync first lets a category-specific request carry codes. A
        /// cache hit still rebuilds TransferItemDocs from the stored code pairs on each call.
        /// </summary>
        public async Task<CommonItemsResult<TransferItemDoc>> GetCommonItemsAsync(PLCategoryType categoryType = PLCategoryType.None)
        {
            var parameters = CreateCommonItemsParameters(categoryType);
            var cachedResult = TryGetCachedCommonItemsResult(parameters);
            // Only the pairs are checked, because the same entry may hold only Categories stored
            // by GetRankedCategoriesAsync.
            if (cachedResult?.CategorySelectorPairs != null)
            {
                return new CommonItemsResult<TransferItemDoc>(await GetTranferItemDocsAsync(cachedResult.CategorySelectorPairs), null, cachedResult.FilterStatus);
            }

            var executeCommonItemsResult = await ExecuteCommonItemsNetworkTaskAsync(api => api.BICommonItems(parameters.TypeOfLoss, parameters.RoomTypes,
                parameters.State, parameters.NumberOfItems, parameters.CategoryCodes)).ConfigureAwait(false);

            // Nothing is cached on failure, so the next call with the same parameters goes to the
            // network again.
            if (executeCommonItemsResult.Exception != null)
            {
                return new CommonItemsResult<TransferItemDoc>(null, executeCommonItemsResult.Exception);
            }

            var commonItemDownloadList = executeCommonItemsResult.Items;
            var categorySelectorPairs  = new List<string>();

            // Filter out any items that are not in the price list as well as USRMISC.
            commonItemDownloadList.RemoveAll(item => !_xm8ItemEntryOps.IsCategorySelectorInPriceList(item.CategoryCode, item.SelectorCode));
            commonItemDownloadList.RemoveAll(item => item.CategoryCode + item.SelectorCode == UsrMisc);
            // Pairs are the category code followed by the selector code, e.g. category "ABC" and
            // selector "12" give "ABC12".
            commonItemDownloadList.ForEach(item => categorySelectorPairs.Add(item.CategoryCode + item.SelectorCode));

            // GetOrAdd keeps an existing entry for these parameters, so any Categories already
            // stored there survive; only the pairs and status are overwritten.
            cachedResult                     = _commonItemsCache.GetOrAdd(parameters, new SuggestedItemsCachedResult());
            cachedResult.CategorySelectorPairs = categorySelectorPairs;
            cachedResult.FilterStatus          = executeCommonItemsResult.Status;

            return new CommonItemsResult<TransferItemDoc>(await GetTranferItemDocsAsync(categorySelectorPairs), null, executeCommonItemsResult.Status);
        }

        /// <summary>
        /// Always uses the parameters for PLCategoryType.None, so ranked categories share the cache
        /// entry of the uncategorised item request.
        /// </summary>
        public async Task<CommonItemsResult<SuggestedItemsCategory>> GetRankedCategoriesAsync()
        {
            var parameters = CreateCommonItemsParameters();
            var cachedResult = TryGetCachedCommonItemsResult(parameters);
            if (cachedResult?.Categories != null)
            {
                return new CommonItemsResult<SuggestedItemsCategory>(cachedResult.Categories, null, cachedResult.FilterStatus);
            }

            var executeCommonItemsResult = await ExecuteCommonItemsNetworkTaskAsync(api =>
                    api.CategoryRank(parameters.TypeOfLoss, parameters.RoomTypes, parameters.State, parameters.NumberOfItems,
                        parameters.CategoryCodes)).ConfigureAwait(false);

            if (executeCommonItemsResult.Exception != null)
            {
                return new CommonItemsResult<SuggestedItemsCategory>(null, executeCommonItemsResult.Exception);
            }

            var idsToCategoryMap = new Dictionary<PLCategoryType, SuggestedItemsCategory>();

            // Several category codes can map to one PLCategoryType; they are merged into a single
            // SuggestedItemsCategory, and codes missing from the price list are skipped.
            foreach (var categoryRank in executeCommonItemsResult.Items)
            {
                if (!_xm8ItemEntryOps.IsCategoryInPriceList(categoryRank.CategoryCode))
                {
                    continue;
                }

                var categoryType = PLCategoryTypeHelper.GetPLCategoryTypeFromCategoryCode(categoryRank.CategoryCode);

                if (idsToCategoryMap.ContainsKey(categoryType))
                {
                    idsToCategoryMap[categoryType].AddCategoryCode(categoryRank.CategoryCode);
                }
                else
                {
                    var category = new SuggestedItemsCategory(categoryType);
                    category.AddCategoryCode(categoryRank.CategoryCode);
                    idsToCategoryMap.Add(categoryType, category);
                }
            }

            var result   = idsToCategoryMap.Values.ToList();
            // As in GetCommonItemsAsync, an existing entry keeps its item pairs; only Categories
            // and the status are replaced.
            cachedResult = _commonItemsCache.GetOrAdd(parameters, new SuggestedItemsCachedResult());
            cachedResult.Categories = result;
            cachedResult.FilterStatus = executeCommonItemsResult.Status;
            return new CommonItemsResult<SuggestedItemsCategory>(result, null, executeCommonItemsResult.Status);
        }

        /// <summary>
        /// Keeps duplicates and skips groups that cannot be resolved, have a null doc or are
        /// non-room. CreateCommonItemsParameters joins the result with commas.
        /// </summary>
        public List<string> GetRoomTypesFromSelectedGroups()
        {
            var rooms = new List<string>();
            foreach (var group in _selectedGroups)
            {
                if (_xm8ItemEntryOps.GetGroupingDoc(group, out var doc))
                {
                    if (doc != null && doc.GroupingTypeStorageString != NonRoom)
                    {
                        rooms.Add(doc.GroupingTypeStorageString);
                    }
                }
            }
            return rooms;
        }

        public string GetSelectedTypeOfLoss()
        {
            // Empty when there is no coverage loss info or its description is null.
            return _xm8ItemEntryOps.CoverageLossInfo?.TOLDesc  ?? string.Empty;
        }

        /// <summary>
        /// Does nothing if either argument is null or empty. Otherwise it replaces the TOL on the
        /// coverage loss info, which changes the TypeOfLoss, and so the cache key, of later
        /// requests.
        /// </summary>
        public void SetSelectedTypeOfLoss(string tolCode, string untranslatedDesc)
        {
            if (string.IsNullOrEmpty(tolCode) || string.IsNullOrEmpty(untranslatedDesc))
            {
                return;
            }

            var doc = new TOLDoc
            {
                Code = tolCode,
                Desc = untranslatedDesc
            };
            _xm8ItemEntryOps.CoverageLossInfo.TOL = doc;

            ProjectLogger.TypeOfLossSelected(untranslatedDesc, NavigationPage.PLSearch);
        }

        public string GetSelectedTypeOfLossDisplayString()
        {
            var covLossDoc = _xm8ItemEntryOps.CoverageLossInfo;
            var typeOfLossString = _translator.TOLDescToDisplay(covLossDoc.TOLCode, covLossDoc.TOLDesc);

            // An empty translation falls back to the add prompt; otherwise the description is
            // followed by the edit label in parentheses.
            return string.IsNullOrEmpty(typeOfLossString)
                ? ADD_TYPE_OF_LOSS
                : $"{typeOfLossString} ({EDIT})";

        }

        public List<LossTypeData> GetTypesOfLossDisplayList()
        {
            // A new TypeOfLossModel is built from the global profile data on every call.
            var tolModel = new TypeOfLossModel(GlobalXm8StateWrapper.Xm8State.Xm8Tables.ProfileData, _translator);
            return tolModel.TypeOfLossList;
        }

        /// <summary>
        /// Empty for no selection, the multiple label for more than one group, and otherwise the
        /// type name of the single group unless it is non-room or cannot be resolved.
        /// </summary>
        public string GetSelectedGroupDisplayString()
        {
            if (!_selectedGroups.Any()) { return string.Empty; }

            if (_selectedGroups.Count() > 1) { return MULTIPLE; }

            var groupId = _selectedGroups.First();
            return _xm8ItemEntryOps.GetGroupingDoc(groupId, out var groupingDoc) 
                   && groupingDoc!=null && groupingDoc.GroupingTypeStorageString != NonRoom 
                   ? groupingDoc.Type.DisplayString() 
                   : string.Empty;
        }

        /// <summary>
        /// Without a preferred connection, no request is made and a NetworkUnavailable exception is
        /// returned. On either failure path Items holds one default element, so callers must check
        /// Exception before using Items. A null item list in a successful response becomes an empty
        /// list.
        /// </summary>
        private async Task<CommonItemsResult<T>> ExecuteCommonItemsNetworkTaskAsync<T>(Func<VelroFenNetApi, Task<CommonItemsResponse<T>>> networkTask)
        {
            var networkState = IoCContainer.Instance.Resolve<INetworkState>();
            if (!networkState.HasPreferredConnection)
            {
                string errorMsg = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.NetworkUnavailable, -1);
                NetworkTaskException exceptionItem = new NetworkTaskException(NetworkTaskException.ErrorType.NetworkUnavailable, errorMsg);
                return new CommonItemsResult<T>(new List<T>{default}, exceptionItem);
            }
            try
            {
                var response = await _bridge.Execute(networkTask);
                var result = response.Items ?? new List<T>();
                var typeOfLossFilterStatus = response.Status;
                return new CommonItemsResult<T>(result, null, typeOfLossFilterStatus);
            }
            catch (Exception ex)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>()?.LogException(ex);
                return new CommonItemsResult<T>(new List<T> {default}, ex);
            }
        }

        /// <summary>
        /// Returns null when no cache was supplied or no entry matches by value.
        /// </summary>
        private SuggestedItemsCachedResult TryGetCachedCommonItemsResult(CommonItemsParameters parameters)
        {
            if (_commonItemsCache != null && _commonItemsCache.TryGetValue(parameters, out var entry))
            {
                return entry;
            }
            return null;
        }

        /// <summary>
        /// Walks the client's addresses with GetFirst/GetNext and returns the state of the first
        /// Property address whose state is not blank. It returns empty when no estimate data is
        /// loaded or no such address exists.
        /// </summary>
        private string GetPropertyAddressState()
        {
            var add = _xm8ItemEntryOps.EDPL?.ED;

            if (add == null) { return string.Empty; }

            var client = add.Client;
            if (client.Addresses.GetFirst(out var address))
            {
                do
                {
                    if (address.Type == "Property" && !string.IsNullOrWhiteSpace(address.State))
                    {
                        return address.State;
                    }
                } while (client.Addresses.GetNext(ref address));
            }
            return string.Empty;
        }

        /// <summary>
        /// The conversion runs on the thread pool, and output order follows the input codes. A code
        /// is skipped when the lookup reports an error or the returned doc's code differs from the
        /// requested one.
        /// </summary>
        private async Task<List<TransferItemDoc>> GetTranferItemDocsAsync(List<string> catSels)
        {
            Task<List<TransferItemDoc>> docTask = Task.Run(() =>
            {
                var docList   = new List<TransferItemDoc>();
                foreach (var cs in catSels)
                {
                    if (_transferItemHelper.IsMiscItem(cs))
                    {
                        docList.Add(_transferItemHelper.GetMiscTransferItemDoc(suppressBackgroundColors: true));
                    }
                    else
                    {
                        var doc = _xm8ItemEntryOps.GetTransferItemFromCatSel(cs, out var errorMessage);
                        if (string.IsNullOrWhiteSpace(errorMessage))
                        {
                            _xm8ItemEntryOps.UpdateEvaluatedSketchCalc(doc);
                            if (doc.GetCode() == cs)
                                docList.Add(doc);
                        }
                    }
                }

                return docList;
            });

            return await docTask;
        }

        private CommonItemsParameters CreateCommonItemsParameters(PLCategoryType categoryType = PLCategoryType.None)
        {
            // Searches the categories of every cached entry, not only the current parameters, and
            // takes the first whose type matches.
            var categoryWithCodes = _commonItemsCache.Values
                .Where(cachedResult => cachedResult?.Categories != null)
                .SelectMany(cachedResult => cachedResult.Categories)
                .FirstOrDefault(cic => cic.Type == categoryType);

            // When no cached category matches, CategoryCodes is empty, giving a different cache
            // key from a request that does carry codes.
            var parameters = new CommonItemsParameters(
                GetSelectedTypeOfLoss(),
                GetPropertyAddressState(),
                string.Join(",", GetRoomTypesFromSelectedGroups()),
                categoryWithCodes?.CategoryCodes == null ? string.Empty : string.Join(",", categoryWithCodes.CategoryCodes),
                DefaultNumberOfItems);
            return parameters;
        }

        /// <summary>
        /// The new selection only affects parameters built after this call; cached entries for the
        /// old rooms remain.
        /// </summary>
        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            _selectedGroups = newSelectedGroups;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                _selectedGroupsUnsubscriber.Dispose();
            }
        }
    }

    /// <summary>
    /// Value-like cache key. Two instances with equal fields find the same dictionary entry.
    /// </summary>
    public class CommonItemsParameters
    {
        public string TypeOfLoss { get; }
        public string State { get; }
        public string RoomTypes { get; }
        public string CategoryCodes { get; }
        public int NumberOfItems { get; }

        public CommonItemsParameters(string typeOfLoss, string state, string roomTypes, string categoryCodes, int numberOfItems = 20)
        {
            TypeOfLoss = typeOfLoss;
            State = state;
            RoomTypes = roomTypes;
            CategoryCodes = categoryCodes;
            NumberOfItems = numberOfItems;
        }

        public override bool Equals(object obj)
        {
            if (obj is CommonItemsParameters item)
            {
                return item.TypeOfLoss == TypeOfLoss &&
                    item.State == State &&
                    item.RoomTypes == RoomTypes &&
                    item.CategoryCodes == CategoryCodes &&
                    item.NumberOfItems == NumberOfItems;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Equal field values always give equal strings and so equal hashes. Different fields
            // that concatenate alike can share a hash, and Equals then tells them apart.
            return $"{TypeOfLoss}{State}{RoomTypes}{CategoryCodes}{NumberOfItems}".GetHashCode();
        }
    }

    public class CommonItemsResult<T>
    {
        public List<T> Items { get; set; }
        public Exception Exception { get; set; }
        public TypeOfLossFilterStatus Status;

        /// <summary>
        /// Status falls back to the enum's default value when none is given, as on the error paths.
        /// </summary>
        public CommonItemsResult(List<T> items, Exception exception = null, TypeOfLossFilterStatus status = default(TypeOfLossFilterStatus))
        {
            Items = items;
            Status = status;
            Exception = exception;
        }
    }
}
