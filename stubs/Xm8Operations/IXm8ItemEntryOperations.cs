// Stand-in for IXm8ItemEntryOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's Xm8ItemEntryOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IXm8ItemEntryOperations : IXm8MacroTableOperations
    {
        // What Shared.Project's item entry calls, in the forms Shared's Xm8ItemEntryOperations (a
        // Xm8MacroTableOperations) has.

        /// <summary>The open estimate with its price list.</summary>
        Ixrerio.Busi.EDPL.EDPL EDPL { get; }

        /// <summary>The ids of all groups of the estimate.</summary>
        System.Collections.Generic.List<int> AllGroupIDs { get; }

        bool IsMetric { get; }

        bool IsPriceListNonEnglishBased { get; }

        string PriceListName { get; }

        int UnitPriceDecimalPlaces { get; }

        /// <summary>How many variations the item has, counting no further than stopAfter.</summary>
        int CountVariations(string catCode, string selCode, string actCode, decimal milItemID, int stopAfter);

        /// <summary>A transfer item made from the estimate's line item; null when it cannot be read.</summary>
        Ixrerio.Busi.Transfer.TransferItemDoc CreateTransferItemFromLinObj(Ixrerio.Data.ProjDoc.ItemDoc itemDoc);

        void DistributeMarketConditionsForItem(Ixrerio.Busi.Transfer.TransferItemDoc item);

        System.Collections.Generic.List<Ixrerio.Busi.Transfer.TransferItemDoc> GetAllEstimateItems();

        System.Collections.Generic.List<Core.Data.SearchType> GetAvailableContentsSearchTypes();

        System.Collections.Generic.List<Core.Data.SearchType> GetCurrentlySelectedContentsSearchTypes();

        void SetCurrentlySelectedContentsSearchTypes(System.Collections.Generic.IList<Core.Data.SearchType> selectedSearches);

        string GetDefaultActivity(string catCode, string selCode);

        bool GetDefaultCmpVariation(Ixrerio.Busi.Transfer.TransferItemDoc trItem, string div, string cmpCode);

        bool GetDefaultVariation(Ixrerio.Busi.Transfer.TransferItemDoc trItem, int grpId, string catCode, string selCode, string actCode, int customItemID);

        bool GetGroupingDoc(int groupId, out Ixrerio.Data.ProjDoc.GroupingDoc groupDoc);

        bool GetItemFromMIL(string act, Core.Data.SearchResultItem info, Ixrerio.Busi.Transfer.TransferItemDoc trItem);

        bool GetLastItemInGroup(int grpID, out int linLastID);

        Ixrerio.Busi.Transfer.TransferItemDoc GetTransferItemFromCatSel(string catSel, out string errorMsg);

        Ixrerio.Busi.Transfer.TransferItemDoc GetTransferItemFromCatSel(string cat, string sel, string act, out string errorMsg);

        /// <summary>Adds the items to the selected groups after the given line item; the count added.</summary>
        int InsertItemsIntoProject(System.Collections.Generic.IEnumerable<int> selectedGroups, System.Collections.Generic.IEnumerable<Ixrerio.Busi.Transfer.TransferItemDoc> items, int preceedingItemID, out int[] addedItems, out int[] failedToAddItems);

        bool LIN_ContainsMissingCoverage(Ixrerio.Busi.Transfer.TransferItemDoc item);

        void ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType type, string notes);

        Core.Data.Search.SearchResultsSet RequestXactContentsSearch(string query, Core.Data.Search.SearchSubGroupAddedHandler subGroupAddedHandler);

        void SaveEstimate();

        bool GetVariableValueForGroup(int groupId, int refItemId, string variable, out object result);

        int GetItemGroupLevel(Ixrerio.Data.ProjDoc.GroupingDoc grp);

        bool GetItemDoc(int itemId, out Ixrerio.Data.ProjDoc.ItemDoc itemDoc);

        /// <summary>Transfer items made from the contents search results (what Shared's ItemSearchHelper asks).</summary>
        System.Collections.Generic.IEnumerable<Ixrerio.Busi.Transfer.TransferItemDoc> GetTransferItemsFromContentsSearch(System.Collections.Generic.IList<Jalterel.Core.Project.ISearchResultItem> searchResults);

        // The rest of what Shared.Project's item-entry, macro and photo models (260, 145) call.

        bool AreAddonsAllZero { get; }

        bool IsAddonsAllZero { get; }

        bool IsDefect28Su14ResetRepriceFlagSet { get; }

        bool ShowLaborMinimums { get; }

        System.Collections.Generic.List<Jalterel.Core.Project.ProjDoc.ICoverageDoc> Coverages { get; }

        double MaxDepreciationPercent { get; }

        System.Collections.Generic.List<Ixrerio.Data.ProjDoc.MinimumDoc> Minimums { get; }

        Ixrerio.Data.ProjDoc.CovLossInfoDoc CoverageLossInfo { get; }

        string GetCategoryDescription(string cat);

        string GetSelectorDescription(string cat, string sel);

        Ixrerio.Busi.Transfer.TransferMinimumDoc GetDefaultLaborMinimumFromPL(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        bool GetDefaultLaborMinimumFromPL(Ixrerio.Busi.Transfer.TransferItemDoc transferItem, out Ixrerio.Busi.Transfer.TransferMinimumDoc defaultMin);

        bool GetLaborMinimumFromSelectedCode(string cat, string sel, out Ixrerio.Busi.Transfer.TransferMinimumDoc minimum);

        Ixrerio.Busi.Transfer.TransferItemDoc GetRealTransferItem(Ixrerio.Busi.Transfer.TransferItemDoc trItem, int newItemID);

        double GetRealDepreciationValue(Ixrerio.Busi.Transfer.TransferItemDoc realTrItem, double depr);

        string GetDefinitionAsItAppearsInThePricelist(Ixrerio.Busi.Transfer.TransferItemDoc transferItem, Ixrerio.Interface.ITables.Translator translator);

        Ixrerio.Data.PLDoc.ItemDoc GetItemFromPriceList(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        System.Collections.Generic.List<string> GetTranslatedCategoriesFromPricelist();

        System.Collections.Generic.List<string> GetTranslatedSelectorsFromPricelistForCategory(string category);

        Ixrerio.Busi.Transfer.TransferItemDoc GetTransferItemFromItemId(string itemId, out string errorMsg);

        bool IsContentsItem(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        bool CoverageIsDwellingOrOtherStructures(Ixrerio.Data.ProjDoc.CoverageDoc coverage);

        int? GetCoverageFactor(int knownCoverageId);

        bool EvaluateCalculationAndFormula(Ixrerio.Busi.Transfer.TransferItemDoc transferItem, int grpId, int itemId, bool manuallyAdjusted, out string errorStr);

        bool GetPersonalGroupingDoc(int groupId, out Ixrerio.Data.ProjDoc.PersonalGroupingDoc groupDoc);

        string GetCurrencySymbol(string defaultCurrencySymbol);

        double CalculateDeprecPercent(double value);

        void UpdateTransferItemActivity(Ixrerio.Busi.Transfer.TransferItemDoc transferItem, string activity);

        void SetTransferItemRepairedByHomeowner(Ixrerio.Busi.Transfer.TransferItemDoc transferItem, bool homeowner);

        void UpdatbrimeRelFlooringIfNeeded(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        void UpdatbrimeRelFlooringWithoutRefreshCtrl();

        void UpdatbrimeRelFlooring();

        bool IsFlooringItem(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        System.Collections.Generic.List<string> GetLegalActivities(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        bool InsertItem(Ixrerio.Busi.Transfer.TransferItemDoc transferItem, int parentId, int selectedGroup, bool manuallyAdjustedCalc, out int itemId, out int splitId);

        bool ModifyItem(Ixrerio.Busi.Transfer.TransferItemDoc transferItem, bool isReplacement, int itemId);

        bool DeleteItem(int refItemId);

        void MoveItemBefore(int itemID, int beforeItemID);

        void MoveItemAfter(int itemID, int afterItemID);

        bool IsCategoryInPriceList(string cat);

        bool IsCategorySelectorInPriceList(string cat, string sel);

        // What the older models (145) ask of the sketch through these operations.

        System.Collections.Generic.List<int> GetSelectedGroupsFromSketch();

        Sketch.Busi.VariableRefs GetGroupSelectionsFromSketch(int groupID);

        void UpdateEvaluatedSketchCalc(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        void SetCurrentLevel(int levelIndex);

        void SetCurrentLevel(string code);

        void SelectGroups(System.Collections.Generic.List<int> groupIds);

        bool IsSketchLevel(int groupId);
    }
}
