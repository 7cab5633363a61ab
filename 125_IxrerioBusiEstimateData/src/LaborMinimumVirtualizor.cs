/*
 * Builds one merged view of an estimate's data that also holds virtual line items, summary items,
 * a group and categories made from applied labor minimums, without storing those records in
 * EstData. The constructor must first create the virtual records, then merge their summary IDs
 * into the summary order, then add their category codes to the category list, because the last two
 * steps read what the first produced. Most lookups check the virtual dictionaries or the reserved
 * labor-minimum group ID first and otherwise delegate to EstData; a few ask EstData first. Virtual
 * transfer documents are handed out through Clone. The child and sibling walkers attach the
 * labor-minimum group beneath the root group.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using UnitQuantityAvailableEnum = Core.Interface.ITables.AvailableEnum;


namespace Ixrerio.Busi.EstimateData
{
    public class LaborMinimumVirtualizor
    {
        /// <summary>
        /// Pairs the virtual line item ID with the virtual summary item ID created for one labor
        /// minimum.
        /// </summary>
        struct IDs
        {
            public int ItemID;
            public int SumItemID;
        }

        [NotNull] public EstData EstData { get; private set; }
        /// <summary>
        /// False when the labor cost model is anything other than NotApplicable, or when no minimum
        /// is applied with a nonzero adjusted amount.
        /// </summary>
        public bool HasLaborMinimums { get; private set; }

        /// <summary>
        /// Virtual line items in creation order. Forward walks such as GetNextLaborMinItemForSum
        /// and GetFirstCoverageItem rely on this order.
        /// </summary>
        [NotNull]
        private readonly List<ItemDoc> _labMinItems = new List<ItemDoc>();

        /// <summary>
        /// Maps a virtual item ID to its position in _labMinItems, so next-item lookups can step to
        /// index + 1.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, int> _labMinItemIdToIdx = new Dictionary<int, int>();

        /// <summary>
        /// Item-side transfer documents keyed by virtual item ID. RefSumItemID is cleared and
        /// RefGrpID points at the labor-minimum group.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, TransferItemDoc> _labMinTrItems = new Dictionary<int, TransferItemDoc>();

        /// <summary>
        /// Every summary ID in walking order: EstData's summaries, with the virtual ones inserted
        /// by LoadSummaryItems.
        /// </summary>
        [NotNull]
        private readonly List<int> _sumIds = new List<int>();

        [NotNull]
        private readonly Dictionary<int, SumItemDoc> _labMinSumItems = new Dictionary<int, SumItemDoc>();

        /// <summary>
        /// Summary-side transfer documents keyed by virtual summary ID. Each one keeps RefItemID
        /// pointing at its single virtual item.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, TransferItemDoc> _labMinTrSumItems = new Dictionary<int, TransferItemDoc>();

        /// <summary>
        /// Sorted, duplicate-free category codes from the project plus any codes that only the
        /// virtual summaries use.
        /// </summary>
        [NotNull]
        private readonly SysSortedList<string> _catCodes = new SysSortedList<string>();

        /// <summary>
        /// Holds synthesized categories only for codes that the project does not already define.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, CategoryDoc> _labMinCats = new Dictionary<string, CategoryDoc>();

        /// <summary>
        /// Keyed by labor minimum ID. A duplicate minimum ID would throw on Add during
        /// construction.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, IDs> _labMinIdToItemIDs = new Dictionary<int, IDs>();

        #region CONSTRUCTOR / init
        public LaborMinimumVirtualizor([NotNull] EstData estData)
        {
            EstData = estData;
            // Must run first: LoadSummaryItems and LoadCategories read _labMinSumItems, which this
            // call fills.
            CreateVirtualItemsFromLaborMins();
            LoadSummaryItems();
            LoadCategories();
        }

        private void CreateVirtualItemsFromLaborMins()
        {
            // Labor minimums become virtual records only under the NotApplicable cost model. Any
            // other model leaves every collection empty.
            if (EstData.Prm.LaborCostModel != LCMChoice.NotApplicable)
            {
                HasLaborMinimums = false;
                return;
            }

            MinimumDoc min;
            MinimumsDoc minimums = EstData.EmbeddedPL.Minimums;
            if (minimums.GetFirst(out min))
            {
                // Read once outside the loop so every minimum is converted with the same setting.
                bool minUsesLineAmounts = EstData.Xm8State.IsAvailable(UnitQuantityAvailableEnum.LaborMinUsesLineAmounts);
                do
                {
                    double amt = EstData.QuickLookup.GetLaborMinAdjustedAmount(min.ID);
                    // A minimum is skipped when its adjusted amount is zero or it is not marked
                    // Apply, so it gets no IDs, group entry or summary.
                    if (!SysMath.IsZero(amt) && min.Apply)
                    {
                        TransferItemDoc sumTrItem = TransferItemDoc.Create();
                        sumTrItem.GetFromLaborMinimum(EstData, min, amt, minUsesLineAmounts);

                        // The summary ID is taken before the item ID. The two come from separate
                        // counters, so their order does not change either value.
                        int sumID = GetNextAvailableLaborMinSummaryItemID();
                        sumTrItem.RefSumItemID = sumID;
                        int itemID = GetNextAvailableLaborMinItemID();
                        sumTrItem.RefItemID = itemID;

                        _labMinTrSumItems.Add(sumID, sumTrItem);
                        // The summary copies its descriptive and coverage fields from the transfer
                        // item and is always placed in division "L".
                        var sumItem = new SumItemDoc
                                          {
                                              ID = sumID,
                                              Act = sumTrItem.Act,
                                              Cat = sumTrItem.Cat,
                                              CoverageID = sumTrItem.KnownCoverageID,
                                              Desc = sumTrItem.Desc,
                                              Div = "L",
                                              Sel = sumTrItem.Sel,
                                              OPable = sumTrItem.OPable,
                                              SublimitCoverage = sumTrItem.KnownSubLimitCoverageID,
                                              TaxJobType = sumTrItem.TaxJobType,
                                              Taxable = sumTrItem.Taxable,
                                              Unit = sumTrItem.Unit,
                                              DescModified = sumTrItem.DescModified,
                                              PaidIfIncurred = sumTrItem.PaidIfIncurred
                                          };
                        // Exactly one activity per virtual summary. Its labor base is the adjusted
                        // amount, and its phase comes from the minimum.
                        sumItem.SumActivities.Add(new SumActivityDoc
                            {
                                Act = sumTrItem.Act,
                                LabBase = amt,
                                PhaseID = min.PhaseID,
                                UnitPriceModified = sumTrItem.UnitPriceModified
                            });
                        _labMinSumItems.Add(sumID, sumItem);

                        // The item-side copy drops the summary reference and is placed in the
                        // labor-minimum group. Asking for LaborMinimumGroupId here reserves the
                        // group ID from EstData on the first qualifying minimum.
                        TransferItemDoc itemTrItem = sumTrItem.Clone();
                        itemTrItem.RefSumItemID = 0;
                        itemTrItem.RefGrpID = LaborMinimumGroupId;

                        _labMinTrItems.Add(itemID, itemTrItem);
                        var itemDoc = new ItemDoc
                                          {
                                              ID = itemID,
                                              Type = Ixrerio.Data.ProjDoc.ItemType.SummaryRef,
                                              Availability = itemTrItem.Availability
                                          };

                        // GetSummaryRef returns a summary-reference view of an item created as
                        // ItemType.SummaryRef. Its SumRef ties the item to the summary ID created
                        // above.
                        ItemSummaryRefDoc sumRef;
                        itemDoc.GetSummaryRef(out sumRef);
                        sumRef.SumRef = sumTrItem.RefSumItemID;
                        sumRef.LineNumber = sumTrItem.LineNumber;
                        sumRef.Calc = sumTrItem.Calc;
                        sumRef.Qty = sumTrItem.Qty;
                        sumRef.Depreciation = sumTrItem.Deprec;
                        sumRef.DepreciationType = sumTrItem.DeprecType;
                        sumRef.Recoverable = sumTrItem.Recoverable;

                        _labMinItems.Add(itemDoc);
                        // The index is recorded right after the Add, so Count - 1 is the new
                        // item's position.
                        _labMinItemIdToIdx.Add(itemID, _labMinItems.Count - 1);
                        // Reading LaborMinimumGroup creates the group the first time. Each virtual
                        // item then becomes one of its children.
                        LaborMinimumGroup.Items.Add(itemDoc);
                        _labMinIdToItemIDs.Add(min.ID, new IDs {ItemID = itemID, SumItemID = sumID});
                    }
                }
                while (minimums.GetNext(ref min));
            }

            // The flag reflects whether any minimum qualified, not merely whether minimums exist.
            HasLaborMinimums = _labMinItems.Count > 0;
        }
        #endregion

        #region Retrieving group(s)
        private int? _labMinGrpId;
        /// <summary>
        /// Lazily reserves a group ID from EstData on first read and caches it, so every later
        /// comparison against this ID sees the same value.
        /// </summary>
        public int LaborMinimumGroupId
        {
            get { return (_labMinGrpId ?? (_labMinGrpId = EstData.GetNextAvailGrpID(false))).Value; }
        }

        private GroupingDoc _labMinGrp;
        [NotNull]
        public GroupingDoc LaborMinimumGroup
        {
            // Built on first access with the cached group ID, the fixed code "LABOR_MINS" and
            // subroom type, and marked as not a sketch room.
            get
            {
                if (_labMinGrp == null)
                {
                    _labMinGrp = new GroupingDoc
                                     {
                                         ID = LaborMinimumGroupId,
                                         Code = "LABOR_MINS",
                                         Desc = RS.LABOR_MINIMUMS_APPLIED,
                                         Type = GroupingType.Subroom
                                     };
                    _labMinGrp.SetIsSketchRoom(false);
                }

                return _labMinGrp;
            }
        }
        #endregion

        #region Retrieving Summary Items
        [NotNull]
        private Dictionary<int,int> SumItemIdToIdx
        {
            // Built on first read from _sumIds. This holds only because the constructor has
            // already finished filling _sumIds. A summary ID that appears twice would make Add
            // throw.
            get
            {
                if (_sumIdToIdx == null)
                {
                    _sumIdToIdx = new Dictionary<int, int>(_sumIds.Count);
                    int i = 0;
                    foreach (int sumId in _sumIds)
                    {
                        _sumIdToIdx.Add(sumId, i);
                        i++;
                    }
                }

                return _sumIdToIdx;
            }
        }
        private Dictionary<int, int> _sumIdToIdx;

        private int _lastItemId;
        /// <summary>
        /// The first call takes EstData's next free line ID. Later calls add one at a time and skip
        /// any ID EstData already uses. Example: the first call returns 40; if EstData holds 41,
        /// the next call steps past it and returns 42.
        /// </summary>
        private int GetNextAvailableLaborMinItemID()
        {
            if (_lastItemId > 0)
            {
                ItemDoc doc;
                do
                {
                    ++_lastItemId;
                } while (EstData.Get(_lastItemId, out doc));

                return _lastItemId;
            }

            _lastItemId = EstData.GetNextAvailLinID(false);
            return _lastItemId;
        }
        /// <summary>
        /// EstData is asked first, so a real item wins over a virtual item with the same ID.
        /// </summary>
        public bool Get(int itemID, [CanBeNull] out ItemDoc item)
        {
            return EstData.Get(itemID, out item) || GetLaborMinItem(itemID, out item);
        }

        /// <summary>
        /// A nonzero RefLabMinID routes to the virtual item for that minimum. Otherwise RefID is
        /// resolved in EstData.
        /// </summary>
        public bool Get(PTItemDoc ptItem, [CanBeNull] out ItemDoc item)
        {
            return ptItem.RefLabMinID != 0 ?
                GetFromLaborMinID(ptItem.RefLabMinID, out item) :
                EstData.Get(ptItem.RefID, out item);
        }

        private bool GetLaborMinItem(int labMinItemID, [CanBeNull] out ItemDoc item)
        {
            int idx;
            if (_labMinItemIdToIdx.TryGetValue(labMinItemID, out idx))
            {
                item = _labMinItems[idx];
                return true;
            }
            item = null;
            return false;
        }

        public bool GetFromLaborMinID(int labMinID, [CanBeNull] out ItemDoc item)
        {
            IDs ids;
            if (_labMinIdToItemIDs.TryGetValue(labMinID, out ids))
            {
                return GetLaborMinItem(ids.ItemID, out item);
            }

            item = null;
            return false;
        }

        /// <summary>
        /// A labor-minimum summary is served only from the virtual items. For any other ID, EstData
        /// is tried first and the virtual list is the fallback, which matters for the wildcard ID
        /// 0.
        /// </summary>
        public bool GetFirstItemForSum(int sumID, [CanBeNull] out ItemDoc item)
        {
            return _labMinSumItems.ContainsKey(sumID) ? 
                GetFirstLaborMinItemForSum(sumID, out item) :
                EstData.GetFirstItemForSum(sumID, out item, false) || GetFirstLaborMinItemForSum(sumID, out item);
        }

        /// <summary>
        /// A sumID of 0 acts as a wildcard and returns the first virtual item. Otherwise the first
        /// item whose SumRef equals sumID is returned.
        /// </summary>
        public bool GetFirstLaborMinItemForSum(int sumID, [CanBeNull] out ItemDoc item)
        {
            foreach (ItemDoc labMinItem in _labMinItems)
            {
                if (sumID == 0)
                {
                    item = labMinItem;
                    return true;
                }

                ItemSummaryRefDoc sumRef;
                if (labMinItem.GetSummaryRef(out sumRef) && sumRef.SumRef == sumID)
                {
                    item = labMinItem;
                    return true;
                }
            }

            item = null;
            return false;
        }

        public bool GetNextItemForSum(int sumID, [NotNull] ItemDoc prevItem, [CanBeNull] out ItemDoc nextItem)
        {
            return _labMinSumItems.ContainsKey(sumID) ?
                GetNextLaborMinItemForSum(sumID, prevItem, out nextItem) :
                EstData.GetNextItemForSum(sumID, prevItem, out nextItem, false) || GetNextLaborMinItemForSum(sumID, prevItem, out nextItem);
        }

        /// <summary>
        /// Each virtual summary has exactly one item, so a nonzero sumID never has a next virtual
        /// item. Only the wildcard walk continues.
        /// </summary>
        public bool GetNextLaborMinItemForSum(int sumID, [NotNull] ItemDoc prevItem, [CanBeNull] out ItemDoc nextItem)
        {
            if (sumID != 0)
            {
                nextItem = null;
                return false;
            }

            int idx;
            // A previous item that is virtual steps to the following list entry. A previous item
            // from EstData means the EstData walk is finished, so the walk restarts at the first
            // virtual item.
            if (_labMinItemIdToIdx.TryGetValue(prevItem.ID, out idx))
            {
                int i = idx + 1;
                if (i < _labMinItems.Count)
                {
                    nextItem = _labMinItems[i];
                    return nextItem != null;
                }
            }
            else
            {
                return GetFirstLaborMinItemForSum(0, out nextItem);
            }

            nextItem = null;
            return false;
        }

        /// <summary>
        /// For the labor-minimum group, items are matched by the coverage IDs on their cached
        /// transfer documents. A null sublimitID matches any sublimit.
        /// </summary>
        public bool GetFirstCoverageItem(int coverageID, [CanBeNull] int? sublimitID, [NotNull] GroupingDoc grp, [CanBeNull] out ItemDoc item)
        {
            if (grp.ID != LaborMinimumGroupId)
            {
                return EstData.GetFirstCoverageItem(coverageID, sublimitID, grp, out item);
            }

            foreach (ItemDoc labMinItem in _labMinItems)
            {
                TransferItemDoc trItem;
                if (_labMinTrItems.TryGetValue(labMinItem.ID, out trItem) && trItem.KnownCoverageID == coverageID)
                {
                    if (sublimitID != null && trItem.KnownSubLimitCoverageID != sublimitID)
                    {
                        continue;
                    }

                    item = labMinItem;
                    return true;
                }
            }

            item = null;
            return false;
        }

        /// <summary>
        /// Only the labor-minimum group is walked here, through its Items collection starting after
        /// prevItem. Other groups are delegated.
        /// </summary>
        public bool GetNextCoverageItem(int coverageID, [CanBeNull] int? sublimitID, [NotNull] GroupingDoc grp, [NotNull] ItemDoc prevItem, [CanBeNull] out ItemDoc nextItem)
        {
            if (grp.ID != LaborMinimumGroupId)
            {
                return EstData.GetNextCoverageItem(coverageID, sublimitID, grp, prevItem, out nextItem);
            }

            ItemsDoc items = grp.Items;
            if (items.GetNext(prevItem, out nextItem))
            {
                do
                {
                    TransferItemDoc trItem;
                    if (_labMinTrItems.TryGetValue(nextItem.ID, out trItem) && trItem.KnownCoverageID == coverageID)
                    {
                        if (sublimitID != null && trItem.KnownSubLimitCoverageID != sublimitID)
                        {
                            // Inside a do-while, continue jumps to the while condition, so the
                            // walk still advances to the next item.
                            continue;
                        }

                        return true;
                    }
                }
                while (items.GetNext(ref nextItem));
            }

            return false;
        }

        public bool GetTransferItem(int itemID, [CanBeNull] string act, [NotNull] out TransferItemDoc trItem)
        {
            return GetTransferItem(itemID, act, ItemFlags.LinFill, out trItem);
        }

        /// <summary>
        /// Virtual items are served from the cache and ignore act and flags. Others are built from
        /// EstData, and the call succeeds only on ErrorStatus.Success.
        /// </summary>
        public bool GetTransferItem(int itemID, [CanBeNull] string act, ItemFlags flags, [NotNull] out TransferItemDoc trItem)
        {
            if (GetLabMinTransferItem(itemID, out trItem))
            {
                return true;
            }

            trItem = TransferItemDoc.Create();
            return trItem.GetFromLinObj(EstData, itemID, act, flags) == ErrorStatus.Success;
        }

        public bool GetTransferItem([NotNull] ItemDoc item, ItemFlags flags, [NotNull] out TransferItemDoc trItem)
        {
            // The cached virtual copy is preferred. Otherwise EstData builds the transfer item
            // with the given flags.
            return GetLabMinTransferItem(item.ID, out trItem) || EstData.GetTransferItem(item, flags, out trItem);
        }

        private bool GetLabMinTransferItem(int itemID, [CanBeNull] out TransferItemDoc trItem)
        {
            TransferItemDoc doc;
            if (_labMinTrItems.TryGetValue(itemID, out doc))
            {
                trItem = doc.Clone();
                return true;
            }

            trItem = null;
            return false;
        }

        /// <summary>
        /// When minusOnly is set, a virtual item yields nothing. minusOnly takes precedence over
        /// noMinus, which selects the "+" activity for real items.
        /// </summary>
        public bool GetTransferItem([NotNull] ItemDoc item, bool minusOnly, bool noMinus, [CanBeNull] out TransferItemDoc trItem)
        {
            TransferItemDoc doc;
            if (_labMinTrItems.TryGetValue(item.ID, out doc))
            {
                if (!minusOnly)
                {
                    trItem = doc.Clone();
                    return true;
                }
                
                trItem = null;
                return false;
            }

            trItem = TransferItemDoc.Create();
            ErrorStatus stat;
            if (minusOnly)
            {
                stat = trItem.GetFromLinObj(EstData, item, "-");
            }
            else if (noMinus)
            {
                stat = trItem.GetFromLinObj(EstData, item, "+");
            }
            else
            {
                stat = trItem.GetFromLinObj(EstData, item);
            }

            return stat == ErrorStatus.Success;
        }

        public bool GetTransferItem(QrDataItemDoc qrItem, out TransferItemDoc trItem)
        {
            // A positive LaborMinimumID routes through the minimum-to-item map. An unknown minimum
            // returns false without falling back to the line item reference.
            int labMinID = qrItem.LaborMinimumID;
            if (labMinID > 0)
            {
                IDs ids;
                if (_labMinIdToItemIDs.TryGetValue(labMinID, out ids))
                {
                    return GetTransferItem(ids.ItemID, null, ItemFlags.Item | ItemFlags.Assemblies, out trItem);
                }

                trItem = null;
                return false;
            }

            return GetTransferItem(qrItem.LineItemReferenceID, null, ItemFlags.Item | ItemFlags.Assemblies, out trItem);
        }

        public bool DoesItemAccumulate(int itemID)
        {
            ItemDoc item;
            // Virtual items resolve through Get, so EstData's accumulation rules apply to them by
            // availability and ID.
            return Get(itemID, out item) && item != null && EstData.LIN_DoesItemAccumulate(item.Availability, itemID);
        }

        public bool DoesItemAccumulateInInitialSettlement(int itemID)
        {
            ItemDoc item;
            return Get(itemID, out item) && item != null && EstData.LIN_DoesItemAccumulateInInitialSettlement(item);
        }

        public bool IsItemLaborMinimum(int itemID, out int labMinID)
        {
            return IsLaborMinimum(itemID, _labMinTrItems, out labMinID);
        }

        /// <summary>
        /// Shared by the item and summary checks. Only a positive RefLabMinID counts, so a cached
        /// document with 0 returns false.
        /// </summary>
        private static bool IsLaborMinimum(int id, Dictionary<int, TransferItemDoc> collection, out int labMinID)
        {
            TransferItemDoc trItem;
            if (collection.TryGetValue(id, out trItem))
            {
                labMinID = trItem.RefLabMinID;
                return labMinID > 0;
            }

            labMinID = 0;
            return false;
        }

        /// <summary>
        /// For any group other than the labor-minimum group, EstData does the work with false
        /// passed as its third argument.
        /// </summary>
        public void AddLineItemsToContainer([NotNull] GroupingDoc grp, [NotNull] TransferContainerDoc tc, bool splitRemoveAndReplace,
                                            bool pricingItemsOnly, bool usedOutsideEstimate, bool initialSettlementOnly)
        {
            if (grp.ID != LaborMinimumGroupId)
            {
                EstData.AddLineItemsToContainer(grp, tc, false, splitRemoveAndReplace, pricingItemsOnly, usedOutsideEstimate, initialSettlementOnly);
                return;
            }

            ItemsDoc iDocs = grp.Items;
            ItemDoc iDoc;
            if (iDocs.GetFirst(out iDoc) && iDoc != null)
            {
                do
                {
                    // Filters the virtual group's items the same way EstData's pricing and
                    // initial-settlement rules would. continue falls through to the GetNext
                    // condition.
                    if (pricingItemsOnly && !EstData.LIN_DoesItemAccumulate(iDoc.Availability, iDoc.ID)) continue;
                    if (initialSettlementOnly && !EstData.LIN_DoesItemAccumulateInInitialSettlement(iDoc)) continue;

                    TransferItemDoc tdoc;
                    // Each added document is a clone, so the container's copy is separate from the
                    // cached one.
                    if (GetLabMinTransferItem(iDoc.ID, out tdoc))
                        tc.AddItem(tdoc);
                }
                while (iDocs.GetNext(ref iDoc) && iDoc != null);
            }
        }

        /// <summary>
        /// Virtual items are priced from their cached transfer documents with QuickLookup's
        /// unit-price decimal places. All other items are priced by EstData.
        /// </summary>
        public double GetUnitPrice([NotNull] ItemDoc iDoc, string act)
        {
            int labMinID;
            if (IsItemLaborMinimum(iDoc.ID, out labMinID))
            {
                TransferItemDoc trItem;
                return GetLabMinTransferItem(iDoc.ID, out trItem) && trItem != null ? trItem.GetUnitPrice(act, EstData.QuickLookup.UnitPriceDecPlaces) : 0;
            }
            return EstData.GetUnitPrice(iDoc, act);
        }
        #endregion

        #region Retrieving Summaries
        private int _lastSumItemId;
        /// <summary>
        /// The first call takes EstData's next free summary ID. Later calls simply add one without
        /// checking EstData.
        /// </summary>
        private int GetNextAvailableLaborMinSummaryItemID()
        {
            if (_lastSumItemId > 0)
            {
                return ++_lastSumItemId;
            }

            _lastSumItemId = EstData.NextAvailSum(true);
            return _lastSumItemId;
        }

        /// <summary>
        /// EstData's summary order is copied first, then each virtual summary is inserted into it,
        /// so the merged walk keeps the project's ordering.
        /// </summary>
        private void LoadSummaryItems()
        {
            SumItemsDoc sums = EstData.SumItems;
            SumItemDoc sum;
            if (sums.GetFirst(out sum))
            {
                do
                {
                    _sumIds.Add(sum.ID);
                }
                while (sums.GetNext(ref sum));
            }

            foreach (SumItemDoc doc in _labMinSumItems.Values)
            {
                InsertLabMinSumItemInList(doc);
            }
        }

        /// <summary>
        /// Inserts the virtual summary before the first project summary that compares equal or
        /// greater. If none does, it goes at the end. Example: with [10, 11, 12] where 11 compares
        /// &gt;= virtual 50, the list becomes [10, 50, 11, 12]. Virtual IDs already inserted are
        /// not found by EstData.Get and are passed over.
        /// </summary>
        private void InsertLabMinSumItemInList([NotNull] SumItemDoc labMinSumItem)
        {
            int labMinSumItemId = labMinSumItem.ID;
            for (int i = 0; i < _sumIds.Count; i++)
            {
                SumItemDoc doc;
                if (EstData.Get(_sumIds[i], out doc) && doc.Compare(labMinSumItem) >= 0)
                {
                    _sumIds.Insert(i, labMinSumItemId);
                    return;
                }
            }
            _sumIds.Add(labMinSumItemId);
        }

        /// <summary>
        /// EstData is asked first, and the virtual dictionary is the fallback.
        /// </summary>
        public bool Get(int sumItemID, [CanBeNull] out SumItemDoc sumItem)
        {
            return EstData.Get(sumItemID, out sumItem) ||
                _labMinSumItems.TryGetValue(sumItemID, out sumItem);
        }

        public bool Get(PTItemDoc ptItem, [CanBeNull] out SumItemDoc sumItem)
        {
            return ptItem.RefLabMinID != 0 ?
                GetFromLaborMinID(ptItem.RefLabMinID, out sumItem) :
                EstData.Get(ptItem.RefID, out sumItem);
        }

        public bool GetFromLaborMinID(int labMinID, [CanBeNull] out SumItemDoc sumItem)
        {
            IDs ids;
            if (_labMinIdToItemIDs.TryGetValue(labMinID, out ids))
            {
                return _labMinSumItems.TryGetValue(ids.SumItemID, out sumItem);
            }

            sumItem = null;
            return false;
        }

        /// <summary>
        /// Walks the merged order and stops early once MeetsFilterCriteria reports the walk is past
        /// the matching range, which relies on the sorted order.
        /// </summary>
        public bool GetFirstSum([CanBeNull] string catCode, [CanBeNull] string selCode, [CanBeNull] string actCode, [CanBeNull] int? coverageID, SumType sumType, [CanBeNull] out SumItemDoc sumItem)
        {
            bool beyondFilterCritera = false;
            foreach (int sumId in _sumIds)
            {
                if (Get(sumId, out sumItem))
                {
                    if (sumItem.MeetsFilterCriteria(catCode, selCode, actCode, coverageID, sumType, out beyondFilterCritera))
                    {
                        return true;
                    }

                    if (beyondFilterCritera)
                    {
                        break;
                    }
                }
            }

            sumItem = null;
            return false;
        }

        /// <summary>
        /// Resumes from the position of sumItem in the merged order. A summary not in the index
        /// returns false.
        /// </summary>
        public bool GetNextSum([CanBeNull] string catCode, [CanBeNull] string selCode, [CanBeNull] string actCode, [CanBeNull] int? coverageID, SumType sumType, 
            [NotNull] SumItemDoc sumItem, [CanBeNull] out SumItemDoc nextSumItem)
        {
            int i;
            bool beyondFilterCritera = false;
            if (SumItemIdToIdx.TryGetValue(sumItem.ID, out i))
            {
                while (GetNextSumItemByIndex(ref i, out nextSumItem))
                {
                    if (nextSumItem.MeetsFilterCriteria(catCode, selCode, actCode, coverageID, sumType, out beyondFilterCritera))
                    {
                        return true;
                    }

                    if (beyondFilterCritera)
                    {
                        break;
                    }
                }
            }

            nextSumItem = null;
            return false;
        }

        /// <summary>
        /// The first summary in merged order with an activity for the phase and coverage supplies
        /// the result.
        /// </summary>
        public bool GetFirstSumActUsingPhase(int phaseID, [CanBeNull] int? coverageID, [CanBeNull] out SumActivityDoc sumAct)
        {
            sumAct = null;
            foreach (int sumId in _sumIds)
            {
                SumItemDoc item;
                if (Get(sumId, out item) && item.GetFirstSumActUsingPhase(phaseID, coverageID, out sumAct))
                {
                    return true;
                }
            }

            sumAct = null;
            return false;
        }

        /// <summary>
        /// Tries the next matching activity inside the same summary first, then moves on to the
        /// following summaries in merged order.
        /// </summary>
        public bool GetNextSumActUsingPhase(int phaseID, [CanBeNull] int? coverageID, [NotNull] SumActivityDoc sumAct, [CanBeNull] out SumActivityDoc nextSumAct)
        {
            if (sumAct.GetNextSumActUsingPhase(phaseID, out nextSumAct))
            {
                return true;
            }

            SumItemDoc containerSumItem;
            if (!sumAct.GetSumItem(out containerSumItem))
            {
                return false;
            }

            int i;
            if (SumItemIdToIdx.TryGetValue(containerSumItem.ID, out i))
            {
                SumItemDoc sumItem;
                while (GetNextSumItemByIndex(ref i, out sumItem))
                {
                    if (sumItem.GetFirstSumActUsingPhase(phaseID, coverageID, out nextSumAct))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Pre-increments the index, so the caller passes the current position. IDs that no longer
        /// resolve are skipped.
        /// </summary>
        private bool GetNextSumItemByIndex(ref int sumItemIdx, [CanBeNull] out SumItemDoc nextSumItem)
        {
            while (++sumItemIdx < _sumIds.Count)
            {
                int sumItemId = _sumIds[sumItemIdx];
                if (Get(sumItemId, out nextSumItem))
                {
                    return true;
                }
            }

            nextSumItem = null;
            return false;
        }

        /// <summary>
        /// Counts matching activities, not summaries: a summary with two activities on the phase
        /// adds two. A null coverageID counts every coverage.
        /// </summary>
        public int GetSummaryItemCountForPhase(int phaseID, [CanBeNull] int? coverageID)
        {
            int numSumActUsingPhase = 0;
            foreach (int sumId in _sumIds)
            {
                SumItemDoc sumItem;
                if (!Get(sumId, out sumItem) || sumItem == null)
                {
                    continue;
                }

                if (coverageID != null && sumItem.CoverageID != coverageID)
                {
                    continue;
                }

                SumActivitiesDoc sumActs = sumItem.SumActivities;
                SumActivityDoc sumAct;
                if (sumActs.GetFirst(out sumAct))
                {
                    do
                    {
                        if (sumAct.PhaseID == phaseID)
                        {
                            numSumActUsingPhase++;
                        }
                    }
                    while (sumActs.GetNext(ref sumAct));
                }
            }

            return numSumActUsingPhase;
        }

        /// <summary>
        /// Returns 0 when the item is unknown or is not a summary reference.
        /// </summary>
        public int GetSumIDFromLinID(int itemID)
        {
            ItemDoc item;
            ItemSummaryRefDoc sumRef;
            return Get(itemID, out item) && item != null && item.GetSummaryRef(out sumRef) ? sumRef.SumRef : 0;
        }

        public bool GetTransferItemFromSum(int sumItemId, [CanBeNull] string act, ItemFlags flags, [NotNull] out TransferItemDoc sumTrItem)
        {
            if (GetLaborMinTransferItemFromSum(sumItemId, out sumTrItem))
            {
                return true;
            }

            sumTrItem = TransferItemDoc.Create();
            return sumTrItem.GetFromSum(EstData, sumItemId, act, flags) == ErrorStatus.Success;
        }

        public bool GetTransferItemFromSum([NotNull] SumItemDoc sumItem, [CanBeNull] string act, [NotNull] out TransferItemDoc sumTrItem)
        {
            if (GetLaborMinTransferItemFromSum(sumItem.ID, out sumTrItem))
            {
                return true;
            }

            sumTrItem = TransferItemDoc.Create();
            return sumTrItem.GetFromSum(EstData, sumItem, act, ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components) == ErrorStatus.Success;
        }

        /// <summary>
        /// The summary-side clone has RefItemID cleared to 0, mirroring the item side, where
        /// RefSumItemID is cleared.
        /// </summary>
        private bool GetLaborMinTransferItemFromSum(int sumItemId, [CanBeNull] out TransferItemDoc sumTrItem)
        {
            TransferItemDoc sumItem;
            if (_labMinTrSumItems.TryGetValue(sumItemId, out sumItem))
            {
                sumTrItem = sumItem.Clone();
                sumTrItem.RefItemID = 0;
                return true;
            }

            sumTrItem = null;
            return false;
        }

        /// <summary>
        /// A virtual summary has one item, so it is entirely of the requested settlement type
        /// exactly when that item's initial-settlement accumulation matches the flag.
        /// </summary>
        public bool IsSummaryItemCompletelySettlementType(int sumID, bool initialSettlement)
        {
            TransferItemDoc sumItem;
            if (!_labMinTrSumItems.TryGetValue(sumID, out sumItem))
            {
                return EstData.IsSummaryItemCompletelySettlementType(null, sumID, initialSettlement);
            }

            return DoesItemAccumulateInInitialSettlement(sumItem.RefItemID) == initialSettlement;
        }

        public void GetExtendedSummaryInfo(int sumID, [CanBeNull] string act, out int count, out double qty, out double amt)
        {
            TransferItemDoc sumItem;
            // A virtual summary reports a count of one, a quantity of 1.0 and its unit price when
            // its item accumulates in initial settlement. Otherwise all three are zero. A null act
            // uses the summary's own activity.
            if (_labMinTrSumItems.TryGetValue(sumID, out sumItem))
            {
                count = 0;
                qty   = 0.0;
                amt   = 0.0;
                if (DoesItemAccumulateInInitialSettlement(sumItem.RefItemID))
                {
                    count = 1;
                    qty   = 1.0;
                    amt   = sumItem.GetUnitPrice(act ?? sumItem.Act, EstData.Info.GetUnitPriceDecPlaces());
                }
            }
            else
            {
                EstData.GetExtendedSummaryInfo(sumID, act, null, out count, out qty, out amt);
            }
        }

        [NotNull]
        public ExtendedPriceData SUM_GetExtendedPriceData(int sumID, [NotNull] ProjExtendedPriceCalculator pepc, [CanBeNull] string act,
                                                                    [CanBeNull] GroupMarks groupMarks, bool initialSettlementOnly)
        {
            TransferItemDoc sumItem;
            // For a virtual summary, any failed step (missing item, unmarked group, settlement
            // filter, pricing error or null data) yields an empty ExtendedPriceData instead of
            // delegating to EstData.
            if (_labMinTrSumItems.TryGetValue(sumID, out sumItem))
            {
                TransferItemDoc item;
                if (_labMinTrItems.TryGetValue(sumItem.RefItemID, out item))
                {
                    if (groupMarks == null || groupMarks.IsMarked(item.RefGrpID))
                    {
                        if (!initialSettlementOnly || DoesItemAccumulateInInitialSettlement(item.RefItemID))
                        {
                            var priceData = new ProjExtendedPriceData();
                            string errString;
                            if (priceData.GetFromTransferItem(pepc, item, act ?? item.Act, out errString))
                            {
                                var pData = priceData.GetItem();
                                if (pData != null)
                                {
                                    pData.Round();
                                    return pData;
                                }
                            }
                        }
                    }
                }

                return new ExtendedPriceData();
            }
            return EstData.SUM_GetExtendedPriceData(sumID, pepc, act, groupMarks, initialSettlementOnly);
        }

        public double GetSumItemTotalQty(int sumID)
        {
            TransferItemDoc sumItem;
            // A virtual summary's total quantity is the quantity on its cached transfer document.
            return _labMinTrSumItems.TryGetValue(sumID, out sumItem) ? sumItem.Qty : EstData.GetSumItemTotalQty(sumID);
        }

        public bool IsSumItemLaborMinimum(int sumItemID, out int labMinID)
        {
            return IsLaborMinimum(sumItemID, _labMinTrSumItems, out labMinID);
        }
        #endregion

        #region Retrieving Groups
        /// <summary>
        /// The labor-minimum group object is always handed out for its ID, but the result is true
        /// only when minimums were virtualized.
        /// </summary>
        public bool Get(int grpID, [NotNull] out GroupingDoc grpDoc)
        {
            if (grpID != LaborMinimumGroupId)
            {
                return EstData.Get(grpID, out grpDoc);
            }

            grpDoc = LaborMinimumGroup;
            return HasLaborMinimums;
        }

        public int GetGroupingIDForItem(PTItemDoc ptItem)
        {
            if (ptItem.RefLabMinID != 0)
            {
                return LaborMinimumGroupId;
            }

            return EstData.GetGroupingIDForItem(ptItem.RefID);
        }

        /// <summary>
        /// The labor-minimum group's parent is the root group, reported as found only when minimums
        /// exist.
        /// </summary>
        public bool GetGroupParent([NotNull] GroupingDoc grpDoc, [NotNull] out GroupingDoc parentGrp)
        {
            if (grpDoc.ID == LaborMinimumGroupId)
            {
                parentGrp = EstData.RootGroup;
                return HasLaborMinimums;
            }

            return grpDoc.GetGroupParent(out parentGrp);
        }

        public bool GetGroupParentID([NotNull] GroupingDoc grpDoc, out int parentID)
        {
            GroupingDoc parentGrp;
            if (GetGroupParent(grpDoc, out parentGrp))
            {
                parentID = parentGrp.ID;
                return true;
            }

            parentID = 0;
            return false;
        }

        /// <summary>
        /// The labor-minimum group is returned as the root's first child only when the root has no
        /// real children.
        /// </summary>
        public bool GetFirstChild([NotNull] GroupingDoc grpDoc, [CanBeNull] out GroupingDoc childDoc)
        {
            if (grpDoc.GetFirst(out childDoc))
            {
                return true;
            }

            if (grpDoc.ID == EstData.RootGrpID && HasLaborMinimums)
            {
                childDoc = LaborMinimumGroup;
                return true;
            }

            return false;
        }

        /// <summary>
        /// After the root's last real child, the labor-minimum group is returned once. Comparing
        /// the previous child ID keeps the walk from returning it again. A null childDoc ends the
        /// walk.
        /// </summary>
        public bool GetNextChild([NotNull] GroupingDoc grpDoc, [CanBeNull] ref GroupingDoc childDoc)
        {
            if (childDoc == null)
            {
                return false;
            }

            int prevChildID = childDoc.ID;
            if (grpDoc.GetNext(ref childDoc))
            {
                return true;
            }

            if (grpDoc.ID == EstData.RootGrpID && HasLaborMinimums && prevChildID != LaborMinimumGroupId)
            {
                childDoc = LaborMinimumGroup;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The labor-minimum group occupies the index just after the root's real children. Example:
        /// with 3 children at 0 to 2, n = 3 returns it.
        /// </summary>
        public bool GetGroupNthChild([NotNull] GroupingDoc grpDoc, int n, [CanBeNull] out GroupingDoc childDoc)
        {
            if (grpDoc.GetNth(n, out childDoc))
            {
                return true;
            }

            if (grpDoc.ID == EstData.RootGrpID && n == grpDoc.Count && HasLaborMinimums)
            {
                childDoc = LaborMinimumGroup;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A group directly under the root with no real next sibling gets the labor-minimum group
        /// as its sibling. The group itself is excluded so the walk ends.
        /// </summary>
        public bool GetNextSibling([NotNull] GroupingDoc grpDoc, [CanBeNull] out GroupingDoc siblingDoc)
        {
            if (grpDoc.GetNextSibling(out siblingDoc))
            {
                return true;
            }

            int parentID;
            if (HasLaborMinimums && grpDoc.ID != LaborMinimumGroupId && 
                GetGroupParentID(grpDoc, out parentID) && parentID == EstData.RootGrpID)
            {
                siblingDoc = LaborMinimumGroup;
                return true;
            }

            return false;
        }

        [NotNull]
        public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, [NotNull] string delimiter)
        {
            // The path is the group's description or code, prefixed with the project code and
            // delimiter when includeRootGrp is set.
            if (grpID == LaborMinimumGroupId && HasLaborMinimums)
            {
                string grpPath = useDesc ? LaborMinimumGroup.Desc : LaborMinimumGroup.Code;
                return includeRootGrp ? EstData.Info.ProjCode + delimiter + grpPath : grpPath;
            }

            return EstData.BuildGroupPath(grpID, useDesc, includeRootGrp, delimiter);
        }

        /// <summary>
        /// EstData is asked first. An unknown group other than the virtual one gets an empty
        /// string.
        /// </summary>
        [NotNull]
        public string GetSubroom0Desc(int grpID)
        {
            string desc;
            if (EstData.GetSubroom0Desc(grpID, out desc))
            {
                return desc;
            }

            if (grpID != LaborMinimumGroupId || !HasLaborMinimums)
            {
                return string.Empty;
            }

            return LaborMinimumGroup.Desc;
        }
        #endregion

        #region Retrieving Categories in Project
        /// <summary>
        /// Collects each distinct project category code, then adds codes used only by virtual
        /// summaries and synthesizes a category for each, whose description is its code.
        /// </summary>
        private void LoadCategories()
        {
            CategoryDoc cat;
            CategoriesDoc cats = EstData.Categories;
            if (cats.GetFirst(out cat))
            {
                do
                {
                    if (!_catCodes.Contains(cat.Code))
                    {
                        _catCodes.Add(cat.Code);
                    }
                }
                while (cats.GetNext(ref cat));
            }

            foreach (SumItemDoc sumItem in _labMinSumItems.Values)
            {
                string catCode = sumItem.Cat;
                if (!_catCodes.Contains(catCode))
                {
                    _catCodes.Add(catCode);
                    if (!_labMinCats.ContainsKey(catCode))
                    {
                        _labMinCats.Add(catCode, new CategoryDoc {Code = catCode, Desc = catCode});
                    }
                }
            }
        }

        /// <summary>
        /// Synthesized categories are checked before the project's categories.
        /// </summary>
        public bool Get([NotNull] string catCode, [CanBeNull] out CategoryDoc catDoc)
        {
            return _labMinCats.TryGetValue(catCode, out catDoc) || EstData.Categories.Get(catCode, out catDoc);
        }

        public bool GetCategoryDescription([NotNull] string catCode, [NotNull] out string catDesc)
        {
            CategoryDoc cat;
            if (_labMinCats.TryGetValue(catCode, out cat))
            {
                catDesc = cat.Desc;
                return true;
            }

            return EstData.GetCategoryDescription(catCode, out catDesc);
        }

        /// <summary>
        /// Walks codes in sorted order and returns the first one that resolves to a category.
        /// </summary>
        public bool GetFirstCategory([CanBeNull] out CategoryDoc catDoc)
        {
            foreach (string catCode in _catCodes)
            {
                if (Get(catCode, out catDoc))
                {
                    return true;
                }
            }

            catDoc = null;
            return false;
        }

        public bool GetNextCategory([CanBeNull] ref CategoryDoc catDoc)
        {
            if (catDoc == null)
            {
                return false;
            }

            // IndexOf returns -1 for an unknown code, making i zero, so the walk ends. Otherwise
            // it moves to the next sorted code.
            int i = _catCodes.IndexOf(catDoc.Code) + 1;
            return i != 0 && i < _catCodes.Count && Get(_catCodes[i], out catDoc);
        }
        #endregion
    }
}
