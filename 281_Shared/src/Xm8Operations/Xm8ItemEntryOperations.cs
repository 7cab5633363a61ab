/*
 * Gives item-entry screens one object for reading and changing an estimate's line items against
 * its price list, working through the EDPL object and a sketch helper passed in. Items travel as
 * TransferItemDoc objects: they are looked up in the price list by code or by category, selector
 * and activity, evaluated, then inserted, modified, moved or deleted in the estimate's groups.
 * Modify and delete are retried once on ArgumentOutOfRangeException. Code lookups and MIL items
 * use the first group selected in the sketch. Contents search choices are stored as integer codes
 * in the estimate's UI document, get defaults on first read, and become a request list that ends
 * with AllOnline when a web search type is included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Shared.IoC;
using Shared.Logging;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using ITransferContainerDoc = Jalterel.Core.Project.Busi.Transfer.ITransferContainerDoc;

namespace Shared.Xm8Operations
{
	public class Xm8ItemEntryOperations : Xm8MacroTableOperations, IXm8ItemEntryOperations
	{
		/// <summary>
		/// Answers every sketch question (selected groups, levels, group selections), so both the
		/// group-dependent lookups and the sketch pass-through members depend on it.
		/// </summary>
		private readonly ISketchOperations _sketchOperations;

		/// <summary>
		/// Most members reach the estimate (ED), the price list (PL) and the Translator through
		/// this one object, so they all see the same estimate and price list.
		/// </summary>
		public Ixrerio.Busi.EDPL.EDPL EDPL { get; }

		public bool AreAddonsAllZero => EDPL.ED.IsAddonsAllZero();
		// This version's project documents know the defect-28 reset-and-reprice flags up to SU11 (set on every new project);
		// the SU14 flag of the mobile version is read as the latest of them.
		public bool IsDefect28Su14ResetRepriceFlagSet => EDPL.ED.EstimateDoc.IsDefect28Su11ResetRepriceFlagSet();

		/// <summary>
		/// True only when the estimate's labor cost model is LaborMinimums and the price list
		/// defines at least one minimum; either condition alone is not enough.
		/// </summary>
		public bool ShowLaborMinimums => EDPL.ED.EstimateDoc.Prm.LaborCostModel.Equals(Ixrerio.Data.LCMChoice.LaborMinimums) && EDPL.PL.PLDoc.Minimums.Count > 0;

		/// <summary>
		/// False rather than throwing when EDPL or its price list is null.
		/// </summary>
		public bool IsPriceListNonEnglishBased => EDPL?.PL != null && EDPL.PL.IsNonEnglishBasedPL;

		public List<ICoverageDoc> Coverages
		{
			get
			{
				// A new list is built on each read, so callers can change it without touching the
				// estimate's coverage collection.
				var coverages = new List<ICoverageDoc>();

				foreach (var coverage in EDPL.ED.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList(false))
					coverages.Add(coverage);

				return coverages;
			}
		}

		public string PriceListName => EDPL.PL.PLDoc.PLInfo.Name;

		public List<int> AllGroupIDs
		{
			get
			{
				// Group IDs are kept in first-seen order with duplicates dropped; for example 3,
				// 5, 3 yields 3, 5. Contains is a linear scan, so the cost grows with the square
				// of the group count.
				var ids = new List<int>();

				foreach (var groupID in EDPL.ED.GetGroupIDs(null))
					if (!ids.Contains(groupID)) ids.Add(groupID);

				return ids;
			}
		}

		/// <summary>
		/// The base is built from edpl.ED.Xm8State, so edpl and its ED must be non-null before any
		/// other field is set.
		/// </summary>
		public Xm8ItemEntryOperations(Ixrerio.Busi.EDPL.EDPL edpl, ISketchOperations sketchOperations) : base(edpl.ED.Xm8State)
		{
			EDPL = edpl;
			_sketchOperations = sketchOperations;
		}

		/// <summary>
		/// The form Shared.Project's older models (145) create, with the sketch's workspace: the sketch is asked through
		/// Shared's SketchOperations over the estimate's sketch document and that workspace.
		/// </summary>
		public Xm8ItemEntryOperations(Ixrerio.Busi.EDPL.EDPL edpl, Sketch.UI.Logic.WorkspaceController workspaceController, Shared.Data.WorkspaceModel workspaceModel)
			: this(edpl, new SketchOperations(edpl.ED.Xm8State, edpl.ED.SketchDocument, workspaceController))
		{
		}

		// What those models (145) ask of the sketch through the item entry operations.

		public bool IsAddonsAllZero => AreAddonsAllZero;

		public List<int> GetSelectedGroupsFromSketch() => _sketchOperations.GetSelectedGroups();

		public Sketch.Busi.VariableRefs GetGroupSelectionsFromSketch(int groupID) => _sketchOperations.GetGroupSelections(groupID);

		public void UpdateEvaluatedSketchCalc(TransferItemDoc transferItem) => _sketchOperations.UpdateEvaluatedSketchCalc(transferItem);

		public void SetCurrentLevel(int levelIndex) => _sketchOperations.SetCurrentLevel(levelIndex);

		public void SetCurrentLevel(string code) => _sketchOperations.SetCurrentLevel(code);

		public void SelectGroups(List<int> groupIds) => _sketchOperations.SelectGroups(groupIds);

		public bool IsSketchLevel(int groupId) => _sketchOperations.IsSketchLevel(groupId);

		public double MaxDepreciationPercent => EDPL.ED.EstimateDoc.Prm.MaxDepPercent;

		public int UnitPriceDecimalPlaces => EDPL.ED.EstimateDoc.Info.GetUnitPriceDecPlaces();

		public List<MinimumDoc> Minimums
		{
			get
			{
				var minimums = new List<MinimumDoc>();

				// Walks the embedded price list's minimums with a GetFirst/GetNext cursor; when
				// GetFirst finds nothing the loop never runs and an empty list is returned.
				if (EDPL.ED.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out var minDoc))
					do
						minimums.Add(minDoc);
					while (EDPL.ED.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref minDoc));

				return minimums;
			}
		}

		public bool IsMetric => EDPL.ED.EstimateDoc.Info.IsMetric;

		public CovLossInfoDoc CoverageLossInfo => EDPL.ED.EstimateDoc.Adm.CoverageLossInfo;

		/// <summary>
		/// Gets the cat display from the translator before calling the base.
		/// </summary>
		public string GetCategoryDescription(string cat)
		{
			// The incoming category is a display string, so it is turned back into a code before
			// the price list is asked; the translator is passed on so the description returns in
			// display form.
			var catCode = EDPL.Translator.CatCodeFromDisplay(cat);
			return EDPL.PL.GetCategoryDescription(catCode, EDPL.Translator);
		}

		public string GetSelectorDescription(string cat, string sel)
		{
			var catCode = EDPL.Translator.CatCodeFromDisplay(cat);
			// The selector's display form is translated in the context of its category code, so
			// the category has to be translated first.
			var selCode = EDPL.Translator.SelCodeFromDisplay(catCode, sel);
			EDPL.PL.GetItem(catCode, selCode, out ItemDoc itemDef);

			// The success flag of GetItem is ignored; a missing item or an item with no
			// description gives an empty string, and only a non-empty description is translated
			// for display.
			var description = itemDef?.Description;

			if (string.IsNullOrEmpty(description))
				return string.Empty;

			return EDPL.Translator.ItemDescToDisplay(catCode, selCode, description);
		}

		public TransferMinimumDoc GetDefaultLaborMinimumFromPL(TransferItemDoc transferItem)
		{
			EDPL.ED.GetDefaultLaborMinimumFromPL(EDPL.PL, transferItem, out var defaultMin);
			return defaultMin;
		}

		public bool GetLaborMinimumFromSelectedCode(string cat, string sel, out TransferMinimumDoc minimum)
		{
			return TransferMinimumDoc.GetFromPricelist(EDPL.PL, cat, sel, out minimum);
		}

		public bool GetLastItemInGroup(int grpID, out int linLastID)
		{
			var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			logger?.Log(MessageLevel.Info, MessageSensitivity.SENSITIVE, $"Getting last item in Group for groupID: {grpID}");

			// Two failure shapes: a group that is not found gives false with linLastID -1, while a
			// found group with no items gives true with linLastID 0.
			if (!EDPL.ED.EstimateDoc.Get(grpID, out GroupingDoc grpDoc))
			{
				linLastID = -1;
				return false;
			}

			var itemsDoc = grpDoc.Items;

			linLastID = itemsDoc.GetLast(out Ixrerio.Data.ProjDoc.ItemDoc itemDoc) ? itemDoc.ID : 0;
			return true;
		}

		public TransferItemDoc GetRealTransferItem(TransferItemDoc trItem, int newItemID)
		{
			// Null unless the item has an amount-type depreciation that is non-zero and an
			// activity of "+" or "&". Only then is the newly inserted line read back by newItemID,
			// so the caller gets the stored version of it.
			if (trItem.DeprecType != global::Core.Data.Estimation.DeprecType.Amount || SysMath.CompareDoubles(trItem.Deprec, 0) == 0 ||
				!ActivityCanHaveDepreciation(trItem))
				return null;

			var realTrItem = TransferItemDoc.Create();
			if (realTrItem.GetFromLinObj(EDPL.ED.EstimateDoc, newItemID) != Ixrerio.Busi.Transfer.ErrorStatus.Success)
				return null;

			return realTrItem;
		}

		public double GetRealDepreciationValue(TransferItemDoc realTrItem, double depr)
		{
			// Activities other than "+" and "&" always give 0. The error string from
			// CalculateDeprecDollar is dropped, so a failed calculation shows only through the
			// value it leaves.
			if (!ActivityCanHaveDepreciation(realTrItem))
				return 0;

			EDPL.ED.CalculateDeprecDollar(realTrItem, depr, out var value, out var errorStr);

			return value;
		}

		public string GetDefinitionAsItAppearsInThePricelist(TransferItemDoc transferItem, Translator translator)
		{
			// When the price list still has the item, its definition is rebuilt with attribute
			// defaults for the item's own group and activity, so edits made in the estimate are
			// not shown. Otherwise the item's own definition is used.
			var plItem = GetItemFromPriceList(transferItem);
			if (plItem != null)
			{
				var plTransferItem =
					EDPL.ED.GetFromPLAsUsedInEstimate(EDPL.PL, transferItem.RefGrpID, plItem, transferItem.Act, Ixrerio.Busi.Transfer.ItemFlags.AttributeDefaults);
				return plTransferItem.GetItemDefinition(translator);
			}

			return transferItem.GetItemDefinition(translator);
		}

		public ItemDoc GetItemFromPriceList(TransferItemDoc transferItem)
		{
			if (EDPL.PL.GetItem(transferItem.Cat, transferItem.Sel, out ItemDoc itemDoc))
				return itemDoc;

			return null;
		}

		public List<string> GetTranslatedCategoriesFromPricelist()
		{
			// The category order comes from GetSortedCatList. Each code is translated after
			// sorting, so the display strings are not sorted again.
			return EDPL.PL.GetSortedCatList(EDPL.ED.Xm8State)
				.Select(code => EDPL.Translator.CatCodeToDisplay(code))
				.ToList();
		}

		public List<string> GetTranslatedSelectorsFromPricelistForCategory(string category)
		{
			var catFromDisplay = EDPL.Translator.CatCodeFromDisplay(category);
			// Each entry has its first three characters removed before the selector is translated,
			// so every entry must be at least three characters long. The list is sorted by display
			// text after translation.
			var list = EDPL.PL.GetItemListForCategory(null, catFromDisplay)
				.Select(s => EDPL.Translator.SelCodeToDisplay(catFromDisplay, s.Substring(3))).ToList();
			list.Sort();
			return list;
		}

		public TransferItemDoc GetTransferItemFromItemId(string itemId, out string errorMsg)
		{
			// Passing a non-empty code makes the private lookup split it into category, selector
			// and activity; the null pieces passed here are then overwritten.
			return GetTransferItemFromPriceListAsUsedInEstimate(itemId, null, null, null, out errorMsg);
		}

		public bool IsContentsItem(TransferItemDoc transferItem)
		{
			return transferItem.IsContentsItem(EDPL.ED.Xm8State);
		}

		public TransferItemDoc GetTransferItemFromCatSel(string catSel, out string errorMsg)
		{
			ItemActivityDocHelpers.ExtractCodePieces(catSel, out var cat, out var sel, out var act);
			// An empty activity becomes null so the lookup chooses the item's default activity and
			// does not search for an empty one.
			if (string.IsNullOrEmpty(act))
				act = null;

			return GetTransferItemFromCatSel(cat, sel, act, out errorMsg);
		}

		public TransferItemDoc GetTransferItemFromCatSel(string cat, string sel, string act, out string errorMsg)
		{
			// An empty code sends the private lookup down the category, selector and activity
			// path.
			return GetTransferItemFromPriceListAsUsedInEstimate("", cat, sel, act, out errorMsg);
		}

		/// <summary>
		/// Only results that name a category (the desktop results carry no search type; the mobile version took those of
		/// type 1) are converted, from their category and selector; results that fail to convert are skipped,
		/// so the output may be shorter than the input.
		/// </summary>
		public IEnumerable<TransferItemDoc> GetTransferItemsFromContentsSearch(IList<ISearchResultItem> searchResults) => from searchResult in searchResults
																															where !string.IsNullOrEmpty(searchResult.Category)
																															let transferItem = GetTransferItemFromCatSel(searchResult.Category, searchResult.Selector, null, out _)
																															where transferItem != null
																															select transferItem;

		/// <summary>
		/// The item as the estimate uses it, from the price list, in the first group selected in the sketch: by its code
		/// (the desktop price list keys its items by code) when itemId is given, else by category, selector and activity
		/// (a null activity takes the default). Null, with the lookup's status as errorMsg, when it is not found.
		/// </summary>
		private TransferItemDoc GetTransferItemFromPriceListAsUsedInEstimate(string itemId, string cat, string sel, string act, out string errorMsg)
		{
			// A given itemId overrides any cat, sel and act arguments. An empty activity inside
			// the code is turned into null, just as in GetTransferItemFromCatSel.
			if (!string.IsNullOrEmpty(itemId))
			{
				ItemActivityDocHelpers.ExtractCodePieces(itemId, out cat, out sel, out act);
				if (string.IsNullOrEmpty(act))
					act = null;
			}

			var trItem = TransferItemDoc.Create();
			// The target group is the first group selected in the sketch. It falls back to 0 when
			// there is no sketch helper, no list, or an empty list (FirstOrDefault on ints gives
			// 0).
			var grpId = _sketchOperations?.GetSelectedGroups()?.FirstOrDefault() ?? 0;
			var status = EDPL.ED.GetFromPLAsUsedInEstimate(trItem, EDPL.PL, grpId, cat, sel, act, Ixrerio.Busi.Transfer.ItemFlags.AttributeDefaults);
			// Any status other than Success is returned as its enum name in errorMsg together with
			// a null item; on success errorMsg is null.
			if (status != Ixrerio.Busi.Transfer.ErrorStatus.Success)
			{
				errorMsg = status.ToString();
				return null;
			}

			errorMsg = null;
			return trItem;
		}

		public SearchResultsSet RequestXactContentsSearch(string query, SearchSubGroupAddedHandler subGroupAddedHandler)
		{
			// Cancel all searches for this estimate
			var projCode = EDPL.ED.EstimateDoc.Info.ProjCode;
			// Earlier searches with the same project code are cancelled before the new request is
			// queued, so results from an older query for this estimate do not mix with the new
			// ones.
			SearchProcessor.Current.CancelSearchesByProjCode(projCode);

			var searchOptions = new SearchOptions(null, query);
			// The request list may end with AllOnline when a web search type is included;
			// sub-group results arrive through subGroupAddedHandler.
			var searchTypes = GetContentsSearchTypes(EDPL.ED.EstimateDoc.UI, EDPL.ED.Xm8State);
			var searchTerm = SearchProcessor.Current.AddSearchRequest(searchOptions, searchTypes, EDPL, subGroupAddedHandler);
			return searchTerm;
		}

		public List<SearchType> GetCurrentlySelectedContentsSearchTypes()
		{
			var searchTypes = GetContentsSearchTypes(EDPL.ED.EstimateDoc.UI, EDPL.ED.Xm8State);
			// AllOnline (the mobile version's WebServices) is dropped here because it is added by GetContentsSearchTypes as a
			// marker, not a choice the user picks.
			var index = searchTypes.IndexOf(SearchType.AllOnline);
			if (index >= 0)
				searchTypes.RemoveAt(index);
			return searchTypes;
		}

		public void SetCurrentlySelectedContentsSearchTypes(IList<SearchType> selectedSearches)
		{
			// Stored as integer codes, the form GetSelectedSearchTypes reads back and casts to
			// SearchType.
			var searchTypes = selectedSearches.Cast<int>().ToArray();
			EDPL.ED.EstimateDoc.UI.SetSelectedSearchTypes(searchTypes);
		}

		public List<SearchType> GetAvailableContentsSearchTypes()
		{
			var state = EDPL.ED.Xm8State;
			var uiDoc = EDPL.ED.EstimateDoc.UI;
			// Defaults are filled in first when nothing has been saved, so the include flags
			// tested below are set before they are read.
			if (uiDoc.GetSelectedSearchTypes() == null)
				SetSearchTypeDefaults(uiDoc, state);

			// Lists what may be offered, in a fixed order: contents items, then the two web types,
			// each only if its include flag is set and, for web types, the feature is available.
			var availableTypes = new List<SearchType>(4);
			if (uiDoc.SearchesIncludeXactContentsItems)
				availableTypes.Add(SearchType.XactContentsItems);

			if (ShouldIncludeAmazonSearch(uiDoc, state))
				availableTypes.Add(SearchType.Amazon);

			if (ShouldIncludeEbaySearch(uiDoc, state))
				availableTypes.Add(SearchType.eBay);

			return availableTypes;
		}

		private static List<SearchType> GetContentsSearchTypes([NotNull] EstimateUIDoc uiDoc, IXm8State state)
		{
			var searchTypes = new List<SearchType>();
			var appendXCIndexKindInResults = false;

			// Read here but not used below.
			var searchCountry = ((ICoreState)state).XCSearchOptions.XCMILSearchCountry;

			// The saved integer codes drive both the order and the membership of the result; codes
			// that match no case are ignored. Example: saved [XactContentsItems, eBay] with eBay
			// available and included gives [XactContentsItems, eBay, AllOnline].
			foreach (SearchType searchType in GetSelectedSearchTypes(uiDoc, state))
			{
				switch (searchType)
				{
					// A saved choice is used only while its include flag is still on, so turning a
					// flag off removes the type without rewriting the saved list.
					case SearchType.XactContentsItems:
						if (uiDoc.SearchesIncludeXactContentsItems)
							searchTypes.Add(SearchType.XactContentsItems);

						break;
					case SearchType.eBay:
						if (ShouldIncludeEbaySearch(uiDoc, state))
						{
							searchTypes.Add(SearchType.eBay);
							appendXCIndexKindInResults = true;
						}
						break;
					case SearchType.Amazon:
						if (ShouldIncludeAmazonSearch(uiDoc, state))
						{
							searchTypes.Add(SearchType.Amazon);
							appendXCIndexKindInResults = true;
						}

						break;
				}
			}

			// AllOnline is appended last and only when Amazon or eBay made it into the list, so
			// callers can treat it as a marker that web results are present.
			if (appendXCIndexKindInResults)
				searchTypes.Add(SearchType.AllOnline);

			return searchTypes;
		}

		/// <summary>
		/// Gets the list of search types the user has selected, which should be available, using defaults if they are uninitialized.
		/// </summary>
		[NotNull]
		private static IEnumerable<int> GetSelectedSearchTypes([NotNull] EstimateUIDoc uiDoc, IXm8State state)
		{
			// The saved codes are copied into a new list, so the caller does not iterate the UI
			// document's own array.
			var savedSearchTypes = uiDoc.GetSelectedSearchTypes();
			IEnumerable<int> filteredSearchTypes;
			if (savedSearchTypes != null)
				filteredSearchTypes = new List<int>(savedSearchTypes);
			else
			{
				//If the project defaults are null, we haven't initialized them, so we should -> recursively call this method.
				SetSearchTypeDefaults(uiDoc, state);
				// After the defaults are stored, the second call finds a non-null list and takes
				// the first branch, so the recursion goes only one level deep.
				filteredSearchTypes = GetSelectedSearchTypes(uiDoc, state);
			}

			return filteredSearchTypes;
		}

		private static void SetSearchTypeDefaults([NotNull] EstimateUIDoc uiDoc, IXm8State state)
		{
			// Each web include flag follows whether its feature is available, while contents items
			// are always included.
			uiDoc.SearchesIncludeAmazon = ((ICoreState)state).IsAvailable(AvailableEnum.IntegratedSearchAmazon);
			uiDoc.SearchesIncludeEbay = ((ICoreState)state).IsAvailable(AvailableEnum.IntegratedSearchEbay);
			uiDoc.SearchesIncludeXactContentsItems = true;

			//Search types default to pricelist and contents, Amazon, eBay
			var defaultSearchTypes = new List<int>(new[] { (int)SearchType.XactContentsItems });
			if (uiDoc.SearchesIncludeAmazon)
				defaultSearchTypes.Add((int)SearchType.Amazon);

			if (uiDoc.SearchesIncludeEbay)
				defaultSearchTypes.Add((int)SearchType.eBay);

			uiDoc.SetSelectedSearchTypes(defaultSearchTypes.ToArray());
		}

		private static bool ShouldIncludeAmazonSearch(EstimateUIDoc uiDoc, IXm8State state)
		{
			// Both the availability check and the user's include flag must hold;
			// GetContentsSearchTypes and GetAvailableContentsSearchTypes share this test.
			return ((ICoreState)state).IsAvailable(AvailableEnum.IntegratedSearchAmazon) && uiDoc.SearchesIncludeAmazon;
		}

		private static bool ShouldIncludeEbaySearch(EstimateUIDoc uiDoc, IXm8State state)
		{
			return ((ICoreState)state).IsAvailable(AvailableEnum.IntegratedSearchEbay) && uiDoc.SearchesIncludeEbay;
		}

		public TransferItemDoc CreateTransferItemFromLinObj(Ixrerio.Data.ProjDoc.ItemDoc itemDoc)
		{
			var item = TransferItemDoc.Create();
			// Returns null when the stored line cannot be read. The line's note text is copied
			// only for plain Item types.
			if (item.GetFromLinObj(EDPL.ED.EstimateDoc, itemDoc.ID) != Ixrerio.Busi.Transfer.ErrorStatus.Success)
				return null;

			if (item.Type == TransferItemType.Item)
			{
				ItemNoteDoc noteDoc;
				if (itemDoc.GetNote(out noteDoc))
					item.Note = noteDoc.Text;
			}
			return item;
		}

		private static bool ActivityCanHaveDepreciation(TransferItemDoc trItem)
		{
			// Only "+" and "&" activities take depreciation here; every depreciation helper in
			// this class goes through this test.
			return trItem.Act == "+" || trItem.Act == "&";
		}

		public bool GetItemDoc(int itemId, out Ixrerio.Data.ProjDoc.ItemDoc itemDoc)
		{
			return EDPL.ED.EstimateDoc.Get(itemId, out itemDoc);
		}

		public bool CoverageIsDwellingOrOtherStructures(CoverageDoc coverage)
		{
			return EstData.CoverageIsDwellingOrOtherStructures(coverage);
		}

		public int? GetCoverageFactor(int knownCoverageId)
		{
			// The lookup result is ignored, so an unknown coverage ID gives a null factor through
			// the null-conditional.
			EDPL.ED.EstimateDoc.Get(knownCoverageId, out CoverageDoc coverage);
			return coverage?.Factor;
		}

		public bool EvaluateCalculationAndFormula(TransferItemDoc transferItem, int grpId, int itemId, bool manuallyAdjusted, out string errorStr)
		{
			var formula = transferItem.Calc;
			// The item's own Calc string is the formula, evaluated in the given group and line.
			// Qty is overwritten only when evaluation succeeds, so a failure leaves the old
			// quantity and reports through errorStr.
			var success = EDPL.ED.EvaluateCalculationAndFormula(null, transferItem, formula, grpId, itemId, out var newQty, out var quantityWasMethanol, true, true, out errorStr, false);
			if (success)
				transferItem.Qty = newQty;

			return success;
		}

		public bool GetGroupingDoc(int groupId, out GroupingDoc groupDoc)
		{
			return EDPL.ED.EstimateDoc.Get(groupId, out groupDoc);
		}

		public bool GetPersonalGroupingDoc(int groupId, out PersonalGroupingDoc groupDoc)
		{
			return EDPL.ED.EstimateDoc.Get(groupId, out groupDoc);
		}

		public string GetCurrencySymbol(string defaultCurrencySymbol)
		{
			var plKeyObject = EDPL.ED.PLKeyObj;
			// With no price list key the caller's default is returned without looking up a
			// currency.
			if (plKeyObject.IsNullOrEmpty())
				return defaultCurrencySymbol;

			var itemDoc = plKeyObject.GetItem();
			// A missing item doc gives currency ID -1. When the currency ID is not found, currency
			// 0 is tried next, and the default symbol is used only when neither exists.
			var currencyId = itemDoc?.CurrencyID ?? -1;

			var currencies = EDPL.ED.Xm8State.CurrencyInfo.Currencies;
			CurrencyDoc currencyDoc = null;
			if (!currencies.Get(currencyId, out currencyDoc))
				currencies.Get(0, out currencyDoc);

			if (currencyDoc != null)
				return currencyDoc.Symbol;

			return defaultCurrencySymbol;
		}

		public double CalculateDeprecPercent(double value)
		{
			// The value is passed as text made by ToString, along with the estimate's maximum
			// depreciation percent; the second out value is discarded.
			EstData.CalculateDeprecPercent(value.ToString(), EDPL.ED.Xm8State, out var result, out _, MaxDepreciationPercent);
			return result;
		}

		public void UpdateTransferItemActivity(TransferItemDoc transferItem, string activity)
		{
			// RefGrpID is saved before the variation loads and restored after them, so the item
			// keeps the group it came with whatever the loads set.
			var savedRefGrpId = transferItem.RefGrpID;

			transferItem.Act = activity;

			//This is related to splitting D/R and R/D items.
			if (transferItem.Act == "&")
			{
				EDPL.GetDefVariationActIfNotLoaded(transferItem, "+");
				EDPL.GetDefVariationActIfNotLoaded(transferItem, "-");
			}
			else
			{
				EDPL.GetDefVariationActIfNotLoaded(transferItem, transferItem.Act);
			}

			transferItem.RefGrpID = savedRefGrpId;

			transferItem.SetActList(transferItem.Container);
		}

		public void SetTransferItemRepairedByHomeowner(TransferItemDoc transferItem, bool homeowner)
		{
			transferItem.SetRepairedByHomeowner(EDPL.ED.Xm8State, EDPL.ED.EstimateDoc, homeowner, true);
		}

		public void UpdatbrimeRelFlooringIfNeeded(TransferItemDoc transferItem)
		{
			// Only items whose price list definition is marked as flooring trigger the sketch's
			// flooring update.
			if (IsFlooringItem(transferItem))
				UpdatbrimeRelFlooringWithoutRefreshCtrl();
		}

		public void UpdatbrimeRelFlooringWithoutRefreshCtrl()
		{
			EDPL.ED.SketchDocument.UpdateFlooring();
		}

		public void UpdatbrimeRelFlooring()
		{
			EDPL.ED.SketchDocument.UpdateFlooring();
		}

		public bool IsFlooringItem(TransferItemDoc transferItem)
		{
			return transferItem.ItemDef.IsFlooring;
		}

		/// <summary>
		/// Static, so one save at a time runs across every instance, not just per estimate.
		/// </summary>
		private static object _saveLock = new object();
		public void SaveEstimate()
		{
			lock (_saveLock)
			{
				// Blocks the caller until the save callback fires; the static lock means only one
				// save runs at a time across all instances. If EDPL, ED or UIExchange is null there
				// is nothing to save and it returns at once.
				var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();
				var uiExchange = EDPL?.ED?.UIExchange;
				if (uiExchange == null)
					return;
				uiExchange.EDCommSaveEstimateAsync(() => tcs.SetResult(true));
				// The lock is held while this thread blocks on the callback, so a second caller
				// waits until the first save completes.
				tcs.Task.Wait();
			}
		}

		public List<string> GetLegalActivities(TransferItemDoc transferItem)
		{
			var expandCalcLegalActsOnFixedPrice = false;

			// The legal activities come back as one string with one character per activity.
			var activityString = EDPL.GetLegalActivities(transferItem.Cat, transferItem.Sel, expandCalcLegalActsOnFixedPrice);
			var activitiesList = new List<string>();

			// Splits that string into one-character entries; for example "+-&" becomes ["+", "-",
			// "&"], and an empty string gives an empty list.
			for (var i = 0; i < activityString.Length; i++)
			{
				var activity = activityString.Substring(i, 1);
				activitiesList.Add(activity);
			}

			return activitiesList;
		}

		public bool GetDefaultLaborMinimumFromPL(TransferItemDoc transferItem, out TransferMinimumDoc defaultMin)
		{			
			return EDPL.ED.GetDefaultLaborMinimumFromPL(EDPL.PL, transferItem, out defaultMin);
		}

		public bool InsertItem(TransferItemDoc transferItem, int parentId, int selectedGroup, bool manuallyAdjustedCalc, out int itemId, out int splitId)
		{
			// Standard is passed both as its integer value and as the enum.
			var method = Ixrerio.Busi.EstimateData.LinInsertSource.Standard;
			return EDPL.LIN_InsertItem(
				transferItem,
				parentId,
				out itemId,
				selectedGroup,
				(int)method,
				method,
				out splitId);
		}

		public bool ModifyItem(TransferItemDoc transferItem, bool isReplacement, int itemId)
		{
			var splitID = 0;
			// The split ID from LIN_ModifyItem is discarded. Only ArgumentOutOfRangeException
			// leads to a second attempt; after two failures the result is false.
			return RetryOnArgumentOutOfRangeException(() => EDPL.LIN_ModifyItem(itemId, transferItem, out splitID), "Modifying item with ID: " + itemId,
				"Modify item caused an exception, will try one more time to modify item with ID: " + itemId, 
				"Modify item caused an exception again. Returning false for ModifyItem()", true);
		}

		public bool DeleteItem(int refItemId)
		{
			// Deletes without the two extra options LIN_DeleteItem takes (both false), with the
			// same single retry as ModifyItem.
			return RetryOnArgumentOutOfRangeException(() => EDPL.LIN_DeleteItem(refItemId, false, false), "Deleting item with refItemId: " + refItemId,
				"Delete item caused an exception, will try one more time to delete Item with refItemId: " + refItemId,
				"Delete item caused an exception again. Returning false for DeleteItem()", true);
		}

		/// <summary>
		/// A wrapper function around the LIN_DeleteItem and LIN_ModifyItem calls, retrying once when they throw an ArgumentOutOfRangeException
		/// </summary>
		private bool RetryOnArgumentOutOfRangeException(Func<bool> function, string initialLogMsg,
			string firstFailureLogMsg, string secondFailureLogMsg, bool retry)
		{
			// Runs the call at most twice: the first catch retries with retry false, and the
			// second catch logs the second-failure message and returns false. Other exception
			// types are not caught and reach the caller.
			var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			logger?.Log(MessageLevel.Info, MessageSensitivity.SENSITIVE, initialLogMsg);
			try
			{
				return function.Invoke();
			}
			catch (ArgumentOutOfRangeException ex)
			{
				logger?.LogException(ExceptionLevel.Error, ex);
				// The message is chosen by the retry flag, so the first failure logs that a retry
				// follows and the second logs the give-up message.
				logger?.Log(MessageLevel.Warning, MessageSensitivity.SENSITIVE, retry ? firstFailureLogMsg : secondFailureLogMsg);

				if (retry)
				{
					return RetryOnArgumentOutOfRangeException(function, initialLogMsg, firstFailureLogMsg, secondFailureLogMsg, retry: false);
				}
				return false;
			}
		}

		public void MoveItemBefore(int itemID, int beforeItemID)
		{
			// Single-item moves are wrapped in a one-element IDRefList because the estimate only
			// offers list moves.
			EDPL.ED.MoveItemsBefore(items: new global::Core.Sys.IDRefList { itemID }, beforeID: beforeItemID);
		}

		public void MoveItemAfter(int itemID, int afterItemID)
		{
			EDPL.ED.MoveItemsAfter(new global::Core.Sys.IDRefList { itemID }, afterItemID);
		}

		public bool GetItemFromMIL(string act, SearchResultItem info, TransferItemDoc trItem)
		{
			var ed = EDPL.ED;

			// Requires at least one group selected in the sketch, since element 0 is read
			// directly. The activity is set only when the MIL read succeeds.
			if (trItem.GetFromMIL(ed.Xm8State, ed.EstimateDoc, _sketchOperations.GetSelectedGroups()[0], info) == Ixrerio.Busi.Transfer.ErrorStatus.Success)
			{
				trItem.Act = act;

				// Items of the user-defined category get no MIL depreciation settings (this version's items and
				// administration document hold no market conditions or sales tax of their own to fill in for them);
				// any other category gets them.
				if (trItem.Cat != XCMILConstants.MIL_CATEGORY_CODE)
					ed.SetMILDeprecProperties(trItem);

				return true;
			}

			return false;
		}

		public bool GetDefaultCmpVariation(TransferItemDoc trItem, string div, string cmpCode)
		{
			// Uses the first selected sketch group, so an empty selection cannot be handled here.
			return EDPL.GetDefaultCmpVariation(trItem, _sketchOperations.GetSelectedGroups()[0], div, cmpCode);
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
			// The three extra audit fields are passed as empty strings.
			EDPL.ED.ProjectAuditTrail(type, notes, "", "", "");
		}

		public bool LIN_ContainsMissingCoverage(TransferItemDoc item)
		{
			return EDPL.ED.LIN_ContainsMissingCoverage(item);
		}

		public int InsertItemsIntoProject(IEnumerable<int> selectedGroups, IEnumerable<TransferItemDoc> items, int preceedingItemID, out int[] addedItems, out int[] failedToAddItems)
		{
			var addedItemIDs = new global::Core.Sys.IDRefList();
			var failedToAddItemIDs = new List<int>();

			foreach (var selectedGroup in selectedGroups)
			{
				// afterItemID resets to preceedingItemID for each group, so every group gets the
				// whole block in the same place, chained in order.
				var ed = EDPL.ED;
				// This version has no paste set: each item is inserted as a copy after the one pasted before it
				// (the first after preceedingItemID).
				var afterItemID = preceedingItemID;

				foreach (var safeItem in items)
				{
					// The same item objects are used for every group, and their quantity is
					// re-evaluated in each group before insertion. Example: groups [5, 7], items A
					// and B, preceedingItemID 10: in group 5, A goes after 10 (new ID 11) and B
					// after 11; in group 7, A again goes after 10.
					if (EvaluateCalculationAndFormula(safeItem, selectedGroup, safeItem.RefItemID, false, out var _) &&
						EDPL.LIN_InsertItem(safeItem, afterItemID, out var newItemID, selectedGroup, 0, Ixrerio.Busi.EstimateData.LinInsertSource.Copy, out _))
					{
						addedItemIDs.Add(newItemID);
						afterItemID = newItemID;
						continue;
					}

					// A failed evaluation or insert records the item's RefItemID and leaves
					// afterItemID unchanged, so the next item follows the last success. An item
					// that fails in several groups is listed once per group.
					failedToAddItemIDs.Add(safeItem.RefItemID);
				}

				// Line items are refreshed once per group, after all of that group's inserts.
				ed.UIExchange.EDCommRefreshLineItems();
			}

			failedToAddItems = failedToAddItemIDs.ToArray();
			addedItems = addedItemIDs.ToArray();
			// Returns the number of lines added across all groups, which equals the length of
			// addedItems.
			return addedItemIDs.Count;
		}

		public bool GetVariableValueForGroup(int groupId, int refItemId, string variable, out object result)
		{
			var ed = EDPL.ED;
			return ed.GetVariableValueForGrp(groupId, refItemId, variable, out result, false, false);
		}

		public int GetItemGroupLevel(GroupingDoc grp)
		{
			return grp.Level;
		}

		public void DistributeMarketConditionsForItem(TransferItemDoc item)
		{
			// Soft costs are spread on the item object first, then written back to its line by
			// RefItemID without splitting it.
			item.ApportionSoftCosts(EDPL.ED.EstimateDoc, true, true);
			EDPL.LIN_ModifyItemIgnoreSplit(item.RefItemID, item);
		}

		public List<TransferItemDoc> GetAllEstimateItems()
		{
			var transferItems = new List<TransferItemDoc>();

			// Walks each distinct group in first-seen order and keeps only the lines that convert
			// successfully, so the result can be shorter than the estimate's line count.
			foreach (var groupId in AllGroupIDs)
			{
				EDPL.ED.EstimateDoc.Get(groupId, out GroupingDoc group);

				foreach (var item in group.Items.Items)
				{
					var transferItem = TransferItemDoc.Create();
					if (transferItem.GetFromLinObj(EDPL.ED.EstimateDoc, item.ID) == Ixrerio.Busi.Transfer.ErrorStatus.Success)
						transferItems.Add(transferItem);
				}
			}

			return transferItems;
		}

		public bool IsCategoryInPriceList(string cat)
		{
			// Checks the category code against the price list's category collection, so it expects
			// a code, not a display string.
			return EDPL.PL.PLDoc.Categories.Get(cat, out _);
		}

		public bool IsCategorySelectorInPriceList(string cat, string sel)
		{
			return EDPL.PL.GetItem(cat, sel, out ItemDoc _);
		}
	}
}
