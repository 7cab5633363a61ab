/*
 * Compares an estimate's items, base service charges (BSCs) and labor minimums against a price
 * list, and totals the differences by variation type. Accumulate can take a ProjAmounts, whose
 * filter then decides which items count and whose labor minimum helper is reused.
 * AccumulateProcess resets every list and total, locks and loads the checkpoint price list, then
 * walks the summary items and afterwards the labor minimums. Each summary item is matched to a
 * price list, MIL, custom or component counterpart and turned into one or two VariationUsageItem
 * rows. Rows are merged into Items and, when they differ, added to one of four VariationTotals
 * that are finally summed into a combined set. The Get methods and subtotal properties only read
 * these results, so Accumulate has to run before them.
 */
using System;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using System.Collections.Generic;
using Ixrerio.Data.PLDoc;
using ComponentDoc = Ixrerio.Data.PLDoc.ComponentDoc;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// An instance holds the results of its latest Accumulate run only; the five totals fields stay
    /// null until then, so the Get methods and EstimateSubtotal need Accumulate to have run.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = false)]
    public class VariationAmounts
    {
        #region Variables

        /// <summary>
        /// Source of the summary items, price list key, tables, lookups, notes and labor minimum
        /// data; set once in the constructor.
        /// </summary>
        private readonly EstData _estData;
        private ProjAmounts _projAmounts;
        private PriceList _priceList;
        /// <summary>
        /// True when the effective labor cost model is anything other than BSC; AddToUsageContainer
        /// then skips base service charges for every item.
        /// </summary>
        private readonly bool _skipBscs;

        /// <summary>
        /// Filled on first use by the LaborMinimumVirtualizor property; AccumulateProcess does not
        /// reset it.
        /// </summary>
        private LaborMinimumVirtualizor _labMinVirtualizor;

        /// <summary>
        /// One VariationTotals per variation type; AccumulateProcess replaces all five on every
        /// run, and the combined one is computed as the sum of the other four after collection.
        /// </summary>
        [NotNull]
        private VariationTotals _basicTotals;
        [NotNull]
        private VariationTotals _nfcpTotals;
        [NotNull]
        private VariationTotals _notInPlTotals;
        [NotNull]
        private VariationTotals _itemZeroInPlTotals;
        [NotNull]
        private VariationTotals _combinedTotals;

        #endregion // Variables

        #region Constructor
        /// <summary>
        /// Only stores the estimate and reads its labor cost model; nothing is collected until
        /// Accumulate is called.
        /// </summary>
        public VariationAmounts(EstData estData)
        {
            _estData = estData;
            _skipBscs = !(_estData.GetEffectiveLaborCostModel() == LCMChoice.BSC);
        }
        #endregion // Constructor

        #region Properties

        private SysSortedList<VariationUsageItem> _items;
        /// <summary>
        /// Usage rows from the last run; rows that compare equal are merged by AddItem rather than
        /// added twice.
        /// </summary>
        public SysSortedList<VariationUsageItem> Items 
        {
            get
            {
                // Created empty when read before any Accumulate call; AccumulateProcess swaps in a
                // new list on each run.
                return _items ?? (_items = new SysSortedList<VariationUsageItem>());
            }
        }

        private SysSortedList<VariationBSCItem> _bscItems;
        /// <summary>
        /// Distinct base service charges found on labor components; a code already in the list is
        /// skipped.
        /// </summary>
        public SysSortedList<VariationBSCItem> BaseServiceCharges
        {
            get
            {
                return _bscItems ?? (_bscItems = new SysSortedList<VariationBSCItem>());
            }
        }

        private SysSortedList<string, VariationLaborMin> _labMins;
        /// <summary>
        /// Labor minimum rows keyed by code plus referenced minimum ID, so the same minimum applied
        /// to several items gets one row per reference.
        /// </summary>
        [NotNull]
        public SysSortedList<string, VariationLaborMin> LaborMinimums
        {
            get
            {
                return _labMins ?? ( _labMins = new SysSortedList<string, VariationLaborMin>() );
            }
        }

        /// <summary>
        /// Uses the helper owned by ProjAmounts when one was passed before first access; otherwise
        /// it builds one from the estimate. The choice is made once and then kept.
        /// </summary>
        [NotNull]
        private LaborMinimumVirtualizor LaborMinimumVirtualizor
        {
            get
            {
                return _labMinVirtualizor ?? ( _labMinVirtualizor = _projAmounts != null ? _projAmounts.LaborMinimumVirtualizor : new LaborMinimumVirtualizor( _estData ) );
            }
        }

        /// <summary>
        /// Sum of all Variations
        /// </summary>
        public double PriceListItemTotal
        {
            // Built in AddItem from each added row's price list extended price minus its price
            // list upgraded part; merged rows contribute as well.
            get;
            private set;
        }

        /// <summary>
        /// Sum of all BSCs from the Price List.
        /// (Rule 12.70)
        /// </summary>
        public double PriceListBSCTotal
        {
            // Grows in AddBSCItem only for base service charges whose code was not already listed.
            get;
            private set;
        }

        /// <summary>
        /// Sum of all Labor Minimums.
        /// </summary>
        public double PriceListLaborMinimumTotal
        {
            // Grows once per accepted labor minimum occurrence found in the price list, by that
            // row's price list adjusted amount.
            get;
            private set;
        }


        /// <summary>
        /// Sum of all PL/MIL items + BSCs + LMs on the estimate. 
        /// The item total will be the PL extended value, so not affected by Upgrades.
        /// </summary>
        [MethodCertified( Review =  MethodReview.ContainsMonetaryCalculation )]
        public double PriceListSubtotal
        {
            get
            {
                // Example: items 1000, BSCs 50 and labor minimums 75 give 1125.
                return PriceListItemTotal + PriceListBSCTotal + PriceListLaborMinimumTotal;
            }
        }

        /// <summary>
        /// Total labor and materials for all items on the estimate. 
        /// INCLUDING this usNFCP.
        /// </summary>
        [MethodCertified( Review =  MethodReview.ContainsMonetaryCalculation )]
        public double EstimateSubtotal
        {
            get
            {
                // Adds the combined upgrade-corrected variation to the price list subtotal. It
                // reads _combinedTotals, so it is only valid after Accumulate.
                return GetVariationTotal( null ) + PriceListSubtotal;
            }
        }

        /// <summary>
        /// Represents the number of BSCs in this usage that have a qty and or price different than in the price list.  
        /// </summary>
        public int NumberOfBSCDifferences
        {
            // Counted in AddBSCItem when a newly listed charge differs from its price list values
            // in quantity or unit price.
            get;
            private set;
        }

        #endregion // Properties

        #region Accumulate Methods

        public void Accumulate()
        {
            // Without a prior ProjAmounts no filter applies, so every summary item and every
            // active labor minimum is included.
            AccumulateProcess();
        }

        public void Accumulate(ProjAmounts projAmounts)
        {
            // The ProjAmounts stays stored, so a later parameterless Accumulate still filters
            // through it.
            _projAmounts = projAmounts;
            AccumulateProcess();
        }

        #endregion // Accumulate Methods

        #region Get Methods

        /// <summary>
        /// Get the number of variations with the passed variationType, or the total of all variations if null is passed.
        /// </summary>
        public int GetNumberOfVariations(VariationTypeEnum? variationType)
        {
            // A null type selects the combined totals, which are the sum of the four per-type
            // totals.
            if(null == variationType)
                return _combinedTotals.VariationCount;
            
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
            
            // Reached only for an enum value outside the four handled types.
            return 0;
        }

        /// <summary>
        /// Get the number of labor minimum variations with the passed variationType, or the total of all labor minimum variations if null is passed.
        /// </summary>
        public int GetNumberOfLaborMinimumVariations(VariationTypeEnum? variationType)
        {
            // Labor minimum rows are counted apart from usage rows; AddLaborMinimumToTotals never
            // touches VariationCount.
            if(null == variationType)
                return _combinedTotals.LaborMinimumVariationCount;
            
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
        /// Gets the total variance (without upgrades) of all items in the passed variationType, or the total of all items if null is passed.
        /// </summary>
        public double GetRawVariationTotal(VariationTypeEnum? variationType)
        {
            // Raw totals also hold base service charge differences, which AddBSCItem adds to the
            // Basic totals only.
            if(null == variationType)
                return _combinedTotals.RawVariationTotal;
            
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
        /// Gets the total variance for all upgraded items in the passed variationType, or the total of all upgraded items if null is passed.
        /// </summary>
        public double GetUpgradedItemVariationTotal(VariationTypeEnum? variationType)
        {
            // Sum of the UpgradedItemDeviation of every differing row, as added in
            // AddItemToTotals.
            if(null == variationType)
                return _combinedTotals.UpgradedItemVariation;
            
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
        /// Get the total of all upgraded-corrected variances in the usage
        /// </summary>
        public double GetVariationTotal(VariationTypeEnum? variationType)
        {
            // EstimateSubtotal relies on the null case of this method.
            if(null == variationType)
                return _combinedTotals.VariationTotal;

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
        /// For debugging only
        /// </summary>
        public string DumpValues()
        {
            // Writes one block of labeled lines per usage row, each block followed by blank lines,
            // in the order of Items.
            StringBuilder tempInfo = new StringBuilder();
            foreach (VariationUsageItem item in Items)
            {
                tempInfo.AppendLine("Cat: " + item.CategoryCode);
                tempInfo.AppendLine("Sel: " + item.SelectorCode);
                tempInfo.AppendLine("Desc: " + item.Description);
                tempInfo.AppendLine("PL Desc: " + item.PriceListDescription);
                tempInfo.AppendLine("Act: " + item.ActivityCode);
                tempInfo.AppendLine("Quantity: " + item.Quantity);
                tempInfo.AppendLine("Unit: " + item.Unit);
                tempInfo.AppendLine("PL Unit: " + item.PriceListUnit);
                tempInfo.AppendLine("Unit Price: " + item.UnitPrice);
                tempInfo.AppendLine("PL Unit Price: " + item.PriceListUnitPrice);
                tempInfo.AppendLine("Extended Price: " + item.ExtendedPrice);
                tempInfo.AppendLine("PL Extended Price: " + item.PriceListExtendedPrice);
                tempInfo.AppendLine("Upgraded Extended Price: " + item.UpgradedItemExtendedPrice);
                tempInfo.AppendLine("PL Upgraded Extended Price: " + item.PriceListUpgradedItemExtendedPrice);
                tempInfo.AppendLine("Upgraded Item Deviation: " + item.UpgradedItemDeviation);
                tempInfo.AppendLine("Variation Type: " + item.VariationType);
                tempInfo.AppendLine("Exists in PL: " + item.ExistsInPriceList);
                tempInfo.AppendLine("2nd Part of R&R: " + item.Is2ndPartOfRemoveAndReplace);
                tempInfo.AppendLine("Is MIL: " + item.IsMIL);
                tempInfo.AppendLine("PL Rounding Issue: " + item.PLRoundingIssue());
                tempInfo.AppendLine("Xpert Created: " + item.XpertCreated);
                tempInfo.AppendLine("\n");
            }
            return tempInfo.ToString();
        }

        #endregion // Get Methods

        #region Private Methods

        /// <summary>
        /// Resets all state and loads the price list named by the estimate's checkpoint key. It
        /// then collects everything and sums the four per-type totals, with the price list table
        /// locked for the whole collection.
        /// </summary>
        private void AccumulateProcess()
        {
            // Lists and totals are replaced on every run, so calling Accumulate twice does not
            // double counts. The PriceList*Total properties and the BSC difference count are
            // reset here as well.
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

            // With an empty key or no price list table, _priceList is set to null and the lookups
            // that test for it are skipped.
            var plkey = _estData.Prm.CheckPointPriceList;
            IPriceList plTable = null;
            if( plkey.Length > 0 && _estData.Xm8Tables != null && _estData.Xm8Tables.PriceList != null )
            {
                plTable = _estData.Xm8Tables.PriceList;

                string[] lockInfo;
                PLDoc plDoc;
                string baseName;
                // SelectDoc is only tried after the shared lock succeeds.
                if( plTable.Lock( plkey, LockTypeEnum.Shared, null, out lockInfo )
                 && plTable.SelectDoc( plkey, out plDoc, out baseName ) )
                    _priceList = new PriceList( plDoc );
            }
            else
            {
                _priceList = null;
            }

            try
            {
                CollectUsageInfo();

                // Summed only after collection, because AddItem, AddBSCItem and the labor minimum
                // code write into the four per-type totals while the run is in progress.
                _combinedTotals = _basicTotals + _nfcpTotals + _notInPlTotals + _itemZeroInPlTotals;
            }
            finally
            {
                // Runs even when collection throws, so the lock taken above is released.
                if( plTable != null )
                    plTable.Unlock( plkey );
            }
        }

        private void CollectUsageInfo()
        {
            // The do-while starts only when GetFirst finds an item, so an empty summary yields no
            // usage rows.
            var sumDoc = _estData.SumItems;
            SumItemDoc sumItem;
            if ( sumDoc.GetFirst( out sumItem ) )
            do
            {
                CollectUsageInfoFromSum( sumItem );
            } while ( sumDoc.GetNext( ref sumItem ) );

            // Labor minimums are collected after all items and feed the same per-type totals and
            // price list subtotal.
            CollectLaborMinimumsInfo();
        }

        private void CollectUsageInfoFromSum( [NotNull] SumItemDoc sumItem, bool xpertItem = false )
        {
            var sumId = sumItem.ID;
            TransferItemDoc usageItem = TransferItemDoc.Create();
            // The usage side is built from the summary item; the counterpart built below is
            // compared against it.
            usageItem.GetFromSum( _estData, sumItem );

            bool ea = false;
            bool eaSub = false;
            bool ea2;
            // Items outside the filter are dropped entirely. ea and eaSub report whether the
            // replacement and removal halves of a pair are excluded, and both stay false without a
            // ProjAmounts.
            if ( _projAmounts != null && !_projAmounts.IsItemInFilter( usageItem, out ea, out eaSub, out ea2 ) )
                return;

            // plItem becomes the price list counterpart. Which branch fills it depends on where
            // the usage item came from, and plItemFound stays false when the chosen lookup fails.
            var plItem = TransferItemDoc.Create();
            bool plItemFound = false;
            IXm8State xm8State = _estData.Xm8State;
            if ( usageItem.IsFromMIL )
            {
                // MIL items are compared against the MIL entry found through the usage item's
                // search result.
                if ( plItem.GetFromMIL( xm8State, _estData, 0, usageItem.SearchResultItem ) == ErrorStatus.Success )
                    plItemFound = true;
            }
            else if ( usageItem.CustomItemID > 0 )
            {
                var csuTrItem = TransferItemDoc.Create();
                if ( csuTrItem.GetFromCustomItem( xm8State, _estData, _priceList, 0, usageItem.Cat,
                    usageItem.Sel, usageItem.Act, usageItem.CustomItemID ) == ErrorStatus.Success )
                {
                    plItemFound = true;
                    // The counterpart starts as a copy of the usage item, and only its '+' unit
                    // price is replaced, only when the two prices differ. Example: usage price
                    // 12.50 against custom price 12.00 leaves a counterpart at 12.00, so the row
                    // shows a variation.
                    plItem = usageItem.Clone();
                    int dec = _estData.QuickLookup.UnitPriceDecPlaces;

                    // Both prices are taken for the '+' activity at the estimate's unit price
                    // decimal places before being compared.
                    var csuPrice = csuTrItem.GetUnitPrice( "+", dec );
                    var eqPrice = usageItem.GetUnitPrice( "+", dec );

                    TransferItemActivityDoc plAct;
                    if ( SysMath.CompareDoubles( csuPrice, eqPrice ) != 0 && plItem.ItemActivities.Get( "+", out plAct ) )
                        plAct.SetUnitPrice( csuPrice, plItem.Homeowner, dec );
                }
            }
            else if ( usageItem.FromComponent )
            {
                try
                {
                    ComponentDoc compDoc;
                    // The component is read from the first assembly of the first activity; any
                    // exception in this lookup is logged and the item is treated as not found.
                    var transferComponentDoc = usageItem.ItemActivities[0].ItemAssemblies[0].Component;

                    if ( _priceList.GetComponent( transferComponentDoc.Div, transferComponentDoc.Code, out compDoc )
                        && plItem.GetFromComponent( xm8State, _estData, _priceList, 0, compDoc,
                        ItemFlags.PLItem, _estData.IsTAM ) == ErrorStatus.Success )
                    {
                        plItemFound = true;
                    }
                }
                catch( Exception x)
                {
                    Log.LogException( x );
                }
            }
            else
            {
                // Default case: look up the summary item's category, selector and activity in the
                // price list as used in the estimate.
                if ( _priceList != null && plItem.GetFromPLAsUsedInEstimate( xm8State, _estData,
                    _priceList, 0, sumItem.Cat, sumItem.Sel, sumItem.Act, ItemFlags.PLItem ) == ErrorStatus.Success )
                    plItemFound = true;
            }

            // Credit status and homeowner repair are carried over from the usage side, so both
            // sides are priced under the same settings.
            plItem.CreditItem = sumItem.IsCredit;

            if ( plItem.Homeowner != usageItem.Homeowner )
                plItem.SetRepairedByHomeowner( xm8State, _estData,
                    usageItem.Homeowner, true );

            // if the activity code is the pair activity code ('&'), then we need to see if
            // we have to accumulate data for one activity or two.
            if ( sumItem.Act == "&" )
            {
                // Example: if the '+' row matches the price list, didRAccum is true and the '-'
                // row is not marked as the second part of a remove and replace; if it differs, the
                // '-' row is marked. When the '+' half is filtered out, didRAccum stays true.
                bool didRAccum = true;
                // check to see if the replacement activity should be filtered
                if ( !ea )
                    didRAccum = AddToUsageContainer( plItemFound, sumId, usageItem, plItem, "+", xpertItem, false );
                // check to see if the removal activity should be filtered
                if ( !eaSub )
                    AddToUsageContainer( plItemFound, sumId, usageItem, plItem, "-", xpertItem, !didRAccum );
            }
            else
            {
                // Any other activity code gives exactly one usage row.
                AddToUsageContainer( plItemFound, sumId, usageItem, plItem, sumItem.Act, xpertItem, false );
            }
        }

        /// <summary>
        /// Adds a unique usage items (activity) to the arUsage container.
        /// </summary>
        /// <param name="plItemFound">indicates whether the plTrItem was found or not.</param>
        /// <param name="sumID">sumID of the usage item.</param>
        /// <param name="trItem">The usage transferItemDoc.</param>
        /// <param name="plTrItem">The PL transferItemDoc.</param>
        /// <param name="act">the activity code.</param>
        /// <param name="xpertItem">Whether the item was created by Xpert.</param>
        private bool AddToUsageContainer( bool plItemFound, int sumID, [NotNull] TransferItemDoc trItem,
            TransferItemDoc plTrItem, string act, bool xpertItem, bool is2ndPartOfRR )
        {
            int count;
            double qty, extPrice, upgradedItemExtPrice;
            // Usage count, quantity, extended price and upgrade part come from the estimate
            // summary for this activity.
            GetExtPriceInfo( trItem, act, sumID, out count, out qty, out extPrice, out upgradedItemExtPrice );

            double uprice = trItem.GetUnitPrice( act, _estData.QuickLookup.UnitPriceDecPlaces );

            // if supplied with the PL transferItem, may be null
            double plUprice = 0.0;
            double plExtPrice = 0.0;
            double plUpgradedExtPrice = 0.0;
            // Without a counterpart the price list prices stay 0, so the whole extended price
            // appears as raw variation.
            if ( plItemFound )
            {
                // The counterpart's count and quantity are read but not stored; only its prices go
                // into the row.
                plUprice = plTrItem.GetUnitPrice( act, _estData.QuickLookup.UnitPriceDecPlaces );
                int plCount;
                double plQty;
                GetExtPriceInfo( plTrItem, act, sumID, out plCount, out plQty, out plExtPrice, out plUpgradedExtPrice );
            }

            // ExistsInPriceList is set here because PopulateUsageItem branches on it.
            VariationUsageItem item = new VariationUsageItem
            {
                CategoryCode = trItem.Cat,
                SelectorCode = trItem.Sel,
                ActivityCode = act,
                Description = trItem.Desc,
                Unit = trItem.Unit,
                UnitPrice = uprice,
                ExtendedPrice = extPrice,
                UpgradedItemExtendedPrice = upgradedItemExtPrice,
                PriceListUnitPrice = plUprice,
                PriceListExtendedPrice = plExtPrice,
                PriceListUpgradedItemExtendedPrice = plUpgradedExtPrice,
                Count = count,
                Quantity = qty,
                IsMIL = trItem.IsFromMIL,
                XpertCreated = xpertItem,
                Is2ndPartOfRemoveAndReplace = is2ndPartOfRR,
                ExistsInPriceList = plItemFound
            };

            // Null when the usage item has no activity with this code. In that case no unit price
            // breakdown is stored, the row cannot match the price list, and no BSCs are added.
            TransferItemActivityDoc itemAct = trItem.FindActivity(item.ActivityCode);

            PopulateUsageItem(item, itemAct, trItem, plTrItem, sumID);

            // Added before the BSC check, so the row is recorded even when its charges are
            // skipped.
            AddItem(item);

            // BSCs are skipped for a non-BSC labor model, new construction efficiencies, items
            // with a price note, items flagged not to apply BSC, credit items, rows without an
            // activity and zero quantity.
            bool skipBsc = _skipBscs 
            || _estData.LaborEfficienciesType == LaborEfficienciesType.NewConstruction
            || trItem.PriceNote.Length > 0
            || trItem.DontApplyBSC 
            || trItem.CreditItem 
            || null == itemAct
            || 0 == SysMath.CompareDoubles( qty, 0.0 );

            if (false == skipBsc)
                AddBSCs( itemAct );

            // CollectUsageInfoFromSum uses this to decide whether the removal half of a pair is
            // marked as the second part.
            return item.SameAsPriceList && item.SameDescriptionAsPriceList;
        }

        [MethodCertified( Review = MethodReview.ContainsMonetaryCalculation )]
        private void GetExtPriceInfo( [NotNull] TransferItemDoc trItem, string act, int sumID,
            out int count, out double qty, out double extPrice, out double upgradedItemExtPrice )
        {
            // The two summary reads differ only in the fifth argument. The first gives count,
            // quantity and extended price; the second supplies only the extended price used to
            // derive the upgrade part.
            _estData.GetExtendedSummaryInfo( sumID, act, null, false, false, out count,
                out qty, out extPrice, trItem );

            // get the upgraded Total
            int unused;
            double unused1, extPriceUpgradedPrices;
            _estData.GetExtendedSummaryInfo( sumID, act, null, false, true, out unused, out unused1,
                out extPriceUpgradedPrices, trItem );

            // Example: 120 from the first read and 100 from the second give 20; values equal under
            // CompareDoubles give exactly 0.
            upgradedItemExtPrice = 0.0;
            if ( SysMath.CompareDoubles( extPrice, extPriceUpgradedPrices ) != 0 )
                upgradedItemExtPrice = extPrice - extPriceUpgradedPrices;
        }

        private void PopulateUsageItem([NotNull] VariationUsageItem usageItem,
            TransferItemActivityDoc itemAct, [NotNull] TransferItemDoc trItem,
            TransferItemDoc plTrItem, int sumID)
        {
            // Unit price parts are stored only when the activity exists. For homeowner items the
            // market conditions slot takes the homeowner adjustment.
            if (null != itemAct)
            {
                VariationUnitPriceInfo unitPriceInfo = new VariationUnitPriceInfo
                {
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
                // Price list unit and description are stored only when a counterpart exists.
                usageItem.PriceListUnit = plTrItem.Unit;

                // Rows created by Xpert always count as having the price list description and show
                // their own description in its place.
                if (usageItem.XpertCreated)
                {
                    usageItem.SameDescriptionAsPriceList = true;
                    usageItem.PriceListDescription = trItem.Desc;
                }
                else
                {
                    usageItem.SameDescriptionAsPriceList = (trItem.Desc == plTrItem.Desc);
                    usageItem.PriceListDescription = plTrItem.Desc;
                }

                TransferItemActivityDoc plAct = plTrItem.FindActivity(usageItem.ActivityCode);
                if (null != plAct)
                {
                    // A row matches only if unit, unit price, description and the activity's
                    // division prices all match; a missing usage activity makes it a mismatch.
                    usageItem.SameAsPriceList = 
                        (trItem.Unit == plTrItem.Unit
                        && SysMath.CompareDoubles(usageItem.UnitPrice, usageItem.PriceListUnitPrice) == 0
                        && usageItem.SameDescriptionAsPriceList
                        && null != itemAct && itemAct.Match(plAct, ItemFlags.DivPrices, trItem.Homeowner) == 0); 

                    // The price list breakdown keeps its own market conditions, unlike the usage
                    // side, which swaps in the homeowner adjustment.
                    VariationUnitPriceInfo upInfo = new VariationUnitPriceInfo
                    {
                        LaborBase = plAct.LabBase,
                        LaborBurden = plAct.LabBurden,
                        LaborMarkup = plAct.LabMarkup,
                        ContractorSuppliedMaterial = plAct.MatCS,
                        NonContractorSuppliedMaterial = plAct.MatNCS,
                        Equipment = plAct.Equipment,
                        MarketConditions = plAct.MarketConditions,
                        HomeOwnerAdjustments = plAct.HomeownerAdjustment
                    };
                    usageItem.PriceListUnitPriceInfo = upInfo;
                }
                else
                {
                    // A counterpart without this activity counts as different.
                    usageItem.SameAsPriceList = false;
                }
            }
            else
            {
                // if not in PL, then the description is different by definition
                usageItem.SameAsPriceList = false;
                usageItem.SameDescriptionAsPriceList = false;

                // Xpert rows get no not-found text. Other rows get it worded for MIL items when
                // the usage came from the MIL.
                if( false == usageItem.XpertCreated )
                    usageItem.PriceListDescription = trItem.IsFromMIL 
                        ? RS.PROJACCUM_MIL_NOT_FOUND( _estData.Xm8State.GenericMILText ) 
                        : RS.PROJACCUM_PL_NOT_FOUND;
            }

            ItemNoteDoc itemNote;
            // Every note on the summary item is copied onto the row, so both halves of a pair
            // receive the same notes.
            if (_estData.GetFirstItemNoteForSum(sumID, out itemNote))
            {
                do
                {
                    usageItem.AddNote(itemNote.Text);
                } while (_estData.GetNextItemNoteForSum(sumID, itemNote, out itemNote));
            }
        }

        /// <summary>
        /// Adds one BSC per eligible labor component of the activity. A code already collected from
        /// an earlier item is skipped, so each code is priced once per run.
        /// </summary>
        private void AddBSCs([NotNull] TransferItemActivityDoc itemAct)
        {
            TransferItemAssemblyDoc itemAssembly;
            TransferItemAssembliesDoc itemAssemblies = itemAct.ItemAssemblies;
            if (itemAssemblies.GetFirst(out itemAssembly))
            {
                do
                {
                    // Each assembly's component is checked; the walk stops when GetNext finds no
                    // further assembly.
                    TransferComponentDoc comp = itemAssembly.Component;
                    // only Labor Div is eligible for BSCs
                    if (comp.Div == "L")
                    {
                        // Extra check for BSCApplies
                        TransferLaborComponentDoc labComp = new TransferLaborComponentDoc();
                        labComp.CloneReferenceFrom(comp);
                        // Only components that apply BSC and use RSR with breakout efficiency
                        // qualify.
                        if (labComp.BSCApplies && labComp.LaborEfficiency == LaborEfficienciesType.RSRWithBreakout)
                        {
                            // The probe holds only the code when it is checked against the list;
                            // the other fields are filled in afterwards.
                            VariationBSCItem item = new VariationBSCItem { Code = comp.Code };

                            // if not dupe
                            if( !_bscItems.Contains( item ) )
                            {
                                item.Description = comp.Desc;
                                item.Unit = comp.Unit;
                                item.Quantity = labComp.BSCQty;
                                var labBur = TransferComponentDoc.ComputeLabBur(labComp);
                                // Unit price is built from labor base, markup and the computed
                                // burden, and extended price from unit price and BSC quantity.
                                item.UnitPrice = Calculate.Lab(labComp.Base, labComp.Markup, labBur);
                                item.ExtendedPrice = Calculate.ExtendedCost( item.UnitPrice, item.Quantity, 2);

                                ComponentDoc compDoc;
                                // Without a price list or a matching component the price list
                                // fields are left unset before the item is added.
                                if (null != _priceList && _priceList.GetComponent(comp.Div, comp.Code, out compDoc))
                                {
                                    TransferComponentDoc plComp = TransferComponentDoc.CreateFromPL(compDoc, _priceList);
                                    if (null != compDoc)
                                    {
                                        // The price list component is read as a labor component;
                                        // its BSC quantity and its burden, computed against the
                                        // price list, give the price list side.
                                        TransferLaborComponentDoc plLabComp = (TransferLaborComponentDoc)plComp;
                                        item.PriceListQuantity = plLabComp.BSCQty;
                                        labBur = TransferComponentDoc.ComputeLabBur(plLabComp, _priceList);
                                        double plUnitPrice = Calculate.Lab(plLabComp.Base, plLabComp.Markup, labBur);
                                        item.PriceListUnitPrice = plUnitPrice;
                                        item.PriceListExtendedPrice = Calculate.ExtendedCost( plUnitPrice, item.PriceListQuantity, 2);
                                    }
                                }
                                AddBSCItem(item);
                            }
                        }
                    }
                } while (itemAssemblies.GetNext(ref itemAssembly));
            }
        }

        /// <summary>
        /// Add the item. IF it exists (matching all attributes), aggregate the data.
        /// </summary>
        [MethodCertified( Review = MethodReview.ContainsMonetaryCalculation )]
        private void AddItem([NotNull] VariationUsageItem item)
        {
            // First try to find it
            int itemIdx = _items.IndexOf( item );
            // A new row is appended; an equal row already present absorbs count, quantity,
            // extended price and price list extended price.
            if ( itemIdx == -1 )
            {
                _items.Add( item );
            }
            else
            {
                VariationUsageItem existItem = _items[ itemIdx ];
                // checked makes a count overflow throw instead of wrapping.
                existItem.Count = checked( existItem.Count + item.Count );
                existItem.Quantity += item.Quantity;
                existItem.ExtendedPrice += item.ExtendedPrice;
                existItem.PriceListExtendedPrice += item.PriceListExtendedPrice;
            }
            // the PL Extended Prices will be accumulated from the PL? but the variations
            // need not to be.  So, assume always the PL extended, but return the variance
            // including upgrades only in Accumulate() methods.

            PriceListItemTotal += item.PriceListExtendedPrice; // the variance should be not null
            // Example: a price list extended price of 50 with an upgraded part of 5 adds 45. This
            // runs for merged rows too, using the incoming row's figures.
            PriceListItemTotal -= item.PriceListUpgradedItemExtendedPrice; // this corrects for upgraded items
            
            // only accumulate variations if there actually is a variation
            if (!item.SameAsPriceList)
            {
                // Differences go to the totals for the row's type. A merged row adds to the count
                // again, so VariationCount counts added rows, not distinct rows.
                switch (item.VariationType)
                {
                    case (VariationTypeEnum.Basic):
                        AddItemToTotals(item, _basicTotals);
                        break;
                    case (VariationTypeEnum.ItemZeroInPL):
                        AddItemToTotals(item, _itemZeroInPlTotals);
                        break;
                    case (VariationTypeEnum.NotInPL):
                        AddItemToTotals(item, _notInPlTotals);
                        break;
                    case (VariationTypeEnum.NFCP):
                        AddItemToTotals(item, _nfcpTotals);
                        break;
                }
            }
        }

        /// <summary>
        /// Example: an extended price of 110 against a price list 100 adds 10 to the raw total and
        /// one to the count.
        /// </summary>
        private static void AddItemToTotals( [NotNull] VariationUsageItem item, [NotNull] VariationTotals totals )
        {
            // if the lines are not the same, increase the number of variations
            totals.VariationCount = checked( totals.VariationCount + 1 );

            // If the usage item and PL item are different, then there will be a monetary difference.
            totals.RawVariationTotal += item.ExtendedPrice - item.PriceListExtendedPrice;
            // the UpgradedItemVariation would be zero always. Iif the item
            // has been Upgraded, there will be an upgrade difference, and the usageItem.RawVariationTotal will
            // already include the variation (+or-) due to all upgrades ( conditional, always and previous).
            // take out upgrade difference always.
            totals.UpgradedItemVariation += item.UpgradedItemDeviation;
        }

        /// <summary>
        /// Adds a charge only once per code; a repeat adds nothing to the list or to any total.
        /// </summary>
        private void AddBSCItem([NotNull] VariationBSCItem item)
        {
            // Check for existing items
            int itemIdx = _bscItems.IndexOf( item );
            if ( itemIdx != -1 )
                return;

            _bscItems.Add( item );

            // the prices should never be null -- they are from PriceList
            PriceListBSCTotal += item.PriceListExtendedPrice;
            // Example: quantity 2 on both sides, unit price 30 against 25, extended 60 against 50,
            // gives one more difference and adds 10 to the Basic raw total; VariationCount is not
            // changed.
            if ( SysMath.CompareDoubles( item.Quantity, item.PriceListQuantity ) != 0 ||
                 SysMath.CompareDoubles( item.UnitPrice, item.PriceListUnitPrice ) != 0 )
            {
                NumberOfBSCDifferences = checked( NumberOfBSCDifferences + 1 );
                _basicTotals.RawVariationTotal += ( item.ExtendedPrice - item.PriceListExtendedPrice );
            }
        }

        private void CollectLaborMinimumsInfo()
        {
            // Nothing to do when the estimate has no labor minimums.
            if ( !LaborMinimumVirtualizor.HasLaborMinimums )
                return;

            TransferItemDoc trItem = default(TransferItemDoc);
            foreach ( ItemDoc labMinItemDoc in LaborMinimumVirtualizor.LaborMinimumGroup.Items )
            {
                // all items coming out
                // of LM group will have an LM applied -
                // we only care about the ones that are actually "active".
                if ( LaborMinimumVirtualizor.GetTransferItem( labMinItemDoc, ItemFlags.LinFill, out trItem ) )
                {
                    // GetTransferItem succeeds only for minimums that are active, and only those
                    // become rows.
                    CollectLaborMinimumInfo( trItem );
                }
            }
        }


        /// <summary>
        /// Builds one row for an active labor minimum, prices it against the price list and adds
        /// any difference to the per-type totals.
        /// </summary>
        private void CollectLaborMinimumInfo( TransferItemDoc trLabMinItem )
        {
            // verify the labor min should be included by the filter
            bool tmpEA, tmpEASub, tmpEA2;
            if( _projAmounts != null && !_projAmounts.IsItemInFilter( trLabMinItem, out tmpEA, out tmpEASub, out tmpEA2 ) )
                return;

            // The code joins category and selector directly.
            VariationLaborMin lmItem = new VariationLaborMin { Code = trLabMinItem.Cat + trLabMinItem.Sel, Description = trLabMinItem.Desc };

            MinimumDoc usageLaborMinimum;
            int refLabMinId = trLabMinItem.RefLabMinID;
            // When the referenced minimum is not found in the estimate, base and adjusted amounts
            // stay unset.
            if( _estData.Get( refLabMinId, out usageLaborMinimum ) )
            {
                lmItem.BaseAmount = usageLaborMinimum.Amount;
                lmItem.AdjustedAmount = _estData.QuickLookup.GetLaborMinAdjustedAmount( refLabMinId );
            }

            // Find Labor Minimum data in Price List
            PlMinimumDoc plLaborMinimum;
            // Looked up by the item code built from category and selector; no price list or no
            // group leaves the row marked not found.
            if ( null != _priceList && _priceList.GetLaborMinGroupByKey( Item.BuildCode( trLabMinItem.Cat, trLabMinItem.Sel ), out plLaborMinimum )
                && null != plLaborMinimum )
            {
                lmItem.ExistsInPriceList = true;
                lmItem.PriceListDescription = plLaborMinimum.Description;
                lmItem.PriceListBaseAmount = plLaborMinimum.Amount;
                // Added on every call, including occurrences whose key is already in
                // LaborMinimums.
                PriceListLaborMinimumTotal += lmItem.GetPriceListAdjustedAmount();
            }
            else
            {
                lmItem.PriceListDescription = RS.PROJACCUM_PL_NOT_FOUND;
            }

            // Example: code "AB" with reference ID 12 gives the key "AB12".
            var key = lmItem.Code + refLabMinId; // Want to store it each appearance of the labor minimum (charted for each item).
            if ( !LaborMinimums.ContainsKey( key ) ) // Skip super labor minimums that have already been added do to their complexity.
                LaborMinimums.Add( key, lmItem );

            // Totals are updated for each differing occurrence, even when the row was not stored
            // because its key already existed.
            if ( !lmItem.SameAsPriceList() )
            {
                switch ( lmItem.VariationType )
                {
                    case ( VariationTypeEnum.Basic ):
                        AddLaborMinimumToTotals( lmItem, _basicTotals );
                        break;
                    case ( VariationTypeEnum.ItemZeroInPL ):
                        AddLaborMinimumToTotals( lmItem, _itemZeroInPlTotals );
                        break;
                    case ( VariationTypeEnum.NotInPL ):
                        AddLaborMinimumToTotals( lmItem, _notInPlTotals );
                        break;
                    case ( VariationTypeEnum.NFCP ):
                        AddLaborMinimumToTotals( lmItem, _nfcpTotals );
                        break;
                }
            }
        }
        /// <summary>
        /// Adds one labor minimum variation and its amount to the raw total; VariationCount is left
        /// unchanged.
        /// </summary>
        private static void AddLaborMinimumToTotals([NotNull] VariationLaborMin laborMinimum, [NotNull] VariationTotals totals)
        {
            totals.LaborMinimumVariationCount = checked(totals.LaborMinimumVariationCount + 1);
            totals.RawVariationTotal += laborMinimum.GetVariationAmount();
        }

        #endregion // Private Methods
    }
}
