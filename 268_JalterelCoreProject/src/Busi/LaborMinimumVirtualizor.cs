using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
	/// <summary>
	/// Generates virtual line items from labor minimums so that labor minimums can be treated
	/// like other items when creating output, etc.
	/// </summary>
	public class LaborMinimumVirtualizor
    {
	    /// <summary>
	    /// The constructor builds all virtual items, summary items and categories at once; later
	    /// changes to the estimate are not reflected.
	    /// </summary>
	    public EstDataBase EstData { get; private set; }
	    public bool HasLaborMinimums { get; private set; }

	    #region Variables

	    #region 1.  Group Variables

	    private int? _labMinGrpId;
        private IGroupingDoc _labMinGrp;

	    #endregion

        #region 2.  Item Variables

        private readonly List<IItemDoc> _labMinItems = new List<IItemDoc>();
        private readonly Dictionary<int, int> _labMinItemIdToIdx = new Dictionary<int, int>();
        private readonly Dictionary<int, ITransferContainerWithItem> _labMinTrItems = new Dictionary<int, ITransferContainerWithItem>();
        
        private int _lastSumItemId;
	    private int _lastItemId;

        #endregion

        #region 3.  Summary Item Variables

        private readonly List<int> _sumIds = new List<int>();
        private readonly Dictionary<int, ISumItemDoc> _labMinSumItems = new Dictionary<int, ISumItemDoc>();
        private readonly Dictionary<int, ITransferContainerWithItem> _labMinTrSumItems = new Dictionary<int, ITransferContainerWithItem>();
        
        #endregion

        #region 4.  Category Variables

        private readonly List<string> _catCodes = new List<string>();
        private readonly Dictionary<string, ICategoryDoc> _labMinCats = new Dictionary<string, ICategoryDoc>();
        
        #endregion

        #region 5.  Other Variables

        private readonly Dictionary<int, IDs> _labMinIdToItemIDs = new Dictionary<int, IDs>();

        private struct IDs
        {
            public int ItemID;
            public int SumItemID;
        }

	    #endregion

	    #endregion

	    #region Constructor

	    /// <summary>
	    /// Order matters: summary items and categories are loaded from the dictionaries filled by
	    /// CreateVirtualItemsFromLaborMins.
	    /// </summary>
	    public LaborMinimumVirtualizor(EstDataBase estData)
	    {
	        EstData = estData;
	        CreateVirtualItemsFromLaborMins();
	        LoadSummaryItems();
	        LoadCategories();
	    }

	    #region A.  Create Virtual Items From Labor Mins

	    /// <summary>
	    /// Creates the virtual linear items, summary items, and group.
	    /// </summary>
	    private void CreateVirtualItemsFromLaborMins()
	    {
	        // Virtual items are produced only under the old labor cost model and when labor
	        // minimums are not filtered out as a whole.
	        if (EstData.Estimate.Prm.LaborCostModel != LaborCostModelXM7.OldModel || EstData.AreLaborMinimumsFilterExcluded())
	        {
	            HasLaborMinimums = false;
	            return;
	        }
	        
            #region 1.  Setup

            IMinimumsDoc labMinDoc = EstData.Estimate.EmbeddedPL.Minimums;
	        bool depreciateLabMin = EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.DepreciateLaborMinimums);

            #endregion

            #region 2.  Loop Over Labor Mins

            // Create virtual line items from labor mins
            foreach (IMinimumDoc labMin in labMinDoc.Items)
            {
                #region a.  Get LabMin Info

                double labMinTotal = EstData.GetLaborMinAdjustedAmount(labMin.ID);
                // A labor minimum is skipped when its adjusted amount is zero, it is not applied,
                // or none of its attached items pass the filter.
                if (SysMath.IsZero(labMinTotal) || !labMin.Apply || IsLaborMinimumFilterExcluded(labMin.ID))
                    continue;

                #endregion

                #region b.  Factor Support

                bool labMinFactor = false;
                // A factor of 100 with labMinFactor false is passed through when no attached item
                // applies a factor.
                int factor = 100;

                if (EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FactorItems) ||
                    EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FactorOnlyReplaceItems) ||
                    EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FactorAllExceptRemoveItems) ||
                    EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.RoofingFactorOptions))
                {
                    ICoverageDoc covDoc;
                    ((IProjectDoc)EstData.Estimate).Get(labMin.CoverageID, out covDoc);
                    // The coverage factor is used only if at least one attached line item has
                    // ApplyFactor set; the first such item ends the search.
                    if (covDoc.ApplyFactor)
                    {
                        List<int> lineItemIDs;
                        if (EstData.AreItemsAttachedToLaborMin(labMin.ID, out lineItemIDs))
                        {
                            ITransferContainerWithItem trLin = EstData.CreateNewTransferContainerWithItem();
                            foreach (int lineItemID in lineItemIDs)
                            {
                                trLin.Item.GetFromLinObj(trLin.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, lineItemID, null, ItemFlags.LinFill);
                                if (trLin.Item.ApplyFactor)
                                {
                                    labMinFactor = true;
                                    factor = covDoc.Factor;
                                    break;
                                }
                            }
                        }
                    }
                }

                #endregion

                #region c.  Build The Labor Minimum Transfer Item

                ITransferContainerWithItem trLabMin = EstData.CreateNewTransferContainerWithItem();
                ITransferItemDoc trLabMinItem = trLabMin.Item;

                trLabMinItem.GetFromLaborMinimum(trLabMin.Container, EstData.Estimate, labMin, labMinTotal, depreciateLabMin, labMinFactor, factor);

                // The summary ID is taken before the item ID; both counters advance once per labor
                // minimum, so the IDs stay paired.
                int sumItemID = GetNextAvailableLaborMinSummaryItemID();
                trLabMinItem.RefSumItemID = sumItemID;

                int itemID = GetNextAvailableLaborMinItemID();
                trLabMinItem.RefItemID = itemID;
                // This container is keyed by summary ID and keeps RefSumItemID set; the clone
                // below is keyed by item ID instead.
                _labMinTrSumItems.Add(sumItemID, trLabMin);

                #endregion

                #region d.  Build The Real Summary Item

                ISumItemDoc labMinSumItem = EstData.Estimate.EmbeddedPL.SumItems.CreateItem();
                labMinSumItem.ID = sumItemID;
                labMinSumItem.Act = trLabMinItem.Act;
                labMinSumItem.Cat = trLabMinItem.Cat;
                labMinSumItem.CatId = trLabMinItem.PriceListID;
                labMinSumItem.CoverageID = trLabMinItem.KnownCoverageID;
                labMinSumItem.Desc = trLabMinItem.Desc;
                // Division is always "L" for labor minimum summary items.
                labMinSumItem.Div = "L";
                labMinSumItem.Sel = trLabMinItem.Sel;
                labMinSumItem.OPable = trLabMinItem.IsOPable();
                labMinSumItem.SublimitCoverage = trLabMinItem.KnownSubLimitCoverageID;
                labMinSumItem.TaxJobType = trLabMinItem.TaxJobType;
                labMinSumItem.Taxable = trLabMinItem.Taxable;
                labMinSumItem.Unit = trLabMinItem.Unit;
                labMinSumItem.DescModified = trLabMinItem.DescModified;
                labMinSumItem.PaidIfIncurred = trLabMinItem.PaidIfIncurred;

                ISumActivityDoc labMinSumAct = labMinSumItem.SumActivities.CreateItem();
                labMinSumAct.Act = trLabMinItem.Act;
                // The summary activity carries the whole adjusted labor minimum total as its labor
                // base.
                labMinSumAct.LabBase = labMinTotal;
                labMinSumAct.PhaseID = labMin.PhaseID;
                labMinSumAct.UnitPriceModified = trLabMinItem.UnitPriceModified;

                labMinSumItem.SumActivities.Items.Add(labMinSumAct);

                _labMinSumItems.Add(sumItemID, labMinSumItem);

                #endregion

                #region e.  Build The Fully Indexed Item

                // Do not assume that trLabMin for the sum item is the master 
                // reference.  We need a complete Clone()
                ITransferContainerWithItem trLabMinClone = trLabMin.Clone(EstData.CreateNewTransferContainerWithItem);

                ITransferItemDoc trLabMinItemFullyIndexed = trLabMinClone.Item;
                // The item-level copy drops its summary reference and points at the virtual group
                // so it reports as a grouped line item.
                trLabMinItemFullyIndexed.RefSumItemID = 0;
                trLabMinItemFullyIndexed.RefGrpID = LaborMinimumGroupId;

                _labMinTrItems.Add(itemID, trLabMinClone);

                #endregion

                #region f.  Build The Real Linear Item

                IItemDoc labMinRealItem = LaborMinimumGroup.Items.CreateItem();
                labMinRealItem.ID = itemID;
                // The virtual line item is a summary reference whose SumRef links it back to the
                // virtual summary item built above.
                labMinRealItem.Type = ItemDocType.SummaryRef;
                labMinRealItem.Availability = trLabMinItemFullyIndexed.Availability;
                labMinRealItem.FilterExcluded = trLabMinItemFullyIndexed.FilterExcluded;

                IItemSummaryRefDoc labMinItemRef;
                labMinRealItem.GetSummaryRef(out labMinItemRef);
                labMinItemRef.SumRef = trLabMinItem.RefSumItemID;
                labMinItemRef.LineNumber = trLabMinItem.LineNumber;
                labMinItemRef.Calc = trLabMinItem.Calc;
                labMinItemRef.Qty = trLabMinItem.Qty;
                labMinItemRef.Depreciation = trLabMinItem.Deprec;
                labMinItemRef.DepreciationType = trLabMinItem.DeprecType;
                labMinItemRef.Recoverable = trLabMinItem.Recoverable;

                _labMinItems.Add(labMinRealItem);
                // Stores the list index so GetLaborMinItem can find the item by ID without a scan.
                _labMinItemIdToIdx.Add(itemID, _labMinItems.Count - 1);

                LaborMinimumGroup.Items.Items.Add(labMinRealItem);

                #endregion

                #region g.  Set Dictionaries

                // Add throws if the same labor minimum ID appears twice in the minimums list.
                _labMinIdToItemIDs.Add(labMin.ID, new IDs { ItemID = itemID, SumItemID = sumItemID });

                #endregion
            }

            #endregion

	        HasLaborMinimums = _labMinItems.Count > 0;
	    }

	    /// <summary>
	    /// Does the labor minimum have attached line items that are shown on the filtered estimate?
	    /// </summary>
	    /// <param name="minId">The labor minimum id</param>
	    private bool IsLaborMinimumFilterExcluded(int minId)
	    {
	        List<int> ids;
	        // Excluded when no attached item survives the filter, including when nothing is
	        // attached at all.
	        return !EstData.AreUnfilteredItemsAttachedToLaborMin(minId, out ids);
	    }

	    #region 3.  Get The Virtual Group's ID

	    /// <summary>
	    /// The global labor min group id.
	    /// </summary>
	    public int LaborMinimumGroupId
	    {
	        get
	        {
	            // Cache the lab min group ID so we only generate it once
	            if (!_labMinGrpId.HasValue)
	                _labMinGrpId = EstData.Estimate.GetNextAvailGrpID();

	            return _labMinGrpId.Value;
	        }
	    }

	    #endregion

	    #region 4.  Get The Virtual Group

	    /// <summary>
	    /// The custom created labor minimum grouping document.
	    /// </summary>
	    public IGroupingDoc LaborMinimumGroup
	    {
	        get
	        {
	            if (_labMinGrp == null)
	                _labMinGrp = EstData.CreateLaborMinimumGroup(LaborMinimumGroupId);

	            return _labMinGrp;
	        }
	    }
        #endregion

        #region 5.  Calculate Unique (LID/RID) For Line Items That Do Not Exist When Creating The Trans Doc

        /// <summary>
        /// Calculates a unique (LID/RID) for line items that do not exist when
        /// creating the Transfer Item, IE ANYTHING THAT HAS NEGATIVE VALUES AS
        /// SUPPORTING DATA.
        /// </summary>
        private int GetNextAvailableLaborMinItemID()
        {
            // After the first call, IDs are found by stepping upward past any ID the estimate
            // already uses; the first ID comes from the estimate.
            if (_lastItemId > 0)
            {
                do
                {
                    _lastItemId++;
                } while (((IProjectDoc)EstData.Estimate).Get(_lastItemId, out IItemDoc _));

                return _lastItemId;
            }

            _lastItemId = EstData.Estimate.GetNextAvailLinID(false);

            return _lastItemId;
        }

        #endregion

        #endregion

        #region B.  Support For The Virtual Line Items

        /// <summary>
        /// Returns an item from the estimate or from the virtualized labor minimum list.
        /// </summary>
        /// <param name="itemID">The ID of the line item.</param>
        /// <param name="item">The item that is returned.</param>
        /// <returns><see langword="false" /> if the item is not found; otherwise, <see langword="true" />.</returns>
        /// <remarks>Use the GetItem() from EstDataManager to retreive virtual items from the groups that are returned by this class.</remarks>
        public bool Get(int itemID, out IItemDoc item)
        {
            // Real estimate items take priority; the virtual list is checked only when the
            // estimate has no item with this ID.
            return ((IProjectDoc)EstData.Estimate).Get(itemID, out item) || GetLaborMinItem(itemID, out item, out _);
        }

        /// <summary>
        /// Given a virtual labor minimum item ID, return the IItemDoc and it's associated grouping doc.
        /// </summary>
        /// <param name="labMinItemID">The item to get</param>
        /// <param name="item">The output item</param>
        /// <param name="group">The output group</param>
        private bool GetLaborMinItem(int labMinItemID, out IItemDoc item, out IGroupingDoc group)
        {
            // Group is always set to the virtual group, even when the item is not found.
            group = LaborMinimumGroup;
            if (_labMinItemIdToIdx.TryGetValue(labMinItemID, out var idx))
            {
                item = _labMinItems[idx];
                return true;
            }

            item = null;
            return false;
        }

        /// <summary>
        /// Given a virtual (LID) labor minimum ID, retrieve its item.
        /// </summary>
        public bool GetFromLaborMinID(int labMinID, out IItemDoc item, out IGroupingDoc group)
        {
            if (_labMinIdToItemIDs.TryGetValue(labMinID, out var ids))
                return GetLaborMinItem(ids.ItemID, out item, out group);

            group = null;
            item = null;
            return false;
        }

        /// <summary>
        /// Returns a line item as an ITransferItemDoc from the estimate or from the virtualized labor.
        /// </summary>
        /// <param name="item">
        /// he item to build the ITransferItemDoc from.  This should be the one that comes from GetItem()
        /// so we can distinguish whether the item is a real lin item or a virtual one.
        /// </param>
        /// <param name="flags">
        /// A combination of ItemFlags flags that define the behavior of the filling of the transfer item
        /// </param>
        /// <param name="trItemContainer">The transfer object (item and container) for the linear item.</param>
        /// <returns>
        /// False if the item was not found or could not be successfully converted to an ITransferItemDoc;
        /// otherwise, true.
        /// </returns>
        public bool GetTransferItem(IItemDoc item, ItemFlags flags, out ITransferContainerWithItem trItemContainer)
        {
            // Virtual items are checked first so a virtual ID is never resolved against the
            // estimate.
            return GetLabMinTransferItem(item.ID, out trItemContainer) || EstData.GetTransferItem(item, flags, out trItemContainer);
        }

        /// <summary>
        /// Get the Transfer Items from the internal dictionary of labor minimums
        /// </summary>
        /// <param name="itemID">The labor mimimum item's ID to retrieve</param>
        private bool GetLabMinTransferItem(int itemID, out ITransferContainerWithItem trItemContainer)
        {
            if (_labMinTrItems.TryGetValue(itemID, out var found))
            {
                // A clone is returned so callers cannot change the stored master container.
                trItemContainer = found.Clone(EstData.CreateNewTransferContainerWithItem);
                return true;
            }

            trItemContainer = null;
            return false;
        }

        /// <summary>
        /// Returns a line item as an ITransferItemDoc from the estimate or from the virtualized labor.
        /// </summary>
        /// <param name="item">The item to build the ITransferItemDoc from.  This should be the one that comes from GetItem() so we can distinguish whether the item is a real lin item or a virtual one.</param>
        /// <param name="minusOnly">True to include only negative line items tagged with ModifierFlags.MinusOnly, false otherwise.</param>
        /// <param name="noMinus">true to exclude all neagtive line items, false otherwise</param>
        /// <param name="trItemContainer">The transfer object (item and container) for the linear item.</param>
        /// <returns>False if the item was not found or could not be successfully converted to an ITransferItemDoc; otherwise, true.</returns>
        public bool GetTransferItem(IItemDoc item, bool minusOnly, bool noMinus, out ITransferContainerWithItem trItemContainer)
        {
            if (_labMinTrItems.TryGetValue(item.ID, out var labMinContainer))
            {
                // Virtual labor minimum items are never returned when only negative items are
                // requested.
                if (!minusOnly)
                {
                    trItemContainer = labMinContainer.Clone(EstData.CreateNewTransferContainerWithItem);
                    return true;
                }

                trItemContainer = null;
                return false;
            }

            trItemContainer = EstData.CreateNewTransferContainerWithItem();
            ErrorStatus st;

            // The sign filter is "-" for negative items only, "+" to drop negative items, and null
            // for all items.
            if (minusOnly)
                st = trItemContainer.Item.GetFromLinObj(trItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate,
                                                         item.ID, "-", ItemFlags.LinFill);
            else
                st = noMinus ? 
                    trItemContainer.Item.GetFromLinObj(trItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate,
                                                     item.ID, "+", ItemFlags.LinFill) : 
                    trItemContainer.Item.GetFromLinObj(trItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate,
                                                     item.ID, null, ItemFlags.LinFill);

            return st == ErrorStatus.Success;
        }

        public bool DoesItemAccumulate(int itemID)
        {
            return Get(itemID, out IItemDoc item) && item != null && EstData.LIN_DoesItemAccumulate(item.Availability, itemID, item.FilterExcluded);
        }

        #endregion

        #region C. Support for retrevial of reference data for virtual string items

        public bool IsItemLaborMinimum(int itemID, out int labMinID)
        {
            return IsLaborMinimum(itemID, _labMinTrItems, out labMinID);
        }

        private static bool IsLaborMinimum(int id, Dictionary<int, ITransferContainerWithItem> collection, out int labMinID)
        {
            if (collection.TryGetValue(id, out var trCont))
            {
                labMinID = trCont.Item.RefLabMinID;
                // Only a positive RefLabMinID counts as a labor minimum.
                return labMinID > 0;
            }

            labMinID = 0;
            return false;
        }

        #endregion

        #region D.  Create Summary Items For The Created Labor Minimum Info

        #region 1.  Get Next Available ID For The Summary Items

        private int GetNextAvailableLaborMinSummaryItemID()
        {
            // Virtual summary IDs are simply incremented after the first, unlike item IDs, which
            // are checked against the estimate.
            if (_lastSumItemId > 0)
                return ++_lastSumItemId;

            _lastSumItemId = EstData.Estimate.EmbeddedPL.SumItems.GetNextAvailableId();
            return _lastSumItemId;
        }

        #endregion

        #region 2. Load Up The Summary Items

        /// <summary>
        /// Virtual summary items are merged into the existing ID order rather than appended.
        /// </summary>
        private void LoadSummaryItems()
        {
            // Add the existing items first
            foreach (ISumItemDoc sumItem in EstData.Estimate.EmbeddedPL.SumItems.Items)
            {
                _sumIds.Add(sumItem.ID);
            }

            // Insert the labor mins into the list
            foreach (ISumItemDoc labMinSumItem in _labMinSumItems.Values)
            {
                InsertLabMinSumItemInList(labMinSumItem);
            }

        }

        private void InsertLabMinSumItemInList(ISumItemDoc labMinSumItem)
        {
            int idToInsert = labMinSumItem.ID;
            for (int i = 0; i < _sumIds.Count; i++)
            {
                // Each virtual item goes before the first summary item that compares equal or
                // greater; if none does, it goes at the end.
                if (Get(_sumIds[i], out ISumItemDoc foundSumItem) && foundSumItem.Compare(labMinSumItem) >= 0)
                {
                    _sumIds.Insert(i, idToInsert);
                    return;
                }
            }

            _sumIds.Add(idToInsert);
        }

        #endregion

        #region 3.  Get A Summary Item Document

        /// <summary>
        /// Returns a valid sum item document from the estimate's price list.
        /// </summary>
        public bool Get(int sumItemID, out ISumItemDoc sumItem)
        {
            // The estimate's price list is searched first, then the virtual summary items.
            return ((IProjectDoc)EstData.Estimate).Get(sumItemID, out sumItem) || _labMinSumItems.TryGetValue(sumItemID, out sumItem);
        }

        #region Get A Summary Item For A LabMin ID

        /// <summary>
        /// Returns a summary item for a labmin id
        /// </summary>
        public bool GetFromLaborMinID(int labMinID, out ISumItemDoc sumItem)
        {
            if (_labMinIdToItemIDs.TryGetValue(labMinID, out var ids))
                return _labMinSumItems.TryGetValue(ids.SumItemID, out sumItem);

            sumItem = null;
            return false;
        }

        public int GetSumIDFromLinID(int itemID)
        {
            // Returns 0 when the item is missing or is not a summary reference.
            if (Get(itemID, out IItemDoc item) && item != null && item.GetSummaryRef(out var itemRef))
                return itemRef.SumRef;

            return 0;
        }

        #endregion

        #endregion

        #endregion

        #region E.  Support Items To Project The Labor Minimum Group

        #region 1. Get Parent of the Virtual Labor Minimum Group

        public bool GetGroupParent(IGroupingDoc grpDoc, out IGroupingDoc parentGrp)
        {
            // The virtual group reports the root as its parent but returns true only when labor
            // minimums exist.
            if (grpDoc.ID == LaborMinimumGroupId)
            {
                parentGrp = EstData.Estimate.RootGroup;
                return HasLaborMinimums;
            }

            return EstData.Estimate.GetParentOfGroupingDoc(grpDoc, out parentGrp);
        }

        public bool GetGroupParentID(IGroupingDoc grpDoc, out int parentID)
        {
            if (GetGroupParent(grpDoc, out var parentGrp))
            {
                parentID = parentGrp.ID;
                return true;
            }

            parentID = 0;
            return false;
        }

        #endregion

        #region 2.  Subroom0 Support

        /// <summary>
        /// Attempts to get the desc of the subroom group 0 of the group with the specified ID.
        /// </summary>
        /// <param name="grpID">The ID of the group.</param>
        public string GetSubroom0Desc(int grpID)
        {
            // The estimate's own subroom lookup wins; the labor minimum group description is used
            // only for the virtual group.
            return EstData.GetSubroom0Desc(grpID, out var desc) ? 
                desc : 
                grpID == LaborMinimumGroupId && HasLaborMinimums ? 
                    LaborMinimumGroup.Desc : 
                    string.Empty;
        }
        #endregion

        #endregion

        #region F.  Process Categories

        private void LoadCategories()
        {
            ICategoriesDoc cats = EstData.Estimate.EmbeddedPL.Categories;
            foreach (ICategoryDoc cat in cats.Items)
            {
                // Duplicate category codes are collapsed while keeping first-seen order.
                if (!_catCodes.Contains(cat.Code))
                    _catCodes.Add(cat.Code);
            }

            foreach (ISumItemDoc labMinSumItem in _labMinSumItems.Values)
            {
                string code = labMinSumItem.Cat;
                if (!_catCodes.Contains(code))
                {
                    _catCodes.Add(code);
                    // Virtual categories use the code as their description, since no category
                    // document exists for them.
                    if (!_labMinCats.ContainsKey(code))
                    {
                        ICategoryDoc vCat = cats.CreateItem();
                        vCat.Code = code;
                        vCat.Desc = code;
                        _labMinCats.Add(code, vCat);
                    }
                }
            }

            // If this data provider has a custom category sort order, use the category document order and don't sort.
            if (!EstData.GetGeneralDataProvider().HasCustomCategorySortOrder)
                _catCodes.Sort();

        }

        #endregion

        #endregion
    }
}
