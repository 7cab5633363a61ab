/*
 * Compares the items, base service charges and labor minimums used in an estimate with the
 * checkpoint price list, and keeps per-type counts and totals of the differences. A run starts at
 * Accumulate, which resets all state, loads the price list, and walks every sum item of the
 * estimate's embedded price list. For each sum item it builds an estimate-side transfer item and a
 * price-list-side one. The two are compared in AddToUsageContainer and PopulateUsageItem, then
 * merged by AddItem and AddBSCItem, and labor minimums are collected last. The four per-type
 * totals are added into a combined total only after every item is in, so the getters are
 * meaningful only after a completed run.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemsDoc = Jalterel.Core.Project.ProjDoc.IItemsDoc;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using IComponentDoc = Jalterel.Core.Pricelist.IComponentDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Tag = Jalterel.Core.Pricelist.Tag;

namespace Jalterel.Core.Project.Accumulation
{
	public partial class VariationAmounts
	{
		/// <summary>
		/// The labor cost model is read once here, so a change to it after construction does not
		/// affect base service charge handling in later runs.
		/// </summary>
		public VariationAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider)
		{
			_estData = estData;
			_generalDataProvider = generalDataProvider;
			// True means every base service charge is skipped, because the estimate's effective
			// labor cost model is not BSC.
			_skipBscs = _estData.GetEffectiveLaborCostModel() != LCMChoice.BSC;
		}

		public SysSortedList<VariationUsageItem> Items
		{
			// Created on first read if no run has happened yet; each run replaces the list with a
			// fresh one.
			get { return _items ?? (_items = new SysSortedList<VariationUsageItem>()); }
		}

		public SysSortedList<VariationBSCItem> BaseServiceCharges
		{
			get { return _bscItems ?? (_bscItems = new SysSortedList<VariationBSCItem>()); }
		}

		public SysSortedList<string, VariationLaborMin> LaborMinimums
		{
			get { return _labMins ?? (_labMins = new SysSortedList<string, VariationLaborMin>()); }
		}

		private LaborMinimumVirtualizor LaborMinimumVirtualizor
		{
			// Uses the project amounts' virtualizor when one was given before the first read,
			// otherwise builds its own from the estimate data; either way it is created once and
			// kept for later runs.
			get { return _labMinVirtualizor ?? (_labMinVirtualizor = _projAmounts != null ? _projAmounts.LaborMinimumVirtualizor : new LaborMinimumVirtualizor(_estData)); }
		}

		public double PriceListItemTotal { get; private set; }
		public double PriceListBSCTotal { get; private set; }
		public double PriceListLaborMinimumTotal { get; private set; }
		/// <summary>
		/// Sum of the three price-list totals built during a run, e.g. 1000 items + 50 base service
		/// charges + 75 labor minimums = 1125.
		/// </summary>
		public double PriceListSubtotal
		{
			get { return PriceListItemTotal + PriceListBSCTotal + PriceListLaborMinimumTotal; }
		}

		/// <summary>
		/// Adds the combined variation total (null selects all types) to the price-list subtotal;
		/// this needs a completed run because the combined totals are only assigned there.
		/// </summary>
		public double EstimateSubtotal
		{
			get { return GetVariationTotal(null) + PriceListSubtotal; }
		}

		public int NumberOfBSCDifferences { get; private set; }

		/// <summary>
		/// Runs without a project filter unless an earlier call to the other overload already
		/// stored project amounts, which stay set.
		/// </summary>
		public async Task Accumulate()
		{
			await AccumulateProcess();
		}

		public async Task Accumulate(ProjAmounts projAmounts)
		{
			// Storing the project amounts turns on the item filter in the collect methods and lets
			// the labor-minimum virtualizor be shared with them.
			_projAmounts = projAmounts;
			await AccumulateProcess();
		}

		/// <summary>
		/// Null selects the combined totals and any other value selects that type's totals; a type
		/// not handled by the switch yields 0. All five totals fields are assigned only in
		/// AccumulateProcess, so these getters need a prior Accumulate.
		/// </summary>
		public int GetNumberOfVariations(VariationTypeEnum? variationType)
		{
			if (variationType == null)
			{
				return _combinedTotals.VariationCount;
			}

			switch (variationType)
			{
				case VariationTypeEnum.Basic:
					return _basicTotals.VariationCount;
				case VariationTypeEnum.NFCP:
					return _nfcpTotals.VariationCount;
				case VariationTypeEnum.NotInPL:
					return _notInPlTotals.VariationCount;
				case VariationTypeEnum.ItemZeroInPL:
					return _itemZeroInPlTotals.VariationCount;
			}

			return 0;
		}

		/// <summary>
		/// Same selection as GetNumberOfVariations, returning the count of labor minimums that
		/// differ from the price list.
		/// </summary>
		public int GetNumberOfLaborMinimumVariations(VariationTypeEnum? variationType)
		{
			if (variationType == null)
			{
				return _combinedTotals.LaborMinimumVariationCount;
			}

			switch (variationType)
			{
				case VariationTypeEnum.Basic:
					return _basicTotals.LaborMinimumVariationCount;
				case VariationTypeEnum.NFCP:
					return _nfcpTotals.LaborMinimumVariationCount;
				case VariationTypeEnum.NotInPL:
					return _notInPlTotals.LaborMinimumVariationCount;
				case VariationTypeEnum.ItemZeroInPL:
					return _itemZeroInPlTotals.LaborMinimumVariationCount;
			}

			return 0;
		}

		/// <summary>
		/// Same selection, returning the raw total, which collects estimate-minus-price-list
		/// amounts from items, differing base service charges (basic type only) and labor minimums.
		/// </summary>
		public double GetRawVariationTotal(VariationTypeEnum? variationType)
		{
			if (variationType == null)
			{
				return _combinedTotals.RawVariationTotal;
			}

			switch (variationType)
			{
				case VariationTypeEnum.Basic:
					return _basicTotals.RawVariationTotal;
				case VariationTypeEnum.NFCP:
					return _nfcpTotals.RawVariationTotal;
				case VariationTypeEnum.NotInPL:
					return _notInPlTotals.RawVariationTotal;
				case VariationTypeEnum.ItemZeroInPL:
					return _itemZeroInPlTotals.RawVariationTotal;
			}

			return 0;
		}

		/// <summary>
		/// Same selection, returning the summed upgraded-item deviations of the differing usage
		/// items.
		/// </summary>
		public double GetUpgradedItemVariationTotal(VariationTypeEnum? variationType)
		{
			if (variationType == null)
			{
				return _combinedTotals.UpgradedItemVariation;
			}

			switch (variationType)
			{
				case VariationTypeEnum.Basic:
					return _basicTotals.UpgradedItemVariation;
				case VariationTypeEnum.NFCP:
					return _nfcpTotals.UpgradedItemVariation;
				case VariationTypeEnum.NotInPL:
					return _notInPlTotals.UpgradedItemVariation;
				case VariationTypeEnum.ItemZeroInPL:
					return _itemZeroInPlTotals.UpgradedItemVariation;
			}

			return 0;
		}

		/// <summary>
		/// Same selection, returning each totals object's VariationTotal.
		/// </summary>
		public double GetVariationTotal(VariationTypeEnum? variationType)
		{
			if (variationType == null)
			{
				return _combinedTotals.VariationTotal;
			}

			switch (variationType)
			{
				case VariationTypeEnum.Basic:
					return _basicTotals.VariationTotal;
				case VariationTypeEnum.NFCP:
					return _nfcpTotals.VariationTotal;
				case VariationTypeEnum.NotInPL:
					return _notInPlTotals.VariationTotal;
				case VariationTypeEnum.ItemZeroInPL:
					return _itemZeroInPlTotals.VariationTotal;
			}

			return 0;
		}

		/// <summary>
		/// Builds a text dump of every usage item, one field per line, for inspection.
		/// </summary>
		public String DumpValues()
		{
			StringBuilder sb = new StringBuilder();
			foreach (VariationUsageItem item in Items)
			{
				sb.AppendLine("Cat: " + item.CategoryCode);
				sb.AppendLine("Sel: " + item.SelectorCode);
				sb.AppendLine("Desc: " + item.Description);
				sb.AppendLine("PL Desc: " + item.PriceListDescription);
				sb.AppendLine("Act: " + item.ActivityCode);
				sb.AppendLine("Quantity: " + item.Quantity);
				sb.AppendLine("Unit: " + item.Unit);
				sb.AppendLine("PL Unit: " + item.PriceListUnit);
				sb.AppendLine("Unit Price: " + item.UnitPrice);
				sb.AppendLine("PL Unit Price: " + item.PriceListUnitPrice);
				sb.AppendLine("Extended Price: " + item.ExtendedPrice);
				sb.AppendLine("PL Extended Price: " + item.PriceListExtendedPrice);
				sb.AppendLine("Upgraded Extended Price: " + item.UpgradedItemExtendedPrice);
				sb.AppendLine("PL Upgraded Extended Price: " + item.PriceListUpgradedItemExtendedPrice);
				sb.AppendLine("Upgraded Item Deviation: " + item.UpgradedItemDeviation);
				sb.AppendLine("Variation Type: " + item.VariationType);
				sb.AppendLine("Exists in PL: " + item.ExistsInPriceList);
				sb.AppendLine("2nd Part of R&R: " + item.Is2ndPartOfRemoveAndReplace);
				sb.AppendLine("Is MIL: " + item.IsMIL);
				sb.AppendLine("PL Rounding Issue: " + item.PLRoundingIssue());
				sb.AppendLine("Xpert Created: " + item.XpertCreated);
				// AppendLine adds its own line break after this one, so each item is followed by
				// blank lines.
				sb.AppendLine("\n");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Resets state, resolves the price list and then collects; the finally block releases the
		/// note lookup even when collection fails, and in that case the combined totals stay empty.
		/// </summary>
		private async Task AccumulateProcess()
		{
			// load notes item quick lookup
			_quickLookup = new ItemQuickLookup(_estData.Estimate.RootGroup);

			// Each run starts from empty lists and totals, the price-list item, base service
			// charge and labor minimum totals and the difference count included.
			_items = new SysSortedList<VariationUsageItem>();
			PriceListItemTotal = 0.0;
			PriceListBSCTotal = 0.0;
			PriceListLaborMinimumTotal = 0.0;
			NumberOfBSCDifferences = 0;
			_bscItems = new SysSortedList<VariationBSCItem>();
			_labMins = new SysSortedList<string, VariationLaborMin>();

			_basicTotals = new VariationTotals();
			_nfcpTotals = new VariationTotals();
			_notInPlTotals = new VariationTotals();
			_itemZeroInPlTotals = new VariationTotals();
			_combinedTotals = new VariationTotals();

			// The price list is found by the estimate's checkpoint price-list name and culture;
			// when it cannot be loaded _priceList is null and every item lookup below is skipped,
			// so items are reported as not in the price list.
			String plName = _estData.Estimate.Prm.CheckPointPriceList;
			String plCulture = _estData.Estimate.Prm.CheckPointPriceListCulture;
			IPLDoc projectPriceListDoc;
			String debugText;
			if (_estData.GetGeneralDataProvider().GetPriceListDoc(new PLKey(plName, plCulture), out projectPriceListDoc, out debugText))
			{
				_priceList = new PriceListBase(projectPriceListDoc);
			}
			else
			{
				_priceList = null;
			}

			try
			{
				// accumulate usage info
				await CollectUsageInfo();

				// combine totals
				_combinedTotals = _basicTotals + _nfcpTotals + _notInPlTotals + _itemZeroInPlTotals;
			}
			finally
			{
				// The note lookup is valid only during a run; PopulateUsageItem relies on it being
				// set.
				_quickLookup = null;
			}
		}

		// usage items
		private async Task CollectUsageInfo()
		{
			// Every sum item is processed in turn and awaited one at a time, and labor minimums
			// follow only after all sums are done.
			ISumItemsDoc sumItems = _estData.Estimate.EmbeddedPL.SumItems;
			foreach (ISumItemDoc sumItem in sumItems.Items)
			{
				await CollectUsageInfoFromSum(sumItem);
			}

			await CollectLaborMinimumsInfo();
		}

		/// <summary>
		/// Builds the estimate and price-list transfer items for one sum item and hands each
		/// activity to AddToUsageContainer. The price-list side is looked up by whichever source
		/// the estimate item came from: MIL, custom item, orphan component or regular price-list
		/// item.
		/// </summary>
		private async Task CollectUsageInfoFromSum(ISumItemDoc sumItem, bool xpertItem = false)
		{
			int sumID = sumItem.ID;

			// get transfer item from sum (estimate)
			ITransferContainerWithItem trItemContainer = _estData.CreateNewTransferContainerWithItem();
			ITransferItemDoc trItem = trItemContainer.Item;
			// The estimate-side item is filled from the sum, so its prices are those used in the
			// estimate.
			trItem.GetFromSum(trItemContainer.Container, _estData.GetGeneralDataProvider().GetTranslator(), _estData.Estimate, sumItem);

			// check filter
			bool minusOnly = false;
			bool noMinus = false;
			bool xpert;
			// The flags start as false because the filter call that would set them is not made
			// when there are no project amounts; an item the filter rejects is dropped without
			// being counted.
			if (_projAmounts != null && !_projAmounts.IsItemInFilter(trItemContainer, out minusOnly, out noMinus, out xpert))
			{
				return;
			}

			// get transfer item from PL
			ITransferContainerWithItem plTrItemContainer = _estData.CreateNewTransferContainerWithItem();
			// This container stays empty when no price-list source is found, and plItemFound then
			// stays false.
			ITransferItemDoc plTrItem = plTrItemContainer.Item;
			bool plItemFound = false;

			// MIL items are looked up from the estimate item's search result and do not need the
			// loaded price list.
			if (trItem.IsFromMIL())
			{
				if (plTrItem.GetFromMIL(
					trItemContainer.Container,
					_generalDataProvider,
					_estData.Estimate,
					0,
					trItem.SearchResultItem,
					(Tag tag) => _estData.AddToDatabaseIfNotAlreadyAddedTag(tag),
					(String code) => _estData.IsCatMIL(code)) == ErrorStatus.Success)
				{
					plItemFound = true;
				}
			}
			// check for a custom item, and then use it
			else if (trItem.CustomItemID > 0)
			{
				// For a custom item the price-list side becomes a clone of the estimate item, so
				// the comparison is against the custom item's price rather than a price-list
				// entry.
				ITransferContainerWithItem customItemTrCont = _estData.CreateNewTransferContainerWithItem();
				ITransferItemDoc customItemTrItem = customItemTrCont.Item;
				if (await customItemTrItem.GetFromCustomItem(
					customItemTrCont.Container,
					_generalDataProvider,
					_estData.Estimate,
					_priceList,
					0,
					trItem.Cat,
					trItem.Sel,
					trItem.Act,
					trItem.CustomItemID,
					(Tag tag) => _estData.AddToDatabaseIfNotAlreadyAddedTag(tag),
					_estData.GetGeneralDataProvider().GetTags(),
					(String code) => _estData.IsCatMIL(code),
					() => _estData.GetCorrosionMitigationMapping()) == ErrorStatus.Success)
				{
					plItemFound = true;
					// The clone replaces the empty container, so later steps read the cloned item.
					plTrItemContainer = trItemContainer.Clone(() => _estData.CreateNewTransferContainerWithItem());
					plTrItem = plTrItemContainer.Item;
					int decPlaces = _estData.GetUnitPriceDecPlaces();
					double customItemTrUnitPrice = customItemTrItem.GetUnitPrice("+", decPlaces);
					double regularItemTrUnitPrice = trItem.GetUnitPrice("+", decPlaces);
					// Only the "+" activity is repriced. For example, with a custom price of 12.50
					// and an estimate price of 12.00, the cloned "+" activity is set to 12.50 and
					// the comparison later shows the 0.50 difference.
					if (SysMath.CompareDoubles(customItemTrUnitPrice, regularItemTrUnitPrice) != 0)
					{
						// we need to update the plTrItem activity with "+" with the new custom item unit price
						ITransferItemActivityDoc itemActivity = plTrItem.ItemActivities.GetByActivity("+");
						if (itemActivity != null)
						{
							itemActivity.SetUnitPrice(customItemTrUnitPrice, plTrItem.Homeowner, decPlaces);
						}
					}
				}
			}
			// from component - orphan
			else if (trItem.FromComponent)
			{
				// The parent component id comes from the first assembly of the first activity, so
				// an orphan component item is expected to have at least one of each.
				if (_priceList != null)
				{
					// find parent component so we can lookup in PL
					// estimate components are indexed the same as in the PL
					ITransferComponentDoc estCmp = trItemContainer.Container.Components.GetByID(trItem.ItemActivities.Items[0].ItemAssemblies.Items[0].CmpID);

					// The component is found by its division and code; if it is missing, or
					// building the item from it fails, the item counts as not found.
					IComponentDoc plCmp = await _priceList.GetComponent(estCmp.GetDiv(), estCmp.Code);
					bool foundCmp = plCmp != null;

					if (foundCmp)
					{
						foundCmp = await plTrItem.GetFromComponent(
							trItemContainer.Container,
							_generalDataProvider,
							_estData.Estimate,
							_priceList,
							0,
							plCmp,
							ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation |
							ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices |
							ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components |
							ItemFlags.ComponentBSCInfo | ItemFlags.UpgradeInfo | ItemFlags.AttributeDefaults,
							_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.TimeAndMaterial),
							(Tag tag) => _estData.AddToDatabaseIfNotAlreadyAddedTag(tag),
							_estData.GetGeneralDataProvider().GetTags(),
							(String code) => _estData.IsCatMIL(code)) == ErrorStatus.Success;
					}

					if (foundCmp)
					{
						plItemFound = true;
					}
				}
			}
            // regular item
            else if (_priceList != null)
			{
				// estimate items are indexed the same as in the PL
				if (await plTrItem.GetFromPLAsUsedInEstimate(
					trItemContainer.Container,
					_generalDataProvider,
					_estData.Estimate,
					_priceList,
					0,
					sumItem.Cat,
					sumItem.Sel,
					sumItem.Act,
					ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation |
					ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices |
					ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components | ItemFlags.ComponentBSCInfo |
					ItemFlags.UpgradeInfo | ItemFlags.AttributeDefaults,
					(Tag tag) => _estData.AddToDatabaseIfNotAlreadyAddedTag(tag),
					_estData.GetGeneralDataProvider().GetTags(),
					(String code) => _estData.IsCatMIL(code),
					() => _estData.GetCorrosionMitigationMapping()) == ErrorStatus.Success)
				{
					plItemFound = true;
				}
			}

			// The credit flag and homeowner setting are copied from the estimate side so that both
			// sides are priced under the same conditions.
			plTrItem.CreditItem = sumItem.IsCredit;

			if (plTrItem.Homeowner != trItem.Homeowner)
			{
				plTrItem.SetRepairedByHomeowner(
					trItemContainer.Container,
					_generalDataProvider,
					_estData.Estimate,
					trItem.Homeowner,
					true);
			}

			// A remove-and-replace sum is split into a "+" half and a "-" half. minusOnly drops
			// the "+" half and noMinus drops the "-" half.
			if (sumItem.Act == "&")
			{
				bool added = true;
				if (!minusOnly)
				{
					added = await AddToUsageContainer(plItemFound, sumID, trItemContainer, plTrItemContainer, "+", xpertItem, false);
				}

				if (!noMinus)
				{
					// The "-" half is marked as the second part of a remove and replace only when
					// the "+" half was added and did not match the price list. With minusOnly set,
					// added stays true, so the mark is false.
					await AddToUsageContainer(plItemFound, sumID, trItemContainer, plTrItemContainer, "-", xpertItem, !added);
				}
			}
			else
			{
				await AddToUsageContainer(plItemFound, sumID, trItemContainer, plTrItemContainer, sumItem.Act, xpertItem, false);
			}
		}

		/// <summary>
		/// Adds one usage item (one activity of a sum) to the usage items, merging it with an equal
		/// one already there, then adds the activity's base service charges unless they are
		/// skipped. Returns true when the item matches the price list in price, unit, division
		/// prices and description; the caller passes that on for the second half of a remove and
		/// replace.
		/// </summary>
		private async Task<bool> AddToUsageContainer(bool plItemFound, int sumID, ITransferContainerWithItem trContainer,
			ITransferContainerWithItem plTrContainer, string act, bool xpertItem, bool is2ndPartOfRR)
		{
			// Builds one usage item from one activity of a sum, using the estimate prices and, if
			// the item was found, the price-list prices for the same activity.
			ITransferItemDoc trItem = trContainer.Item;
			ITransferItemDoc plTrItem = plTrContainer.Item;
			int decPlaces = _estData.GetUnitPriceDecPlaces();

			// Count, quantity and extended price always come from the estimate side; the
			// price-list call below keeps only its extended prices.
			GetExtPriceInfo(trItem, act, sumID, out int count, out double qty, out double extPrice, out double upgradedItemExtPrice);
			double unitPrice = trItem.GetUnitPrice(act, decPlaces);

			// The price-list side stays at zero when the item is not in the price list.
			double plUnitPrice = 0.0;
			double plExtPrice = 0.0;
			double plUpgradedItemExtPrice = 0.0;
			// Only the price-list extended and upgraded prices are taken from the price-list side;
			// its count and quantity are discarded.
			if (plItemFound)
			{
				plUnitPrice = plTrItem.GetUnitPrice(act, decPlaces);
				GetExtPriceInfo(plTrItem, act, sumID, out int plCount, out double plQty, out plExtPrice, out plUpgradedItemExtPrice);
			}

			VariationUsageItem item = new VariationUsageItem {
				CategoryCode = trItem.Cat,
				SelectorCode = trItem.Sel,
				ActivityCode = act,
				Description = trItem.Desc,
				Unit = trItem.Unit,
				UnitPrice = unitPrice,
				ExtendedPrice = extPrice,
				UpgradedItemExtendedPrice = upgradedItemExtPrice,
				PriceListUnitPrice = plUnitPrice,
				PriceListExtendedPrice = plExtPrice,
				PriceListUpgradedItemExtendedPrice = plUpgradedItemExtPrice,
				Count = count,
				Quantity = qty,
				IsMIL = trItem.IsFromMIL(),
				XpertCreated = xpertItem,
				Is2ndPartOfRemoveAndReplace = is2ndPartOfRR,
				ExistsInPriceList = plItemFound
			};

			// May be null when the item has no such activity; PopulateUsageItem then leaves the
			// unit price breakdown unset and the item cannot match, and base service charges are
			// skipped.
			ITransferItemActivityDoc itemAct = trItem.ItemActivities.GetByActivity(item.ActivityCode);

			PopulateUsageItem(item, itemAct, trContainer, plTrContainer, sumID);

			AddItem(item);

			// Base service charges are skipped when BSCs do not apply to the estimate or under
			// new construction labor efficiencies, and for priced-note, no-BSC and credit items,
			// a missing activity or a zero quantity.
			bool skipBsc = _skipBscs
				|| _estData.Estimate.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.NewConstruction
				|| trItem.PriceNote.Length > 0
				|| trItem.DontApplyBSC
				|| trItem.CreditItem
				|| itemAct == null
				|| SysMath.CompareDoubles(qty, 0.0) == 0;

			if (!skipBsc)
			{
				await AddBSCs(itemAct, trContainer.Container);
			}

			return item.SameAsPriceList && item.SameDescriptionAsPriceList;
		}

		/// <summary>
		/// Asks the estimate data for the sum's summary twice, differing only in the fifth
		/// argument, and reports their difference as the upgraded-item part. For example, 120 and
		/// 100 give 20.
		/// </summary>
		private void GetExtPriceInfo(ITransferItemDoc trItem, string act, int sumID, out int count, out double qty, out double extPrice, out double upgradedItemExtPrice)
		{
			_estData.GetExtendedSummaryInfo(sumID, act, null, false, false, out count, out qty, out extPrice, trItem);
			int upgradedItemCount;
			double upgradedItemQty;
			double upgradedItemExtPrice2;
			_estData.GetExtendedSummaryInfo(sumID, act, null, false, true, out upgradedItemCount, out upgradedItemQty, out upgradedItemExtPrice2, trItem);
			// Zero unless the two results differ by CompareDoubles, so a tiny floating difference
			// does not create an upgraded amount.
			upgradedItemExtPrice = 0;

			if (SysMath.CompareDoubles(extPrice, upgradedItemExtPrice2) != 0)
			{
				upgradedItemExtPrice = extPrice - upgradedItemExtPrice2;
			}
		}

		/// <summary>
		/// Fills the unit price breakdowns, the price-list unit and description, the match flags
		/// and the notes of a usage item. It needs the note lookup set by AccumulateProcess.
		/// </summary>
		private void PopulateUsageItem(VariationUsageItem usageItem, ITransferItemActivityDoc itemAct, ITransferContainerWithItem trContainer, ITransferContainerWithItem plTrContainer, int sumID)
		{
			ITransferItemDoc trItem = trContainer.Item;
			ITransferItemDoc plTrItem = plTrContainer.Item;

			// For homeowner items the market conditions slot holds the homeowner adjustment; the
			// price-list breakdown below always uses market conditions.
			if (itemAct != null)
			{
				// use the repriced unit price
				VariationUnitPriceInfo unitPriceInfo = new VariationUnitPriceInfo {
					LaborBase = itemAct.LabBase,
					LaborBurden = itemAct.LabBurden,
					LaborMarkup = itemAct.LabMarkup,
					ContractorSuppliedMaterial = itemAct.MatCS,
					NonContractorSuppliedMaterial = itemAct.MatNCS,
					Equipment = itemAct.Equipment,
					MarketConditions = trItem.Homeowner ? itemAct.HomeownerAdjustment : itemAct.MarketConditions,
					HomeOwnerAdjustments = itemAct.HomeownerAdjustment
				};

				usageItem.UnitPriceInfo = unitPriceInfo;
			}


            if (usageItem.ExistsInPriceList)
            {
                // set usage item data
                usageItem.PriceListUnit = plTrItem.Unit;

                // Items from Xpert take their own description as the price-list one and always
                // count as matching by description.
                if (usageItem.XpertCreated)
                {
                    usageItem.SameDescriptionAsPriceList = true;
                    usageItem.PriceListDescription = trItem.Desc;
                }
                else
                {
                    usageItem.SameDescriptionAsPriceList = trItem.Desc == plTrItem.Desc;
                    usageItem.PriceListDescription = plTrItem.Desc;
                }

                ITransferItemActivityDoc plItemAct = plTrItem.ItemActivities.GetByActivity(usageItem.ActivityCode);
                if (plItemAct != null)
                {
                    // An item is the same as the price list only if the units, the unit prices and
                    // the descriptions all match, the estimate activity exists, and the division
                    // prices match.
                    usageItem.SameAsPriceList = trItem.Unit == plTrItem.Unit &&
                                                SysMath.CompareDoubles(usageItem.UnitPrice, usageItem.PriceListUnitPrice) == 0 &&
                                                usageItem.SameDescriptionAsPriceList &&
                                                itemAct != null &&
                                                itemAct.Match(trContainer.Container, plItemAct, plTrContainer.Container, ItemFlags.DivPrices, trItem.Homeowner) == ItemFlags.MatchOK;

                    VariationUnitPriceInfo plUnitPriceInfo = new VariationUnitPriceInfo {
                        LaborBase = plItemAct.LabBase,
                        LaborBurden = plItemAct.LabBurden,
                        LaborMarkup = plItemAct.LabMarkup,
                        ContractorSuppliedMaterial = plItemAct.MatCS,
                        NonContractorSuppliedMaterial = plItemAct.MatNCS,
                        Equipment = plItemAct.Equipment,
                        MarketConditions = plItemAct.MarketConditions,
                        HomeOwnerAdjustments = plItemAct.HomeownerAdjustment
                    };

                    usageItem.PriceListUnitPriceInfo = plUnitPriceInfo;
                }
                else
                {
                    // No price-list activity with this code means the item cannot match, and no
                    // price-list breakdown is set.
                    usageItem.SameAsPriceList = false;
                }
            }
            else
            {
                // set usage item data
                usageItem.SameAsPriceList = false;
                usageItem.SameDescriptionAsPriceList = false;

                // Xpert-created items get no not-found description; the others are told apart as
                // MIL or regular price-list misses.
                if (usageItem.XpertCreated == false)
                {
                    if (trItem.IsFromMIL())
                    {
                        usageItem.PriceListDescription = RS.PROJACCUM_MIL_NOT_FOUND(_estData.GetGeneralDataProvider().GetGenericMILText());
                    }
                    else
                    {
                        usageItem.PriceListDescription = RS.PROJACCUM_PL_NOT_FOUND;
                    }
                }
            }
			// add notes
			foreach (IItemNoteDoc item in _quickLookup.GetNotes(sumID))
			{
				// Notes come from the note lookup by sum id and are attached whether or not the
				// item is in the price list.
				usageItem.AddNote(item.Text);
			}
		}

		/// <summary>
		/// Walks the activity's assemblies and records each qualifying labor component as a base
		/// service charge, priced from both the estimate and, when it can be found, the price list.
		/// </summary>
		private async Task AddBSCs(ITransferItemActivityDoc itemAct, ITransferContainerDoc container)
		{
			ITransferItemAssembliesDoc itemAssemblies = itemAct.ItemAssemblies;
			foreach (ITransferItemAssemblyDoc asmItem in itemAssemblies.Items)
			{
				// Each assembly names its component by id within the same transfer container.
				ITransferComponentDoc trComponent = container.Components.GetByID(asmItem.CmpID);

				// is this a BSC?
				if (trComponent.GetDiv() == "L")
				{
					// The cast relies on components of division "L" being labor components.
					ITransferLaborComponentDoc laborComponent = (ITransferLaborComponentDoc)trComponent;
					// Only labor-division components with BSC applied and efficiency based on
					// regional statistical rates with breakout are treated as base service charges.
					if (laborComponent.BSCApplies && laborComponent.LaborEfficiency == LaborEfficienciesType.RSRWithBreakout)
					{
						// is this BSC unique?
						VariationBSCItem usageBSC = new VariationBSCItem();

						// The lookup is made with an item that so far carries only its Code, and
						// nothing is priced when a matching one is already recorded in this run.
						usageBSC.Code = trComponent.Code;
						if (_bscItems.Contains(usageBSC) == false)
						{
							usageBSC.Description = trComponent.Desc;
							usageBSC.Unit = trComponent.Unit;
							usageBSC.Quantity = laborComponent.BSCQty;

							double labBur = laborComponent.ComputeLabBur();
							// Estimate unit price = labor price from base unit price, markup and
							// the component's computed burden; extended cost uses the same
							// trailing 2 on both sides so they are computed alike.
							usageBSC.UnitPrice = Calculate.Lab(laborComponent.BaseUnitPrice, laborComponent.Markup, labBur);
							usageBSC.ExtendedPrice = Calculate.ExtendedCost(usageBSC.UnitPrice, usageBSC.Quantity, 2);

							// attach price list data
							if (_priceList != null)
							{
								// The price-list component is looked up by labor division and the
								// same code; when it or the price list is missing, the price-list
								// fields are left unset, so the charge usually differs from the
								// price list.
								IComponentDoc plCmp = await _priceList.GetComponent("L", trComponent.Code);
								if (plCmp != null)
								{
									ITransferComponentDoc plTrComponent = await TransferComponentDocExtensions.CreateFromPL(container, plCmp, _priceList);
									if (plCmp != null)
									{
										ITransferLaborComponentDoc plLabCmp = (ITransferLaborComponentDoc)plTrComponent;

										// The price-list burden is computed against the price
										// list, while the estimate side computes it from the
										// component alone.
										usageBSC.PriceListQuantity = plLabCmp.BSCQty;

										labBur = await plLabCmp.ComputeLabBur(_priceList);
										double plUnitPrice = Calculate.Lab(plLabCmp.BaseUnitPrice, plLabCmp.Markup, labBur);
										usageBSC.PriceListUnitPrice = plUnitPrice;
										usageBSC.PriceListExtendedPrice = Calculate.ExtendedCost(plUnitPrice, usageBSC.PriceListQuantity, 2);
									}
								}
							}

							// Recorded even when no price-list data was attached.
							AddBSCItem(usageBSC);
						}
					}
				}
			}
		}

		/// <summary>
		/// Merges a usage item into the list and updates the price-list item total and the per-type
		/// variation totals.
		/// </summary>
		private void AddItem(VariationUsageItem item)
		{
			// An equal item already in the list absorbs the new one's count, quantity and both
			// extended prices.
			int idx = _items.IndexOf(item);

			if (idx == -1)
			{
				_items.Add(item);
			}
			else
			{
				VariationUsageItem addingToItem = _items[idx];
				addingToItem.Count += item.Count;
				addingToItem.Quantity += item.Quantity;
				addingToItem.ExtendedPrice += item.ExtendedPrice;
				addingToItem.PriceListExtendedPrice += item.PriceListExtendedPrice;
			}

			// The price-list item total takes the price-list extended price less its upgraded
			// part, e.g. 500 - 40 adds 460; this happens for every call, merged or new.
			PriceListItemTotal += item.PriceListExtendedPrice;
			PriceListItemTotal -= item.PriceListUpgradedItemExtendedPrice;

			// Only items that differ from the price list are counted, each call adding one to the
			// count of its variation type; a type outside the four cases is not counted.
			if (item.SameAsPriceList == false)
			{
				switch (item.VariationType)
				{
					case VariationTypeEnum.Basic:
						AddItemToTotals(item, _basicTotals);
						break;
					case VariationTypeEnum.NFCP:
						AddItemToTotals(item, _nfcpTotals);
						break;
					case VariationTypeEnum.NotInPL:
						AddItemToTotals(item, _notInPlTotals);
						break;
					case VariationTypeEnum.ItemZeroInPL:
						AddItemToTotals(item, _itemZeroInPlTotals);
						break;
				}
			}
		}

		/// <summary>
		/// The raw total takes estimate minus price-list extended price, e.g. 130 - 100 adds 30.
		/// </summary>
		private static void AddItemToTotals(VariationUsageItem item, VariationTotals totals)
		{
			totals.VariationCount++;
			totals.RawVariationTotal += (item.ExtendedPrice - item.PriceListExtendedPrice);
			totals.UpgradedItemVariation += item.UpgradedItemDeviation;
		}

		/// <summary>
		/// Adds a base service charge once. When its quantity or unit price differs from the price
		/// list, it also raises the difference count and adds to the basic raw total.
		/// </summary>
		private void AddBSCItem(VariationBSCItem item)
		{
			if (_bscItems.IndexOf(item) != -1)
			{
				return;
			}

			// add base service charge item
			_bscItems.Add(item);

			PriceListBSCTotal += item.PriceListExtendedPrice;

			// A differing charge adds to the basic raw total only; no variation count is raised.
			if (SysMath.CompareDoubles(item.Quantity, item.PriceListQuantity) != 0
				|| SysMath.CompareDoubles(item.UnitPrice, item.PriceListUnitPrice) != 0)
			{
				NumberOfBSCDifferences++;

				_basicTotals.RawVariationTotal += (item.ExtendedPrice - item.PriceListExtendedPrice);
			}
		}

		/// <summary>
		/// Collects each labor minimum in the virtualizor's group, skipping items it cannot turn
		/// into a transfer item.
		/// </summary>
		private async Task CollectLaborMinimumsInfo()
		{
			if (LaborMinimumVirtualizor.HasLaborMinimums == false)
			{
				return;
			}

			IItemsDoc labMinItems = LaborMinimumVirtualizor.LaborMinimumGroup.Items;
			foreach (IItemDoc labMinItem in labMinItems.Items)
			{
				// get item
				ITransferContainerWithItem trLabMinItemContainer;
				if (LaborMinimumVirtualizor.GetTransferItem(labMinItem, ItemFlags.LinFill, out trLabMinItemContainer))
				{
					await CollectLaborMinimumInfo(trLabMinItemContainer);
				}
			}
		}

		/// <summary>
		/// Compares one labor minimum of the estimate with the price list, adds it under a key made
		/// of code and id, and counts it when it differs.
		/// </summary>
		private async Task CollectLaborMinimumInfo(ITransferContainerWithItem trLabMinItemContainer)
		{
			// check filter
			bool minusOnly;
			bool noMinus;
			bool xpert;
			// Only the filter's verdict is used here; its other outputs are ignored.
			if (_projAmounts != null && !_projAmounts.IsItemInFilter(trLabMinItemContainer, out minusOnly, out noMinus, out xpert))
			{
				return;
			}

			ITransferItemDoc trLabMinItem = trLabMinItemContainer.Item;

			VariationLaborMin labMinVar = new VariationLaborMin
			{
				Code = trLabMinItem.Cat + trLabMinItem.Sel,
				Description = trLabMinItem.Desc
			};

			// from estimate
			int labMinID = trLabMinItem.RefLabMinID;
			// The estimate amounts are read through the referenced labor minimum id and are left
			// unset when no minimum has that id.
			IMinimumDoc estLabMin;
			if (((IProjectDoc)_estData.Estimate).Get(labMinID, out estLabMin))
			{
				labMinVar.BaseAmount = estLabMin.Amount;
				labMinVar.AdjustedAmount = _estData.GetLaborMinAdjustedAmount(labMinID);
			}

			// from PL
			IPlMinimumDoc plLabMin = null;
			if (_priceList != null)
			{
				// The price-list minimum is keyed by the code built from the item's category and
				// selector.
				plLabMin = await _priceList.GetLaborMinGroupByKey(Jalterel.Core.Pricelist.Extensions.Item.BuildCode(trLabMinItem.Cat, trLabMinItem.Sel));
			}

			labMinVar.ExistsInPriceList = (plLabMin != null);
			if (labMinVar.ExistsInPriceList == true)
			{
				labMinVar.PriceListDescription = plLabMin.Description;
				labMinVar.PriceListBaseAmount = plLabMin.Amount;

				// The price-list labor minimum total grows for every found minimum, including one
				// whose key is already in the list below.
				PriceListLaborMinimumTotal += labMinVar.GetPriceListAdjustedAmount();
			}
			else
			{
				labMinVar.PriceListDescription = RS.PROJACCUM_PL_NOT_FOUND;
			}

			// add labor minimum - disregard overwrites and multiple maintenance items
			String labMinKey = labMinVar.Code + labMinID;
			// The key joins the code and the estimate id, e.g. "ABC" and 12 give "ABC12". The
			// first entry for a key is kept, but the totals below are still updated for each
			// filtered-in item.
			if (LaborMinimums.ContainsKey(labMinKey) == false)
			{
				LaborMinimums.Add(labMinKey, labMinVar);
			}

			// keep track of labor minimum stats
			if (labMinVar.SameAsPriceList() == false)
			{
				// A labor minimum that differs adds one to its type's labor-minimum count and its
				// variation amount to that type's raw total.
				switch (labMinVar.VariationType)
				{
					case VariationTypeEnum.Basic:
						AddLaborMinimumToTotals(labMinVar, _basicTotals);
						break;
					case VariationTypeEnum.NFCP:
						AddLaborMinimumToTotals(labMinVar, _nfcpTotals);
						break;
					case VariationTypeEnum.NotInPL:
						AddLaborMinimumToTotals(labMinVar, _notInPlTotals);
						break;
					case VariationTypeEnum.ItemZeroInPL:
						AddLaborMinimumToTotals(labMinVar, _itemZeroInPlTotals);
						break;
				}
			}
		}

		/// <summary>
		/// Labor minimums add to the same raw total as items but keep their own count.
		/// </summary>
		private static void AddLaborMinimumToTotals(VariationLaborMin laborMinimum, VariationTotals totals)
		{
			totals.LaborMinimumVariationCount++;
			totals.RawVariationTotal += laborMinimum.GetVariationAmount();
		}

		/// <summary>
		/// Source of the estimate, its price-list settings and the summary figures used throughout.
		/// </summary>
		private readonly EstDataBase _estData;

		/// <summary>
		/// Null unless the overload taking project amounts was called; null means no item filter.
		/// </summary>
		private ProjAmounts _projAmounts;
		/// <summary>
		/// Null when the checkpoint price list could not be loaded.
		/// </summary>
		private IPriceListBaseAsync _priceList;
		private readonly bool _skipBscs;
		private LaborMinimumVirtualizor _labMinVirtualizor;
		private IGeneralDataProvider _generalDataProvider;

		/// <summary>
		/// These three lists are replaced at the start of each run.
		/// </summary>
		private SysSortedList<VariationUsageItem> _items;
		private SysSortedList<VariationBSCItem> _bscItems;
		private SysSortedList<string, VariationLaborMin> _labMins;

		/// <summary>
		/// One totals object per variation type, plus their combined sum built at the end of a run.
		/// </summary>
		private VariationTotals _basicTotals;
		private VariationTotals _nfcpTotals;
		private VariationTotals _notInPlTotals;
		private VariationTotals _itemZeroInPlTotals;
		private VariationTotals _combinedTotals;

		/// <summary>
		/// Set only while a run is in progress and cleared in its finally block.
		/// </summary>
		private ItemQuickLookup _quickLookup;
	}
}
