/*
 * Gives item entry one set of operations over an estimate-and-price-list object (the EDPL) and the
 * sketch workspace. Price-list lookups translate between display text and codes, transfer items
 * are built from estimate lines, price-list entries or contents search results, and line items are
 * inserted, modified, deleted and moved through the EDPL. Search-type choices are read from and
 * written to the estimate's UI document, with defaults written the first time none are stored.
 * Sketch queries go through the WorkspaceController and WorkspaceModel given to the constructor.
 * Modify and delete are retried once on ArgumentOutOfRangeException, and saves are serialized by
 * one static lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi.SmartObjects.SmartObjectScripts;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.Zip;
using Shared.Data;
using Shared.IoC;
using Shared.ItemSearch;
using Shared.Logging;
using Shared.Models;
using Shared.MoxiPhoto;
using Shared.Net.HTTPNew;
using Shared.Networking;
using Shared.Networking.Models.Screenshots;
using Shared.Res;
using Shared.SketchUtils;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.UI.Logic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjDoc.Report;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
    /// <summary>
    /// Also acts as the transfer-item retriever for super-item searches; its base class receives
    /// the estimate's Xm8State when constructed.
    /// </summary>
    public class Xm8ItemEntryOperations : Xm8MacroTableOperations, IXm8ItemEntryOperations, Shared.ItemSearch.SuperItems.SuperItemSearch.ITransferItemRetriever
    {
        const int InspectionMessageId = 17;
        /// <summary>
        /// Matched against category and selector joined into one string, so a result is skipped
        /// only when the two pieces concatenate to exactly this text, e.g. category "USR" with
        /// selector "MISC".
        /// </summary>
        private const string UsrMisc = "USRMISC";
        /// <summary>
        /// Static, so one lock is shared by every instance in the process; SaveEstimate holds it
        /// for the whole wait, so overlapping saves run one after another.
        /// </summary>
        private static object _saveLock = new object();

        private readonly EDPL _edpl;
        private WorkspaceController _workspaceController;
        private WorkspaceModel _workspaceModel;
        private InspectionModel _inspection;
        
        public EDPL EDPL => _edpl;
        /// <summary>
        /// Built from the EDPL on first read and reused on every later read.
        /// </summary>
        private InspectionModel Inspection => _inspection ?? (_inspection = new InspectionModel(EDPL));

        public bool IsAddonsAllZero => _edpl.ED.IsAddonsAllZero();

        public bool IsDefect28Su14ResetRepriceFlagSet => _edpl.ED.EstimateDoc.UseFixedCodeForDefect(DefectFlags.UseVINSU14ResetRepriceFlag);

        public bool ShowLaborMinimums
        {
            get
            {
                // Labor minimums should only display if the price list has labor minimums AND if the estimate is in lump sum mode.
                var priceListHasLaborMinimums = _edpl.PL.PLDoc.Minimums.Items.Count > 0;
                var estimateIsInLimpSumMode = _edpl.ED.EstimateDoc.Prm.LaborCostModel.Equals(LCMChoice.LumpSum);
                return priceListHasLaborMinimums && estimateIsInLimpSumMode;
            }
        }

        /// <summary>
        /// Any missing link in the chain (EDPL, ED, estimate document or embedded price list) gives
        /// false, and that false is what every translator call in this class receives.
        /// </summary>
        public bool IsPriceListNonEnglishBased => _edpl?.ED?.EstimateDoc?.EmbeddedPL?.NonEnglishBased ?? false;

        public List<ICoverageDoc> Coverages
        {
            get
            {
                // The list returned is new, so adding to or removing from it does not change the
                // coverage collection it was filled from.
                var coverageDocs = _edpl.ED.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList(false);

                var coverages = new List<ICoverageDoc>();
                foreach (var coverageDoc in coverageDocs)
                {
                    coverages.Add(coverageDoc);
                }

                return coverages;
            }
        }

        public string PriceListName => _edpl.PL.PLDoc.PLInfo.Name;

        public List<int> AllGroupIDs
        {
            get
            {
                // Keeps the first occurrence of each ID in the order returned; e.g. IDs 3, 5, 3, 7
                // give 3, 5, 7. Contains scans the list each time, so the work grows with the
                // square of the ID count.
                var groupIds = _edpl.ED.GetGroupIDs();

                var uniqueGroupIds = new List<int>();
                foreach (var groupId in groupIds)
                {
                    if (!uniqueGroupIds.Contains(groupId))
                        uniqueGroupIds.Add(groupId);
                }
                return uniqueGroupIds;
            }
        }

        public double MaxDepreciationPercent => _edpl.ED.EstimateDoc.Prm.MaxDepPercent;

        public int UnitPriceDecimalPlaces => _edpl.ED.EstimateDoc.Info.GetUnitPriceDecPlaces();

        public List<MinimumDoc> Minimums
        {
            get
            {
                // Walks the embedded price list's minimums with GetFirst/GetNext: GetFirst
                // returning false means none exist and an empty list is returned; otherwise each
                // minimum is added until GetNext reports no more.
                var minDocs = _edpl.ED.EstimateDoc.EmbeddedPL.Minimums;

                var minimums = new List<MinimumDoc>();
                MinimumDoc minDoc;
                if (minDocs.GetFirst(out minDoc))
                {
                    do
                    {
                        minimums.Add(minDoc);
                    } while (minDocs.GetNext(ref minDoc));
                }

                return minimums;
            }
        }

        public bool IsMetric => _edpl.ED.EstimateDoc.Info.IsMetric;

        public CovLossInfoDoc CoverageLossInfo => _edpl.ED.EstimateDoc.Adm.CoverageLossInfo;

        /// <summary>
        /// The base constructor reads edpl.ED.Xm8State before any field is set, so edpl and its ED
        /// must be non-null. CheckSelections is the only member here that checks the workspace
        /// controller for null.
        /// </summary>
        public Xm8ItemEntryOperations(EDPL edpl, WorkspaceController workspaceController, WorkspaceModel workspaceModel) : base(edpl.ED.Xm8State)
        {
            _edpl = edpl;
            _workspaceController = workspaceController;
            _workspaceModel = workspaceModel;
        }

        public string GetCategoryDescription(string cat)
        {
            // The category arrives as display text and is turned back into a price-list code
            // before the description is looked up.
            var code = _edpl.Translator.CatCodeFromDisplay(cat, IsPriceListNonEnglishBased);
            return _edpl.PL.GetCategoryDescription(code, _edpl.Translator);
        }

        public string GetSelectorDescription(string cat, string sel)
        {
            var code = _edpl.Translator.CatCodeFromDisplay(cat, IsPriceListNonEnglishBased);
            // The selector is translated in the context of the category code, because the same
            // display selector can map differently per category.
            var realSel = _edpl.Translator.SelCodeFromDisplay(code, sel, IsPriceListNonEnglishBased);
            var item = _edpl.PL.GetItem(code, realSel);
            var display = item?.Description;
            // A missing price-list item or an empty description yields string.Empty without
            // calling the translator; otherwise the description is converted to display form for
            // this category and selector.
            return string.IsNullOrEmpty(display) ? string.Empty : _edpl.Translator.ItemDescToDisplay(code, realSel, display, IsPriceListNonEnglishBased);
        }

        public TransferMinimumDoc GetDefaultLaborMinimumFromPL(TransferItemDoc transferItem)
        {
            TransferMinimumDoc minimum;
            // The boolean the estimate returns is not passed on; callers that need to know whether
            // a default was found can use the overload that returns it.
            _edpl.ED.GetDefaultLaborMinimumFromPL(_edpl.PL, transferItem, out minimum);
            return minimum;
        }

        public bool GetLaborMinimumFromSelectedCode(string cat, string sel, out TransferMinimumDoc minimum)
        {
            // Unlike the lookups above, cat and sel go to the price list as given, with no
            // display-to-code translation.
            return TransferMinimumDoc.GetFromPricelist(_edpl.PL, cat, sel, out minimum);
        }

        public bool GetLastItemInGroup(int grpID, out int linLastID)
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            logger?.Log(MessageLevel.Info, MessageSensitivity.None, $"Getting last item in Group for groupID: {grpID}");

            GroupingDoc grpDoc;
            // Returns false with -1 when no group has this ID; returns true with 0 when the group
            // exists but holds no items, and otherwise the ID of its last item. Callers must tell
            // 0 (empty group) apart from -1 (unknown group).
            if (!_edpl.ED.EstimateDoc.Get(grpID, out grpDoc))
            {
                linLastID = -1;
                return false;
            }

            var itemDocs = grpDoc.Items;
            ItemDoc itemDoc;
            linLastID = itemDocs.GetLast(out itemDoc) ? itemDoc.ID : 0;

            return true;
        }

        public TransferItemDoc GetRealTransferItem(TransferItemDoc trItem, int newItemID)
        {
            // Goes on only when the depreciation type is per line, Deprec is nonzero under
            // CompareDoubles, and the activity is + or &. E.g. DeprecType.Line, Deprec 0.1 and Act
            // "+" continue; the same item with Act "-" returns null.
            if (trItem.DeprecType != DeprecType.Line || Jalterel.Core.Calculations.SysMath.CompareDoubles(trItem.Deprec, 0) == 0 || !ActivityCanHaveDepreciation(trItem))
                return null;

            // Create a new transfer item based upon the existing one.
            var realTransferItem = TransferItemDoc.Create();
            // The item is loaded from the estimate by newItemID alone; trItem only decides whether
            // the load happens, and none of its values are passed to it.
            if (realTransferItem.GetFromLinObj(realTransferItem.Container, _edpl.Translator, _edpl.ED.EstimateDoc, newItemID) != ErrorStatus.Success)
                return null;
            return realTransferItem;
        }

        public double GetRealDepreciationValue(TransferItemDoc realTrItem, double depr)
        {
            // Activities other than + and & return 0 without asking the estimate to calculate
            // anything.
            if (!ActivityCanHaveDepreciation(realTrItem))
                return 0;

            // Collect the depreciation information.
            double dprDollar;
            string refitem;
            // The estimate fills both a dollar amount and a reference item; only the dollar amount
            // is returned.
            _edpl.ED.CalculateDeprecDollar(realTrItem, depr, out dprDollar, out refitem);
            return dprDollar;
        }

        public string GetDefinitionAsItAppearsInThePricelist(TransferItemDoc transferItem, Core.Interface.ITables.Translator translator)
        {
            // When the item's category and selector exist in the price list, the definition comes
            // from that entry as the estimate would use it for the item's group and activity, with
            // the override-partial-retail flag; otherwise the transfer item's own definition is
            // used.
            var itemDoc = GetItemFromPriceList(transferItem);
            if (itemDoc != null)
                return _edpl.ED.GetFromPLAsUsedInEstimate(_edpl.PL, transferItem.RefGrpID, itemDoc, transferItem.Act, ItemFlags.OverridePartialRetailWhenComputingCost).GetItemDefinition(translator, IsPriceListNonEnglishBased);
            return transferItem.GetItemDefinition(translator, IsPriceListNonEnglishBased);
        }

        public Ixrerio.Data.PLDoc.ItemDoc GetItemFromPriceList(TransferItemDoc transferItem)
        {
            IItemDoc itemDoc;
            // The price list hands back an interface that is cast to the concrete ItemDoc type; a
            // lookup that fails gives null instead.
            return _edpl.PL.GetItem(transferItem.Cat, transferItem.Sel, out itemDoc) ? (Ixrerio.Data.PLDoc.ItemDoc) itemDoc : null;
        }

        public List<string> GetTranslatedCategoriesFromPricelist()
        {
            // Order comes from GetSortedCatList on the codes; the translated display names are not
            // sorted again, unlike selectors in the next method.
            return _edpl.PL.GetSortedCatList(_edpl.Translator).Select(code => _edpl.Translator.CatCodeToDisplay(code, IsPriceListNonEnglishBased)).ToList();
        }

        public List<string> GetTranslatedSelectorsFromPricelistForCategory(string category)
        {
            var code = _edpl.Translator.CatCodeFromDisplay(category, IsPriceListNonEnglishBased);
            // Substring(3) drops the first three characters of each entry before translation, e.g.
            // "ABCDEF" becomes "DEF"; an entry shorter than three characters would throw
            // ArgumentOutOfRangeException.
            var selectors = _edpl.PL.GetItemListForCategory(null, code).Select((s, i) => _edpl.Translator.SelCodeToDisplay(code, s.Substring(3), IsPriceListNonEnglishBased)).ToList();
            // Selectors are sorted after translation, by display text with the default string
            // comparer.
            selectors.Sort();

            return selectors;
        }

        public TransferItemDoc GetTransferItemFromItemId(string itemId, out string errorMsg)
        { 
            // Passes the item ID with null cat, sel and act, while the cat/sel overload passes an
            // empty item ID instead; both reach the same lookup.
            return GetTransferItemFromPriceListAsUsedInEstimate(itemId, null, null, null, out errorMsg);
        }

        public TransferItemDoc GetTransferItemFromCatSel(string catSel, out string errorMsg)
        {
            string cat;
            string sel;
            string act;
            // Splits one combined code into category, selector and activity; an empty activity is
            // passed on as null, the same value the item-ID path uses.
            catSel.ExtractCodePieces(out cat, out sel, out act);
            if (string.IsNullOrEmpty(act))
                act = null;

            return GetTransferItemFromCatSel(cat, sel, act, out errorMsg);
        }

        public TransferItemDoc GetTransferItemFromCatSel(string cat, string sel, string act, out string errorMsg)
        {
            return GetTransferItemFromPriceListAsUsedInEstimate(string.Empty, cat, sel, act, out errorMsg);
        }

        /// <summary>
        /// As an iterator it does no work until enumerated, and each enumeration creates and loads
        /// new TransferItemDoc objects again.
        /// </summary>
        public IEnumerable<TransferItemDoc> GetTransferItemsFromContentsSearch(IList<ISearchResultItem> searchResults)
        {
            // Results whose category plus selector is exactly USRMISC are skipped. The filter is
            // copied with ToList before iterating, so it runs once. Items that GetFromContents
            // fails to load are skipped.
            foreach (var item in searchResults.Where(item => item.Category+item.Selector != UsrMisc).ToList())
            {
                var transferItem = TransferItemDoc.Create();
                // Each result is loaded against the estimate document; a non-success status skips
                // that result, so the output can be shorter than the input.
                var result = transferItem.GetFromContents(_edpl.Translator, _edpl.ED.EstimateDoc, item);
                if (result != ErrorStatus.Success)
                    continue;
                yield return transferItem;
            }
        }

        public void UpdateEvaluatedSketchCalc(TransferItemDoc transferItem)
        {
            var calc = _workspaceController.GetEvaluatedSketchCalc(transferItem);
            // The sketch's calculation replaces Calc only when it is non-empty and does not
            // contain ".EA"; otherwise the item keeps the Calc it already had.
            if (calc.Length > 0 && !calc.Contains(".EA"))
                transferItem.Calc = calc;
        }

        public void SetCurrentLevel(int levelIndex)
        {
            // levelIndex is a position in the current document's level list, not a level ID;
            // ElementAt throws ArgumentOutOfRangeException when it is past the end.
            var level = _workspaceModel.GetLevelPropData(_workspaceModel.AppDoc.CurrDocIndex).ElementAt(levelIndex);
            _workspaceController.SetCurrentLevel(level.ID);
        }

        public void SetCurrentLevel(string code)
        {
            // Looks the level up by code; an unknown code leaves the current level as it is
            // instead of throwing.
            var level = _workspaceModel.GetLevelPropData(_workspaceModel.AppDoc.CurrDocIndex).FirstOrDefault(l => l.Code == code);

            if(level != null)
                _workspaceController.SetCurrentLevel(level.ID);
        }

        public void SelectGroups(List<int> groupIds)
        {
            // checked makes a negative group ID throw OverflowException instead of wrapping to a
            // large unsigned value; e.g. -1 throws rather than becoming 4294967295.
            _workspaceController.SelectGroups(groupIds.Select(id => checked((uint) id)).ToList());
        }

        public int CurrentlySelectedSketchGroupId()
        {
            var docId = _workspaceModel.AppDoc.CurrDocIndex;
            var sketchDoc = _workspaceModel.GetWrapDoc(docId).SktDoc;

            // if the cloud label is not in a group yet we need to put it in one
            if (sketchDoc.GrpID == 0)
                sketchDoc.InsertDocIntoGrouping(true, true);

            return sketchDoc.GrpID;
        }

        public List<int> GetSelectedGroupsFromSketch()
        {
            return SharedSketchMethods.GetSelectedGroups(_workspaceController);
        }
        
        public VariableRefs GetGroupSelectionsFromSketch(int groupID)
        {
            return SharedSketchMethods.GetSelectionsByGroup(_workspaceController, groupID);
        }

        public SearchResultsSet RequestXactContentsSearch(string query, SearchSubGroupAddedHandler subGroupAddedHandler)
        {
            var searchOptions = new SearchOptions(null, query);
            // Uses the types currently selected in the estimate UI, which end with Unspecified
            // whenever an online source is included; the request is queued on the shared
            // SearchProcessor and new sub-groups are reported through the handler.
            var searchTypes = GetContentsSearchTypes(_edpl.ED.EstimateDoc.UI, _edpl.ED.Xm8State);
            return SearchProcessor.Current.AddSearchRequest(searchOptions, searchTypes, _edpl, subGroupAddedHandler);
        }

        public List<SearchType> GetCurrentlySelectedContentsSearchTypes()
        {
            var searchTypes = GetContentsSearchTypes(_edpl.ED.EstimateDoc.UI, _edpl.ED.Xm8State);
            // Removes the Unspecified marker that GetContentsSearchTypes appends, so callers see
            // only real sources; that method adds it at most once, so removing one index is
            // enough.
            var index1 = searchTypes.IndexOf(SearchType.Unspecified);
            if (index1 >= 0)
                searchTypes.RemoveAt(index1);
            return searchTypes;
        }

        public void SetCurrentlySelectedContentsSearchTypes(IList<SearchType> selectedSearches)
        {
            // Stored as ints in the UI document; GetSelectedSearchTypes reads the same ints back
            // and GetContentsSearchTypes casts them to SearchType.
            _edpl.ED.EstimateDoc.UI.SetSelectedSearchTypes(selectedSearches.Cast<int>().ToArray());
        }

        /// <summary>
        /// Lists the sources that could be chosen, whatever is currently selected; defaults are
        /// written first when nothing was ever stored, because that is where the include flags get
        /// their first values.
        /// </summary>
        public List<SearchType> GetAvailableContentsSearchTypes()
        {
            var state = _edpl.ED.Xm8State;
            var uiDoc = _edpl.ED.EstimateDoc.UI;
            if (uiDoc.GetSelectedSearchTypes() == null)
                SetSearchTypeDefaults(uiDoc, state);

            // Order is XactContents, Amazon, Ebay, NexTag, and the capacity of 4 matches the four
            // possible entries.
            var types = new List<SearchType>(4);
            if (uiDoc.SearchesIncludeXactContentsItems)
                types.Add(SearchType.XactContents);
            if (ShouldIncludeAmazonSearch(uiDoc, state))
                types.Add(SearchType.Amazon);
            if (ShouldIncludeEbaySearch(uiDoc, state))
                types.Add(SearchType.Ebay);
            if (ShouldIncludeNexTagSearch(uiDoc, state))
                types.Add(SearchType.NexTag);
            return types;
        }

        /// <summary>
        /// Filters the stored selection through the include flags and current availability, keeping
        /// the stored order; SelectionConditions and unlisted values are dropped. If eBay, Amazon
        /// or NexTag survives, Unspecified is appended once at the end; e.g. stored XactContents
        /// and Amazon with Amazon available give XactContents, Amazon, Unspecified.
        /// </summary>
        private static List<SearchType> GetContentsSearchTypes([NotNull] EstimateUIDoc uiDoc, IXm8State state)
        {
            var types = new List<SearchType>();
            var addedNonDefaultSearch = false;
            // The enumerable is never null here, because defaults are written when nothing is
            // stored.
            foreach (int st in GetSelectedSearchTypes(uiDoc, state))
            {
                switch ((SearchType)st)
                {
                    case SearchType.XactContents:
                        if (uiDoc.SearchesIncludeXactContentsItems)
                            types.Add(SearchType.XactContents);
                        break;
                    case SearchType.SelectionConditions:
                        break;

                    case SearchType.Ebay:
                        if (ShouldIncludeEbaySearch(uiDoc, state))
                        {
                            types.Add(SearchType.Ebay);
                            addedNonDefaultSearch = true;
                        }
                        break;

                    case SearchType.Amazon:
                        if (ShouldIncludeAmazonSearch(uiDoc, state))
                        {
                            types.Add(SearchType.Amazon);
                            addedNonDefaultSearch = true;
                        }
                        break;

                    case SearchType.NexTag:
                        if (ShouldIncludeNexTagSearch(uiDoc, state))
                        {
                            types.Add(SearchType.NexTag);
                            addedNonDefaultSearch = true;
                        }
                        break;
                }
            }
            if (addedNonDefaultSearch)
                types.Add(SearchType.Unspecified);
            return types;
        }

        [NotNull]
        private static IEnumerable<int> GetSelectedSearchTypes([NotNull] EstimateUIDoc uiDoc, IXm8State state)
        {
            var searchTypes = uiDoc.GetSelectedSearchTypes();
            // When nothing is stored, defaults are written and the method calls itself once; the
            // second call finds the array that SetSearchTypeDefaults just stored.
            if (searchTypes == null)
            {
                SetSearchTypeDefaults(uiDoc, state);
                return GetSelectedSearchTypes(uiDoc, state);
            }
            // Returns a copy, so the caller's loop does not depend on the array held by the UI
            // document.
            return new List<int>(searchTypes);
        }

        /// <summary>
        /// Turns on XactContents and each online source only where the state makes it available,
        /// overwriting any include flags already in the UI document, then stores the selection in
        /// the order XactContents, NexTag, Amazon, Ebay.
        /// </summary>
        private static void SetSearchTypeDefaults([NotNull] EstimateUIDoc uiDoc, IXm8State state)
        {
            uiDoc.SearchesIncludeNexTag = IsNexTagSearchAvailable(state);
            uiDoc.SearchesIncludeAmazon = state.IsAvailable(AvailableEnum.Amazon);
            uiDoc.SearchesIncludeEbay = state.IsAvailable(AvailableEnum.Ebay);
            uiDoc.SearchesIncludeXactContentsItems = true;

            var newTypes = new List<int> {(int)SearchType.XactContents};
            if (uiDoc.SearchesIncludeNexTag)
                newTypes.Add((int)SearchType.NexTag);
            if (uiDoc.SearchesIncludeAmazon)
                newTypes.Add((int)SearchType.Amazon);
            if (uiDoc.SearchesIncludeEbay)
                newTypes.Add((int)SearchType.Ebay);

            uiDoc.SetSelectedSearchTypes(newTypes.ToArray());
        }

        private static bool IsNexTagSearchAvailable(IXm8State state)
        {
            // NexTag is left out for the United Kingdom and Europe search countries even when the
            // state makes it available.
            var country = state.XCSearchOptions.XCMILSearchCountry;
            return country != CountryType.UnitedKingdom &&
                   country != CountryType.Europe &&
                   state.IsAvailable(AvailableEnum.NexTag);
        }

        /// <summary>
        /// Each ShouldInclude check needs both availability in the state and the user's include
        /// flag; either being false leaves the source out.
        /// </summary>
        private static bool ShouldIncludeNexTagSearch(EstimateUIDoc uiDoc, IXm8State state)
        {
            return IsNexTagSearchAvailable(state) && uiDoc.SearchesIncludeNexTag;
        }

        private static bool ShouldIncludeAmazonSearch(EstimateUIDoc uiDoc, IXm8State state)
        {
            return state.IsAvailable(AvailableEnum.Amazon) && uiDoc.SearchesIncludeAmazon;
        }

        private static bool ShouldIncludeEbaySearch(EstimateUIDoc uiDoc, IXm8State state)
        {
            return state.IsAvailable(AvailableEnum.Ebay) && uiDoc.SearchesIncludeEbay;
        }

        public TransferItemDoc CreateTransferItemFromLinObj(ItemDoc itemDoc)
        {
            var transferItem = TransferItemDoc.Create();
            // Returns null when the estimate line cannot be loaded. For note items the note text
            // is copied from the line; if the line has no note, Note stays as the load left it.
            if (transferItem.GetFromLinObj(transferItem.Container, _edpl.Translator, _edpl.ED.EstimateDoc, itemDoc.ID) == ErrorStatus.Success)
            {
                if (transferItem.Type == TransferItemType.Note)
                {
                    ItemNoteDoc noteDoc;
                    if (itemDoc.GetNote(out noteDoc))
                        transferItem.Note = noteDoc.Text;
                }

                return transferItem;
            }

            return null;
        }

        //checks if the activity has a depreciation value 
        private static bool ActivityCanHaveDepreciation(TransferItemDoc trItem) => trItem.Act == "+" || trItem.Act == "&";

        public bool GetItemDoc(int itemId, out ItemDoc itemDoc)
        {
            return _edpl.ED.EstimateDoc.Get(itemId, out itemDoc);
        }

        public bool CoverageIsDwellingOrOtherStructures(CoverageDoc coverage)
        {
            return EstData.CoverageIsDwellingOrOtherStructures(coverage);
        }

        public int? GetCoverageFactor(int knownCoverageId)
        {
            CoverageDoc coverage;
            _edpl.ED.EstimateDoc.Get(knownCoverageId, out coverage);
            // A null coverage gives a null factor through the null-conditional access.
            return coverage?.Factor;
        }

        public bool EvaluateCalculationAndFormula(TransferItemDoc transferItem, int grpId, int itemId, bool manuallyAdjusted, out string errorStr)
        {
            var calc = transferItem.Calc;

            double newQty;
            bool adjusted;
            // Evaluates the item's own Calc for the given group and item; only on success is Qty
            // replaced, and a failure leaves Qty unchanged with the message in errorStr.
            var result = _edpl.ED.EvaluateCalculationAndFormula(null, transferItem, calc, grpId, itemId, out newQty, out adjusted, true, true, out errorStr, false);
            
            if (result)
                transferItem.Qty = newQty;

            return result;
        }

        public bool IsSketchLevel(int groupId)
        {
            return _edpl.ED.IsSketchLevel(groupId);
        }

        public bool GetGroupingDoc(int groupId, out GroupingDoc groupDoc)
        {
            return _edpl.ED.EstimateDoc.Get(groupId, out groupDoc);
        }

        /// <summary>
        /// The same estimate Get resolves the ID as a personal grouping here and a plain grouping
        /// in GetGroupingDoc, chosen by the out parameter's type.
        /// </summary>
        public bool GetPersonalGroupingDoc(int groupId, out PersonalGroupingDoc groupDoc)
        {
            return _edpl.ED.EstimateDoc.Get(groupId, out groupDoc);
        }

        public string GetCurrencySymbol(string defaultCurrencySymbol)
        {
            const int noCurrencyId = -1;
            const int usCurrencyId = 0;

            var priceListKeyObject = _edpl.ED.PLKeyObj;
            // Falls back in steps: with no price-list key object the caller's default is returned;
            // a currency ID missing from the list, including -1 when the key has no item, is
            // retried as ID 0; if no document results, the default is returned.
            if (priceListKeyObject.IsNullOrEmpty())
                return defaultCurrencySymbol;
            var currencyId = priceListKeyObject.GetItem()?.CurrencyID ?? noCurrencyId;
            var currenciesDoc = _edpl.ED.Xm8State.CurrencyInfo.Currencies;
            CurrencyDoc currencyDoc = null;
            if (!currenciesDoc.Get(currencyId, out currencyDoc))
                //if currency was not found, then get US
                currenciesDoc.Get(usCurrencyId, out currencyDoc);
            return currencyDoc != null ? currencyDoc.Symbol : defaultCurrencySymbol;
        }

        public double CalculateDeprecPercent(double value)
        {
            double pc;
            string errorMsg;
            // The value is passed as text from ToString in the current culture and checked against
            // MaxDepreciationPercent; only the computed percent is returned, and the error message
            // stays local.
            EstData.CalculateDeprecPercent(value.ToString(), _edpl.ED.Xm8State, out pc, out errorMsg, MaxDepreciationPercent);
            return pc;
        }

        public void UpdateTransferItemActivity(TransferItemDoc transferItem, string activity)
        {
            // RefGrpID is saved first and written back after the default variations are loaded, so
            // the item keeps its original group.
            var groupId = transferItem.RefGrpID;
            transferItem.Act = activity;
            // Activity & loads default variations for both + and -; any other activity loads the
            // variation for itself only.
            if (transferItem.Act == "&")
            {
                _edpl.GetDefVariationActIfNotLoaded(transferItem, "+");
                _edpl.GetDefVariationActIfNotLoaded(transferItem, "-");
            }
            else
                _edpl.GetDefVariationActIfNotLoaded(transferItem, transferItem.Act);

            transferItem.RefGrpID = groupId;
            // The activity list is rebuilt last, once the activity and its variations are in
            // place.
            transferItem.SetActList(transferItem.Container);
        }

        public void SetTransferItemRepairedByHomeowner(TransferItemDoc transferItem, bool homeowner)
        {
            transferItem.SetRepairedByHomeowner(transferItem.Container, _edpl.ED.GetGeneralDataProvider(), _edpl.ED.EstimateDoc, homeowner);
        }

        public void UpdatbrimeRelFlooringIfNeeded(TransferItemDoc transferItem)
        {
            // Only flooring items cause a sketch flooring update; other items return without
            // touching the sketch.
            if (IsFlooringItem(transferItem))
            {
                UpdatbrimeRelFlooringWithoutRefreshCtrl();
            }
        }

        public void UpdatbrimeRelFlooringWithoutRefreshCtrl()
        {
            _edpl.ED.SketchDocument.UpdateFlooring();
        }

        public void UpdatbrimeRelFlooring()
        {
            _edpl.ED.SketchDocument.UpdateFlooring();
        }

        public bool IsFlooringItem(TransferItemDoc transferItem)
        {
            return transferItem.ItemDef.IsFlooring;
        }
        /// <summary>
        /// Blocks the calling thread until the asynchronous save calls back, holding the
        /// process-wide save lock for the whole time. If UIExchange, ED or the EDPL is null, there
        /// is nothing to save and it returns at once. Calling this from the thread the callback
        /// needs would deadlock.
        /// </summary>
        public void SaveEstimate()
        {
            lock (_saveLock)
            {
                // Used as a one-shot signal: the save callback completes it, which lets Task.Wait
                // return.
                var eventWaitHandle = new System.Threading.Tasks.TaskCompletionSource<bool>();

                var uiExchange = _edpl?.ED?.UIExchange;
                if (uiExchange == null)
                {
                    return;
                }

                uiExchange.EDCommSaveEstimateAsync(() =>
                {
                    eventWaitHandle.SetResult(true);
                });

                eventWaitHandle.Task.Wait ();
            }
        }

        public List<string> GetLegalActivities(TransferItemDoc transferItem)
        {
            // Legal activities come back as one string with one character per activity; each
            // character becomes its own entry, so a three-character string gives three
            // one-character strings.
            var actCodes = _edpl.GetLegalActivities(transferItem.Cat, transferItem.Sel, false);

            var retCodes = new List<string>();
            for (var actCount = 0; actCount < actCodes.Length; actCount++)
            {
                var act = actCodes.Substring(actCount, 1);
                retCodes.Add(act);
            }

            return retCodes;
        }

        public bool GetDefaultLaborMinimumFromPL(TransferItemDoc transferItem, out TransferMinimumDoc defaultMin)
        {
            return _edpl.ED.GetDefaultLaborMinimumFromPL(_edpl.PL, transferItem, out defaultMin);
        }

        /// <summary>
        /// In add mode the check runs over the sketch's current selections; otherwise over the
        /// current level itself and then each object it contains. It stops at the first match, and
        /// a null controller gives false.
        /// </summary>
        private bool CheckSelections(int id, bool isAddMode, Func<Base, int, bool> checkFunction)
        {
            if (_workspaceController == null)
                return false; 
            
            if (isAddMode)
            {
                foreach (var sel in _workspaceController.GetSelections())
                {
                    if (checkFunction(sel.pObj, id))
                        return true;
                }
            }
            else
            {
                var currentLevel = _workspaceController.CurrentLevel;
                if (checkFunction(currentLevel, id))
                    return true;

                foreach (Base bas in currentLevel)
                {
                    if (checkFunction(bas, id))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only for a Group whose GrpID equals id and whose sketch type is room or replaceable
        /// room; the stairs, roof and level checks follow the same pattern with their own type.
        /// </summary>
        private static bool IsTypeRoom(Base selection, int id)
        {
            return selection is Group && ((Group) selection).GrpID == id &&
                   (((Group) selection).SketchType == TypeID.eRoom ||
                    ((Group) selection).SketchType == TypeID.eReplaceableRoom);
        }

        public bool IsRoom(int id, bool isAddMode)
        {
            return CheckSelections(id, isAddMode, IsTypeRoom);
        }

        private static bool IsTypeStairs(Base selection, int id)
        {
            return selection is Group && ((Group)selection).GrpID == id
                && ((Group)selection).SketchType == Sketch.Busi.TypeID.eStairs;
        }

        public bool IsStairs(int id, bool isAddMode)
        {
            return CheckSelections(id, isAddMode, IsTypeStairs);
        }

        private static bool IsTypeRoof(Base selection, int ID)
        {
            return selection is Group && (((Group)(Base)selection).GrpID) == (ID) && (((Group)(Base)selection).SketchType) == (Sketch.Busi.TypeID.eRoofItem);
        }
        public bool IsRoof(int id, bool isAddMode)
        {
            return CheckSelections(id, isAddMode, IsTypeRoof);
        }

        /// <summary>
        /// Unlike the other type checks this one is an instance method; CheckSelections takes
        /// either kind through its delegate.
        /// </summary>
        private bool IsTypeLevel(Base selection, int ID)
        {
            return selection is Group && (((Group)(Base)selection).GrpID) == (ID) && (((Group)(Base)selection).SketchType) == Sketch.Busi.TypeID.eLevel;
        }
        public bool IsLevel(int id, bool isAddMode)
        {
            return CheckSelections(id, isAddMode, IsTypeLevel);
        }
        public bool InsertItem(TransferItemDoc transferItem, int parentId, int selectedGroup, bool manuallyAdjustedCalc, out int itemId, out int splitId)
        {
            // Delegates to LIN_InsertItem with DrawItem as the insert source; the new item ID and
            // split ID come back through the out parameters.
            return _edpl.LIN_InsertItem(transferItem, parentId, out itemId, selectedGroup, 0, LinInsertSource.DrawItem, out splitId);
        }

        public bool ModifyItem(TransferItemDoc transferItem, bool isReplacement, int itemId)
        {
            var logMessage = $"Modifying item with ID: {itemId}";
            var retryLogMessage = $"Modify item caused an exception, will try one more time to modify item with ID: {itemId}";
            var failedRetryLogMessage = "Modify item caused an exception again. Returning false for ModifyItem()";
            // splitID is captured by the lambda and passed by ref, so on a retry the second call
            // starts from whatever the first call left in it.
            var splitID = 0;
            return RetryOnArgumentOutOfRangeException(() =>
            {
                return _edpl.LIN_ModifyItem(itemId, transferItem.ToContainer(), ref splitID);
            }, logMessage, retryLogMessage, failedRetryLogMessage, true);
        }

        public bool DeleteItem(int refItemId)
        {
            var logMessage = $"Deleting item with refItemId: {refItemId}";
            var retryLogMessage = $"Delete item caused an exception, will try one more time to delete Item with refItemId: {refItemId}";
            var failedRetryLogMessage = "Delete item caused an exception again. Returning false for DeleteItem()";
            return RetryOnArgumentOutOfRangeException(() =>
            {
                return _edpl.LIN_DeleteItem(refItemId);
            }, logMessage, retryLogMessage, failedRetryLogMessage, true);
        }

        /// <summary>
        /// Wrap an operation in an exception handler which retries the operation if an ArgumentOutOfRangeException is thrown.
        /// NOTE: If an ArgumentOutOfRangeException is thrown twice, false is returned.
        /// </summary>
        private bool RetryOnArgumentOutOfRangeException(Func<bool> function, string initialLogMsg, string firstFailureLogMsg, string secondFailureLogMsg, bool retry)
        {
            // Passing retry as true allows exactly one further attempt, because the recursive call
            // passes false; other exception types reach the caller without a retry.
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            // The initial message is logged again on the retry, since each attempt re-enters this
            // method.
            logger?.Log(MessageLevel.Info, MessageSensitivity.None, initialLogMsg);

            try
            {
                return function();
            }
            catch (ArgumentOutOfRangeException e)
            {
                logger?.LogException(e);
                // The first failure logs the retry message and the second the final one; both also
                // log the exception itself.
                logger?.Log(MessageLevel.Error, MessageSensitivity.None, retry ? firstFailureLogMsg : secondFailureLogMsg);
                if (retry)
                    return RetryOnArgumentOutOfRangeException(function, initialLogMsg, firstFailureLogMsg, secondFailureLogMsg, false);
                return false;
            }
        }

        public void MoveItemBefore(int itemID, int beforeItemID)
        {
            // The single ID is wrapped in an IDRefList because the estimate's move call takes a
            // list of items.
            _edpl.ED.MoveItemsBefore(new IDRefList { itemID }, beforeItemID);
        }

        public void MoveItemAfter(int itemID, int afterItemID)
        {
            _edpl.ED.MoveItemsAfter(new IDRefList { itemID }, afterItemID);
        }

        public bool GetItemFromMIL(string act, SearchResultItem info, TransferItemDoc trItem)
        {
            var ed = EDPL.ED;
            // Uses the first selected sketch group; with nothing selected, indexing the empty list
            // throws ArgumentOutOfRangeException.
            var groupId = GetSelectedGroupsFromSketch()[0];
            var status = trItem.GetFromMIL(
                ed.GetGeneralDataProvider(),
                ed.EstimateDoc,
                groupId,
                info,
                ed.AddToDatabaseIfNotAlreadyAddedTag,
                ed.IsCatMIL
            );

            if (status != ErrorStatus.Success)
                return false;

            // Act is set after the load, replacing any activity the load gave the item.
            trItem.Act = act;
            // Depreciation properties from the MIL are applied only when the category differs from
            // the user-defined category for this price list's language.
            if (trItem.Cat != EDPL.Translator.GetUserDefinedCategory(IsPriceListNonEnglishBased))
                ed.SetMILDeprecProperties(trItem);

            return true;
        }
        
        public bool GetDefaultCmpVariation(TransferItemDoc trItem, string div, string cmpCode)
        {
            // Takes the first selected sketch group, with the same empty-selection rule as
            // GetItemFromMIL.
            var grpID = GetSelectedGroupsFromSketch()[0];
            return EDPL.GetDefaultCmpVariation(trItem, grpID, div, cmpCode);
        }

        public bool GetDefaultVariation(TransferItemDoc trItem, int grpId, string catCode, string selCode, string actCode, int customItemID)
        {
            return EDPL.GetDefaultVariation(trItem, grpId, catCode, selCode, actCode, customItemID);
        }

        public string GetDefaultActivity(string catCode, string selCode)
        {
            return EDPL.GetDefaultActivity(catCode, selCode);
        }

        public int CountVariations(string catCode, string selCode, string actCode, decimal milItemID, int stopAfter)
        {
            return EDPL.CountVariations(catCode, selCode, actCode, milItemID, stopAfter);
        }

        public void ProjectAuditTrail(AuditType type, string notes)
        {
            EDPL.ED.ProjectAuditTrail(type, notes);
        }
        
        public bool RunMacroOnSketch(IMacroData macroData, bool fromSketch)
        {
            // Passes every selected group to the macro, not only the first.
            return EDPL.ED.SketchDocument.RunMacro(macroData, GetSelectedGroupsFromSketch().ToArray(), fromSketch);
        }

        public bool LIN_ContainsMissingCoverage(TransferItemDoc item)
        {
            return EDPL.ED.LIN_ContainsMissingCoverage(item);
        }

        /// <summary>
        /// For each selected group, every item is evaluated and then added through a PasteItemSet
        /// built for that group and preceedingItemID; a failed evaluation skips the add. The same
        /// TransferItemDoc objects are reused per group, so Qty is recomputed before each group's
        /// add. A failing item's RefItemID is recorded once per failing group, so it can repeat.
        /// Returns the count of added IDs.
        /// </summary>
        public int InsertItemsIntoProject(IEnumerable<int> selectedGroups, IEnumerable<TransferItemDoc> items, int preceedingItemID, 
            out int[] addedItems, out int[] failedToAddItems)
        {
            var addedIds = new IDRefList();
            var failedIds = new List<int>();
            foreach (int selectedGroup in selectedGroups)
            {
                // get a set for this group
                var set = new PasteItemSet(EDPL.ED, selectedGroup, preceedingItemID, LinInsertSource.Tree);
                foreach (TransferItemDoc tranItem in items)
                {
                    string msg;

                    // evaluate things
                    if (!EvaluateCalculationAndFormula(tranItem, selectedGroup, tranItem.RefItemID, false, out msg) 
                        || !set.Add(tranItem, addedIds))
                    {
                        failedIds.Add(tranItem.RefItemID);
                    }
                }
                // Line items are refreshed once per group, after all of that group's items.
                EDPL.ED.UIExchange.EDCommRefreshLineItems();
            }

            failedToAddItems = failedIds.ToArray();
            addedItems = addedIds.ToArray();
            return addedIds.Count;
        }

        public bool GetVariableValueForGroup(int groupId, int refItemId, string variable, out object result)
        {
            var ed = EDPL.ED;
            return ed.GetVariableValueForGrp(groupId, refItemId, variable, out result, false, false, ed.GetGeneralDataProvider());
        }

        public int GetItemGroupLevel(GroupingDoc grp)
        {
            // Passes the estimate document, or null when the EDPL or its ED is missing.
            return grp.Level(_edpl?.ED?.EstimateDoc);
        }

        public double? GetLevelElevation(string code)
        {
            // An unknown level code gives null.
            var level = _workspaceModel.GetLevelPropData(_workspaceModel.AppDoc.CurrDocIndex).FirstOrDefault(l => l.Code == code);

            return level?.Elevation;
        }

        public void DistributeMarketConditionsForItem(TransferItemDoc item)
        {
            // Soft costs are apportioned on the item's container first, then the item is written
            // back with LIN_ModifyItemIgnoreSplit so the estimate line receives the new values;
            // unlike ModifyItem there is no retry.
            item.ApportionSoftCosts(item.Container, _edpl.ED.EstimateDoc, true, true, _edpl.Translator);
            _edpl.LIN_ModifyItemIgnoreSplit(item.RefItemID, item.ToContainer());
        }

        public List<TransferItemDoc> GetAllEstimateItems()
        {
            var items = new List<TransferItemDoc>();
            IGroupingDoc group = null;
            // Walks each group once, since AllGroupIDs drops duplicates, and loads every line into
            // a new transfer item; lines that fail to load are left out. Items come out group by
            // group in the order listed.
            foreach (var groupId in AllGroupIDs)
            {
                _edpl.ED.EstimateDoc.Get(groupId, ref group);
                foreach (var estimateDocItemDoc in group.Items.Items)
                {
                    var transferItem = TransferItemDoc.Create();
                    if (transferItem.GetFromLinObj(transferItem.Container, _edpl.Translator, _edpl.ED.EstimateDoc, estimateDocItemDoc.ID) == ErrorStatus.Success)
                        items.Add(transferItem);
                }
            }

            return items;
        }

        public bool IsCategoryInPriceList(string cat)
        {
            // Both price-list checks use the codes as given, with no display-to-code translation.
            return _edpl.PL.GetCategory(cat) != null;
        }

        public bool IsCategorySelectorInPriceList(string cat, string sel)
        {
            return _edpl.PL.GetItem(cat, sel) != null;
        }
    }
}
