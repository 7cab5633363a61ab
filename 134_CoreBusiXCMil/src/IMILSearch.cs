/*
 * Declares the item-catalog search contract that callers use to look up current and retired items,
 * their attributes, hierarchy, manufacturers, depreciation lists and replacements, and to run
 * free-text, autocomplete and feature searches. Most lookups come in pairs: a blocking method that
 * returns its result, and an Async twin that takes the same inputs plus an Action callback
 * receiving the same result type. A handful of hierarchy and feature lookups exist only in the
 * Async form. The interface itself holds no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Data;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Sys;

namespace Core.Busi.XCMil
{
    /// <summary>
    /// Every parameter named departments is marked NotNull, so callers must pass a string rather
    /// than null.
    /// </summary>
    public interface IMILSearch
    {
        Core.Data.SearchResultItem GetRetiredItemByID(decimal retiredItemID, [Core.Sys.NotNull] string departments);
        void GetRetiredItemByIDAsync(decimal retiredItemID, [Core.Sys.NotNull] string departments, [Core.Sys.NotNull] Action<Core.Data.SearchResultItem> callback);

        /// <summary>
        /// activeOnly defaults to true here, whereas GetItemsByID requires it explicitly; in the
        /// Async form it follows the callback because optional parameters must come last.
        /// </summary>
        Core.Data.SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [Core.Sys.NotNull] string departments, bool activeOnly = true);
        void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [Core.Sys.NotNull] string departments, [Core.Sys.NotNull] Action<Core.Data.SearchResultItem> callback, bool activeOnly = true);

        Core.Data.ItemAttrs GetItemAttributesByID(decimal itemID, [Core.Sys.NotNull] string departments);
        void GetItemAttributesByIDAsync(decimal itemID, [Core.Sys.NotNull] string departments, [Core.Sys.NotNull] Action<ItemAttrs> callback);

        Core.Data.ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [Core.Sys.NotNull] string departments);
        void GetRetiredItemAttributesByIDAsync(decimal retiredID, [Core.Sys.NotNull] string departments, [Core.Sys.NotNull] Action<ItemAttrs> callback);

        /// <summary>
        /// The hierarchy lookups have no blocking counterpart, and preferredCulture is null when
        /// the caller omits it.
        /// </summary>
        void GetItemHierarchyByParentAsync(decimal parentID, Action<List<MILHierarchyRec>> callback, CultureInfo preferredCulture = null);
        void GetItemHierarchyByIDAsync(decimal itemID, Action<MILHierarchyRec> callback, CultureInfo preferredCulture = null);

        List<Core.Data.MILManufacturerRec> GetManufacturers(decimal type, [Core.Sys.NotNull] string departments);
        void GetManufacturersAsync(decimal type, [Core.Sys.NotNull] string departments, Action<List<MILManufacturerRec>> callback);

        List<SearchResultItem> UPCSearch(string upcCode, [Core.Sys.NotNull] string departments, string profile);
        void UPCSearchAsync(string upcCode, [Core.Sys.NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);

        List<Core.Data.SearchResultItem> GetItemsByID(decimal itemID, [Core.Sys.NotNull] string departments, string profile, bool activeOnly);
        void GetItemsByIDAsync(decimal itemID, [Core.Sys.NotNull] string departments, string profile, Action<List<SearchResultItem>> callback, bool activeOnly);

        List<Core.Data.SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [Core.Sys.NotNull] string departments, string profile);
        void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [Core.Sys.NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);

        /// <summary>
        /// Paged query: startIndex and count choose a window of results, and the returned
        /// ResultsListWithTotalCount carries that window along with a total count, so callers can
        /// page without fetching everything.
        /// </summary>
        ResultsListWithTotalCount GetItemsByComponentCode(string compCode, int startIndex, int count, ComponentCodeSort sort, [Core.Sys.NotNull] string departments, string profile);
        void GetItemsByComponentCodeAsync(string compCode, int startIndex, int count, ComponentCodeSort sort, [Core.Sys.NotNull] string departments, string profile, Action<ResultsListWithTotalCount> callback);

        List<Core.Data.SearchResultItem> GetReplacementItems(decimal itemID, [Core.Sys.NotNull] string departments, string profile);
        void GetReplacementItemsAsync(decimal itemID, [Core.Sys.NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);

        List<Core.Data.MILDepreciationRec> GetDeprList([Core.Sys.NotNull] string departments);
        void GetDeprListAsync([Core.Sys.NotNull] string departments, Action<List<MILDepreciationRec>> callback);

        /// <summary>
        /// When omitted, countSearchResults is 100 and status is MILStatusEnum.Active; the Async
        /// form keeps the same defaults but places them after the callback.
        /// </summary>
        List<SearchResultItem> DoMILSearch([Core.Sys.NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active);
        void DoMILSearchAsync(SearchOptions searchOptions 
                                            , Action<List<SearchResultItem>> callback
                                            , int countSearchResults = 100
                                            , MILStatusEnum status = MILStatusEnum.Active);

        List<SearchResultItem> AutoCompleteItems([Core.Sys.NotNull] SearchOptions searchOptions);
        /// <summary>
        /// This is the only Async method that returns a value: the MILSearchCancellationHandle it
        /// yields is what CancelAutoCompleteItems takes, so callers must keep it if they may want
        /// to stop a pending autocomplete.
        /// </summary>
        MILSearchCancellationHandle AutoCompleteItemsAsync([Core.Sys.NotNull] SearchOptions searchOptions, Action<List<SearchResultItem>> callback);
        void CancelAutoCompleteItems([Core.Sys.NotNull] MILSearchCancellationHandle handle);

        /// <summary>
        /// Takes an item ID plus SearchOptions and returns a single MILSearchResult rather than a
        /// list; the retired-item variant below has the same shape.
        /// </summary>
        MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, SearchOptions options);
        void DoSearchForHigherScoreNormalItemAsync(decimal itemId, SearchOptions options, Action<MILSearchResult> callback);

        MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, SearchOptions options);
        void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, SearchOptions options, Action<MILSearchResult> callback);

        /// <summary>
        /// Same defaults as DoMILSearch, but the result is a single MILSearchResult instead of a
        /// List of SearchResultItem.
        /// </summary>
        MILSearchResult DoMILFeatureSearch([Core.Sys.NotNull] SearchOptions searchOptions, 
                                                        int countSearchResults = 100, 
                                                        MILStatusEnum status = MILStatusEnum.Active);
        void DoMILFeatureSearchAsync(SearchOptions searchOptions, 
                                                   Action<MILSearchResult> callback, 
                                                   int countSearchResults = 100, 
                                                   MILStatusEnum status = MILStatusEnum.Active);
        void GetItemHierarchyByCatSelAsync(string category, string selector, Action<MILHierarchyRec> callback, CultureInfo preferredCulture = null);

        void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback);
        void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback, CultureInfo cultureInfo = null);

        /// <summary>
        /// Delivers its result as a string through the callback; preferredCulture is optional, as
        /// in the other hierarchy lookups.
        /// </summary>
        void GetItemHierarchyDataFileAsync(Action<string> callback,
            CultureInfo preferredCulture = null);

        /// <summary>
        /// Takes no arguments, not even departments, unlike most lookups above.
        /// </summary>
        MilTypeReplacementList GetTypeReplacementsData();
        void GetTypeReplacementsDataAsync(Action<MilTypeReplacementList> callback);
    }
}
