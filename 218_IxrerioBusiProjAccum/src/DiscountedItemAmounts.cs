/*
 * Works out normal and discounted amounts for estimate summary items whose category and selector
 * appear in the profile's discounted-item list, and works out final-report removal and excess
 * amounts for coverages. Accumulate walks the summary items, builds a transfer item for each
 * match, prices it once as-is and once on a clone with the discount applied, then merges the
 * result into the item list, category totals, tax totals, item total and O&P total. The getters
 * only read what Accumulate built, and return false or zero pairs before it has run.
 * FinalReportAmounts writes removal amounts into the claim's final report before it computes
 * excess, because the excess formula reads those removal values.
 */
using Core.Sys;
using Sketch.Interface;
using System;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using ProjectDoc = Ixrerio.Data.ProjDoc.ProjectDoc;

namespace Ixrerio.Busi.ProjAccum
{
	// Kind of analogous to ProjAmounts for discounted items
	public class DiscountedItemAmounts
	{
		#region Fields

		/// <summary>
		/// Rounding places for per-unit discounted amounts; the discounted extended price is
		/// rounded to 2 places instead.
		/// </summary>
		private const int DEC_PLACES = 3;

		private readonly EstData _estData;

		/// <summary>
		/// Stays null until Accumulate reaches at least one summary item. Entries that IndexOf
		/// treats as matching are merged rather than appended.
		/// </summary>
		private SysSortedList< DiscountedItemInfo > _items;
		/// <summary>
		/// Sum of extended prices per category code; O&amp;P and taxes are not included.
		/// </summary>
		private SysSortedList< string, NormalAndDiscounted > _catTotals;
		/// <summary>
		/// Keyed by sales-tax index, from 0 up to one less than the estimate's sales-tax count.
		/// </summary>
		private SysSortedList< int, NormalAndDiscounted > _taxTotals;

		#endregion

		#region Properties

		/// <summary>
		/// Sum of ExtendedPrice over every item passed to AddItem, including merged ones; null
		/// until Accumulate finds a summary item.
		/// </summary>
		public NormalAndDiscounted ItemTotal
		{
			get;
			set;
		}

