using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// The online MIL search that MILSearchManager uses in MILSearchMode.Online. The tree lacks this
    /// version of the class (Core.Busi.XCMil holds a later one, OnlineMILSearch in 134, which answers
    /// through the XactContents query host; it cannot be used here: Core.Busi.XCMil builds on
    /// Core.Busi). Its request code is not ported: every query logs that the online MIL search is
    /// not available and answers as the online search does when the request fails (null for one
    /// item, empty lists and documents, callbacks run at once with those values).
    /// </summary>
    internal class OnlineMILSearch : IMILSearch
    {
        private readonly ICoreState _coreState;

        internal OnlineMILSearch(ICoreState coreState)
        {
            _coreState = coreState;
        }

        private static void LogUnavailable(string call)
        {
            Log.WriteLog(string.Format("Error retrieving {0} Xm8Online: the online MIL search is not available in this build", call));
        }

        public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
        {
            LogUnavailable("GetRetiredItemByID");
            return null;
        }

        public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
        {
            LogUnavailable("GetRetiredItemByIDAsync");
            callback.RunAction((SearchResultItem)null);
        }

        public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly = true)
        {
            LogUnavailable("GetItemByStoreID");
            return null;
        }

        public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly = true)
        {
            LogUnavailable("GetItemByStoreIDAsync");
            callback.RunAction((SearchResultItem)null);
        }

        public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
        {
            LogUnavailable("GetItemAttributesByID");
            return new ItemAttrs();
        }

        public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            LogUnavailable("GetItemAttributesByIDAsync");
            callback.RunAction(new ItemAttrs());
        }

        public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
        {
            LogUnavailable("GetRetiredItemAttributesByID");
            return new ItemAttrs();
        }

        public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            LogUnavailable("GetRetiredItemAttributesByIDAsync");
            callback.RunAction(new ItemAttrs());
        }

        public List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID)
        {
            LogUnavailable("GetItemHierarchyByParent");
            return new List<MILHierarchyRec>();
        }

        public void GetItemHierarchyByParentAsync(decimal parentID, Action<List<MILHierarchyRec>> callback)
        {
            LogUnavailable("GetItemHierarchyByParentAsync");
            callback.RunAction(new List<MILHierarchyRec>());
        }

        public MILHierarchyRec GetItemHierarchyByID(decimal itemID)
        {
            LogUnavailable("GetItemHierarchyByID");
            return null;
        }

        public void GetItemHierarchyByIDAsync(decimal itemID, Action<MILHierarchyRec> callback)
        {
            LogUnavailable("GetItemHierarchyByIDAsync");
            callback.RunAction((MILHierarchyRec)null);
        }

        public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
        {
            LogUnavailable("GetManufacturers");
            return new List<MILManufacturerRec>();
        }

        public void GetManufacturersAsync(decimal type, [NotNull] string departments, Action<List<MILManufacturerRec>> callback)
        {
            LogUnavailable("GetManufacturersAsync");
            callback.RunAction(new List<MILManufacturerRec>());
        }

        public List<SearchResultItem> UPCSearch(string upcCode, [NotNull] string departments, string profile)
        {
            LogUnavailable("UPCSearch");
            return new List<SearchResultItem>();
        }

        public void UPCSearchAsync(string upcCode, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback)
        {
            LogUnavailable("UPCSearchAsync");
            callback.RunAction(new List<SearchResultItem>());
        }

        public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly)
        {
            LogUnavailable("GetItemsByID");
            return new List<SearchResultItem>();
        }

        public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback, bool activeOnly)
        {
            LogUnavailable("GetItemsByIDAsync");
            callback.RunAction(new List<SearchResultItem>());
        }

        public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile)
        {
            LogUnavailable("GetItemsByTypeAndBrand");
            return new List<SearchResultItem>();
        }

        public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback)
        {
            LogUnavailable("GetItemsByTypeAndBrandAsync");
            callback.RunAction(new List<SearchResultItem>());
        }

        public List<SearchResultItem> GetItemsByComponentCode(string compCode, [NotNull] string departments, string profile)
        {
            LogUnavailable("GetItemsByComponentCode");
            return new List<SearchResultItem>();
        }

        public void GetItemsByComponentCodeAsync(string compCode, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback)
        {
            LogUnavailable("GetItemsByComponentCodeAsync");
            callback.RunAction(new List<SearchResultItem>());
        }

        public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile)
        {
            LogUnavailable("GetReplacementItems");
            return new List<SearchResultItem>();
        }

        public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback)
        {
            LogUnavailable("GetReplacementItemsAsync");
            callback.RunAction(new List<SearchResultItem>());
        }

        public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
        {
            LogUnavailable("GetDeprList");
            return new List<MILDepreciationRec>();
        }

        public void GetDeprListAsync([NotNull] string departments, Action<List<MILDepreciationRec>> callback)
        {
            LogUnavailable("GetDeprListAsync");
            callback.RunAction(new List<MILDepreciationRec>());
        }

        public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            LogUnavailable("DoMILSearch");
            return new List<SearchResultItem>();
        }

        public void DoMILSearchAsync(SearchOptions searchOptions, Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            LogUnavailable("DoMILSearchAsync");
            callback.RunAction(new List<SearchResultItem>());
        }

        public List<SearchResultItem> AutoCompleteItems([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile)
        {
            LogUnavailable("AutoCompleteItems");
            return new List<SearchResultItem>();
        }

        public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile, Action<List<SearchResultItem>> callback)
        {
            LogUnavailable("AutoCompleteItemsAsync");
            callback.RunAction(new List<SearchResultItem>());
            return new MILSearchCancellationHandle();
        }

        public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
        {
            LogUnavailable("CancelAutoCompleteItems");
        }

        public MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, FeatureSearchOptions options)
        {
            LogUnavailable("DoSearchForHigherScoreNormalItem");
            return new MILSearchResult();
        }

        public void DoSearchForHigherScoreNormalItemAsync(decimal itemId, FeatureSearchOptions options, Action<MILSearchResult> callback)
        {
            LogUnavailable("DoSearchForHigherScoreNormalItemAsync");
            callback.RunAction(new MILSearchResult());
        }

        public MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, FeatureSearchOptions options)
        {
            LogUnavailable("DoSearchForHigherScoreRetiredItem");
            return new MILSearchResult();
        }

        public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, FeatureSearchOptions options, Action<MILSearchResult> callback)
        {
            LogUnavailable("DoSearchForHigherScoreRetiredItemAsync");
            callback.RunAction(new MILSearchResult());
        }

        public MILSearchResult DoMILFeatureSearch([NotNull] FeatureSearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            LogUnavailable("DoMILFeatureSearch");
            return new MILSearchResult();
        }

        public void DoMILFeatureSearchAsync(FeatureSearchOptions searchOptions, Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            LogUnavailable("DoMILFeatureSearchAsync");
            callback.RunAction(new MILSearchResult());
        }

        public MILHierarchyRec GetItemHierarchyByCatSel(string category, string selector)
        {
            LogUnavailable("GetItemHierarchyByCatSel");
            return null;
        }

        public void GetItemHierarchyByCatSelAsync(string category, string selector, Action<MILHierarchyRec> callback)
        {
            LogUnavailable("GetItemHierarchyByCatSelAsync");
            callback.RunAction((MILHierarchyRec)null);
        }

        public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
        {
            LogUnavailable("CheckHasRequiredFeaturesAsync");
            callback.RunAction(false);
        }

        public FeatureInfos GetFeatureDataByTypeID(decimal typeId)
        {
            LogUnavailable("GetFeatureDataByTypeID");
            return new FeatureInfos();
        }

        public void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback)
        {
            LogUnavailable("GetFeatureDataByTypeIDAsync");
            callback.RunAction(new FeatureInfos());
        }
    }
}
