/*
 * Declares item search lookups, most of them as a pair: a blocking method that returns its result
 * and an Async twin that returns nothing and passes the same type to a callback instead. Most item
 * lookups take a departments string annotated NotNull, and the list searches add a profile string.
 * Only autocomplete hands back a handle, which the caller keeps to cancel that search through
 * CancelAutoCompleteItems. Feature searches return an MILSearchResult, while the plain searches
 * return lists of SearchResultItem.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Search;
using Core.Sys;

namespace Core.Busi
{
    public interface IMILSearch
    {
        /// <summary>
        /// Takes a retired item ID; GetRetiredItemAttributesByID and
        /// DoSearchForHigherScoreRetiredItem keep the same split between retired and normal IDs.
        /// </summary>
        SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments);
        void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback);

        /// <summary>
        /// activeOnly defaults to true here and in the Async twin, where it follows the callback;
        /// GetItemsByID instead makes callers pass it.
        /// </summary>
        SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly = true);
        void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly = true);

        ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments);
        void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback);

        ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments);
        void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback);

        /// <summary>
        /// The hierarchy lookups take no departments string, unlike the item lookups around them.
        /// </summary>
        List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID);
        void GetItemHierarchyByParentAsync(decimal parentID, Action<List<MILHierarchyRec>> callback);

        MILHierarchyRec GetItemHierarchyByID(decimal itemID);
        void GetItemHierarchyByIDAsync(decimal itemID, Action<MILHierarchyRec> callback);

        List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments);
        void GetManufacturersAsync(decimal type, [NotNull] string departments, Action<List<MILManufacturerRec>> callback);

        List<SearchResultItem> UPCSearch(string upcCode, [NotNull] string departments, string profile);
        void UPCSearchAsync(string upcCode, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);

        List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly);
        void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback, bool activeOnly);

        List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile);
        void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);

        List<SearchResultItem> GetItemsByComponentCode(string compCode, [NotNull] string departments, string profile);
        void GetItemsByComponentCodeAsync(string compCode, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);

        List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile);
        void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);

        List<MILDepreciationRec> GetDeprList([NotNull] string departments);
        void GetDeprListAsync([NotNull] string departments, Action<List<MILDepreciationRec>> callback);

        /// <summary>
        /// countSearchResults defaults to 100 and status to MILStatusEnum.Active in both forms; the
        /// Async form drops the NotNull mark on searchOptions.
        /// </summary>
        List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active);
        void DoMILSearchAsync(SearchOptions searchOptions, Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active);

        /// <summary>
        /// searchCat is the one parameter here marked CanBeNull, so the category may be left out.
        /// </summary>
        List<SearchResultItem> AutoCompleteItems([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile);
        /// <summary>
        /// The only Async method that returns something: keep the handle, since
        /// CancelAutoCompleteItems needs it, non-null, to stop this search.
        /// </summary>
        MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback);
        void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle);

        /// <summary>
        /// Normal and retired items each get their own higher-score search, both driven by
        /// FeatureSearchOptions.
        /// </summary>
        MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, FeatureSearchOptions options);
        void DoSearchForHigherScoreNormalItemAsync(decimal itemId, FeatureSearchOptions options, Action<MILSearchResult> callback);
        MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, FeatureSearchOptions options);
        void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, FeatureSearchOptions options, Action<MILSearchResult> callback);
        MILSearchResult DoMILFeatureSearch([NotNull] FeatureSearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active);
        void DoMILFeatureSearchAsync(FeatureSearchOptions searchOptions, Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active);

        /// <summary>
        /// Marked CanBeNull, so callers must handle a null result; the callback of the Async form
        /// carries no such mark.
        /// </summary>
        [CanBeNull]
        MILHierarchyRec GetItemHierarchyByCatSel(string category, string selector);

        void GetItemHierarchyByCatSelAsync(string category, string selector, Action<MILHierarchyRec> callback);

        /// <summary>
        /// Has no blocking counterpart; the answer arrives only as the callback's bool.
        /// </summary>
        void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback);
        FeatureInfos GetFeatureDataByTypeID(decimal typeId);
        void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback);
    }
}
