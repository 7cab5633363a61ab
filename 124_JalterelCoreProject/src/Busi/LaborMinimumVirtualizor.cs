/*
 * Presents each applicable labor minimum in an estimate as an ordinary line item, summary item,
 * category and group, and answers lookup, traversal and pricing calls by checking those virtual
 * records first and otherwise passing the call on to EstData. The constructor builds everything
 * once. CreateVirtualItemsFromLaborMins makes, for each minimum, a transfer container, a summary
 * item with one activity, and an item doc in a dedicated labor minimum group. LoadSummaryItems
 * then merges the new summary IDs into the estimate's summary order, and LoadCategories adds any
 * category codes they introduce. Records are tied together through _labMinIdToItemIDs and through
 * the RefItemID and RefSumItemID stored on the transfer containers. The group navigation methods
 * place the labor minimum group as the last child of the estimate's root group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

//virtualize labor minimum items, sum items, and group
//this allows labor mnimums to behave like a normal item in the estiamte
//ie: reports work, "attach to actviy", add activity button: shown, what you see is what you get
namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// All state is filled in the constructor and only read afterwards, apart from the lazily
    /// created group ID, group and sum index map.
    /// </summary>
    public class LaborMinimumVirtualizor
    {
        #region Private Members

        //virtual sum item IDs are stored in here to make GetSummaryItemCountForPhase report work properly.
        //this is important because it shows in the report when a labor minimum is available despite not having been created yet.
        //this MUST be done before store unviersal attributes, or the reports linking LMs to activities wouldn't be in thier place.
        //example show LM always, even when created items are attached.
        private Dictionary<int, int> _sumIdToIdx;
        /// <summary>
        /// Null until LaborMinimumGroupId is first read, which then takes the estimate's next free
        /// group ID and keeps it for the life of this object.
        /// </summary>
        private int?                 _labMinGrpId;
        /// <summary>
        /// Built on first read of LaborMinimumGroup; every virtual item doc is added to its Items
        /// list.
        /// </summary>
        private IGroupingDoc         _labMinGrp;
        /// <summary>
        /// Last virtual summary ID handed out; zero means none has been allocated yet, so the next
        /// request asks the estimate for a starting ID.
        /// </summary>
        private int                  _lastSumItemId;
        /// <summary>
        /// Last virtual line item ID handed out; zero means none yet, as with _lastSumItemId.
        /// </summary>
        private int                  _lastItemId;

        #endregion

        #region Public Properties
        /// <summary>
        /// The estimate data this object wraps; every call that is not about a labor minimum is
        /// forwarded to it.
        /// </summary>
        public EstDataBase EstData { get; private set; }

        //indicates whether or not the estimate has labor minimums (being virtualized).  this will return false if there are no labor minimums that are in effect.
        public bool HasLaborMinimums { get; private set; }

        #endregion

        /// <summary>
        /// Virtual item docs in creation order (one per applied minimum); _labMinItemIdToIdx maps
        /// each item ID to its position in this list.
        /// </summary>
        private readonly List<IItemDoc>             _labMinItems = new List<IItemDoc>();
        /// <summary>
        /// Virtual item ID to index in _labMinItems, giving GetLaborMinItem a direct lookup instead
        /// of a scan.
        /// </summary>
        private readonly Dictionary<int, int>       _labMinItemIdToIdx = new Dictionary<int, int>();

        //keyed by the virtual item ID. the labor minimum's item id and sum item id are stored in _labMinIdToItemIDs.
        private readonly Dictionary<int, ITransferContainerWithItem> _labMinTrItems = new Dictionary<int, ITransferContainerWithItem>();

        //Sum support
        private readonly List<int>                          _sumIds            = new List<int>();
        /// <summary>
        /// Virtual summary items keyed by summary ID; they are created through the estimate's
        /// SumItems.CreateItem but reached only through this dictionary.
        /// </summary>
        private readonly Dictionary<int, ISumItemDoc>       _labMinSumItems    = new Dictionary<int, ISumItemDoc>();
        /// <summary>
        /// Transfer containers for the summary view, keyed by summary ID; each carries both
        /// RefSumItemID and RefItemID, so a summary ID leads to its virtual item ID.
        /// </summary>
        private readonly Dictionary<int, ITransferContainerWithItem> _labMinTrSumItems = new Dictionary<int, ITransferContainerWithItem>();

        //Category Support
        private readonly SysSortedList<string> _catCodes = new SysSortedList<string>();
        /// <summary>
        /// Category docs built only for codes that labor minimum summary items use and the
        /// estimate's own category list lacks.
        /// </summary>
        private readonly Dictionary<string, ICategoryDoc> _labMinCats = new Dictionary<string, ICategoryDoc>();

        /// <summary>
        /// Labor minimum ID to the virtual item ID and summary ID created for it; this is the entry
        /// point for lookups by RefLabMinID or LaborMinimumID.
        /// </summary>
        private readonly Dictionary<int, IDs> _labMinIdToItemIDs = new Dictionary<int, IDs>();


        /// <summary>
        /// Builds all virtual records up front; the three steps must run in this order because the
        /// last two read _labMinSumItems, which only the first fills.
        /// </summary>
        public LaborMinimumVirtualizor(EstDataBase estData)
        {
            EstData = estData;
            // Fills the item, summary, transfer and ID maps and sets HasLaborMinimums.
            CreateVirtualItemsFromLaborMins();
            // Needs _labMinSumItems so the virtual summary IDs can be merged into _sumIds.
            LoadSummaryItems();
            // Needs _labMinSumItems so categories used only by labor minimums are added.
            LoadCategories();
        }

        /// <summary>
        /// For each minimum that has a nonzero adjusted amount, is applied, and has unfiltered
        /// items attached, this creates a template transfer container, a summary item, a virtual
        /// line item, and the ID maps linking them.
        /// </summary>
        private void CreateVirtualItemsFromLaborMins()
        {
            // Labor minimums are virtualized only under the LaborMinimums labor cost model and when the
            // minimums are not filtered out. In every other case the class passes calls straight
            // through to EstData.
            if (EstData.Estimate.Prm.LaborCostModel != LCMChoice.LaborMinimums || EstData.AreLaborMinimumsFilterExcluded())
            {
                // Nothing is created in this case, so every lookup map stays empty and the wrapper
                // methods fall through to EstData.
                HasLaborMinimums = false;
                return;
            }

            // The estimate's embedded minimums list; each entry may produce one virtual item.
            IMinimumsDoc labMins = EstData.Estimate.EmbeddedPL.Minimums;

            //Example: If minimum 1 = $250 and minimum 2 = $300, and none of them have been depreciated, the following is true: 
            //No depreciation is set = $550 
            //Dep set to NOT = $300 
            //Dep set to YES = $300 
            bool depreciateLaborMins = EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.DepreciateLaborMinimums);

            // Each qualifying minimum receives the next virtual item ID and summary ID, so IDs
            // follow the order of labMins.Items.
            foreach (IMinimumDoc mDoc in labMins.Items)
            {
                // The adjusted amount drives both the qualification check and the summary
                // activity's LabBase.
                double iDocAmt = EstData.GetLaborMinAdjustedAmount(mDoc.ID);

                // A minimum with a zero amount, Apply off, or only filtered-out attached items
                // produces no virtual records at all.
                if (!SysMath.IsZero(iDocAmt) && mDoc.Apply && !IsLaborMinimumFilterExcluded(mDoc.ID))
                {
                    // Defaults mean no factoring at 100 percent; they change only when one of the
                    // factor options is available, the coverage applies a factor, and an attached
                    // item applies one.
                    bool applyFactor   = false;
                    int  percentFactor = 100;
                    // Any one of these three availability options is enough to consider the
                    // coverage's factor.
                    if (EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FactorItems) ||
                        EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FactorOnlyReplaceItems) ||
                        EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.RoofingFactorOptions))
                    {
                        // The coverage named by the minimum supplies both the ApplyFactor switch
                        // and the Factor percent.
                        ICoverageDoc cDoc;
                        ((IProjectDoc)EstData.Estimate).Get(mDoc.CoverageID, out cDoc);

                        if (cDoc.ApplyFactor)
                        {
                            List<int> itemIDs;

                            // itemIDs holds the estimate item IDs attached to this minimum; with
                            // none attached, the factor stays off.
                            if (EstData.AreItemsAttachedToLaborMin(mDoc.ID, out itemIDs))
                            {
                                // One container is reused for each attached item, refilled by
                                // GetFromLinObj on each pass, since only its ApplyFactor flag is
                                // read.
                                ITransferContainerWithItem tci = EstData.CreateNewTransferContainerWithItem();
                                foreach (int attachedItemID in itemIDs)
                                {
                                    tci.Item.GetFromLinObj(tci.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, attachedItemID, null, ItemFlags.LinFill);

                                    // The first attached item that applies a factor is enough; the
                                    // loop stops and takes the coverage's percent.
                                    if (tci.Item.ApplyFactor)
                                    {
                                        applyFactor   = true;
                                        percentFactor = cDoc.Factor;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // This container is the summary-side template stored in _labMinTrSumItems; the
                    // item-side template is a clone of it made further down.
                    ITransferContainerWithItem trItem = EstData.CreateNewTransferContainerWithItem();

                    ITransferItemDoc trItemDoc = trItem.Item;
                    // Fills the transfer item from the minimum, using the adjusted amount, the
                    // depreciation option, and the factor decision made above.
                    trItemDoc.GetFromLaborMinimum(trItem.Container, EstData.Estimate, mDoc, iDocAmt, depreciateLaborMins, applyFactor, percentFactor);

                    // The summary ID is taken before the item ID; both counters advance once per
                    // qualifying minimum.
                    int sumItemID = GetNextAvailableLaborMinSummaryItemID();
                    trItemDoc.RefSumItemID = sumItemID;   //give it a quick, useless sum item ID, as this will be used as a lookup between sum items and line items in the trItem.

                    // Stored on the summary template as RefItemID, which later lets summary
                    // lookups reach the matching virtual item in _labMinTrItems.
                    int itemID = GetNextAvailableLaborMinItemID();
                    trItemDoc.RefItemID = itemID;

                    // Keyed by summary ID for the GetTransferItemFromSum, extended-price and
                    // settlement-type paths.
                    _labMinTrSumItems.Add(sumItemID, trItem);

                    //create real labor min sum item
                    ISumItemDoc sumItemDoc = EstData.Estimate.EmbeddedPL.SumItems.CreateItem();
                    // The summary item copies its descriptive, tax, coverage and O&P fields from
                    // the transfer item, so summary reports show the same values as the line item.
                    sumItemDoc.ID               = sumItemID;
                    sumItemDoc.Act              = trItemDoc.Act;
                    sumItemDoc.Cat              = trItemDoc.Cat;
                    sumItemDoc.CoverageID       = trItemDoc.KnownCoverageID;
                    sumItemDoc.Desc             = trItemDoc.Desc;
                    sumItemDoc.Div              = "L";
                    sumItemDoc.Sel              = trItemDoc.Sel;
                    sumItemDoc.OPable           = trItemDoc.IsOPable();
                    sumItemDoc.SublimitCoverage = trItemDoc.KnownSubLimitCoverageID;
                    sumItemDoc.TaxJobType       = trItemDoc.TaxJobType;
                    sumItemDoc.Taxable          = trItemDoc.Taxable;
                    sumItemDoc.Unit             = trItemDoc.Unit;
                    sumItemDoc.DescModified     = trItemDoc.DescModified;
                    sumItemDoc.PaidIfIncurred   = trItemDoc.PaidIfIncurred;

                    //sum activity
                    ISumActivityDoc sumActDoc = sumItemDoc.SumActivities.CreateItem();
                    sumActDoc.Act               = trItemDoc.Act;
                    // The single activity carries the full adjusted amount as its labor base in
                    // the minimum's phase, so GetSummaryItemCountForPhase counts each minimum once
                    // in that phase.
                    sumActDoc.LabBase           = iDocAmt;
                    sumActDoc.PhaseID           = mDoc.PhaseID;
                    sumActDoc.UnitPriceModified = trItemDoc.UnitPriceModified;
                    // Each virtual summary item holds exactly this one activity.
                    sumItemDoc.SumActivities.Items.Add(sumActDoc);

                    // Keyed by summary ID; Get(int, out ISumItemDoc) falls back to this when the
                    // estimate has no such summary item.
                    _labMinSumItems.Add(sumItemID, sumItemDoc);

                    // create the virtual item
                    ITransferContainerWithItem tItem = trItem.Clone(EstData.CreateNewTransferContainerWithItem);
                    // The item-side copy differs from the summary template only in RefSumItemID
                    // and RefGrpID, set on the next lines.
                    ITransferItemDoc tItemDoc        = tItem.Item;
                    tItemDoc.RefSumItemID  = 0;                      //a labor min item isn't attached to a sum item yet.
                    // Reading LaborMinimumGroupId here allocates the group ID on the first
                    // qualifying minimum.
                    tItemDoc.RefGrpID      = LaborMinimumGroupId;    //set the groupId to be the LM group Id

                    // Keyed by virtual item ID; GetLabMinTransferItem and IsItemLaborMinimum read
                    // this map.
                    _labMinTrItems.Add(itemID, tItem);

                    // Reading LaborMinimumGroup creates the group on first use; the new doc is
                    // added to its Items list below.
                    IItemDoc itemDoc       = LaborMinimumGroup.Items.CreateItem();
                    itemDoc.ID             = itemID;
                    // A SummaryRef item points at a summary ID, which GetLaborMinItemsforSum and
                    // GetSumIDFromLinID rely on.
                    itemDoc.Type           = ItemDocType.SummaryRef;
                    itemDoc.Availability   = tItemDoc.Availability;
                    itemDoc.FilterExcluded = tItemDoc.FilterExcluded;

                    IItemSummaryRefDoc itemRefDoc;
                    itemDoc.GetSummaryRef(out itemRefDoc);
                    // Uses the summary template's RefSumItemID, which is the new summary ID,
                    // because tItemDoc's RefSumItemID was just set to zero.
                    itemRefDoc.SumRef               = trItemDoc.RefSumItemID;
                    itemRefDoc.LineNumber           = tItemDoc.LineNumber;
                    itemRefDoc.Calc                 = tItemDoc.Calc;
                    itemRefDoc.Qty                  = tItemDoc.Qty;
                    itemRefDoc.Depreciation         = tItemDoc.Deprec;
                    itemRefDoc.DepreciationType     = tItemDoc.DeprecType;
                    itemRefDoc.Recoverable          = tItemDoc.Recoverable;

                    // The list and the index map are updated together, so the stored index is
                    // always Count - 1 at the time of insertion.
                    _labMinItems.Add(itemDoc);

                    _labMinItemIdToIdx.Add(itemID, _labMinItems.Count - 1);

                    //add this item to Labor minimums group items.
                    LaborMinimumGroup.Items.Items.Add(itemDoc);

                    // Throws if labMins.Items contains the same minimum ID twice, because
                    // Dictionary.Add does not accept duplicate keys.
                    _labMinIdToItemIDs.Add(mDoc.ID, new IDs { ItemID = itemID, SumItemID = sumItemID });
                }
            }

            // False when every minimum was skipped, even under the labor minimum cost model; group
            // navigation then hides the group.
            HasLaborMinimums = _labMinItems.Count > 0;
        }

        /// <summary>
        /// A minimum counts as filter-excluded when AreUnfilteredItemsAttachedToLaborMin finds no
        /// unfiltered items attached to it.
        /// </summary>
        private bool IsLaborMinimumFilterExcluded(int minId)
        {
            List<int> itemIDs;
            return !EstData.AreUnfilteredItemsAttachedToLaborMin(minId, out itemIDs);
        }

        #region Item Methods

        /// <summary>
        /// Allocated on first read, even when there are no labor minimums, because the group lookup
        /// and navigation methods compare against it.
        /// </summary>
        public int LaborMinimumGroupId
        {
            get
            {
                if (!_labMinGrpId.HasValue)
                {
                    _labMinGrpId = EstData.Estimate.GetNextAvailGrpID();
                }

                return _labMinGrpId.Value;
            }
        }

        /// <summary>
        /// Created on first read with the cached group ID; GetLaborMinItem reads it even on a miss,
        /// so the group may be created without any minimums.
        /// </summary>
        public IGroupingDoc LaborMinimumGroup
        {
            get
            {
                if (_labMinGrp == null)
                {
                    _labMinGrp = EstData.CreateLaborMinimumGroup(LaborMinimumGroupId);
                }

                return _labMinGrp;
            }
        }

        /// <summary>
        /// Built on first read from _sumIds; since _sumIds changes only during construction, the
        /// map stays in step with it. Example: _sumIds [10, 55, 11] gives 10→0, 55→1, 11→2.
        /// </summary>
        private Dictionary<int, int> SumItemIdToIdx
        {
            get
            {
                if (_sumIdToIdx == null)
                {
                    int idx = 0;
                    _sumIdToIdx = new Dictionary<int, int>(_sumIds.Count);
                    foreach (int sumID in _sumIds)
                    {
                        _sumIdToIdx.Add(sumID, idx);
                        ++idx;
                    }
                }

                return _sumIdToIdx;
            }
        }

        /// <summary>
        /// The first call takes the estimate's next free line item ID; later calls count upward and
        /// skip any ID the estimate already uses. Example: the first call returns 40; if 41 exists
        /// in the estimate, the next call returns 42.
        /// </summary>
        private int GetNextAvailableLaborMinItemID()
        {
            if (_lastItemId > 0)
            {
                IItemDoc iDoc;
                do
                {
                    // Incrementing before each test means the previously returned ID is never
                    // reused.
                    ++_lastItemId;
                } while (((IProjectDoc)EstData.Estimate).Get(_lastItemId, out iDoc));

                return _lastItemId;
            }

            _lastItemId = EstData.Estimate.GetNextAvailLinID();
            return _lastItemId;
        }

        /// <summary>
        /// Handles real and labor minimum items
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Get(int itemID, out IItemDoc item)
        {
            IGroupingDoc group;
            // Real estimate items take precedence; the group returned by GetLaborMinItem is
            // discarded.
            return ((IProjectDoc)EstData.Estimate).Get(itemID, out item) || GetLaborMinItem(itemID, out item, out group);
        }

        /// <summary>
        /// Handles real and labor minimum items
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="item"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool Get(int itemID, out IItemDoc item, out IGroupingDoc group)
        {
            // When the estimate lookup fails, group is overwritten with the labor minimum group
            // even if the item is not found there either.
            return ((IProjectDoc)EstData.Estimate).Get(itemID, out item, out group) || GetLaborMinItem(itemID, out item, out group);
        }

        /// <summary>
        /// A nonzero RefLabMinID sends the lookup through the minimum ID map; otherwise RefID is
        /// treated as an estimate item ID.
        /// </summary>
        public bool Get(IPTItemDoc ptItem, out IItemDoc item)
        {
            if (ptItem.RefLabMinID != 0)
            {
                IGroupingDoc labMinGrp;
                return GetFromLaborMinID(ptItem.RefLabMinID, out item, out labMinGrp);
            }
            else
            {
                return ((IProjectDoc)EstData.Estimate).Get(ptItem.RefID, out item);
            }
        }

        /// <summary>
        /// Same routing as the overload above, but it also returns the owning group.
        /// </summary>
        public bool Get(IPTItemDoc ptItem, out IItemDoc item, out IGroupingDoc group)
        {
            if (ptItem.RefLabMinID != 0)
            {
                return GetFromLaborMinID(ptItem.RefLabMinID, out item, out group);
            }
            else
            {
                return ((IProjectDoc)EstData.Estimate).Get(ptItem.RefID, out item, out group);
            }
        }

        /// <summary>
        /// Always sets group to the labor minimum group, found or not; only item and the return
        /// value reflect the lookup.
        /// </summary>
        private bool GetLaborMinItem(int labMinItemID, out IItemDoc item, out IGroupingDoc group)
        {
            group = LaborMinimumGroup;

            int idx;

            if (_labMinItemIdToIdx.TryGetValue(labMinItemID, out idx))
            {
                item = _labMinItems[idx];
                return true;
            }

            item = null;
            return false;
        }

        /// <summary>
        /// Maps a minimum ID to its virtual item through _labMinIdToItemIDs; on a miss both outputs
        /// are null.
        /// </summary>
        public bool GetFromLaborMinID(int labMinID, out IItemDoc item, out IGroupingDoc group)
        {
            IDs itemIDs;
            if (_labMinIdToItemIDs.TryGetValue(labMinID, out itemIDs))
            {
                return GetLaborMinItem(itemIDs.ItemID, out item, out group);
            }

            group = null;
            item  = null;
            return false;
        }

        /// <summary>
        /// A sumID of zero merges the estimate's items for zero with every virtual item. A labor
        /// minimum summary ID returns only its virtual item. Any other ID goes to the estimate
        /// alone.
        /// </summary>
        public IEnumerable<IItemDoc> GetItemsForSum(int sumID)
        {
            if (sumID == 0)
            {
                // GetLaborMinItemsforSum(0) yields all virtual items, so both sources are
                // concatenated.
                return EstData.Estimate.GetItemsForSum(sumID, false).Concat(GetLaborMinItemsforSum(sumID));
            }

            // Labor minimum summary IDs never reach the estimate here, because they exist only in
            // _labMinSumItems.
            return _labMinSumItems.ContainsKey(sumID) ? GetLaborMinItemsforSum(sumID) :
                                EstData.Estimate.GetItemsForSum(sumID, false);
        }

        /// <summary>
        /// Lazy iterator over _labMinItems; each virtual item's SumRef is its own summary ID, so a
        /// nonzero sumID yields at most one item.
        /// </summary>
        public IEnumerable<IItemDoc> GetLaborMinItemsforSum(int sumID)
        {
            foreach (IItemDoc item in _labMinItems)
            {
                if (sumID == 0)       //grab all LINs
                {
                    yield return item;
                }
                else
                {
                    IItemSummaryRefDoc sumRef;
                    if (item.GetSummaryRef(out sumRef) && sumRef.SumRef == sumID)
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// For a real group this delegates; for the labor minimum group it scans _labMinItems in
        /// creation order, matching KnownCoverageID and, when sublimitID has a value,
        /// KnownSubLimitCoverageID.
        /// </summary>
        public bool GetFirstCoverageItem(int coverageID, int? sublimitID, IGroupingDoc grp, out IItemDoc item)
        {
            if (grp.ID != LaborMinimumGroupId)
            {
                return EstData.GetFirstCoverageItem(coverageID, sublimitID, grp, out item);
            }

            // A virtual item without an entry in _labMinTrItems is passed over, because its
            // coverage is read from the transfer container.
            foreach (IItemDoc lmItem in _labMinItems)
            {
                ITransferContainerWithItem trItem;
                if (_labMinTrItems.TryGetValue(lmItem.ID, out trItem) && trItem.Item.KnownCoverageID == coverageID &&
                    (!sublimitID.HasValue || trItem.Item.KnownSubLimitCoverageID == sublimitID))
                {
                    item = lmItem;
                    return true;
                }
            }

            item = null;
            return false;
        }

        /// <summary>
        /// Walks grp.Items from the position after prevItem and uses the same coverage and sublimit
        /// test as GetFirstCoverageItem.
        /// </summary>
        public bool GetNextCoverageItem(int coverageID, int? sublimitID, IGroupingDoc grp, IItemDoc prevItem, out IItemDoc nextItem)
        {
            if (grp.ID != LaborMinimumGroupId)
            {
                return EstData.GetNextCoverageItem(coverageID, sublimitID, grp, prevItem, out nextItem);
            }

            IItemsDoc itemsDoc = grp.Items;
            // If prevItem is not in the list, IndexOf returns -1 and the increment below starts
            // the scan at index 0.
            int prevItemIdx = itemsDoc.Items.IndexOf(prevItem);

            // Example: prevItem at index 2 gives a first candidate at index 3; ElementAtOrDefault
            // returns null past the end, which ends the loop.
            ++prevItemIdx;
            nextItem = itemsDoc.Items.ElementAtOrDefault(prevItemIdx);

            // Candidates that fail the test are skipped until the list runs out, in which case
            // nextItem ends null and the method returns false.
            while (nextItem != null)
            {
                ITransferContainerWithItem trItem;
                if (_labMinTrItems.TryGetValue(nextItem.ID, out trItem) && trItem.Item.KnownCoverageID == coverageID &&
                    (!sublimitID.HasValue || trItem.Item.KnownSubLimitCoverageID == sublimitID))
                {
                    return true;
                }
            
                ++prevItemIdx;
                nextItem = itemsDoc.Items.ElementAtOrDefault(prevItemIdx);
            }

            return false;
        }
        #endregion

        #region Transfer Item Methods

        /// <summary>
        /// Uses the LinFill flags; for a virtual item the act is ignored, because the stored
        /// container is returned as is.
        /// </summary>
        public bool GetTransferItem(int itemID, string act, out ITransferContainerWithItem trItem)
        {
            return GetTransferItem(itemID, act, ItemFlags.LinFill, out trItem);
        }

        /// <summary>
        /// A virtual item ID returns a clone of its stored container. Any other ID is filled from
        /// the estimate with the given act and flags, and succeeds only on ErrorStatus.Success.
        /// </summary>
        public bool GetTransferItem(int itemID, string act, ItemFlags flags, out ITransferContainerWithItem trItemContainer)
        {
            if (GetLabMinTransferItem(itemID, out trItemContainer))
            {
                return true;
            }

            // On the estimate path the out container is assigned even when filling fails, so a
            // false return can still come with a non-null container.
            trItemContainer = EstData.CreateNewTransferContainerWithItem();
            return trItemContainer.Item.GetFromLinObj(trItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, itemID, act, flags) == ErrorStatus.Success;
        }

        /// <summary>
        /// Virtual items go through GetLabMinTransferItem; everything else goes through EstData's
        /// own GetTransferItem.
        /// </summary>
        public bool GetTransferItem(IItemDoc item, ItemFlags flags, out ITransferContainerWithItem trItemContainer)
        {
            return GetLabMinTransferItem(item.ID, out trItemContainer) || EstData.GetTransferItem(item, flags, out trItemContainer);
        }

        /// <summary>
        /// Hands out a Clone of the stored container rather than the stored reference, built
        /// through CreateNewTransferContainerWithItem.
        /// </summary>
        private bool GetLabMinTransferItem(int itemID, out ITransferContainerWithItem trItemContainer)
        {
            ITransferContainerWithItem labMinTrItem;
            if (_labMinTrItems.TryGetValue(itemID, out labMinTrItem))
            {
                // Callers receive the clone, so the container kept in _labMinTrItems stays
                // available for later calls.
                trItemContainer = labMinTrItem.Clone(EstData.CreateNewTransferContainerWithItem);
                return true;
            }

            trItemContainer = null;
            return false;
        }

        /// <summary>
        /// minusOnly takes precedence over noMinus. A virtual item has nothing to return under
        /// minusOnly, so that case returns false with a null container.
        /// </summary>
        public bool GetTransferItem(IItemDoc item, bool minusOnly, bool noMinus, out ITransferContainerWithItem trItemContainer)
        {
            ITransferContainerWithItem labMinTrItem;

            if (_labMinTrItems.TryGetValue(item.ID, out labMinTrItem))
            {
                // With minusOnly off, a virtual item returns its clone whatever noMinus is.
                if (!minusOnly)
                {
                    trItemContainer = labMinTrItem.Clone(EstData.CreateNewTransferContainerWithItem);
                    return true;
                }
                else
                {
                    trItemContainer = null;
                    return false;
                }
            }

            // On the estimate path, the activity filter passed to GetFromLinObj is "-" under
            // minusOnly, "+" under noMinus, and null otherwise.
            trItemContainer = EstData.CreateNewTransferContainerWithItem();

            ErrorStatus res;

            if (minusOnly)
            {
                res = trItemContainer.Item.GetFromLinObj(trItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, item.ID, "-", ItemFlags.LinFill);
            }
            else
            {
                res = noMinus ? trItemContainer.Item.GetFromLinObj(trItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, item.ID, "+", ItemFlags.LinFill) :
                trItemContainer.Item.GetFromLinObj(trItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, item.ID, null, ItemFlags.LinFill);
            }

            return res == ErrorStatus.Success;
        }

        /// <summary>
        /// A positive LaborMinimumID is resolved to its virtual item; an unknown minimum ID returns
        /// false with a null container instead of falling back to LineItemReferenceID.
        /// </summary>
        public bool GetTransferItem(IQrDataItemDoc qrItem, out ITransferContainerWithItem trItem)
        {
            int laborMinID = qrItem.LaborMinimumID;
            if (laborMinID > 0)
            {
                IDs itemIDs;
                if (_labMinIdToItemIDs.TryGetValue(laborMinID, out itemIDs))
                {
                    // For the virtual item the flags have no effect, because GetTransferItem
                    // returns the stored clone before using them.
                    return GetTransferItem(itemIDs.ItemID, null, ItemFlags.Item | ItemFlags.Assemblies, out trItem);
                }

                trItem = null;
                return false;
            }

            // With no labor minimum, LineItemReferenceID is looked up as an ordinary estimate
            // item.
            return GetTransferItem(qrItem.LineItemReferenceID, null, ItemFlags.Item | ItemFlags.Assemblies, out trItem);
        }
        #endregion

        /// <summary>
        /// Works for real and virtual item IDs alike, because Get checks both; an unknown ID
        /// returns false.
        /// </summary>
        public bool DoesItemAccumulate(int itemID)
        {
            IItemDoc iDoc;
            return Get(itemID, out iDoc) && iDoc != null && EstData.LIN_DoesItemAccumulate(iDoc.Availability, itemID, iDoc.FilterExcluded);
        }

        /// <summary>
        /// Same lookup as DoesItemAccumulate, but asks about initial settlement; an unknown ID
        /// returns false.
        /// </summary>
        public bool DoesItemAccumulateInInitialSettlement(int itemID)
        {
            IItemDoc iDoc;
            return Get(itemID, out iDoc) && iDoc != null && EstData.LIN_DoesItemAccumulateInInitialSettlement(iDoc);
        }

        /// <summary>
        /// True only for a virtual item ID whose stored container carries a positive RefLabMinID,
        /// which is also returned.
        /// </summary>
        public bool IsItemLaborMinimum(int itemID, out int labMinID)
        {
            return IsLaborMinimum(itemID, _labMinTrItems, out labMinID);
        }

        /// <summary>
        /// Shared by the item and summary checks, which differ only in the dictionary passed in; a
        /// miss returns false with labMinID set to 0.
        /// </summary>
        private static bool IsLaborMinimum(int id, Dictionary<int, ITransferContainerWithItem> collection, out int labMinID)
        {
            ITransferContainerWithItem tci;
            if (collection.TryGetValue(id, out tci))
            {
                labMinID = tci.Item.RefLabMinID;
                return labMinID > 0;
            }
            else
            {
                labMinID = 0;
                return false;
            }
        }

        #region Estimate Data Methods

        #region GroupingDoc

        /// <summary>
        /// Adds the line items to container.
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="tc"></param>
        /// <param name="splitRemoveAndReplace">if this is set, and the transfer item has an "r&amp;r" activity, the LAB act will be added separately from the R&amp;R act, so they get their own division amounts (for storing in prices list items)</param>
        /// <param name="pricingItemsOnly">indicates that we only want items which meter pricing levels</param>
        /// <param name="usedOutsideEstimate">If turned on, this means the groups container will be used outside an estimate (probably in a ptlin), so that there will only ever be one trItem per item, since for estiamtes items, we include every possible activity variation for an item</param>
        /// <param name="initialSettlementOnly"></param>
        public void AddLineItemsToContainer(IGroupingDoc grp, ITransferContainerDoc tc, bool splitRemoveAndReplace, bool pricingItemsOnly, bool usedOutsideEstimate, bool initialSettlementOnly)
        {
            //this isn't the LM group, do it the normal way..
            if (grp.ID != LaborMinimumGroupId)
            {
                // Real groups use EstData's implementation; the extra false is passed positionally
                // before the caller's splitRemoveAndReplace.
                EstData.AddLineItemsToContainer(grp, tc, false, splitRemoveAndReplace, pricingItemsOnly, usedOutsideEstimate, initialSettlementOnly);
                return;
            }

            // For the labor minimum group, each item is added as a clone of its stored container,
            // and only the two filters below apply.
            IItemsDoc lmItems = grp.Items;
            foreach (IItemDoc lmItem in lmItems.Items)
            {
                // With pricingItemsOnly off, every item passes this test; with it on, only items
                // that LIN_DoesItemAccumulate accepts pass.
                bool itemAccumulates = !pricingItemsOnly || EstData.LIN_DoesItemAccumulate(lmItem.Availability, lmItem.ID, lmItem.FilterExcluded);

                // With initialSettlementOnly on, an item must also accumulate in initial
                // settlement. Example: pricingItemsOnly false and initialSettlementOnly true means
                // only the settlement test applies.
                if (itemAccumulates && (!initialSettlementOnly || EstData.LIN_DoesItemAccumulateInInitialSettlement(lmItem)))
                {
                    ITransferContainerWithItem tci;
                    if (GetLabMinTransferItem(lmItem.ID, out tci))
                    {
                        tc.AddItem(tci);
                    }
                }
            }
        }

        #endregion

        #region IItemDoc

        /// <summary>
        /// Virtual items are priced from their stored transfer container using the estimate's unit
        /// price decimal places; all others go through EstData.
        /// </summary>
        public double GetUnitPrice(IItemDoc iDoc, string act)
        {
            int labMinID;
            if (IsItemLaborMinimum(iDoc.ID, out labMinID))
            {
                ITransferContainerWithItem tci;
                // Returns 0 when no container is found for an ID that passed the labor minimum
                // check.
                if (!GetLabMinTransferItem(iDoc.ID, out tci) || tci == null)
                {
                    return 0;
                }

                return tci.Item.GetUnitPrice(act, EstData.GetUnitPriceDecPlaces());
            }
            else
            {
                return EstData.GetUnitPrice(iDoc, act);
            }
        }

        #endregion


        #region SumItemDoc

        /// <summary>
        /// The first call takes the estimate's next free summary ID; later calls simply increment,
        /// without checking the estimate. Example: 100, then 101, then 102.
        /// </summary>
        private int GetNextAvailableLaborMinSummaryItemID()
        {
            if (_lastSumItemId > 0)
            {
                // Pre-increment returns the new value, so the previously issued ID is never
                // repeated.
                return ++_lastSumItemId;
            }

            _lastSumItemId =  EstData.Estimate.GetNextAvailSumID(true);
            return _lastSumItemId;
        }

        /// <summary>
        /// Builds _sumIds, the merged order that GetFirstSum, GetNextSum, the phase enumerators and
        /// SumItemIdToIdx all walk.
        /// </summary>
        private void LoadSummaryItems()
        {
            //load summaryDoc sum items in order
            foreach (ISumItemDoc sumItem in EstData.Estimate.EmbeddedPL.SumItems.Items)
            {
                // Real summary IDs keep the order of the estimate's SumItems list.
                _sumIds.Add(sumItem.ID);
            }

            //put the labor min sum items in right position
            foreach (ISumItemDoc sumItem in _labMinSumItems.Values)
            {
                // Each virtual summary item is inserted one at a time, so later insertions see
                // earlier ones in the list.
                InsertLabMinSumItemInList(sumItem);
            }
        }

        /// <summary>
        /// Inserts the summary ID before the first entry the estimate can resolve that compares
        /// greater than or equal to it, and appends it when none does. Example: real IDs [10, 11,
        /// 12] where 10 compares lower and 11 compares higher give [10, new, 11, 12].
        /// </summary>
        private void InsertLabMinSumItemInList(ISumItemDoc labMinSumItem)
        {
            int sumID = labMinSumItem.ID;
            for (int i = 0; i < _sumIds.Count; ++i)
            {
                ISumItemDoc sumItemDoc;
                // Entries the estimate cannot resolve, such as earlier virtual IDs, are passed
                // over and never used as an insertion point.
                if (((IProjectDoc)EstData.Estimate).Get(_sumIds[i], out sumItemDoc) && sumItemDoc.Compare(labMinSumItem) >= 0)
                {
                    _sumIds.Insert(i, sumID);
                    return;
                }
            }

            _sumIds.Add(sumID);
        }

        /// <summary>
        /// Handles real and labor minimum items
        /// </summary>
        /// <param name="sumItemID"></param>
        /// <param name="sumItem"></param>
        /// <returns></returns>
        public bool Get(int sumItemID, out ISumItemDoc sumItem)
        {
            // The estimate is checked first, so a real summary item with the same ID would hide
            // the virtual one.
            return ((IProjectDoc)EstData.Estimate).Get(sumItemID, out sumItem) ||
                   _labMinSumItems.TryGetValue(sumItemID, out sumItem);
        }

        /// <summary>
        /// Handles real and labor minimum items.
        /// </summary>
        /// <param name="ptItem"></param>
        /// <param name="sumItem"></param>
        /// <returns></returns>
        public bool Get(IPTItemDoc ptItem, out ISumItemDoc sumItem)
        {
            // A nonzero RefLabMinID goes through the minimum ID map; otherwise RefID is looked up
            // as an estimate summary ID.
            if (ptItem.RefLabMinID != 0)
            {
                return GetFromLaborMinID(ptItem.RefLabMinID, out sumItem);
            }
            else
            {
                return ((IProjectDoc)EstData.Estimate).Get(ptItem.RefID, out sumItem);
            }
        }

        /// <summary>
        /// Minimum ID to summary ID through _labMinIdToItemIDs, then the virtual summary item; on a
        /// miss sumItem is null.
        /// </summary>
        public bool GetFromLaborMinID(int labMinID, out ISumItemDoc sumItem)
        {
            IDs itemIDs;
            if (_labMinIdToItemIDs.TryGetValue(labMinID, out itemIDs))
            {
                // Can still return false if the summary ID is missing from _labMinSumItems,
                // although construction always adds both.
                return _labMinSumItems.TryGetValue(itemIDs.SumItemID, out sumItem);
            }

            sumItem = null;
            return false;
        }

        /// <summary>
        /// Scans the merged order, so virtual summary items are found at their sorted positions
        /// among the real ones.
        /// </summary>
        public bool GetFirstSum(string catCode, string selCode, string actCode, int? coverageID, SumType sumType, out ISumItemDoc sumItem)
        {
            foreach (int sumID in _sumIds)
            {
                if (Get(sumID, out sumItem))
                {
                    bool retVal;
                    // MeetsFilterCriteria returns whether this item matches and, through retVal,
                    // whether the scan should stop.
                    if (sumItem.MeetsFilterCriteria(catCode, selCode, actCode, coverageID, sumType, out retVal))
                    {
                        return true;
                    }

                    // A true retVal on a non-match ends the search at once instead of testing the
                    // remaining items.
                    if (retVal)
                    {
                        break;
                    }
                }
            }

            sumItem = null;
            return false;
        }

        /// <summary>
        /// Continues from sumItem's position in the merged order, with the same match and
        /// early-stop rules as GetFirstSum; a sumItem not in _sumIds gives false.
        /// </summary>
        public bool GetNextSum(string catCode, string selCode, string actCode, int? coverageID, SumType sumType, ISumItemDoc sumItem, out ISumItemDoc nextSumItem)
        {
            int sumItemIdx;
            // The first call builds SumItemIdToIdx, turning a summary ID into its list position
            // without a scan.
            if (SumItemIdToIdx.TryGetValue(sumItem.ID, out sumItemIdx))
            {
                // GetNextSumItemByIndex advances sumItemIdx in place, so each loop pass moves on
                // to the next resolvable entry.
                while (GetNextSumItemByIndex(ref sumItemIdx, out nextSumItem))
                {
                    bool retVal;
                    if (nextSumItem.MeetsFilterCriteria(catCode, selCode, actCode, coverageID, sumType, out retVal))
                    {
                        return true;
                    }

                    if (retVal)
                    {
                        break;
                    }
                }
            }

            nextSumItem = null;
            return false;
        }

        /// <summary>
        /// Lazy iterator over the merged order that yields the activities each summary item reports
        /// for the phase and coverage.
        /// </summary>
        public IEnumerable<ISumActivityDoc> GetSumActsUsingPhase(int phaseID, int? coverageID)
        {
            foreach (int sumID in _sumIds)
            {
                ISumItemDoc sumItem;
                if (Get(sumID, out sumItem))
                {
                    foreach (ISumActivityDoc act in sumItem.GetSumActsUsingPhase(phaseID, coverageID))
                    {
                        yield return act;
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as GetSumActsUsingPhase, but each activity is paired with its summary item.
        /// </summary>
        public IEnumerable<Tuple<ISumItemDoc, ISumActivityDoc>> GetSumItemsAndSumActsUsingPhase(int phaseID, int? coverageID)
        {
            foreach (int sumID in _sumIds)
            {
                ISumItemDoc sumItem;
                if (Get(sumID, out sumItem))
                {
                    foreach (ISumActivityDoc act in sumItem.GetSumActsUsingPhase(phaseID, coverageID))
                    {
                        yield return Tuple.Create(sumItem, act);
                    }
                }
            }
        }

        /// <summary>
        /// Moves past the current index and then past any IDs that Get cannot resolve, leaving
        /// sumItemIdx on the item returned.
        /// </summary>
        private bool GetNextSumItemByIndex(ref int sumItemIdx, out ISumItemDoc nextSumItem)
        {
            // Incrementing first means the caller's current item is never returned again.
            ++sumItemIdx;
            while (sumItemIdx < _sumIds.Count)
            {
                int sumID = _sumIds[sumItemIdx];
                // Get checks both the estimate and the virtual summaries, so either kind can be
                // returned.
                if (Get(sumID, out nextSumItem))
                {
                    return true;
                }

                ++sumItemIdx;
            }

            nextSumItem = null;
            return false;
        }

        public int GetSummaryItemCountForPhase(int phaseID, int? coverageID)
        {
            //counts the activities in each summary item for the phase rather than the summary items themselves, so coverages and sublimits get the right counts.
            int retVal = 0;
            // Walks the merged order, so virtual summary items count alongside real ones.
            foreach (int sumID in _sumIds)
            {
                ISumItemDoc sumItem;
                // IDs that Get cannot resolve are not counted.
                if (Get(sumID, out sumItem) && sumItem != null)
                {
                    //don't count these if they don't meet the required coverage, if coverageID is not null
                    if (coverageID.HasValue && sumItem.CoverageID != coverageID)
                    {
                        continue;
                    }

                    foreach (ISumActivityDoc sumAct in sumItem.SumActivities.Items)
                    {
                        // Example: one summary item with two activities in phase 3 and one in
                        // phase 4 adds 2 for phaseID 3.
                        if (sumAct.PhaseID == phaseID)
                        {
                            ++retVal;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns 0 when the item is unknown or is not a summary reference; for a virtual item it
        /// returns that item's summary ID.
        /// </summary>
        public int GetSumIDFromLinID(int itemID)
        {
            IItemDoc iDoc;
            IItemSummaryRefDoc refDoc;
            // GetSummaryRef is only reached after the null check, because the || chain stops at
            // the first true.
            if (!Get(itemID, out iDoc) || iDoc == null || !iDoc.GetSummaryRef(out refDoc))
            {
                return 0;
            }

            return refDoc.SumRef;
        }

        /// <summary>
        /// A virtual summary ID returns the stored summary container's clone, ignoring act and
        /// flags; otherwise the container is filled from the estimate's summary item.
        /// </summary>
        public bool GetTransferItemFromSum(int sumItemId, string act, ItemFlags flags, out ITransferContainerWithItem sumTrItemContainer)
        {
            if (GetLaborMinTransferItemFromSum(sumItemId, out sumTrItemContainer))
            {
                return true;
            }

            // The new container is assigned even if GetFromSum fails, matching the line item
            // overload.
            sumTrItemContainer = EstData.CreateNewTransferContainerWithItem();

            return sumTrItemContainer.Item.GetFromSum(sumTrItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, sumItemId, act, flags) == ErrorStatus.Success;
        }

        /// <summary>
        /// Same as the overload above, but takes the summary doc and uses a fixed, wider set of
        /// flags on the estimate path.
        /// </summary>
        public bool GetTransferItemFromSum(ISumItemDoc sumItem, string act, out ITransferContainerWithItem sumTrItemContainer)
        {
            if (GetLaborMinTransferItemFromSum(sumItem.ID, out sumTrItemContainer))
            {
                return true;
            }

            sumTrItemContainer = EstData.CreateNewTransferContainerWithItem();
            return sumTrItemContainer.Item.GetFromSum(sumTrItemContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, sumItem, act, ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components) == ErrorStatus.Success;
        }

        /// <summary>
        /// Clones the summary template and clears RefItemID on the clone, leaving the stored
        /// template's RefItemID in place for the virtual item lookups.
        /// </summary>
        private bool GetLaborMinTransferItemFromSum(int sumItemId, out ITransferContainerWithItem sumTrContainer)
        {
            ITransferContainerWithItem sumTrItem;
            if (_labMinTrSumItems.TryGetValue(sumItemId, out sumTrItem))
            {
                sumTrContainer            = sumTrItem.Clone(EstData.CreateNewTransferContainerWithItem);
                sumTrContainer.Item.RefItemID = 0;                //this is a sum item, so we need the refID to be 0.

                return true;
            }

            sumTrContainer = null;
            return false;
        }

        /// <summary>
        /// For a virtual summary this uses its virtual item's initial-settlement accumulation.
        /// Example: if the item accumulates, initialSettlement true gives true and false gives
        /// false.
        /// </summary>
        public bool IsSummaryItemCompletelySettlementType(int sumID, bool initialSettlement)
        {
            ITransferContainerWithItem sumTrItem;
            if (!_labMinTrSumItems.TryGetValue(sumID, out sumTrItem))
            {
                return EstData.IsSummaryItemCompletelySettlementType(null, sumID, initialSettlement);
            }
            // RefItemID on the summary template is the virtual item ID, which Get resolves through
            // GetLaborMinItem.
            bool itemAccumulates = DoesItemAccumulateInInitialSettlement(sumTrItem.Item.RefItemID);

            return initialSettlement ? itemAccumulates : !itemAccumulates;
        }

        #endregion
        /// <summary>
        /// A virtual summary reports count 1, qty 1 and its unit price when its item accumulates in
        /// initial settlement, and all zeros otherwise; real summaries delegate.
        /// </summary>
        public void GetExtendedSummaryInfo(int sumID, string act, out int count, out double qty, out double amt)
        {
            ITransferContainerWithItem tc;
            if (_labMinTrSumItems.TryGetValue(sumID, out tc))
            {
                count = 0;
                qty = 0;
                amt = 0;
                if (DoesItemAccumulateInInitialSettlement(tc.Item.RefItemID))
                {
                    count = 1;
                    qty = 1;
                    // A null act falls back to the transfer item's own activity; the decimal
                    // places come from the estimate's Info.
                    amt = tc.Item.GetUnitPrice(act ?? tc.Item.Act, EstData.Estimate.Info.GetUnitPriceDecPlaces());
                }
            }
            else
            {
                EstData.GetExtendedSummaryInfo(sumID, act, null, out count, out qty, out amt);
            }
        }

        /// <summary>
        /// For a virtual summary, the price comes from its virtual item's transfer container after
        /// the group-mark and initial-settlement checks; any failed step gives an empty
        /// ExtendedPriceData instead of delegating.
        /// </summary>
        public ExtendedPriceData SUM_GetExtendedPriceData(int sumID, ProjExtendedPriceCalculator pepc, string act, GroupMarks groupMarks, bool initialSettlementOnly)
        {
            ITransferContainerWithItem sumTrItem;
            if (_labMinTrSumItems.TryGetValue(sumID, out sumTrItem))
            {
                ITransferContainerWithItem trItem;
                // The summary template's RefItemID leads to the item-side container, whose
                // RefGrpID is the labor minimum group.
                if (_labMinTrItems.TryGetValue(sumTrItem.Item.RefItemID, out trItem))
                {
                    // A null groupMarks means no group filtering; otherwise the labor minimum
                    // group must be marked.
                    if (groupMarks == null || groupMarks.IsMarked(trItem.Item.RefGrpID))
                    {
                        if (!initialSettlementOnly || DoesItemAccumulateInInitialSettlement(trItem.Item.RefItemID))
                        {
                            ProjExtendedPriceData epd = new ProjExtendedPriceData();

                            string errMsg;
                            // A null act falls back to the item's own activity; errMsg is not
                            // used.
                            if (epd.GetFromTransferItem(pepc, trItem, act ?? trItem.Item.Act, out errMsg))
                            {
                                var extendedPriceData = epd.GetItem();
                                if (extendedPriceData != null)
                                {
                                    // The data is rounded before it is returned; the empty result
                                    // on the failure path is not.
                                    extendedPriceData.Round();

                                    return extendedPriceData;
                                }
                            }
                        }
                    }
                }
                // Reached for a virtual summary whenever any check or the calculation fails.
                return new ExtendedPriceData();
            }

            return EstData.SUM_GetExtendedPriceData(sumID, pepc, act, groupMarks, initialSettlementOnly);
        }

        public double GetSumItemTotalQty(int sumID)
        {
            ITransferContainerWithItem sumTrItem;
            // A virtual summary's total quantity is its transfer item's Qty; real summaries go
            // through EstData.
            return !_labMinTrSumItems.TryGetValue(sumID, out sumTrItem) ? EstData.GetSumItemTotalQty(sumID) : sumTrItem.Item.Qty;
        }

        /// <summary>
        /// Same test as IsItemLaborMinimum, but keyed by summary ID in _labMinTrSumItems.
        /// </summary>
        public bool IsSumItemLaborMinimum(int sumItemID, out int labMinID)
        {
            return IsLaborMinimum(sumItemID, _labMinTrSumItems, out labMinID);
        }
        #endregion

        #region Grouping Methods

        /// <summary>
        /// For the labor minimum group ID this returns the group object even when the result is
        /// false, because the return value only reports HasLaborMinimums.
        /// </summary>
        public bool Get(int grpID, out IGroupingDoc grpDoc)
        {
            if (grpID != LaborMinimumGroupId)
            {
                return ((IProjectDoc)EstData.Estimate).Get(grpID, out grpDoc);
            }
            
            // Reading LaborMinimumGroup creates the group if needed, even when there are no
            // minimums.
            grpDoc  = LaborMinimumGroup;
            return HasLaborMinimums;
        }

        /// <summary>
        /// Any nonzero RefLabMinID places the item in the labor minimum group; otherwise EstData
        /// resolves the group from RefID.
        /// </summary>
        public int GetGroupingIDForItem(IPTItemDoc ptItem)
        {
            return ptItem.RefLabMinID != 0 ? LaborMinimumGroupId : EstData.GetGroupingIDForItem(ptItem.RefID);
        }

        public bool GetGroupParent(IGroupingDoc grpDoc, out IGroupingDoc parentGrp)
        {
            //Labor minimums are always under the root.
            if (grpDoc.ID == LaborMinimumGroupId)
            {
                // The parent is set to the root even when there are no labor minimums; only the
                // return value reflects HasLaborMinimums.
                parentGrp = EstData.Estimate.RootGroup;
                return HasLaborMinimums;
            }

            return EstData.Estimate.GetParentOfGroupingDoc(grpDoc, out parentGrp);
        }

        /// <summary>
        /// Passes through GetGroupParent, so for the labor minimum group the parent ID is the
        /// root's ID whenever minimums exist.
        /// </summary>
        public bool GetGroupParentID(IGroupingDoc grpDoc, out int parentID)
        {
            IGroupingDoc parentGrp;
            if (GetGroupParent(grpDoc, out parentGrp))
            {
                parentID = parentGrp.ID;
                return true;
            }

            parentID = 0;
            return false;
        }

        /// <summary>
        /// Returns the next real sibling first; the last direct child of the root then gets the
        /// labor minimum group as its next sibling, which places that group at the end of the
        /// root's children.
        /// </summary>
        public bool GetNextSibling(IGroupingDoc grpDoc, out IGroupingDoc siblingDoc)
        {
            IGroupingDoc parentGrpDoc;
            if (GetGroupParent(grpDoc, out parentGrpDoc))
            {
                // A group missing from its parent's list gives -1, and the element fetched at
                // index 0 is rejected by the check below.
                int siblingIdx = parentGrpDoc.GroupingItems.IndexOf(grpDoc);
                siblingDoc = parentGrpDoc.GroupingItems.ElementAtOrDefault(siblingIdx + 1);
                if (siblingIdx != -1 && siblingDoc != null)
                {
                    return true;
                }
            }

            int grpParentID;
            // The ID check stops the labor minimum group from naming itself as its own next
            // sibling, so it has none.
            if (HasLaborMinimums && grpDoc.ID != LaborMinimumGroupId && GetGroupParentID(grpDoc, out grpParentID) && grpParentID == EstData.Estimate.RootGroup.ID)
            {
                siblingDoc = LaborMinimumGroup;
                return true;
            }

            siblingDoc = null;
            return false;
        }

        /// <summary>
        /// Returns the first real child; the root gets the labor minimum group only when it has no
        /// real children.
        /// </summary>
        public bool GetFirstChild(IGroupingDoc grpDoc, out IGroupingDoc childDoc)
        {
            childDoc = grpDoc.GroupingItems.FirstOrDefault();
            if (childDoc != null)
            {
                return true;
            }

            // A root without real children still shows the labor minimum group as its first child
            // when minimums exist.
            if (grpDoc.ID == EstData.Estimate.RootGroup.ID && HasLaborMinimums)
            {
                childDoc = LaborMinimumGroup;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves childDoc forward in place. Example: root children [G1, G2]: G2 leads to the labor
        /// minimum group, and the labor minimum group leads to false.
        /// </summary>
        public bool GetNextChild(IGroupingDoc grpDoc, ref IGroupingDoc childDoc)
        {
            if (childDoc == null)
            {
                return false;
            }

            int grpID = childDoc.ID;

            // The labor minimum group is not found in the root's list, so IndexOf gives -1 and the
            // element at index 0 is rejected below.
            int siblingIdx = grpDoc.GroupingItems.IndexOf(childDoc);
            childDoc = grpDoc.GroupingItems.ElementAtOrDefault(siblingIdx + 1);

            // On failure childDoc has already been overwritten, with null at the end of the list
            // or with the element after an unfound child.
            if (siblingIdx != -1 && childDoc != null)
            {
                return true;
            }

            // grpID keeps the ID of the child passed in, because childDoc was overwritten above.
            if (grpDoc.ID == EstData.Estimate.RootGroup.ID && HasLaborMinimums && grpID != LaborMinimumGroupId)
            {
                childDoc = LaborMinimumGroup;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Index n counts real children first, with the labor minimum group just after them under
        /// the root. Example: with 3 real children, n 0 to 2 are real, n 3 is the labor minimum
        /// group, and n 4 gives false.
        /// </summary>
        public bool GetGroupNthChild(IGroupingDoc grpDoc, int n, out IGroupingDoc childDoc)
        {
            childDoc = grpDoc.GroupingItems.ElementAtOrDefault(n);
            if (childDoc != null)
            {
                return true;
            }

            // The match must be exact on the count, so any index past the labor minimum group's
            // slot returns false.
            if (grpDoc.ID == EstData.Estimate.RootGroup.ID && n == grpDoc.GroupingItems.Count && HasLaborMinimums)
            {
                childDoc = LaborMinimumGroup;
                return true;
            }

            return false;
        }

        #region Group Path Methods

        /// <summary>
        /// For the labor minimum group this builds a one-level path from its Desc or Code,
        /// optionally prefixed by the project code and delimiter; other groups go through EstData.
        /// </summary>
        public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, string delimiter)
        {
            if (grpID == LaborMinimumGroupId && HasLaborMinimums)
            {
                string val = useDesc ? LaborMinimumGroup.Desc : LaborMinimumGroup.Code;
                // The path is just the project code, the delimiter and the group value, since the
                // group sits directly under the root.
                return includeRootGrp ? EstData.Estimate.Info.ProjCode + delimiter + val : val;
            }

            return EstData.BuildGroupPath(grpID, useDesc, includeRootGrp, delimiter);
        }

        /// <summary>
        /// EstData is asked first; the labor minimum group's Desc is used only when that fails, and
        /// everything else falls back to an empty string.
        /// </summary>
        public string GetSubroom0Desc(int grpID)
        {
            string clmNm;
            // A successful EstData lookup wins for any group ID, including the labor minimum
            // group's ID.
            if (EstData.GetSubroom0Desc(grpID, out clmNm))
            {
                return clmNm;
            }

            // Returns an empty string for any other unknown group, and for the labor minimum group
            // when there are no minimums.
            if (grpID != LaborMinimumGroupId || !HasLaborMinimums)
            {
                return string.Empty;
            }

            return LaborMinimumGroup.Desc;
        }
        #endregion
        #endregion

        #region Category Doc Methods

        private void LoadCategories()
        {
            ICategoriesDoc cc = EstData.Estimate.EmbeddedPL.Categories;

            //load real categories into memory.
            foreach (ICategoryDoc cDoc in cc.Items)
            {
                // Duplicate codes in the estimate are added once.
                if (!_catCodes.Contains(cDoc.Code))
                {
                    _catCodes.Add(cDoc.Code);
                }
            }

            //load LM cats into memory
            foreach (ISumItemDoc sumDoc in _labMinSumItems.Values)
            {
                // Only codes missing from the real list get a labor minimum CategoryDoc, so an
                // existing category keeps its own doc and description.
                string catCode = sumDoc.Cat;
                if (!_catCodes.Contains(catCode))
                {
                    _catCodes.Add(sumDoc.Cat);

                    // Two virtual summaries sharing a new code produce one doc; the second is
                    // stopped by the _catCodes check above.
                    if (!_labMinCats.ContainsKey(catCode))
                    {
                        // The doc is made by CreateItem, kept only in _labMinCats, and uses the
                        // code as its description.
                        ICategoryDoc cDoc  = cc.CreateItem();
                        cDoc.Code          = sumDoc.Cat;
                        cDoc.Desc          = sumDoc.Cat;
                        _labMinCats.Add(catCode, cDoc);
                    }
                }
            }
        }

        /// <summary>
        /// Labor minimum categories are checked first; they only hold codes the estimate lacked at
        /// load time.
        /// </summary>
        public bool Get(string catCode, out ICategoryDoc catDoc)
        {
            return _labMinCats.TryGetValue(catCode, out catDoc) || EstData.Estimate.EmbeddedPL.Categories.Get(catCode, out catDoc);
        }

        /// <summary>
        /// Labor minimum categories report their code as the description; other codes go through
        /// EstData.
        /// </summary>
        public bool GetCategoryDescription(string catCode, out string catDesc)
        {
            ICategoryDoc cDoc;
            if (_labMinCats.TryGetValue(catCode, out cDoc))
            {
                catDesc = cDoc.Desc;
                return true;
            }

            return EstData.GetCategoryDescription(catCode, out catDesc);
        }

        /// <summary>
        /// Walks _catCodes in list order and returns the first code that resolves, real or labor
        /// minimum.
        /// </summary>
        public bool GetFirstCategory(out ICategoryDoc catDoc)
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

        /// <summary>
        /// Steps to the entry after catDoc's code and replaces catDoc with it. A null catDoc, an
        /// unknown code (IndexOf -1 gives idx 0), or the last entry returns false.
        /// </summary>
        public bool GetNextCategory(ref ICategoryDoc catDoc)
        {
            if (catDoc == null)
            {
                return false;
            }

            int idx = _catCodes.IndexOf(catDoc.Code) + 1;

            // When Get fails on the next code, iteration ends there; unresolvable codes are not
            // skipped.
            return idx != 0 && idx < _catCodes.Count && Get(_catCodes[idx], out catDoc);
        }
        #endregion

        /// <summary>
        /// Pairs the virtual line item ID and summary ID created for one labor minimum, stored in
        /// _labMinIdToItemIDs under the minimum's ID.
        /// </summary>
        private struct IDs
        {
            public int ItemID;
            public int SumItemID;
        }
    }
}
