using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using System.Timers;
using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// Manages the MIL search according to configurations and connection state
    /// </summary>
    public class MILSearchManager : IMILSearch, IDisposable
    {
        #region const

        public const int CACHE_SIZE = 50; //Maximum cache size for MIL search results

        #endregion

        #region Properties

        [NotNull]
        private OnlineMILSearch OnlineMIL => _onlineMIL ?? (_onlineMIL = new OnlineMILSearch(CoreState));

        [NotNull]
        private LocalMILSearch LocalMIL
        {
            get
            {
                // The country is read only when the local source is first created; later changes
                // to the selected country reach it through the Country assignment in
                // GetProperMILSearch. Without a core state or search options the country falls
                // back to US.
                CountryType country = CoreState != null && CoreState.XCSearchOptions != null ? CoreState.XCSearchOptions.XCMILSearchCountry : CountryType.USA;
                return _localMIL ?? (_localMIL = new LocalMILSearch(XCMILPaths, CoreState, country));
            }
        }

        [NotNull]
        private NoResultsMILSearch NoResultsMIL => _noResultsMIL ?? (_noResultsMIL = new NoResultsMILSearch());

        /// <summary>
        /// Decides the source for every call; nothing is cached, so the connection state and
        /// settings are re-read each time. Outcomes: local-only off and online gives Online.
        /// Local-only on, or offline, gives Local only when the selected country's copy is
        /// downloaded and DownloadLocalXCMIL is set, otherwise None. With local-only on and
        /// offline, the result is still Local if those two hold.
        /// </summary>
        private MILSearchMode CurrentSearchMethod
        {
            get
            {
                var localCountryDownloaded = LocalMIL.IsSearchCountryMILDownloaded;
                var online = InternetConnection.Current.HasConnection;

                // When local-only is set, the online service is never chosen, even with a
                // connection.
                if (!UseOnlyLocalMIL)
                {
                    //	Try online IL mil first.
                    if (online)
                        return MILSearchMode.Online;
                }

                // This line is reached only when local-only is set or there is no connection. The
                // local copy also needs the download setting, so a copy left on disk with that
                // setting off gives None.
                if (localCountryDownloaded && DownloadLocalMIL && ((UseOnlyLocalMIL && online) || !online))
                    return MILSearchMode.Local;

                return MILSearchMode.None;
            }
        }

        /// <summary>
        /// Without a core state the download setting counts as off, so the local source is never
        /// chosen.
        /// </summary>
        private bool DownloadLocalMIL => CoreState != null && CoreState.XCOptions.DownloadLocalXCMIL;
        #endregion
        #region C'Tors

        /// <summary>
        /// No core state is kept here, so local-only and download both read as off. Lookups go
        /// online when connected and to the empty fallback otherwise.
        /// </summary>
        public MILSearchManager([NotNull] XCMilPaths xcMilPaths) : this(null, xcMilPaths)
        {
        }
        /// <summary>
        /// coreState and its XCSearchOptions must be non-null here, because the search country is
        /// read before the private constructor runs.
        /// </summary>
        public MILSearchManager([NotNull] ICoreState coreState) : this(coreState, new XCMilPaths { Country = coreState.XCSearchOptions.XCMILSearchCountry })
        {

        }

        private MILSearchManager([CanBeNull] ICoreState coreState, [NotNull] XCMilPaths xcMilPaths)
        {
            CoreState = coreState;
            XCMILPaths = xcMilPaths;
        }

        #region Dispose

        ~MILSearchManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the local source is disposed, and only if it was ever created. The online and
        /// fallback sources are not disposed here. The Disposed flag makes repeated calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (_localMIL != null)
                    _localMIL.Dispose();

                Disposed = true;
            }
        }

        protected bool Disposed { get; private set; }

        #endregion

        #endregion
        #region IMILSearch

        [CanBeNull]
        public ICoreState CoreState { get; set; }

        [NotNull]
        public XCMilPaths XCMILPaths { get; set; }

        /// <summary>
        /// Counts the local copy as available only for the selected country with the download
        /// setting on. The local-only setting plays no part here, so this can be true while
        /// CurrentSearchMethod gives None.
        /// </summary>
        public bool IsMILAvailable => InternetConnection.Current.HasConnection || IsSearchCountryMILDownloaded;

        /// <summary>
        /// Reports whether any local copy exists, not only the selected country's, and only when
        /// the download setting is on.
        /// </summary>
        public bool IsMILDownloaded => DownloadLocalMIL && LocalMIL.IsMILDownloaded;

        public bool IsSearchCountryMILDownloaded => DownloadLocalMIL && LocalMIL.IsSearchCountryMILDownloaded;

        /// <summary>
        /// Without a core state this reads as false, which lets the online service be chosen.
        /// </summary>
        public bool UseOnlyLocalMIL => CoreState != null && CoreState.XCSearchOptions.UseLocalXCMIL;

        #region retired item searches

        /// <summary>
        /// Retrieve item by it's ID
        /// </summary>
        /// <param name="retiredItemID">item id to check</param>
        /// <param name="departments">active departments</param>
        /// <returns>item or null</returns>
        [CanBeNull]
        public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
        {
            // Every public query below follows this pattern: pick the source for this call, then
            // pass the arguments through unchanged. A call made offline with no local copy gets
            // the empty fallback result instead of an error.
            var mil = GetProperMILSearch();
            return mil.GetRetiredItemByID(retiredItemID, departments);
        }

        /// <summary>
        /// Retrieve item by it's ID
        /// </summary>
        /// <param name="retiredItemID">item id to check</param>
        /// <param name="departments">active departments</param>
        /// <param name="callback">callback on finish</param>
        public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
        {
            // The callback goes to the chosen source. With the fallback it runs before this method
            // returns.
            var mil = GetProperMILSearch();
            mil.GetRetiredItemByIDAsync(retiredItemID, departments, callback);
        }

        #endregion

        #region item searches

        /// <summary>
        /// Retrieve item by it's ID and storeID
        /// </summary>
        /// <param name="itemID">item id to check</param>
        /// <param name="storeID">Store ID</param>
        /// <param name="departments">active departments</param>
        /// <param name="activeOnly">retrieve Searchable by ID items only </param>
        /// <returns>item or null</returns>
        [CanBeNull]
        public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly = true)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemByStoreID(itemID, storeID, departments, activeOnly);
        }

        /// <summary>
        /// Retrieve item by it's ID and storeID
        /// </summary>
        /// <param name="itemID">item id to check</param>
        /// <param name="storeID">Store ID</param>
        /// <param name="departments">active departments</param>
        /// <param name="callback">callback on finish</param>
        /// <param name="activeOnly">retrieve Searchable by ID items only </param>
        public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly = true)
        {
            var mil = GetProperMILSearch();
            mil.GetItemByStoreIDAsync(itemID, storeID, departments, callback, activeOnly);
        }

        #endregion

        #region attributes

        /// <summary>
        /// Retrieve the attributes of an item
        /// </summary>
        /// <param name="itemID">item to get attributes for</param>
        /// <param name="departments">active departments</param>
        /// <returns>list of attributes</returns>
        [NotNull]
        public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemAttributesByID(itemID, departments);
        }

        /// <summary>
        /// Retrieve the attributes of an item
        /// </summary>
        /// <param name="departments">active departments</param>
        /// <param name="itemID">item to get attributes for</param>
        /// <param name="callback">callback on finish</param>
        public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetItemAttributesByIDAsync(itemID, departments, callback);
        }

        /// <summary>
        /// Retrieve the attributes of an item
        /// </summary>
        /// <param name="retiredID">item to get attributes for</param>
        /// <param name="departments">active departments</param>
        /// <returns>list of attributes</returns>
        [NotNull]
        public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
        {
            var mil = GetProperMILSearch();
            return mil.GetRetiredItemAttributesByID(retiredID, departments);
        }

        /// <summary>
        /// Retrieve the attributes of an item
        /// </summary>
        /// <param name="retiredID">item to get attributes for</param>
        /// <param name="departments">active departments</param>
        /// <param name="callback">callback on finish</param>
        public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetRetiredItemAttributesByIDAsync(retiredID, departments, callback);
        }

        #endregion

        #region Hierarchy

        [NotNull]
        public List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemHierarchyByParent(parentID);
        }

        public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetItemHierarchyByParentAsync(parentID, callback);
        }

        [CanBeNull]
        public MILHierarchyRec GetItemHierarchyByID(decimal itemID)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemHierarchyByID(itemID);
        }

        public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetItemHierarchyByIDAsync(itemID, callback);
        }

        /// <summary>
        /// Get list of manufacturers under given root parent
        /// </summary>
        /// <param name="type">root parent id</param>
        /// <param name="departments">department codes</param>
        /// <returns>list of manufacturers</returns>
        [NotNull]
        public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
        {
            var mil = GetProperMILSearch();
            return mil.GetManufacturers(type, departments);
        }

        /// <summary>
        /// Get list of manufacturers under given root parent
        /// </summary>
        /// <param name="type">root parent id</param>
        /// <param name="departments">department codes</param>
        /// <param name="callback">callback on complete</param>
        public void GetManufacturersAsync(decimal type, [NotNull] string departments, [NotNull] Action<List<MILManufacturerRec>> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetManufacturersAsync(type, departments, callback);
        }

        #endregion

        #region Searches

        /// <summary>
        /// Searches for item by UPC
        /// </summary>
        /// <param name="upcCode">UPC to search for</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <returns>list of search result items</returns>
        [NotNull]
        public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, string profile)
        {
            var mil = GetProperMILSearch();
            return mil.UPCSearch(upcCode, departments, profile);
        }

        /// <summary>
        /// Searches for item by UPC
        /// </summary>
        /// <param name="upcCode">UPC to search for</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <param name="callback">callback on complete</param>
        public void UPCSearchAsync([NotNull] string upcCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            var mil = GetProperMILSearch();
            mil.UPCSearchAsync(upcCode, departments, profile, callback);
        }

        /// <summary>
        /// Get items by item number
        /// </summary>
        /// <param name="itemID">item number</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <param name="activeOnly">retrieve searchable by ID items only </param>
        /// <returns>list of search result items</returns>
        [NotNull]
        public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly = true)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemsByID(itemID, departments, profile, activeOnly);
        }

        /// <summary>
        /// Get items by item number
        /// </summary>
        /// <param name="itemID">item number</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <param name="callback">callback on complete</param>
        /// <param name="activeOnly">retrieve searchable by ID items only </param>
        public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly = true)
        {
            var mil = GetProperMILSearch();
            mil.GetItemsByIDAsync(itemID, departments, profile, callback, activeOnly);
        }

        /// <summary>
        /// Get items by item type and manufacturer
        /// </summary>
        /// <param name="typeID">item type</param>
        /// <param name="brandID">item brand</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <returns>list of search result items</returns>
        [NotNull]
        public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemsByTypeAndBrand(typeID, brandID, departments, profile);
        }

        /// <summary>
        /// Get items by item type and manufacturer
        /// </summary>
        /// <param name="typeID">item type</param>
        /// <param name="brandID">item brand</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <param name="callback">callback on complete</param>
        public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetItemsByTypeAndBrandAsync(typeID, brandID, departments, profile, callback);
        }

        /// <summary>
        /// Get item by component code - for 10-4 only
        /// </summary>
        /// <param name="compCode">component code</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <returns>list of search result items</returns>
        [NotNull]
        public List<SearchResultItem> GetItemsByComponentCode([NotNull] string compCode, [NotNull] string departments, string profile)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemsByComponentCode(compCode, departments, profile);
        }

        /// <summary>
        /// Get item by component code - for 10-4 only
        /// </summary>
        /// <param name="compCode">component code</param>
        /// <param name="departments">active departments</param>
        /// <param name="profile">profile name</param>
        /// <param name="callback">callback on complete</param>
        public void GetItemsByComponentCodeAsync([NotNull] string compCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetItemsByComponentCodeAsync(compCode, departments, profile, callback);
        }

        /// <summary>
        /// Get all the replacement items for the selected item.
        /// </summary>
        /// <param name="itemID">Item id</param>
        /// <param name="departments">selected department</param>
        /// <param name="profile">profile name</param>
        /// <returns>list of items found</returns>
        [NotNull]
        public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile)
        {
            var mil = GetProperMILSearch();
            return mil.GetReplacementItems(itemID, departments, profile);
        }

        /// <summary>
        /// Get all the replacement items for the selected item.
        /// </summary>
        /// <param name="itemID">Item id</param>
        /// <param name="departments">selected department</param>
        /// <param name="profile">profile name</param>
        /// <param name="callback">callback on complete</param>
        public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetReplacementItemsAsync(itemID, departments, profile, callback);
        }

        /// <summary>
        /// Get item depreciation list
        /// </summary>
        /// <param name="departments">active departments</param>
        /// <returns>list of depreciation</returns>
        [NotNull]
        public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
        {
            var mil = GetProperMILSearch();
            return mil.GetDeprList(departments);
        }

        /// <summary>
        /// Get item depreciation list
        /// </summary>
        /// <param name="departments">active departments</param>
        /// <param name="callback">callback ono complete</param>
        [NotNull]
        public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetDeprListAsync(departments, callback);
        }

        [NotNull]
        public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            var mil = GetProperMILSearch();
            return mil.DoMILSearch(searchOptions, countSearchResults, status);
        }

        public void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            var mil = GetProperMILSearch();
            mil.DoMILSearchAsync(searchOptions, callback, countSearchResults, status);
        }

        [NotNull]
        public List<SearchResultItem> AutoCompleteItems([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile)
        {
            var mil = GetProperMILSearch();
            return mil.AutoCompleteItems(searchText, searchCat, departments, profile);
        }

        [NotNull]
        public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile,
            [NotNull] Action<List<SearchResultItem>> callback)
        {
            // The handle comes from the source chosen now. Pass it back to
            // CancelAutoCompleteItems.
            var mil = GetProperMILSearch();
            return mil.AutoCompleteItemsAsync(searchText, searchCat, departments, profile, callback);
        }

        /// <summary>
        /// The source is chosen again for the cancel. If the connection changed since the search
        /// started, the cancel goes to a different source than the one that issued the handle.
        /// </summary>
        public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
        {
            var mil = GetProperMILSearch();
            mil.CancelAutoCompleteItems(handle);
        }

        #endregion

        #region Feature Search Logic

        [NotNull]
        public MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, [NotNull] FeatureSearchOptions options)
        {
            var mil = GetProperMILSearch();
            return mil.DoSearchForHigherScoreNormalItem(itemId, options);
        }

        public void DoSearchForHigherScoreNormalItemAsync(decimal itemId, [NotNull] FeatureSearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            var mil = GetProperMILSearch();
            mil.DoSearchForHigherScoreNormalItemAsync(itemId, options, callback);
        }

        [NotNull]
        public MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, [NotNull] FeatureSearchOptions options)
        {
            var mil = GetProperMILSearch();
            return mil.DoSearchForHigherScoreRetiredItem(retiredItemId, options);
        }

        public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] FeatureSearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            var mil = GetProperMILSearch();
            mil.DoSearchForHigherScoreRetiredItemAsync(retiredItemId, options, callback);
        }

        [NotNull]
        public MILSearchResult DoMILFeatureSearch([NotNull] FeatureSearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            var mil = GetProperMILSearch();
            return mil.DoMILFeatureSearch(searchOptions, countSearchResults, status);
        }

        public void DoMILFeatureSearchAsync([NotNull] FeatureSearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            var mil = GetProperMILSearch();
            mil.DoMILFeatureSearchAsync(searchOptions, callback, countSearchResults, status);
        }

        [NotNull]
        public MILHierarchyRec GetItemHierarchyByCatSel([CanBeNull] string category, [CanBeNull] string selector)
        {
            var mil = GetProperMILSearch();
            return mil.GetItemHierarchyByCatSel(category, selector);
        }

        public void GetItemHierarchyByCatSelAsync([CanBeNull] string category, [CanBeNull] string selector, [NotNull] Action<MILHierarchyRec> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetItemHierarchyByCatSelAsync(category, selector, callback);
        }

        public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
        {
            var mil = GetProperMILSearch();
            mil.CheckHasRequiredFeaturesAsync(typeId, callback);
        }

        public FeatureInfos GetFeatureDataByTypeID(decimal typeId)
        {
            var mil = GetProperMILSearch();
            return mil.GetFeatureDataByTypeID(typeId);
        }

        public void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback)
        {
            var mil = GetProperMILSearch();
            mil.GetFeatureDataByTypeIDAsync(typeId, callback);
        }
        #endregion

        #region Download and remove managment

        /// <summary>
        /// Does nothing unless some local copy exists and a core state is present, because the
        /// records to delete live in its tables.
        /// </summary>
        public void RemoveLocalXCMil()
        {
            if (LocalMIL.IsMILDownloaded && CoreState != null)
            {
                // A separate XCMilPaths object is built from XCMILPaths, so setting Country in the
                // loop below leaves the shared XCMILPaths and its country untouched.
                var path = new XCMilPaths(XCMILPaths);

                // The stored index instance ID is deleted first. GetExpectedSearchMethod reads the
                // local copy's date from that ID.
                CoreState.CoreTables.InstanceData.Delete(InstanceDataType.XCMILLuceneIndexInstanceID);
                // Every country except None is cleared, not just the selected one, so copies
                // downloaded for earlier selections are removed too.
                foreach (CountryType country in Enum.GetValues(typeof(CountryType)))
                {
                    if (country == CountryType.UNKNOWN)
                        continue;

                    // The per-country record is keyed by the two-letter country code.
                    CoreState.CoreTables.GlobalData.Delete(GlobalDataType.XCMILCountries, Core.Sys.CountryCode.GetCode2(country));
                    path.Country = country;

                    var searchCountryPath = path.LuceneIndexCountrySearchPath;
                    // The existence check skips countries that were never downloaded. Deleting a
                    // missing directory would throw. The delete is recursive so the whole index
                    // tree goes.
                    if (System.IO.Directory.Exists(searchCountryPath))
                        System.IO.Directory.Delete(searchCountryPath, true);
                }
                // The local source clears its own state after the files and records are gone.
                LocalMIL.RemoveLocalXCMil();
            }
        }

        /// <summary>
        /// Only acts if the local source was created. Calling it never creates one.
        /// </summary>
        public void RemoveReferences()
        {
            _localMIL?.RemoveReferences();
        }

        #endregion

        #region Get Search Data

        /// <summary>
        /// Returns the search mode that is expected to be used.
        /// </summary>
        /// <param name="localMILDate">date of the local MIL when the local search is used, otherwise empty</param>
        /// <returns>expected search mode</returns>
        public MILSearchMode GetExpectedSearchMethod(out string localMILDate)
        {
            // The date stays empty unless the local source is chosen, so callers can show it only
            // in that mode.
            localMILDate = string.Empty;
            // Read once so that the mode returned and the date shown come from the same decision.
            var searchMethod = CurrentSearchMethod;
            if (searchMethod == MILSearchMode.Local)
            {
                // The Hierarchy department's index path is the one used to find the instance ID of
                // the local copy.
                var path = new XCMilPaths(XCMILPaths) { Department = "Hierarchy" };
                var localInstanceID = path.GetInstanceIDFromLuceneSearchPath();
                // The date is formatted with the current culture's short date pattern.
                DateTime localDate;
                SysConvert.InstanceIDToDateTime(localInstanceID, out localDate);
                localMILDate = localDate.ToShortDateString();
            }

            return searchMethod;
        }
        #endregion

        #endregion

        /// <summary>
        /// Called before every query. For the local source the country on its paths is refreshed
        /// each time, so a country change made in settings applies to the next call without
        /// rebuilding the source.
        /// </summary>
        [NotNull]
        private IMILSearch GetProperMILSearch()
        {
            switch (CurrentSearchMethod)
            {
                case MILSearchMode.Local:
                    // CoreState is set here, because Local is only chosen when DownloadLocalMIL is
                    // true, and that needs a core state.
                    LocalMIL.XCMILPaths.Country = CoreState.XCSearchOptions.XCMILSearchCountry;
                    return LocalMIL;
                case MILSearchMode.Online:
                    return OnlineMIL;
                case MILSearchMode.None:
                default:
                    return NoResultsMIL;
            }
        }

        #region privae members

        private OnlineMILSearch _onlineMIL;
        private LocalMILSearch _localMIL;
        private NoResultsMILSearch _noResultsMIL;

        #endregion

        /// <summary>
        /// MIL Search Implementations
        /// </summary>
        public enum MILSearchMode
        {
            None,
            Local,
            Online,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
            XC,
            XactNet,
            Bucket,
            Download,
            ICAROSE_XCENTRIC,
        }

        #region NoResultsMILSearch

        /// <summary>
        /// Fallback used when no source is available. Every query answers as if nothing matched.
        /// Sync calls return null for single items and empty new lists or objects otherwise. Async
        /// calls run the callback at once on the calling thread with the same values.
        /// </summary>
        private class NoResultsMILSearch : IMILSearch
        {
            #region retired item searches
            
            /// <summary>
            /// Retrieve item by it's ID
            /// </summary>
            /// <param name="retiredItemID">item id to check</param>
            /// <param name="departments">active departments</param>
            /// <returns>item or null</returns>
            [CanBeNull]
            public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
            {
                return null;
            }

            /// <summary>
            /// Retrieve item by it's ID
            /// </summary>
            /// <param name="retiredItemID">item id to check</param>
            /// <param name="departments">active departments</param>
            /// <param name="callback">callback on finish</param>
            public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
            {
                // The type argument is needed because a bare null gives the compiler nothing to
                // infer the type from.
                callback.RunAction<SearchResultItem>(null);
            }

            #endregion

            #region item searches

            /// <summary>
            /// Retrieves item by store id
            /// </summary>
            /// <param name="itemID">item id to check</param>
            /// <param name="storeID">Store ID</param>
            /// <param name="departments">active departments</param>
            /// <param name="activeOnly">retrieve Searchable by ID items only </param>
            /// <returns>item or null</returns>
            [CanBeNull]
            public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly)
            {
                return null;
            }

            /// <summary>
            /// Retrieves item by store id
            /// </summary>
            /// <param name="itemID">item id to check</param>
            /// <param name="storeID">Store ID</param>
            /// <param name="departments">active departments</param>
            /// <param name="callback">callback on finish</param>
            /// <param name="activeOnly">retrieve Searchable by ID items only </param>
            public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly)
            {
                callback.RunAction(null);
            }

            #endregion

            #region attributes

            /// <summary>
            /// Retrieve the attributes of an item
            /// </summary>
            /// <param name="itemID">item to get attributes for</param>
            /// <param name="departments">active departments</param>
            /// <returns>list of attributes</returns>
            [NotNull]
            public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
            {
                // A new empty object is returned each time, so callers may change it freely
                // without affecting later calls.
                return new ItemAttrs();
            }

            /// <summary>
            /// Retrieve the attributes of an item
            /// </summary>
            /// <param name="itemID">item to get attributes for</param>
            /// <param name="departments">active departments</param>
            /// <param name="callback">callback on finish</param>
            public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
            {
                callback.RunAction(new ItemAttrs());
            }

            /// <summary>
            /// Retrieve the attributes of an item
            /// </summary>
            /// <param name="retiredID">item to get attributes for</param>
            /// <param name="departments">active departments</param>
            /// <returns>list of attributes</returns>
            [NotNull]
            public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
            {
                return new ItemAttrs();
            }

            /// <summary>
            /// Retrieve the attributes of an item
            /// </summary>
            /// <param name="retiredID">item to get attributes for</param>
            /// <param name="departments">active departments</param>
            /// <param name="callback">callback on finish</param>
            public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
            {
                callback.RunAction(new ItemAttrs());
            }

            #endregion

            #region Hierarchy

            [NotNull]
            public List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID)
            {
                return new List<MILHierarchyRec>();
            }

            public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback)
            {
                callback.RunAction(new List<MILHierarchyRec>());
            }

            [CanBeNull]
            public MILHierarchyRec GetItemHierarchyByID(decimal itemID)
            {
                return null;
            }

            public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback)
            {
                // The callback is invoked directly here, not through RunAction as the other
                // methods do.
                callback(null);
            }

            /// <summary>
            /// Get list of manufacturers under given root parent
            /// </summary>
            /// <param name="type">root parent id</param>
            /// <param name="departments">department codes</param>
            /// <returns>list of manufacturers</returns>
            [NotNull]
            public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
            {
                return new List<MILManufacturerRec>();
            }

            /// <summary>
            /// Get list of manufacturers under given root parent
            /// </summary>
            /// <param name="type">root parent id</param>
            /// <param name="departments">department codes</param>
            /// <param name="callback">callback on complete</param>
            public void GetManufacturersAsync(decimal type, [NotNull] string departments, [NotNull] Action<List<MILManufacturerRec>> callback)
            {
                callback(new List<MILManufacturerRec>());
            }

            #endregion

            #region Searches

            /// <summary>
            /// Searches for item by UPC
            /// </summary>
            /// <param name="upcCode">UPC to search for</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <returns>list of search result items</returns>
            [NotNull]
            public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, string profile)
            {
                return new List<SearchResultItem>();
            }

            /// <summary>
            /// Searches for item by UPC
            /// </summary>
            /// <param name="upcCode">UPC to search for</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <param name="callback">callback on complete</param>
            public void UPCSearchAsync([NotNull] string upcCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
            {
                callback.RunAction(new List<SearchResultItem>());
            }

            /// <summary>
            /// Get items by item number
            /// </summary>
            /// <param name="itemID">item number</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <param name="activeOnly">retrieve searchable by ID items only </param>
            /// <returns>list of search result items</returns>
            [NotNull]
            public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly)
            {
                return new List<SearchResultItem>();
            }

            /// <summary>
            /// Get items by item number
            /// </summary>
            /// <param name="itemID">item number</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <param name="callback">callback on complete</param>
            /// <param name="activeOnly">retrieve searchable by ID items only </param>
            public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly)
            {
                callback.RunAction(new List<SearchResultItem>());
            }

            /// <summary>
            /// Get items by item type and manufacturer
            /// </summary>
            /// <param name="typeID">item type</param>
            /// <param name="brandID">item brand</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <returns>list of search result items</returns>
            [NotNull]
            public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile)
            {
                return new List<SearchResultItem>();
            }

            /// <summary>
            /// Get items by item type and manufacturer
            /// </summary>
            /// <param name="typeID">item type</param>
            /// <param name="brandID">item brand</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <param name="callback">callback on complete</param>
            public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
            {
                callback.RunAction(new List<SearchResultItem>());
            }

            /// <summary>
            /// Get item by component code - for 10-4 only
            /// </summary>
            /// <param name="compCode">component code</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <returns>list of search result items</returns>
            [NotNull]
            public List<SearchResultItem> GetItemsByComponentCode([NotNull] string compCode, [NotNull] string departments, string profile)
            {
                return new List<SearchResultItem>();
            }

            /// <summary>
            /// Get item by component code - for 10-4 only
            /// </summary>
            /// <param name="compCode">component code</param>
            /// <param name="departments">active departments</param>
            /// <param name="profile">profile name</param>
            /// <param name="callback">callback on complete</param>
            public void GetItemsByComponentCodeAsync([NotNull] string compCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
            {
                callback.RunAction(new List<SearchResultItem>());
            }

            /// <summary>
            /// Get all the replacement items for the selected item.
            /// </summary>
            /// <param name="itemID">Item id</param>
            /// <param name="departments">selected department</param>
            /// <param name="profile">profile name</param>
            /// <returns>list of items found</returns>
            [NotNull]
            public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile)
            {
                return new List<SearchResultItem>();
            }

            /// <summary>
            /// Get all the replacement items for the selected item.
            /// </summary>
            /// <param name="itemID">Item id</param>
            /// <param name="departments">selected department</param>
            /// <param name="profile">profile name</param>
            /// <param name="callback">callback on complete</param>
            public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
            {
                callback.RunAction(new List<SearchResultItem>());
            }

            /// <summary>
            /// Get item depreciation list
            /// </summary>
            /// <param name="departments">active departments</param>
            /// <returns>list of depreciation</returns>
            [NotNull]
            public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
            {
                return new List<MILDepreciationRec>();
            }

            /// <summary>
            /// Get item depreciation list
            /// </summary>
            /// <param name="departments">active departments</param>
            /// <param name="callback">callback ono complete</param>
            public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
            {
                callback.RunAction(new List<MILDepreciationRec>());
            }

            [NotNull]
            public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
            {
                return new List<SearchResultItem>();
            }


            public void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
            {
                callback.RunAction(new List<SearchResultItem>());
            }

            [NotNull]
            public List<SearchResultItem> AutoCompleteItems([NotNull] string searchText, string searchCat, [NotNull] string departments, string profile)
            {
                return new List<SearchResultItem>();
            }

            public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] string searchText, string searchCat, [NotNull] string departments, string profile, 
                [NotNull] Action<List<SearchResultItem>> callback)
            {
                // The callback has already run when the handle is returned.
                callback.RunAction(new List<SearchResultItem>());
                // The handle is already marked cancelled because there is nothing left to cancel.
                return new MILSearchCancellationHandle { IsCancelled = true };
            }

            public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
            {
                // Only sets the flag; there is no running search to stop.
                handle.IsCancelled = true;
            }

            #endregion

            public MILSearchResult DoSearchForHigherScoreNormalItem(decimal retiredItemId, FeatureSearchOptions options)
            {
                return new MILSearchResult();
            }

            public void DoSearchForHigherScoreNormalItemAsync(decimal retiredItemId, FeatureSearchOptions options, Action<MILSearchResult> callback)
            {
                callback.RunAction(new MILSearchResult());
            }

            public MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, FeatureSearchOptions options)
            {
                return new MILSearchResult();
            }

            public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, FeatureSearchOptions options, Action<MILSearchResult> callback)
            {
                callback.RunAction(new MILSearchResult());
            }

            public MILSearchResult DoMILFeatureSearch(FeatureSearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
            {
                return new MILSearchResult();
            }

            public void DoMILFeatureSearchAsync(FeatureSearchOptions searchOptions, Action<MILSearchResult> callback, int countSearchResults = 100,
                MILStatusEnum status = MILStatusEnum.Active)
            {
                callback.RunAction(new MILSearchResult());
            }

            public MILHierarchyRec GetItemHierarchyByCatSel(string category, string selector)
            {
                return null;
            }

            public void GetItemHierarchyByCatSelAsync(string category, string selector, Action<MILHierarchyRec> callback)
            {
                // The type argument is needed because a bare null gives the compiler nothing to
                // infer the type from.
                callback.RunAction<MILHierarchyRec>(null);
            }

            public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
            {
                // Reports false because no feature data is available without a source.
                callback.RunAction(false);
            }

            public FeatureInfos GetFeatureDataByTypeID(decimal typeId)
            {
                return new FeatureInfos();
            }

            public void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback)
            {
                callback.RunAction(new FeatureInfos());
            }
        }

        #endregion
    }
}