		/// <summary>
		/// Sum of the O&amp;P of every added item that has one; items whose activity was not found
		/// have none.
		/// </summary>
		public NormalAndDiscounted OandPTotal
		{
			get;
			set;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Only stores the estimate; nothing is computed until Accumulate runs.
		/// </summary>
		public DiscountedItemAmounts( EstData estData )
		{
			_estData = estData;
		}

		#endregion

		#region Public Methods

		public int NumberOfItems
		{
			get
			{
				// Counts merged entries, not summary items, so two summary items that merge count
				// once.
				return _items == null ? 0 : _items.Count;
			}
		}

		/// <summary>
		/// Returns early when there is no profile data or no discounted items for the profile
		/// company code; in those cases results from an earlier call are left as they were.
		/// </summary>
		public void Accumulate()
		{
			XactDoc profileDiscItems;
			if ( !_estData.Xm8Tables.ProfileData.Get( ProfileDataTypes.DiscountedItems,
				out profileDiscItems ) || profileDiscItems == null )
			{
				return; // none
			}

			// Use a clone so we don't wind up modifying the XDoc.HasUncommittedChanges info.
			var discItemsClone = new DiscountedItems();
			discItemsClone.CloneReferenceFrom( profileDiscItems );

			// Only discounted items for the profile company code take part.
			SysSortedList< DiscountedItemKey, DiscountedItem > discItemsDataSet = discItemsClone.GetItemsForDataSet(
				_estData.XNetInfo.ProfileCompanyCode );

			if ( discItemsDataSet.Count == 0 )
			{
				return; // none
			}

			SumItemsDoc sumItems = _estData.SumItems;

			SumItemDoc sumItem;
			// Collections and totals are created only when at least one summary item exists, so
			// all getters must handle them being null.
			if ( sumItems.GetFirst( out sumItem ) )
			{
				_items = new SysSortedList< DiscountedItemInfo >();
				_catTotals = new SysSortedList< string, NormalAndDiscounted >();
				_taxTotals = new SysSortedList< int, NormalAndDiscounted >();

				ItemTotal = new NormalAndDiscounted();
				OandPTotal = new NormalAndDiscounted();

				do
				{
					DiscountedItem discItem;
					// A summary item with no matching (Cat, Sel) entry is skipped, so every total
					// covers discounted items only.
					if ( discItemsDataSet.TryGetValue(
						new DiscountedItemKey( sumItem.Cat, sumItem.Sel ), out discItem ) )
					{
						CollectInfoFromSumItem( sumItem, discItem.DiscountType, discItem.DiscountRate );
					}
				}
				while ( sumItems.GetNext( ref sumItem ) );
			}
		}

		public bool GetItemByIndex( int idx, out DiscountedItemInfo itemInfo )
		{
			// Returns false when nothing was accumulated or idx is at or past the end.
			if ( _items != null && idx < _items.Count )
			{
				itemInfo = _items[ idx ];
				return true;
			}

			itemInfo = null;
			return false;
		}

		public NormalAndDiscounted GetTotalForCategory( string categoryCode )
		{
			NormalAndDiscounted totalForCat;
			// A missing category, or no accumulation, yields a fresh zero pair, so callers never
			// get null; a found total is the instance held in the list.
			if ( _catTotals == null || !_catTotals.TryGetValue( categoryCode, out totalForCat ) )
			{
				totalForCat = new NormalAndDiscounted();
			}

			return totalForCat;
		}

		public bool GetFirstCategoryTotal( out string catCode, out NormalAndDiscounted total )
		{
			if ( _catTotals == null || _catTotals.Count == 0 )
			{
				catCode = null;
				total = null;
				return false;
			}

			// The first entry in the sorted list's key order. Both outs are set even when the
			// method returns false for an empty key or null total.
			catCode = _catTotals.Keys[ 0 ];
			total = _catTotals.Values[ 0 ];

			return !string.IsNullOrEmpty( catCode ) && total != null;
		}

		/// <summary>
		/// Returns true if 'catCode' and 'total' were updated with the next category/total; false if 'catCode'
		/// not found or no next category.
		/// </summary>
		public bool GetNextCategoryTotal( ref string catCode, ref NormalAndDiscounted total )
		{
			if ( _catTotals == null || _catTotals.Count == 0 )
			{
				return false;
			}

			// Finds the current key and steps one place forward. With keys "A" and "B", passing
			// "A" yields "B"; passing "B" or an unknown key returns false and leaves both ref
			// values as they were.
			int idx = _catTotals.IndexOfKey( catCode );
			int nextIdx = idx + 1;
			if ( idx == -1 || nextIdx >= _catTotals.Count )
			{
				return false;
			}

			catCode = _catTotals.Keys[ nextIdx ];
			total = _catTotals.Values[ nextIdx ];

			return !string.IsNullOrEmpty( catCode ) && total != null;
		}

		public NormalAndDiscounted GetTotalForTax( int taxNum )
		{
			NormalAndDiscounted totalForTax;
			// Same fallback as categories: an unknown tax index gives a zero pair.
			if ( _taxTotals == null || !_taxTotals.TryGetValue( taxNum, out totalForTax ) )
			{
				totalForTax = new NormalAndDiscounted();
			}

			return totalForTax;
		}

		public NormalAndDiscounted GetTotalTax()
		{
			// Adds every per-tax total; gives a zero pair when no taxes were accumulated.
			var totalTax = new NormalAndDiscounted();

			if ( _taxTotals != null )
			{
				foreach ( NormalAndDiscounted totalForTax in _taxTotals.Values )
				{
					totalTax += totalForTax;
				}
			}

			return totalTax;
		}

		/// <summary>
		/// Item total plus O&amp;P plus all taxes. With item 100/90, O&amp;P 20/18 and tax 8/7.2,
		/// the result is 128/115.2 (normal/discounted).
		/// </summary>
		public NormalAndDiscounted GetTotals()
		{
			var totals = new NormalAndDiscounted();

			if ( ItemTotal != null )
			{
				totals += ItemTotal;
			}

			if ( OandPTotal != null )
			{
				totals += OandPTotal;
			}

			if ( _taxTotals != null )
			{
				totals += GetTotalTax();
			}

			return totals;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Processes summary items. Multiple entries in the summary can contain the same activity.
		/// We need to know this because we need to apply the discount to the total quantity of
		/// the item/activity.
		/// </summary>
		private void CollectInfoFromSumItem( [ NotNull ] SumItemDoc sumItem,
			DiscountedItem.DiscountTypeEnum discountType, double discountRate )
		{
			int sumItemId = sumItem.ID;

			// One transfer item is built from the summary item and shared by both passes below.
			// ProcessSummaryItem overwrites its Qty each time.
			var tempTrItem = TransferItemDoc.Create();
			tempTrItem.GetFromSum( _estData, sumItem );

			#region Remove and Replace

			// A "&" summary item is recorded as a "+" entry followed by a "-" entry, and only the
			// second is flagged as the second part. Each pass gets its own quantity and price from
			// the summary.
			if ( sumItem.Act == "&" )
			{
				bool isReplace = false;
				ProcessSummaryItem( sumItemId, tempTrItem, "+", isReplace, discountType, discountRate );

				isReplace = true;
				ProcessSummaryItem( sumItemId, tempTrItem, "-", isReplace, discountType, discountRate );

				return;
			}
			#endregion

			// Any other activity code is processed once under its own code.
			bool is2ndPartOfRemoveAndReplace = false;
			ProcessSummaryItem( sumItemId, tempTrItem, sumItem.Act, is2ndPartOfRemoveAndReplace,
				discountType, discountRate );
		}

		private void ProcessSummaryItem( int sumID, [ NotNull ] TransferItemDoc trItem, string act,
			bool is2ndPartOfRemoveAndReplace, DiscountedItem.DiscountTypeEnum discountType,
			double discountRate )
		{
			int dummy;
			double qty, extPrice;
			// Gets the quantity and extended price for this summary ID and activity; the first out
			// value is not used here.
			_estData.GetExtendedSummaryInfo( sumID, act, null, true, false, out dummy, out qty, out extPrice, trItem );
			// A zero quantity adds nothing, which also keeps the later per-unit divisions by qty
			// from running.
			if ( SysMath.IsZero( qty ) )
			{
				// unlikely
				return;
			}

			// Set before pricing because the discount step reads trItem.Qty, both to divide and to
			// decide whether to run at all.
			trItem.Qty = qty;

			// Normal and discounted extended prices start equal. The discounted one changes only
			// if a discount is actually applied.
			var itemInfo = new DiscountedItemInfo
				{
					CategoryCode = trItem.Cat,
					SelectorCode = trItem.Sel,
					ActivityCode = act,
					Description = trItem.Desc,
					Quantity = qty,
					Unit = trItem.Unit,
					Is2ndPartOfRemoveAndReplace = is2ndPartOfRemoveAndReplace,
					ExtendedPrice = new NormalAndDiscounted( extPrice, extPrice ),
				};

			// If the activity is missing, UnitPrice stays a zero pair and OandP and SalesTaxes
			// stay null; AddItem allows for both.
			TransferItemActivityDoc itemAct = trItem.FindActivity( act );
			if ( itemAct != null )
			{
				GetInfoFromItemActivity( itemInfo, itemAct, trItem, discountType, discountRate );
			}

			AddItem( itemInfo );
		}

		private void GetInfoFromItemActivity( [ NotNull ] DiscountedItemInfo itemInfo,
			[ NotNull ] TransferItemActivityDoc itemAct,
			[ NotNull ] TransferItemDoc trItem, DiscountedItem.DiscountTypeEnum discountType,
			double discountRate )
		{
			// Both halves start at the activity's unit price. GetDiscountedItemActivityInfo
			// replaces the discounted half when a discount applies.
			double unitPrice = itemAct.GetUnitPrice( true, trItem.Homeowner, trItem.CreditItem,
				_estData.QuickLookup.UnitPriceDecPlaces );

			itemInfo.UnitPrice = new NormalAndDiscounted( unitPrice, unitPrice );

			itemInfo.UnitPriceInfo = new VariationUnitPriceInfo
										 {
											 LaborBase = itemAct.LabBase,
											 LaborBurden = itemAct.LabBurden,
											 LaborMarkup = itemAct.LabMarkup,
											 ContractorSuppliedMaterial = itemAct.MatCS,
											 NonContractorSuppliedMaterial = itemAct.MatNCS,
											 Equipment = itemAct.Equipment,
											 MarketConditions = itemAct.MarketConditions,
											 HomeOwnerAdjustments = itemAct.HomeownerAdjustment
										 };

			string act = itemAct.Act;

			// Normal amounts are priced on the original transfer item. The same calculator is then
			// passed to the discount step.
			var normalExtPrData = new ExtendedPriceData();
			var epc = new ProjExtendedPriceCalculator( _estData );
			string cacheKey;
			normalExtPrData.GetFromTransferItem( epc, trItem,
				_estData.Prm.UsingTaxableDefaultsPricelist,
				act, true, true, true, true, _estData.LaborEfficienciesType, out cacheKey );

			ExtendedPriceData discExtPrData;
			// On true, discExtPrData holds the discounted add-ons and taxes read below; on false,
			// it is not read.
			bool hasDiscount = GetDiscountedItemActivityInfo( trItem, itemInfo, act,
				discountType, discountRate, epc, out discExtPrData );

			// unitPrice is reused here to hold the add-ons total, not a unit price.
			unitPrice = normalExtPrData.GetAddonsTotal();
			itemInfo.OandP = new NormalAndDiscounted( unitPrice, unitPrice );
			if ( hasDiscount )
			{
				itemInfo.OandP.Discounted = discExtPrData.GetAddonsTotal();
			}

			itemInfo.SalesTaxes = new SysSortedList< int, NormalAndDiscounted >();

			int numSalesTaxes = _estData.SalesTaxes.Count;
			// One tax entry for each sales tax on the estimate; the discounted value equals the
			// normal value unless a discount applied.
			for ( int taxNum = 0; taxNum < numSalesTaxes; ++taxNum )
			{
				unitPrice = normalExtPrData.GetTax( ExtendedPriceData.TaxType.TaxTotal, taxNum );
				var tax = new NormalAndDiscounted( unitPrice, unitPrice );
				if ( hasDiscount )
				{
					tax.Discounted = discExtPrData.GetTax( ExtendedPriceData.TaxType.TaxTotal,
						taxNum );
				}

				itemInfo.SalesTaxes.Add( taxNum, tax );
			}
		}

		private bool GetDiscountedItemActivityInfo( [ NotNull ] TransferItemDoc trItem,
			[ NotNull ] DiscountedItemInfo itemInfo, string act,
			DiscountedItem.DiscountTypeEnum discountType, double discountRate,
			[ NotNull ] ExtendedPriceCalculator epc, out ExtendedPriceData discountedExtPrData )
		{
			// Left null on every path that returns false before pricing.
			discountedExtPrData = null;

			// Guards the divisions by qty below.
			if ( SysMath.IsZero( trItem.Qty ) )
			{
				return false;
			}

			// Make a copy of the original
			TransferItemDoc discTrItem = trItem.Clone();

			// Priced on a clone so that writing discounted components and Qty = 1.0 into its
			// activity does not change the transfer item used for normal amounts.
			discountedExtPrData = new ExtendedPriceData();
			string cacheKey;
			if ( discountedExtPrData.GetFromTransferItem( epc, discTrItem,
				_estData.Prm.UsingTaxableDefaultsPricelist, act, true, true, true, true,
				_estData.LaborEfficienciesType, out cacheKey ) )
			{
				// When no discount applies, control falls to the copy of the normal unit-price
				// breakdown below, and the method returns false.
				if ( discountedExtPrData.ApplyDiscount( discountType, discountRate ) )
				{
					double qty = trItem.Qty;

					// Per-unit discounted price is the discounted base divided by quantity; a base
					// of 250 over qty 3 gives 83.333.
					itemInfo.UnitPrice.Discounted = SysMath.Round(
						discountedExtPrData.BasePrice / qty, DEC_PLACES );

					// Uses the same base as the unit price, but rounded to cents instead of
					// DEC_PLACES.
					itemInfo.ExtendedPrice.Discounted = SysMath.Round( discountedExtPrData.BasePrice, 2 );

					// Each discounted component total is divided by quantity and rounded to 3
					// places, like the unit price.
					itemInfo.DiscountedUnitPriceInfo = new VariationUnitPriceInfo
														   {
															   LaborBase = SysMath.Round(
																   discountedExtPrData.LabBase / qty, DEC_PLACES ),
															   LaborBurden = SysMath.Round(
																   discountedExtPrData.LabBurden / qty, DEC_PLACES ),
															   LaborMarkup = SysMath.Round(
																   discountedExtPrData.LabMarkup / qty, DEC_PLACES ),
															   ContractorSuppliedMaterial = SysMath.Round(
																   discountedExtPrData.MatCS / qty, DEC_PLACES ),
															   NonContractorSuppliedMaterial = SysMath.Round(
																   discountedExtPrData.MatNCS / qty, DEC_PLACES ),
															   Equipment = SysMath.Round(
																   discountedExtPrData.Equipment / qty, DEC_PLACES ),
															   MarketConditions = SysMath.Round(
																   discountedExtPrData.MarketConditions / qty, DEC_PLACES ),
															   HomeOwnerAdjustments = SysMath.Round(
																   discountedExtPrData.HomeownerAdjustment / qty,
																   DEC_PLACES )
														   };

					TransferItemActivityDoc itemAct;
					// The whole discounted component totals are written into the clone's activity
					// with quantity 1.0. Add-ons and taxes are then recalculated from the
					// discounted amounts.
					if ( discTrItem.ItemActivities.Get( act, out itemAct ) )
					{
						discTrItem.Qty = 1.0;
						itemAct.Equipment = discountedExtPrData.Equipment;
						itemAct.LabBase = discountedExtPrData.LabBase;
						itemAct.LabBurden = discountedExtPrData.LabBurden;
						itemAct.LabMarkup = discountedExtPrData.LabMarkup;
						itemAct.MatCS = discountedExtPrData.MatCS;
						itemAct.MatNCS = discountedExtPrData.MatNCS;
						itemAct.MarketConditions = discountedExtPrData.MarketConditions;
						itemAct.HomeownerAdjustment = discountedExtPrData.HomeownerAdjustment;

						// Add-ons and taxes land in discountedExtPrData, which the caller reads
						// with GetAddonsTotal and GetTax.
						discountedExtPrData.CalculateAddonsAndTaxes( itemAct,
							_estData.Prm.UsingTaxableDefaultsPricelist, 1.0, discTrItem,
							epc, true, true, out cacheKey );
					}

					// Returns true even when the activity is not found on the clone, in which case
					// add-ons and taxes are not recalculated here.
					return true;
				}

				// Without a discount, the discounted breakdown is built from the normal one.
				itemInfo.DiscountedUnitPriceInfo = new VariationUnitPriceInfo( itemInfo.UnitPriceInfo );
			}

			return false;
		}

		private void AddItem( [ NotNull ] DiscountedItemInfo item )
		{
			// Merge the item into the list of items, possibly merging with an existing item.
			int existingItemIndex = _items.IndexOf( item );
			// Merging depends on IndexOf; CompareTo compares the codes, description, unit and both
			// halves of the unit price. A merge adds only quantity and extended price to the kept
			// entry.
			if ( existingItemIndex == -1 )
			{
				_items.Add( item );
			}
			else
			{
				_items[ existingItemIndex ].Add( item );
			}

			// Totals always take the full amounts of the new item, whether it was merged or
			// appended.
			ItemTotal += item.ExtendedPrice;

			if ( item.OandP != null ) // Probably not called for credit items
			{
				OandPTotal += item.OandP;
			}

			// Sales taxes are null when the activity was not found on the transfer item.
			if ( item.SalesTaxes != null )
			foreach ( int taxNum in item.SalesTaxes.Keys )
			{
				NormalAndDiscounted taxVal;
				if ( !item.SalesTaxes.TryGetValue( taxNum, out taxVal ) )
				{
					continue;
				}

				// The first value for a tax index is stored as given. Later values replace it with
				// a new summed pair.
				if ( _taxTotals.ContainsKey( taxNum ) )
				{
					_taxTotals[ taxNum ] += taxVal;
				}
				else
				{
					_taxTotals.Add( taxNum, taxVal );
				}
			}


			// Category totals use extended price only.
			if ( _catTotals.ContainsKey( item.CategoryCode ) )
			{
				_catTotals[ item.CategoryCode ] += item.ExtendedPrice;
			}
			else
			{
				_catTotals.Add( item.CategoryCode, item.ExtendedPrice );
			}
		}

		#endregion
	}

	#region Public classes

	/// <summary>
	/// One row of discounted-item output. CompareTo decides order and which rows count as the same
	/// item.
	/// </summary>
	public class DiscountedItemInfo : IComparable
	{
		#region Properties - Public

		public string CategoryCode
		{
			get;
			set;
		}

		public string SelectorCode
		{
			get;
			set;
		}

		public string ActivityCode
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public string Unit
		{
			get;
			set;
		}

		public double Quantity
		{
			get;
			set;
		}

		public bool Is2ndPartOfRemoveAndReplace
		{
			get;
			set;
		}

		public NormalAndDiscounted UnitPrice
		{
			get;
			set;
		}

		public NormalAndDiscounted ExtendedPrice
		{
			get;
			set;
		}

		public NormalAndDiscounted OandP
		{
			get;
			set;
		}

		public SysSortedList< int, NormalAndDiscounted > SalesTaxes
		{
			get;
			set;
		}

		#endregion

		#region Constructor

		public DiscountedItemInfo()
		{
			// These start as zero pairs so that += and setting Discounted work without null
			// checks; OandP and SalesTaxes start null.
			UnitPrice = new NormalAndDiscounted();
			ExtendedPrice = new NormalAndDiscounted();
		}

		#endregion

		#region Properties - Private backing store

		/// <summary>
		/// Created lazily by the getters below.
		/// </summary>
		private VariationUnitPriceInfo _unitPriceInfo;
		private VariationUnitPriceInfo _discountedUnitPriceInfo;

		#endregion

		#region Properties - Can't be null

		[ NotNull ]
		public VariationUnitPriceInfo UnitPriceInfo
		{
			get
			{
				// Because of this lazy creation, the getter never returns null, even after null is
				// assigned.
				if ( _unitPriceInfo == null )
				{
					_unitPriceInfo = new VariationUnitPriceInfo();
				}

				return _unitPriceInfo;
			}
			set
			{
				_unitPriceInfo = value;
			}
		}

		[ NotNull ]
		public VariationUnitPriceInfo DiscountedUnitPriceInfo
		{
			get
			{
				if ( _discountedUnitPriceInfo == null )
				{
					_discountedUnitPriceInfo = new VariationUnitPriceInfo();
				}

				return _discountedUnitPriceInfo;
			}
			set
			{
				_discountedUnitPriceInfo = value;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Only quantity and extended price accumulate; the unit price, O&amp;P, taxes and
		/// breakdowns keep this instance's values.
		/// </summary>
		public void Add( [ NotNull ] DiscountedItemInfo itemInfo )
		{
			Quantity += itemInfo.Quantity;
			ExtendedPrice += itemInfo.ExtendedPrice;
		}

		public int CompareTo( object obj )
		{
			// Anything that is not a DiscountedItemInfo, including null, sorts before this item.
			var other = obj as DiscountedItemInfo;
			if ( other == null )
			{
				return 1;
			}

			// Ordinal comparisons, in order: category, selector, activity, description, then unit.
			int compare = string.CompareOrdinal( CategoryCode, other.CategoryCode );
			if ( compare != 0 )
			{
				return compare;
			}

			compare = string.CompareOrdinal( SelectorCode, other.SelectorCode );
			if ( compare != 0 )
			{
				return compare;
			}

			compare = string.CompareOrdinal( ActivityCode, other.ActivityCode );
			if ( compare != 0 )
			{
				return compare;
			}

			compare = string.CompareOrdinal( Description, other.Description );
			if ( compare != 0 )
			{
				return compare;
			}

			compare = string.CompareOrdinal( Unit, other.Unit );
			if ( compare != 0 )
			{
				return compare;
			}

			// Ties on all text fields are broken by the normal unit price, then the discounted
			// one.
			compare = SysMath.CompareDoubles( UnitPrice.Normal, other.UnitPrice.Normal );
			if ( compare != 0 )
			{
				return compare;
			}

			compare = SysMath.CompareDoubles( UnitPrice.Discounted, other.UnitPrice.Discounted );
			if ( compare != 0 )
			{
				return compare;
			}

			return 0;
		}

		#endregion
	}

	/// <summary>
	/// Pairs an amount before and after discount so the two can be summed together.
	/// </summary>
	public class NormalAndDiscounted
	{
		#region Properties

		/// <summary>
		/// Normal (non-discounted) amount.
		/// </summary>
		public double Normal
		{
			get;
			set;
		}

		/// <summary>
		/// Discounted amount.
		/// </summary>
		public double Discounted
		{
			get;
			set;
		}

		#endregion

		#region Constructors and Combining

		public NormalAndDiscounted()
		{
		}

		public NormalAndDiscounted( double normalAmt, double discountedAmt )
		{
			Normal = normalAmt;
			Discounted = discountedAmt;
		}

		public double Discount
		{
			get
			{
				// For example, 100 normal and 85 discounted gives 15.
				return Normal - Discounted;
			}
		}

		/// <summary>
		/// Rounds each half before subtracting so the result agrees with the rounded figures shown.
		/// At 2 places, 10.006 and 5.004 give 10.01 - 5.00 = 5.01, while the unrounded 5.002 would
		/// round to 5.00.
		/// </summary>
		public double GetDiscountRounded( int numDecPlaces )
		{
			double roundedNormal = SysMath.Round( Normal, numDecPlaces );
			double roundedDiscounted = SysMath.Round( Discounted, numDecPlaces );
			return SysMath.Round( roundedNormal - roundedDiscounted, numDecPlaces );
		}

		public static NormalAndDiscounted operator +( [ NotNull ] NormalAndDiscounted a,
			[ NotNull ] NormalAndDiscounted b )
		{
			// Returns a new pair and leaves both operands unchanged. Both must be non-null, which
			// is why totals are created before anything is added to them.
			return new NormalAndDiscounted( a.Normal + b.Normal, a.Discounted + b.Discounted );
		}

		#endregion
	}

	#endregion

	/// <summary>
	/// Writes flood removal-protection amounts into the claim's final report and computes how far
	/// each coverage's adjusted ACV exceeds its policy limit.
	/// </summary>
	public class FinalReportAmounts
	{
		#region Fields

		private readonly EstData _estData;

		#endregion

		#region Properties

		/// <summary>
		/// All three excess values are reset to zero on each Accumulate.
		/// </summary>
		public double StructExcess
		{
			get; private set;
		}

		public double OtherStructExcess
		{
			get; private set;
		}

		public double ContentsExcess
		{
			get; private set;
		}

		#endregion

		#region Constructors

		public FinalReportAmounts( [ NotNull ] EstData estData )
		{
			_estData = estData;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The optional loss-recap update runs first so that LossRecapData is current. Removal must
		/// run before excess, because GetAdjustedAcv reads the Removal fields set there.
		/// </summary>
		public void Accumulate( bool updateLossRecap )
		{
			if ( updateLossRecap )
			{
				ProjAmounts projAmounts;
				ProjAccumUtils.CalculateProjAmounts( _estData, ProjAmountsIgnore.IgnoreCatTimeAndMaterial, out projAmounts );
				projAmounts.UpdateLossRecap( true );
			}

			AccumulateRemovalProtection();
			AccumulateExcess();
		}

		#endregion

		#region Private Methods

		private void AccumulateRemovalProtection()
		{
			// Only the flood case touches the Removal fields; otherwise they keep whatever values
			// they already had.
			if ( _estData.Info.IsFemaFlood )
			{
				_estData.ClaimInfo.FinalRpt.BldgMain.Removal = 0;
				_estData.ClaimInfo.FinalRpt.BldgUnit.Removal = 0;
				_estData.ClaimInfo.FinalRpt.CntsMain.Removal = 0;

				CoveragesDoc estDataCoverages = _estData.Adm.CoverageLossInfo.Coverages;
				CoverageDoc coverage;
				if ( estDataCoverages.GetFirst( true, out coverage ) )
				{
					do
					{
						// In a do-while, continue jumps to the while condition, so skipped
						// coverages still advance the loop.
						if ( !coverage.IsRemovalProtection )
						{
							continue;
						}

						switch ( coverage.Type )
						{
							case CovBaseType.Structural:
								_estData.ClaimInfo.FinalRpt.BldgMain.Removal +=
									coverage.LossRecapData.ACVLoss - coverage.LossRecapData.OverLimits;
								break;

							case CovBaseType.OtherStructures:
								break; // do nothing

							case CovBaseType.Contents:
								// Each removal-protection contents coverage adds its ACV loss less
								// the amount over limits.
								_estData.ClaimInfo.FinalRpt.CntsMain.Removal +=
									coverage.LossRecapData.ACVLoss - coverage.LossRecapData.OverLimits;
								break;
						}
					}
					while ( estDataCoverages.GetNext( true, ref coverage ) );
				}
			}
		}

		private void AccumulateExcess()
		{
			StructExcess = 0;
			OtherStructExcess = 0;
			ContentsExcess = 0;

			CoveragesDoc estDataCoverages = _estData.Adm.CoverageLossInfo.Coverages;

			// These things don't matter unless we're applying limits
			if ( !estDataCoverages.ApplyLimits )
			{
				return;
			}

			CoverageDoc structCov = estDataCoverages.GetFirstStructural();
			CoverageDoc otherstructCov = estDataCoverages.GetFirstOtherStructures();
			CoverageDoc contentsCov = estDataCoverages.GetFirstContents();

			if ( _estData.Info.IsFemaFlood )
			{
				// Flood excess uses the loss data formula, not the policy limits.
				if ( structCov != null )
				{
					StructExcess += GetExcessFromLossData( structCov.LossRecapData );
				}

				if ( otherstructCov != null )
				{
					OtherStructExcess += GetExcessFromLossData( otherstructCov.LossRecapData );
				}

				if ( contentsCov != null )
				{
					ContentsExcess += GetExcessFromLossData( contentsCov.LossRecapData );
				}
			}
			else
			{
				// done1 and done2 record that other structures and contents were already handled
				// from a shared structural limit, so they are not checked again against their own
				// limits.
				var done1 = false;
				var done2 = false;

				if ( structCov != null )
				{
					// Structural and Sharing Limits
					double policyLimit = _estData.GetPolicyLimit( structCov );
					// A zero structural limit skips this block, leaving the other coverages to be
					// handled by their own blocks.
					if ( !SysMath.IsZero( policyLimit ) )
					{
						double adjustedAcv = GetAdjustedAcv( structCov, FinalRptCovType.BuildingMain );
						StructExcess = GetExcess( policyLimit, adjustedAcv );

						// Limit left for sharing coverages. For example, a limit of 100000 against
						// 80000 adjusted ACV gives zero excess and leaves 20000. If other
						// structures then have 30000, their excess is 10000 and contents get a
						// limit of 0.
						policyLimit = SysMath.AtLeastZero( policyLimit - adjustedAcv );
						SharedPolicyLimitCovList coveragesSharingPolicyLimit;
						if ( GetCovsSharingPolicyLimit( structCov, out coveragesSharingPolicyLimit ) &&
							coveragesSharingPolicyLimit != null )
						{
							if ( otherstructCov != null &&
								coveragesSharingPolicyLimit.Contains( otherstructCov.ID ) )
							{
								adjustedAcv = GetAdjustedAcv( otherstructCov, FinalRptCovType.BuildingUnit );
								OtherStructExcess = GetExcess( policyLimit, adjustedAcv );
								done1 = true;

								policyLimit = SysMath.AtLeastZero( policyLimit - adjustedAcv );
							}

							if ( contentsCov != null && coveragesSharingPolicyLimit.Contains( contentsCov.ID ) )
							{
								adjustedAcv = GetAdjustedAcv( contentsCov, FinalRptCovType.ContentsMain );
								ContentsExcess = GetExcess( policyLimit, adjustedAcv );
								done2 = true;
							}
						}
					}
				}

				// Other structures use their own limit unless a shared structural limit already
				// covered them, and may in turn share what remains with contents.
				if ( !done1 && otherstructCov != null )
				{
					// Other Structures and Sharing Limits
					double policyLimit = _estData.GetPolicyLimit( otherstructCov );
					if ( !SysMath.IsZero( policyLimit ) )
					{
						double adjustedAcv = GetAdjustedAcv( otherstructCov, FinalRptCovType.BuildingUnit );
						OtherStructExcess = GetExcess( policyLimit, adjustedAcv );

						policyLimit = SysMath.AtLeastZero( policyLimit - adjustedAcv );
						SharedPolicyLimitCovList coveragesSharingPolicyLimit;
						if ( GetCovsSharingPolicyLimit( otherstructCov, out coveragesSharingPolicyLimit ) &&
							coveragesSharingPolicyLimit != null )
						{
							if ( contentsCov != null &&
								coveragesSharingPolicyLimit.Contains( contentsCov.ID ) )
							{
								adjustedAcv = GetAdjustedAcv( contentsCov, FinalRptCovType.ContentsMain );
								ContentsExcess = GetExcess( policyLimit, adjustedAcv );
								done2 = true;
							}
						}
					}
				}

				// Contents use their own limit only if no earlier shared limit covered them.
				if ( !done2 && contentsCov != null )
				{
					// Contents
					double policyLimit = _estData.GetPolicyLimit( contentsCov );
					if ( !SysMath.IsZero( policyLimit ) )
					{
						double adjustedAcv = GetAdjustedAcv( contentsCov, FinalRptCovType.ContentsMain );
						ContentsExcess = GetExcess( policyLimit, adjustedAcv );
					}
				}
			}
		}

		private bool GetCovsSharingPolicyLimit( [ CanBeNull ] CoverageDoc cov,
			[ CanBeNull ] out SharedPolicyLimitCovList sharedPolicyLimitCovList )
		{
			// True only when at least one coverage shares the limit; a null coverage gives false
			// and a null list.
			sharedPolicyLimitCovList = cov == null ? null : _estData.GetCovsSharingPolicyLimitWith( cov );
			return sharedPolicyLimitCovList != null && sharedPolicyLimitCovList.Count > 0;
		}

		[ MethodCertified ]
		private static double GetExcess( double policyLimit, double adjustedAcv )
		{
			// Clamped at zero: an adjusted ACV of 120 against a limit of 100 gives 20, while 90
			// gives 0.
			double excess = adjustedAcv - policyLimit;
			return SysMath.IsNegative( excess ) ? 0 : excess;
		}

		[ MethodCertified ]
		private double GetAdjustedAcv( [ CanBeNull ] CoverageDoc coverage, FinalRptCovType covType )
		{
			// ACV loss plus removal, less salvage and deductible; for example, 1000 + 200 - 50 -
			// 100 = 1050. A null coverage gives 0.
			return coverage == null ? 0 : coverage.LossRecapData.ACVLoss + GetRemoval( covType ) -
				coverage.LossRecapData.Salvage - coverage.LossRecapData.DeductApplied;
		}

		private static double GetExcessFromLossData( [ NotNull ] Ixrerio.Data.ClaimDoc.LossDataDoc doc )
		{
			// Flood excess is whatever ACV loss remains after the deductible, salvage and the ACV
			// claim.
			return doc.ACVLoss - doc.DeductApplied - doc.Salvage - doc.ACVClaim;
		}

		private double GetRemoval( FinalRptCovType covType )
		{
			// Maps a final-report coverage type to its Removal field; any other type gives 0.
			switch ( covType )
			{
				case FinalRptCovType.BuildingMain:
					return _estData.ClaimInfo.FinalRpt.BldgMain.Removal;

				case FinalRptCovType.BuildingUnit:
					return _estData.ClaimInfo.FinalRpt.BldgUnit.Removal;

				case FinalRptCovType.ContentsMain:
					return _estData.ClaimInfo.FinalRpt.CntsMain.Removal;

				case FinalRptCovType.ContentsUnit:
					return _estData.ClaimInfo.FinalRpt.CntsUnit.Removal;

				default:
					return 0;
			}
		}

		#endregion
	}
}
