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

        /// <summary>Transfer items made from the contents search results (what Shared's ItemSearchHelper asks).</summary>
        System.Collections.Generic.IEnumerable<Ixrerio.Busi.Transfer.TransferItemDoc> GetTransferItemsFromContentsSearch(System.Collections.Generic.IList<Jalterel.Core.Project.ISearchResultItem> searchResults);
    }
}
