/*
 * Collects the components of transfer line items into a list keyed by component RefID and keeps
 * per-tag, per-item totals of the same components. Each Add walks an item's activities and their
 * assemblies. It computes each component's quantity and unit price, merges repeats into one list
 * entry, and also hands a separate ComponentInfo for the same values to the tag structure
 * (TagItemComponentList → TagItems → ItemComponentInfo). AdjustExtendedAmounts or
 * AdjustExtendedAmountsByCategory can then scale the list entries' extended amounts so each
 * division matches breakdown totals less non-component amounts. AccumulateTotals sums the list by
 * division and then cascades through every tag and item, sorting as it goes.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Base for the item, tag and tag-list levels: per-division totals, each split into non-PWI and
    /// PWI amounts. The settable totals stay null until Initialize runs.
    /// </summary>
    public class ItemComponentTotalAmts
    {
        public NonPwiAndPwiAmts EquipmentTotal { get; internal set; }
        public NonPwiAndPwiAmts HOLaborTotal { get; internal set; }
        public NonPwiAndPwiAmts RetLaborTotal { get; internal set; }

        /// <summary>
        /// Never returns null. When only one labor total is set, that same instance is returned
        /// rather than a sum, so changing the result changes that property.
        /// </summary>
        [NotNull] 
        public NonPwiAndPwiAmts LaborTotal 
        {
        	get
        	{
        		if ( RetLaborTotal == null && HOLaborTotal == null )
                    return new NonPwiAndPwiAmts();

            	if ( RetLaborTotal == null )
                	return HOLaborTotal;

            	if ( HOLaborTotal == null )
                	return RetLaborTotal;

            	// Both are set, so the NonPwiAndPwiAmts + operator combines them.
            	return RetLaborTotal + HOLaborTotal;
        	}
        }

        public NonPwiAndPwiAmts MaterialTotal { get; internal set; }
        public NonPwiAndPwiAmts FeeTotal { get; internal set; }

        /// <summary>
        /// Each AccumulateTotals calls this first, so repeated accumulation starts from zero
        /// instead of adding onto earlier results.
        /// </summary>
        public void Initialize()
        {
            EquipmentTotal = new NonPwiAndPwiAmts();
            HOLaborTotal = new NonPwiAndPwiAmts();
            RetLaborTotal = new NonPwiAndPwiAmts();
            MaterialTotal = new NonPwiAndPwiAmts();
			FeeTotal = new NonPwiAndPwiAmts();
        }
    }

    /// <summary>
    /// One line item under one tag, with every component that item added to the tag; it sorts by
    /// its date tag value.
    /// </summary>
    public class ItemComponentInfo : ItemComponentTotalAmts, IComparable
    {
        public int ItemID { get; set; }				        //Item RefID
        public bool IsFee { get; set; }                     //Cat == FEE
        /// <summary>
        /// May be null; DateTagValue puts a default in its place on first read.
        /// </summary>
        private XWDateTime _dateTagValue;                   //Date tag value - for sorting

        public List<ComponentInfo> ComponentInfos { get; private set; }

        /// <summary>
        /// IsFee and the date come only from the first component's call; components added later
        /// through TagItems.Update do not change them.
        /// </summary>
        public ItemComponentInfo(int itemID, string cat, ComponentInfo cmpInfo, XWDateTime dateTagValue)
        {
            ComponentInfos = new List<ComponentInfo>();
            ItemID = itemID;
            // Exact, case-sensitive match, so "fee" does not count as a fee.
            IsFee = cat == "FEE";
            ComponentInfos.Add(cmpInfo);
            _dateTagValue = dateTagValue;
        }

        /// <summary>
        /// Rebuilds the totals from scratch. Each component's non-PWI (epA) and PWI (epB) extended
        /// amounts go into a single bucket: FeeTotal for a fee item whatever the division,
        /// otherwise the one for L, H or M, and EquipmentTotal for any other division.
        /// </summary>
        public void AccumulateTotals()
        {
            Initialize();

            for ( int i = ComponentInfos.Count, j = 0; j < i; j++ )
            {
                ComponentInfo cmpInfo = ComponentInfos[j];
                // These argument patterns match the ones GatherExtendedAmounts uses for its
                // non-PWI and PWI lists.
                double epA = cmpInfo.GetExtendedAmount( -1, true, false, false );
                double epB = cmpInfo.GetExtendedAmount( -1, false, true, false );

                if ( IsFee )
                {
                    // The flag picks the PWI side, so epA goes to the non-PWI amount and epB to
                    // the PWI amount.
                    FeeTotal.Add( epA, false );
                    FeeTotal.Add( epB, true );
                }
                else if ( cmpInfo.Div == "L" )
                {
                    RetLaborTotal.Add( epA, false );
                    RetLaborTotal.Add( epB, true );
                }
                else if ( cmpInfo.Div == "H" )
                {
                    HOLaborTotal.Add( epA, false );
                    HOLaborTotal.Add( epB, true );
                }
                else if ( cmpInfo.Div == "M" )
                {
                    MaterialTotal.Add( epA, false );
                    MaterialTotal.Add( epB, true );
                }
                else
                {
                    EquipmentTotal.Add( epA, false );
                    EquipmentTotal.Add( epB, true );
                }
            }
        }

        /// <summary>
        /// Anything that is not an ItemComponentInfo, null included, compares as smaller, so this
        /// instance sorts after it. Two items compare by date through
        /// CompareToIgnoreTimeIfNotEntered.
        /// </summary>
        public int CompareTo( [NotNull] object obj )
        {
            ItemComponentInfo itemComponentInfo = obj as ItemComponentInfo;

            if ( itemComponentInfo == null )
                return 1;

            return DateTagValue.CompareToIgnoreTimeIfNotEntered( itemComponentInfo.DateTagValue );
        }
        [NotNull] public XWDateTime DateTagValue
        {
            get
            {
                // Lazily stores a default date, so comparisons never receive null.
                if ( _dateTagValue == null )
                    _dateTagValue = new XWDateTime();
                return _dateTagValue;
            }
        }
    }

    /// <summary>
    /// The items that carry one tag value. AddOrUpdate stages them in a dictionary keyed by item
    /// ID. AccumulateTotals moves them into ItemComponentInfos and empties the dictionary.
    /// </summary>
    public class TagItems : ItemComponentTotalAmts
    {
        //A simple class to hold the ItemComponentInfos for a given tag
        public List<ItemComponentInfo> ItemComponentInfos { get; private set; }
        /// <summary>
        /// Build-phase staging only; empty after each AccumulateTotals.
        /// </summary>
        private Dictionary<int, ItemComponentInfo> _tagCmpsBuildList = new Dictionary<int, ItemComponentInfo>();
        public string Tag { get; set; }

        public TagItems( string tag, int itemID, string cat, ComponentInfo cmpInfo, XWDateTime dateTagValue )
        {
            ItemComponentInfos = new List<ItemComponentInfo>();
            Tag = tag;
            AddOrUpdate( itemID, cat, cmpInfo, dateTagValue );
        }

		/// <summary>
		/// If the item ID is already staged, the component is appended and cat and dateTagValue are
		/// ignored. Otherwise a new ItemComponentInfo is staged.
		/// </summary>
		public void AddOrUpdate( int itemID, string cat, ComponentInfo cmpInfo, XWDateTime dateTagValue )
        {

            ItemComponentInfo itemComponentInfo;
            if ( _tagCmpsBuildList.TryGetValue( itemID, out itemComponentInfo ) && itemComponentInfo != null )
                Update( itemComponentInfo, cmpInfo );
            else
            {
                ItemComponentInfo newItemComponentInfo = new ItemComponentInfo( itemID, cat, cmpInfo, dateTagValue );
                _tagCmpsBuildList.Add( itemID, newItemComponentInfo );
            }
        }

        private static void Update( [NotNull] ItemComponentInfo t, ComponentInfo cmpInfo ) { t.ComponentInfos.Add( cmpInfo ); }

        /// <summary>
        /// Once we know all of the items and components that belong to each tag, pull those into a list,
        /// compute the totals and then sort the list.
        /// </summary>
        public void AccumulateTotals()
        {
            // Items staged after an earlier call are appended as new list entries, even when their
            // item ID already appears in the list.
            Initialize();

            foreach ( ItemComponentInfo item in _tagCmpsBuildList.Values )
                ItemComponentInfos.Add( item );
            _tagCmpsBuildList.Clear();

            foreach ( ItemComponentInfo item in ItemComponentInfos )
            {
                item.AccumulateTotals();

                // A fee item adds only its FeeTotal, and every other item adds only its four
                // division totals. ItemComponentInfo.AccumulateTotals puts all of a fee item's
                // amounts into FeeTotal, so nothing is dropped.
                if ( item.IsFee )
                {
                    FeeTotal += item.FeeTotal;
                }
                else
                {
                    RetLaborTotal += item.RetLaborTotal;
                    HOLaborTotal += item.HOLaborTotal;
                    MaterialTotal += item.MaterialTotal;
                    EquipmentTotal += item.EquipmentTotal;
                }
            }

            // Uses ItemComponentInfo.CompareTo, so items end up ordered by date tag value.
            ItemComponentInfos.Sort();
        }
    }

    /// <summary>
    /// Hold a list of ItemComponentInfos showing which items the tag applies to and whether it is
    /// for components or a fee.
    /// </summary>
    public class TagItemComponentList : ItemComponentTotalAmts
    {
        [NotNull] public List<TagItems> TagItems { get; private set; }

        public TagItemComponentList()
		{
			TagItems = new List<TagItems>();
		}
		
        /// <summary>
        /// Linear search with an exact string match on the tag. A tag not seen before gets a new
        /// TagItems at the end of the list, which Sort reorders later.
        /// </summary>
        public void AddOrUpdate( string tag, int itemID, string cat, ComponentInfo cmpInfo, XWDateTime dateTagValue )
        {
            bool tagFound = false;

            foreach ( TagItems tagItems in TagItems )
            {
                if ( tagItems.Tag == tag )
                {
                    tagItems.AddOrUpdate( itemID, cat, cmpInfo, dateTagValue );
                    tagFound = true;
                    break;
                }
            }

            if ( tagFound == false )
            {
                TagItems newTagItems = new TagItems( tag, itemID, cat, cmpInfo, dateTagValue );
                TagItems.Add( newTagItems );
            }
        }

        /// <summary>
        /// Compute the totals of each tag, then sort the tags.
        /// </summary>
        public void AccumulateTotals()
        {
            // Each tag's totals are built first and then added into all five totals at this level.
            Initialize();

            foreach ( TagItems tagItems in TagItems )
            {
                tagItems.AccumulateTotals();

                RetLaborTotal += tagItems.RetLaborTotal;
                HOLaborTotal += tagItems.HOLaborTotal;
                MaterialTotal += tagItems.MaterialTotal;
                EquipmentTotal += tagItems.EquipmentTotal;
                FeeTotal += tagItems.FeeTotal;
            }

            Sort();
        }

        /// <summary>
        /// Bubble sort of TagItems by the parsed tag's Name, then by TagStringValue when names are
        /// equal. A parallel array of parsed tags is swapped in step so parsing happens once per
        /// tag. For example, names "Room" and "Area" put Area first, and two "Room" tags order by
        /// value.
        /// </summary>
        private void Sort()
        {
            Core.Data.Tag[] simpleTags = new Core.Data.Tag[TagItems.Count];
            for ( int i = 0; i < TagItems.Count; i++ )
            {
                TagItems tagItems = TagItems[i];
                // A null entry or a null tag string is parsed as an empty tag instead of throwing.
                string tag = tagItems != null ? tagItems.Tag : string.Empty;
                Core.Data.Tag st = new Core.Data.Tag( tag ?? string.Empty );
                simpleTags[i] = st;
            }

            // Starting at -1 forces at least one pass. With zero or one tag, the inner loop does
            // not run and the sort ends after that pass.
            int swaps = -1;
            // Positions beyond the last swap of a pass are already final, so the next pass stops
            // there. With 5 tags, if the last swap in a pass happens at i=2, the next pass
            // compares only i=0 and i=1.
            int lastFixedPoint = TagItems.Count - 1;
            while ( swaps != 0 )
            {
                swaps = 0;
                int newLastFixedPoint = 0;

                for ( int i = 0; i < lastFixedPoint; i++ )
                {
                    bool doSwap = false;
                    // Equal names compare by value and different names compare by name, both with
                    // culture-sensitive String.Compare.
                    if ( simpleTags[i].Name == simpleTags[i + 1].Name && String.Compare( simpleTags[i].TagStringValue, simpleTags[i + 1].TagStringValue ) > 0 )
                        doSwap = true;
                    else if ( simpleTags[i].Name != simpleTags[i + 1].Name && String.Compare( simpleTags[i].Name, simpleTags[i + 1].Name ) > 0 )
                        doSwap = true;

                    if ( doSwap )
                    {
                        //Swap the string array elements
                        TagItems item = TagItems[i];
                        TagItems[i] = TagItems[i + 1];
                        TagItems[i + 1] = item;

                        //Swap the sortable tags
                        Core.Data.Tag st = simpleTags[i];
                        simpleTags[i] = simpleTags[i + 1];
                        simpleTags[i + 1] = st;

                        swaps++;
                        newLastFixedPoint = i;
                    }
                }

                // A pass with no swaps leaves both swaps and this bound at 0, which ends the loop.
                lastFixedPoint = newLastFixedPoint;
            }
        }
    }

    /// <summary>
    /// Components keyed by their RefID.
    /// </summary>
    public class ComponentList : SysSortedList<int, ComponentInfo>
    {
        /// <summary>
        /// These four totals are null until AccumulateTotals runs.
        /// </summary>
        public NonPwiAndPwiAmts RetailLaborTotal { get; private set; }
        public NonPwiAndPwiAmts HomeownerLaborTotal { get; private set; }
        public NonPwiAndPwiAmts MaterialTotal { get; private set; }
        public NonPwiAndPwiAmts EquipmentTotal { get; private set; }
        /// <summary>
        /// Receives one entry per tag name for every assembly added, and also the ^^ALL^^ entry.
        /// </summary>
        [NotNull] private TagItemComponentList _tags = new TagItemComponentList();

        #region init

				
        public ComponentList() {}
        /// <summary>
        /// Copies only the components, through Add(peer). Totals and tag data are not copied.
        /// </summary>
        public ComponentList( [NotNull] ComponentList peer ) { Add( peer ); }

        #endregion init

        #region Add, Assign

        /// <summary>
        /// The _tags data is not reset here, so tag entries from earlier Adds remain.
        /// </summary>
        public void Assign( [NotNull] ComponentList peer )
        {
            Clear();
            Add( peer );
        }

        /// <summary>
        /// Keys and Values are read by the same index. Null entries are skipped, and a key already
        /// present keeps its current entry; the two entries are not merged.
        /// </summary>
        private void Add( [NotNull] ComponentList peer )
        {
            for ( int i = peer.Count, j = 0; j < i; j++ )
            {
                ComponentInfo cmpInfo = peer.Values[j];

                if ( cmpInfo != null )
                {
                    int key = peer.Keys[j];

                    ComponentInfo existing;
                    if ( !TryGetValue( key, out existing ) )
                        this[key] = new ComponentInfo( cmpInfo );
                }
            }
        }

        /// <summary>
        /// A line item with a non-empty PriceNote adds nothing. Otherwise the item-level flags and
        /// coverage are worked out once and passed to each activity.
        /// </summary>
        public void Add( [NotNull] Settings settings, [NotNull] TransferItemDoc trItem, string onlyAct )
        {
            if ( trItem.PriceNote.Length > 0 )
                return;

            // Base service charges apply only when the item neither opts out nor is marked for
            // replacement.
            bool applyBsc = !trItem.DontApplyBSC && !trItem.MarkedForReplacement;
            bool piw = trItem.PaidIfIncurred;

            // Both the item's Taxable flag and the tax check against the project's sales taxes
            // must hold. EstData must be a ProjectDoc, or the cast throws.
            bool itemTaxable = trItem.Taxable && trItem.IsTaxableIncludeAmt( ( (ProjectDoc) settings.EstData ).Prm.SalesTaxes, true,
                                                                             settings.EstData.QuickLookup.UnitPriceDecPlaces );
            bool itemIsNonCredit = !trItem.CreditItem;

            IDRefList replacedBy = null;
            ItemReplacedByType replacedByType = default( ItemReplacedByType );
            // Both the replacement type and the list are passed on. Only labor components keep the
            // list, as labReplacedWith.
            settings.EstData.QuickLookup.QLLins.GetReplacedBy( trItem.RefItemID, out replacedBy, out replacedByType );

            TransferItemActivitiesDoc itemActs = trItem.ItemActivities;
            TransferItemActivityDoc itemAct;
            int covID;
            int groupRoomCovID;
            settings.EstData.ResolveCoverageIDs( trItem, false, out covID, out groupRoomCovID );

            // Visits activities from GetFirst through GetNext and stops at the first null.
            if ( itemActs.GetFirst( out itemAct ) && itemAct != null )
            {
                do
                {
                    AddItemActivity( trItem, settings, onlyAct, itemAct, applyBsc,
                                     covID, itemTaxable, itemIsNonCredit, piw, replacedByType, replacedBy );
                }
                while ( itemActs.GetNext( ref itemAct ) && itemAct != null );
            }
        }

        /// <summary>
        /// Adds the component assemblies of one item activity.
        /// </summary>
        /// <param name="trItem">TransferItemDoc for the line item</param>
        /// <param name="onlyAct">If set, only activities with this ActCode are added</param>
        /// <param name="itemAct">TransferItemActivityDoc for item Activity</param>
        private void AddItemActivity( [NotNull] TransferItemDoc trItem, [NotNull] Settings settings, string onlyAct,
                                     [NotNull] TransferItemActivityDoc itemAct,
                                     bool applyBsc, int covID, bool itemTaxable, bool itemIsNonCredit,
                                     bool isPwi, ItemReplacedByType replacedByType, IDRefList replacedBy )
        {
            // A null onlyAct accepts every activity.
            if ( onlyAct == null || onlyAct == itemAct.Act )
            {
                // When this flag is set, all factors stay 1 and AddItemAssembly skips the quantity
                // adjustment. Otherwise the factors come from repricing the activity.
                bool ignore = ( settings.Ignore & ProjAmountsIgnore.IgnoreComponentQuantities ) > 0;

                double oldVerLabFactor = 1d;
                double labFactor = 1d;
                double matNCSFactor = 1d;
                double matCSFactor = 1d;
                double equFactor = 1d;

                if ( !ignore )
                    GetCompQtyFactors( trItem.Homeowner, settings.EstData, itemAct,
                                       out oldVerLabFactor, out labFactor, out matNCSFactor, out matCSFactor, out equFactor );

                //Item Components
				TransferItemAssembliesDoc itemAsms = itemAct.ItemAssemblies;
                TransferItemAssemblyDoc itemAsm;
                if ( itemAsms.GetFirst( out itemAsm ) && itemAsm != null )
                {
                    do
                    {
                        AddItemAssembly( settings, ignore, trItem, itemAsm, oldVerLabFactor, labFactor,
                                         matNCSFactor, matCSFactor, equFactor, applyBsc, covID,
                                         itemTaxable, itemIsNonCredit, isPwi, replacedByType, replacedBy );
                    }
                    while ( itemAsms.GetNext( ref itemAsm ) && itemAsm != null );
                }
            }
        }

        #endregion Add, Assign

        #region IgnoreCompQty Calculate Factors

        /// <summary>
        /// Computes the ratios between the activity's current amounts and the amounts repriced from its components.
        /// </summary>
        private static void GetCompQtyFactors( bool isHomeowner, [NotNull] EstData estData, [NotNull] TransferItemActivityDoc itemAct,
                                               out double oldVerLabFactor, out double labFactor, out double matNCSFactor, out double matCSFactor, out double equFactor )
        {
            // Works out current/repriced ratios per division. It records the activity's current
            // amounts, reprices the same activity from its components, divides old by new, and
            // then puts the saved amounts back. For example, MatCS 150 now and 100 after repricing
            // gives matCSFactor 1.5. A repriced amount of 0 gives a factor of 0.
            double[] divAmts = itemAct.SaveDivAmounts();

            // Save old totals
            double matBarA = itemAct.MatCS;
            double matBarB = itemAct.MatNCS;
            double equBar = itemAct.Equipment;
            double labTotal = itemAct.GetLabTotal( isHomeowner );

            // Base plus markup only; the ratio against its repriced value becomes oldVerLabFactor.
            double oldLabBarRemodel = itemAct.LabBase + itemAct.LabMarkup;

            // This is the same object as itemAct, so repricing changes the caller's activity until
            // RestoreAmounts runs at the end.
            TransferItemActivityDoc tiad = itemAct;

            tiad.RepriceFromComponents( null );

            // Runs after repricing and before the repriced labor totals are read.
            tiad.RecomputeLabBurForProjItemActUnrounded( (ProjectDoc) estData );

            // New Values
            double denom = tiad.MatCS;

            if ( denom == 0.0 )
                matCSFactor = 0.0;
            else matCSFactor = matBarA / denom;

            denom = tiad.MatNCS;
            if ( denom == 0.0 )
                matNCSFactor = 0.0;
            else matNCSFactor = matBarB / denom;

            denom = tiad.Equipment;
            if ( denom == 0.0 )
                equFactor = 0.0;
            else equFactor = equBar / denom;

            denom = tiad.GetLabTotal( isHomeowner );
            if ( denom == 0.0 )
                labFactor = 0.0;
            else labFactor = labTotal / denom;

            denom = tiad.LabBase + tiad.LabMarkup;
            if ( denom == 0.0 )
                oldVerLabFactor = 0.0;
            else oldVerLabFactor = oldLabBarRemodel / denom;

            // Restore the saved amounts
            itemAct.RestoreAmounts( divAmts );
        }

        #endregion IgnoreCompQty Calculate Factors


        /// <summary>
        /// Turns one assembly into a component quantity and a unit price. It merges them into the
        /// list entry for the component's RefID and sends a separate copy to the tags.
        /// </summary>
        private void AddItemAssembly( [NotNull] Settings settings, bool ignoreCompQuanties, [NotNull] TransferItemDoc trItem, [NotNull] TransferItemAssemblyDoc itemAsm,
                                     double oldVerLabFactor, double labFactor, double matNCSFactor, double matCSFactor, double equFactor, bool applyBsc, int covID,
                                     bool itemTaxable, bool itemIsNonCredit, bool isPwi, ItemReplacedByType replacedByType, [CanBeNull] IDRefList replacedBy )
        {
            TransferComponentDoc component = itemAsm.Component;
            int compRefID = component.RefID;

            // A RefID of 0 adds nothing, either to the list or to the tags.
            if ( compRefID == 0 )
                return;  //ignore blank components

            double sptRate = itemAsm.GetSptRate( component );
            // When the yield is 0, qty and both adjusted quantities stay 0 instead of being
            // divided by zero.
            double yield = Calculate.Yield( itemAsm.DirectYield, sptRate );

            double qty = 0d;
            double oldVerAdjustedQty = 0d;
            double adjustedQty = 0d;

            double matMarkup = 0d;
            double labBur = 0d;

            bool contractorSupplied = false;
            IDRefList labReplacedWith = null;

            string div = component.Div;

            // Only division L adds the computed burden and markup to the unit price and carries
            // the replacement list. H, M and E use Base alone.
            if ( div == "L" )
            {
                TransferLaborComponentDoc il = (TransferLaborComponentDoc) component;
                labBur = TransferComponentDoc.ComputeLabBur( il );
                matMarkup = ( (TransferComponentDoc) il ).Markup;
                labReplacedWith = replacedBy;
            }
            else if ( div == "M" )
            {
                contractorSupplied = component.ContractorSupplied;
            }

            // Rounded to 3 places: Base 10.1234 plus burden 0.5 gives 10.623.
            double unitPrice = SysMath.Round( component.Base + matMarkup + labBur, 3 );

            if ( yield != 0.0 )
            {
                // Item qty 12 with yield 4 gives qty 3. With labFactor 1.5, adjustedQty becomes
                // 4.5, while qty keeps the unscaled 3.
                qty = trItem.Qty / yield;
                oldVerAdjustedQty = qty;
                adjustedQty = qty;

                if ( !ignoreCompQuanties )
                    adjustedQty = AdjustComponentQty( component, qty, unitPrice,
                                                   oldVerLabFactor, labFactor, matNCSFactor, matCSFactor, equFactor, ref oldVerAdjustedQty );
            }

            // Each flag is computed per assembly from the item's coverage and replacement type.
            bool isUpgrOrBetter = settings.AdditionalUpgradeCovs.ContainsKey( covID );
            bool isPwo = replacedByType == ItemReplacedByType.UpgradedDoNotUseForSettlement;
            bool isRwo = replacedByType == ItemReplacedByType.UpgradedUseForSettlement;

            ComponentInfo cmpInfo;
            // An existing entry accumulates the new amounts. Its division and contractor-supplied
            // flag stay as set when it was first created.
            if ( TryGetValue( compRefID, out cmpInfo ) )
            {
                cmpInfo.Add( adjustedQty, qty, oldVerAdjustedQty, unitPrice, applyBsc, covID, itemTaxable, itemIsNonCredit, isPwi, isUpgrOrBetter, isPwo, isRwo, labReplacedWith );
            }
            else
            {
                cmpInfo = new ComponentInfo( compRefID, div, adjustedQty, qty, oldVerAdjustedQty, unitPrice, applyBsc, covID, itemTaxable, itemIsNonCredit, isPwi, isUpgrOrBetter, contractorSupplied, isPwo, isRwo, labReplacedWith );
                this[compRefID] = cmpInfo;
            }

            // The tags get their own ComponentInfo with only this assembly's values, not the
            // merged list entry. Adjusting the list's extended amounts therefore does not touch
            // these.
            ComponentInfo newCmpInfo = new ComponentInfo(compRefID, div, adjustedQty, qty, oldVerAdjustedQty, unitPrice, applyBsc, covID, itemTaxable, itemIsNonCredit, isPwi, isUpgrOrBetter, contractorSupplied, isPwo, isRwo, labReplacedWith);
            AddItemToTags(settings, trItem, newCmpInfo);
        }

        /// <summary>
        /// Scales qty by the factor for the component's division: L and H use labFactor (and set
        /// oldVerAdjustedQty from oldVerLabFactor), M uses the contractor-supplied or
        /// non-contractor-supplied factor, and E uses equFactor. Any other division, or a zero unit
        /// price, returns qty unchanged.
        /// </summary>
        private static double AdjustComponentQty( [NotNull] TransferComponentDoc component, double qty, double unitPrice, 
            double oldVerLabFactor, double labFactor, double matNCSFactor, double matCSFactor, double equFactor, ref double oldVerAdjustedQty)
        {
            if ( SysMath.CompareDoubles( unitPrice, 0.0 ) != 0 )
            {
                string div = component.Div;
                if ( div == "L" || div == "H" )
                {
                    oldVerAdjustedQty = qty * oldVerLabFactor;
                    qty *= labFactor;
                }
                else if ( div == "M" )
                {
                    TransferMaterialComponentDoc mat = (TransferMaterialComponentDoc) component;
                    // A component that is not contractor-supplied uses the NCS factor; a
                    // contractor-supplied one uses the CS factor.
                    qty = !( (TransferComponentDoc) mat ).ContractorSupplied ? qty * matNCSFactor : qty * matCSFactor;
                }
                else if ( div == "E" )
                {
                    qty *= equFactor;
                }
            }
			
            return qty;
        }

	    /// <summary>
	    /// An item without a date tag gets a default date. For each configured tag name, an item
	    /// lacking that tag is filed under an empty-valued text tag of that name. The tag's string
	    /// form is the key that TagItemComponentList matches on.
	    /// </summary>
	    private void AddItemToTags([NotNull] Settings settings, [NotNull] TransferItemDoc trItem, ComponentInfo newCmpInfo)
        {
            XWDateTime dateTagValue;
            if ( !trItem.Tags.GetDateTagValue(out dateTagValue) )
                dateTagValue = new XWDateTime();

            Core.Data.Tag existingTag = default(Core.Data.Tag);
            foreach (string tagName in settings.TagsToAccum)
            {
                if (!trItem.Tags.GetTagByName(tagName, out existingTag))
                {
                    existingTag = new Core.Data.Tag() { Type = TagTypeEnum.Text, Name = tagName };
                    existingTag.SetValue(string.Empty);
                }

                _tags.AddOrUpdate(existingTag.ToString(), trItem.RefItemID, trItem.Cat, newCmpInfo, dateTagValue);
            }

            //Always accumulate totals on the ^^ALL^^ tag
            Core.Data.Tag existingTag2 = new Core.Data.Tag() { Type = TagTypeEnum.Text, Name = "^^ALL^^" };
            existingTag2.SetValue(string.Empty);
            _tags.AddOrUpdate(existingTag2.ToString(), trItem.RefItemID, trItem.Cat, newCmpInfo, dateTagValue);
        }

        /// <summary>
        /// Includes every activity.
        /// </summary>
        public void Add( [NotNull] Settings settings, [NotNull] TransferItemDoc trItem ) { Add( settings, trItem, null ); }

        #region Adjust Extended Totals

        /// <summary>
        /// Returns the list's own entries, not copies. An exact division match always qualifies.
        /// "C" also collects contractor-supplied materials and "N" collects non-contractor-supplied
        /// ones. Asking for "M" returns every material.
        /// </summary>
        public List<ComponentInfo> GatherByDivision( string div )
        {
            List<ComponentInfo> cmpInfos = new List<ComponentInfo>();
            for (int i = Count, j = 0; j < i; j++)
            {
                ComponentInfo cmpInfo = Values[j];
                if (cmpInfo.Div == div)
                    cmpInfos.Add(cmpInfo);
                else if (cmpInfo.Div == "M")
                {
                    if (div == "C")
                    {
                        if (cmpInfo.ContractorSupplied)
                            cmpInfos.Add(cmpInfo);
                    }
                    else if( div == "N" )
                    {
                        if (!cmpInfo.ContractorSupplied)
                            cmpInfos.Add(cmpInfo);
                    }
                }
            }

            return cmpInfos;
        }

        /// <summary>
        /// Returns non-PWI and PWI amounts for non-component items.  Used to adjust extended
        /// prices for components with respect to totals in removal rooms/work categories/groups.
        /// </summary>
        private NonPwiAndPwiAmts CalcNonComponentAmounts( [NotNull] InfoByAddonType divInfo, [NotNull] string divType )
        {
            // A division other than L, H, M or E returns zero amounts. M adds both material lists.
            NonPwiAndPwiAmts amts = new NonPwiAndPwiAmts();

            switch ( divType )
            {
                case "L":
                    amts += SumDivNonComponentAmount( divInfo.NonCompRetLaborList );
                    break;

                case "H":
                    amts += SumDivNonComponentAmount( divInfo.NonCompHOLaborList );
                    break;
					
                case "M":
                    amts += SumDivNonComponentAmount( divInfo.NonCompContSuppMaterialList );
                    amts += SumDivNonComponentAmount( divInfo.NonCompNonContSuppMaterialList );
                    break;
					
                case "E":
                    amts += SumDivNonComponentAmount( divInfo.NonCompEquipList );
                    break;
            }

            return amts;
        }
		
        /// <summary>
        /// Sums each entry's non-PWI and PWI amounts through the + operator.
        /// </summary>
        private NonPwiAndPwiAmts SumDivNonComponentAmount( [NotNull] NonComponentInfoList ncInfoList )
        {
            NonPwiAndPwiAmts ncAmounts = new NonPwiAndPwiAmts();

            for ( int i = ncInfoList.Count, j = 0; j < i; j++ )
            {
                NonComponentInfo ncInfo = ncInfoList[j];
                ncAmounts += ncInfo.Amounts;
            }
			
            return ncAmounts;
        }

        /// <summary>
        /// Like AdjustExtendedAmounts, but the targets come from the given breakdown filtered by
        /// opTypeToUse, less this category's non-component amounts.
        /// </summary>
        public void AdjustExtendedAmountsByCategory([NotNull] InfoByAddonType divInfo, [NotNull] ActivityBreakdown subTotals, OPBreakdown.Type opTypeToUse)
        {
            ActBDCalcSumValues sumValues = new ActBDCalcSumValues();
            sumValues.vType = ValueType.RCV;

            sumValues.epType = ExtPriceType.Material;
            sumValues.opType = opTypeToUse;
            NonPwiAndPwiAmts matTotal = PopulateComponentAmounts(subTotals, sumValues);

            sumValues.epType = ExtPriceType.Equipment;
            NonPwiAndPwiAmts equTotal = PopulateComponentAmounts( subTotals, sumValues );

            // sumValues is reused between calls, so opType carries through all four sums. rbType
            // is still unset for the material and equipment sums and is set only for the two labor
            // sums.
            sumValues.epType = ExtPriceType.Labor;

            sumValues.rbType = RepairedByBreakdown.Type.Contractor;
            NonPwiAndPwiAmts labTotal = PopulateComponentAmounts( subTotals, sumValues );

            sumValues.rbType = RepairedByBreakdown.Type.Homeowner;
            NonPwiAndPwiAmts hoTotal = PopulateComponentAmounts( subTotals, sumValues );

            matTotal -= CalcNonComponentAmounts( divInfo, "M" );
            equTotal -= CalcNonComponentAmounts( divInfo, "E" );
            labTotal -= CalcNonComponentAmounts( divInfo, "L" );
            hoTotal -= CalcNonComponentAmounts( divInfo, "H" );

            AdjustExtendedPrices( "L", labTotal );
            AdjustExtendedPrices( "H", hoTotal );
            AdjustExtendedPrices( "M", matTotal );
            AdjustExtendedPrices( "E", equTotal );
        }

        /// <summary>
        /// Targets per division come from the root group's room totals plus its group totals, less
        /// the project's non-component amounts. The list's extended amounts are then scaled to
        /// match them.
        /// </summary>
        public void AdjustExtendedAmounts( [NotNull] ProjAmounts projAmounts )
        {
            // EstData must be a ProjectDoc, and the root group's ID must be in GroupList.
            GroupInfo groupInfo = projAmounts.GroupList[( (ProjectDoc) projAmounts.EstData ).RootGroup.ID];
            ActivityBreakdown subTotals = new ActivityBreakdown( groupInfo.RoomTotals.RoomTotals );
            subTotals.Add( groupInfo.GroupTotals.RoomTotals );

            ActBDCalcSumValues sumValues = new ActBDCalcSumValues() { vType = ValueType.RCV };

            sumValues.epType = ExtPriceType.Material;
            NonPwiAndPwiAmts matTotal = PopulateComponentAmounts( subTotals, sumValues );

            sumValues.epType = ExtPriceType.Equipment;
            NonPwiAndPwiAmts equTotal = PopulateComponentAmounts( subTotals, sumValues );

            sumValues.epType = ExtPriceType.Labor;

            sumValues.rbType = RepairedByBreakdown.Type.Contractor;
            NonPwiAndPwiAmts labTotal = PopulateComponentAmounts( subTotals, sumValues );

            sumValues.rbType = RepairedByBreakdown.Type.Homeowner;
            NonPwiAndPwiAmts hoTotal = PopulateComponentAmounts( subTotals, sumValues );

            matTotal -= projAmounts.NonComponentMaterial;
            equTotal -= projAmounts.NonComponentEquipment;
            labTotal -= projAmounts.NonComponentRetailLabor;
            hoTotal -= projAmounts.NonComponentHomeownerLabor;

            AdjustExtendedPrices( "L", labTotal );
            AdjustExtendedPrices( "H", hoTotal );
            AdjustExtendedPrices( "M", matTotal );
            AdjustExtendedPrices( "E", equTotal );
        }

        /// <summary>
        /// Sets piiType on the caller's cValues. The PWI amount is the Yes-only sum, and the
        /// non-PWI amount is the rest of the All sum, each rounded to 2 places. For example, All
        /// 100.00 and Yes 30.00 give non-PWI 70.00 and PWI 30.00.
        /// </summary>
        [NotNull] private static NonPwiAndPwiAmts PopulateComponentAmounts( [NotNull] ActivityBreakdown subTotals, [NotNull] ActBDCalcSumValues cValues )
        {
            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
            double total = SysMath.Round( subTotals.CalculateSum( cValues ), 2 );

            cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;

            NonPwiAndPwiAmts amts = new NonPwiAndPwiAmts();
            amts.PwiAmount = SysMath.Round( subTotals.CalculateSum( cValues ), 2 );
            amts.NonPwiAmount = SysMath.Round( total - amts.PwiAmount, 2 );

            return amts;
        }

        /// <summary>
        /// Spreads each target across the division's components in proportion to their current
        /// extended amounts, to 2 places, and then writes the results back.
        /// </summary>
        private void AdjustExtendedPrices( string div, [NotNull] NonPwiAndPwiAmts cmpDivAmts )
        {
            double[] nonPwiAmts;
            double[] pwiAmts;
            GatherExtendedAmounts( div, out nonPwiAmts, out pwiAmts );

            SysMath.ProportionallyAdjustTotal( nonPwiAmts, cmpDivAmts.NonPwiAmount, 2, false );
            SysMath.ProportionallyAdjustTotal( pwiAmts, cmpDivAmts.PwiAmount, 2, false );

            ResetExtendedAmounts( div, nonPwiAmts, pwiAmts );
        }

        /// <summary>
        /// Matches divisions exactly, so "C" or "N" gathers nothing. The arrays follow list order,
        /// which ResetExtendedAmounts depends on.
        /// </summary>
        private void GatherExtendedAmounts( string div, [NotNull] out double[] nonPwiAmts, [NotNull] out double[] pwiAmts )
        {
            List<double> nonPwis = new List<double>();
            List<double> pwis = new List<double>();

            for ( int i = Count, j = 0; j < i; j++ )
            {
                ComponentInfo compInfo = Values[j];
                if ( compInfo.Div == div )
                {
                    nonPwis.Add( compInfo.GetExtendedAmount( -1, true, false, false ) );
                    pwis.Add( compInfo.GetExtendedAmount( -1, false, true, false ) );
                }
            }

            nonPwiAmts = nonPwis.ToArray();
            pwiAmts = pwis.ToArray();
        }

        /// <summary>
        /// Filters and iterates the same way as GatherExtendedAmounts, so index lines up with the
        /// gathered arrays. Changing the list between the two calls would break that alignment.
        /// </summary>
        private void ResetExtendedAmounts( string div, [NotNull] double[] nonPwiExtPrices, [NotNull] double[] pwiExtPrices )
        {
            int count = Count;
            int index = 0;
            for ( int i = 0; i < count; i++ )
            {
                ComponentInfo compInfo = Values[i];
                if ( compInfo.Div == div )
                {
                    compInfo.SetNonPwiExtendedAmount( nonPwiExtPrices[index] );
                    compInfo.SetPwiExtendedAmount( pwiExtPrices[index] );
                    index++;
                }
            }
        }

        #endregion Adjust Extended Totals

        /// <summary>
        /// Rebuilds the four list totals from the current extended amounts; any division other than
        /// L, H or M counts as equipment. It then totals and sorts every tag.
        /// </summary>
        internal void AccumulateTotals()
        {
            RetailLaborTotal = new NonPwiAndPwiAmts();
            HomeownerLaborTotal = new NonPwiAndPwiAmts();
            MaterialTotal = new NonPwiAndPwiAmts();
            EquipmentTotal = new NonPwiAndPwiAmts();

            for ( int i = Count, j = 0; j < i; j++ )
            {
                ComponentInfo cmpInfo = Values[j];
                if ( cmpInfo.Div == "L" )
                {
                    RetailLaborTotal.NonPwiAmount += cmpInfo.GetExtendedAmount( -1, true, false, false );
                    RetailLaborTotal.PwiAmount += cmpInfo.GetExtendedAmount( -1, false, true, false );
                }
                else if ( cmpInfo.Div == "H" )
                {
                    HomeownerLaborTotal.NonPwiAmount += cmpInfo.GetExtendedAmount( -1, true, false, false );
                    HomeownerLaborTotal.PwiAmount += cmpInfo.GetExtendedAmount( -1, false, true, false );
                }
                else if ( cmpInfo.Div == "M" )
                {
                    MaterialTotal.NonPwiAmount += cmpInfo.GetExtendedAmount( -1, true, false, false );
                    MaterialTotal.PwiAmount += cmpInfo.GetExtendedAmount( -1, false, true, false );
                }
                else
                {
                    EquipmentTotal.NonPwiAmount += cmpInfo.GetExtendedAmount( -1, true, false, false );
                    EquipmentTotal.PwiAmount += cmpInfo.GetExtendedAmount( -1, false, true, false );
                }
            }

            _tags.AccumulateTotals();
        }

        #region Labor Hours

        /// <summary>
        /// Always includes division L, and includes H only when includeHomeowner is set. The covID
        /// argument goes straight to each component's GetQty.
        /// </summary>
        private double GetLaborHours( int covID, bool includeHomeowner )
        {
            double result = 0;

            for ( int i = Count, j = 0; j < i; j++ )
            {
                ComponentInfo cmpInfo = Values[j];
                if ( cmpInfo.Div == "L" || ( includeHomeowner && cmpInfo.Div == "H" ) )
                    result += cmpInfo.GetQty( covID, true, true, false );
            }

            return result;
        }

        /// <summary>
        /// All three use division quantities: LaborHours includes homeowner labor, and the two
        /// contractor variants leave it out.
        /// </summary>
        public double LaborHours { get { return GetLaborHours( -1, true ); } }
        public double ContractorLaborHours { get { return GetLaborHours( -1, false ); } }
        public double GetContractorLaborHoursByCov( int covID ) { return GetLaborHours( covID, false ); }

        /// <summary>
        /// Totals accumulated for each tag.
        /// </summary>
        [NotNull] public TagItemComponentList Tags
        {
            // Returns the live instance, not a copy. Its totals reflect the most recent
            // AccumulateTotals.
            get { return _tags; }
        }
		#endregion Labor Hours
    }
}
