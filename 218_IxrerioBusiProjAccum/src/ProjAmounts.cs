using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using ItemType = Ixrerio.Data.ProjDoc.ItemType;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Gets amount totals and information broken down in various ways
    /// for the project currently open.
    /// </summary>
    public class ProjAmounts
    {
        #region Fields

        // Immutable (note that the values themselves inside can change):
        [NotNull]
        private readonly Settings _settings;
        private LaborMinimumVirtualizor _labMinVirtualizor;
        private PersonDays _personDays;
        private PolicyLimitExcess _policyLimitExcess;
        private readonly bool _calcBscReductionCorrectly;

        // Mutable: (Reset where these are allocated)
        private SysSortedList<int, double> _bscReductions;
        private SysSortedList<int, double> _deductibleReductions;
        private SysSortedList<int, double> _limitReductions;
        private SysSortedList<string> _uniqueStructuralItems;
        private bool _filterHasExcludedItems;
        private bool _itemHasEscapedFilter;
        private IDRefList _upgradeItemsLessThanOrigItem;
        private SysDictionary<int> _factoredCovs;
        //KEY:  CoverageID, VALUE:  ApplyTo is set to 'ACV'
        private Dictionary<int, bool> _applyToAcv;

        #endregion

        #region Properties

        [NotNull]
        public EstData EstData { get; private set; }

        #region Values Calculated During Accumulate

        public BreakdownByIdDoubleVal CoverageItemsWithAge;

        /// <summary>
        /// Line items (Note: Not all are necessarily from estimate.)
        /// </summary>
        public int TotalLineItems { get; private set; }
        public int TotalUniqueStructuralLineItems
        {
            get { return _uniqueStructuralItems.Count; }
        }

        /// <summary>
        /// Returns true if we filtered out *all* lines for some reason.
        /// </summary>
        public bool AllItemsHaveBeenFiltered
        {
            get { return (_filterHasExcludedItems && !_itemHasEscapedFilter); }
        }

        [NotNull]
        public Settings Settings
        {
            get { return _settings; }
        }
        [NotNull]
        public LaborMinimumVirtualizor LaborMinimumVirtualizor
        {
            get { return (_labMinVirtualizor ?? (_labMinVirtualizor = new LaborMinimumVirtualizor(EstData))); }
        }
        [NotNull]
        public GroupList GroupList { get; private set; }
        [NotNull]
        public CategoryList CategoryList { get; private set; }
        [NotNull]
        public CategoryList MILCategoryList { get; private set; }
        [NotNull]
        public PhaseList PhaseList { get; private set; }
        [NotNull]
        public SummaryItemList SummaryItemList { get; private set; }
        [NotNull]
        public ComponentList ComponentList { get; private set; }
        [NotNull]
        public Dictionary<int, ComponentInfo> FakeCreditBscList { get; private set; }
        [NotNull]
        public Dictionary<int, SingleOrigToMultUpgradeInfo> OrigItemReplacedByMultUpgrdItems { get; private set; }
        [NotNull]
        public PermitAndFeeList PermitAndFeeList { get; private set; }
        [NotNull]
        public ItemDistributedAmounts ItemDistributedAmounts { get; private set; }
        [NotNull]
        public ItemAgeGroupCollection ItemAgeGroups { get; private set; }
        [NotNull]
        public GroupingReplacedItemSummaryCollection ReplacedItemGroupings { get; private set; }
        [NotNull]
        public GroupingCoverageSublimitItemCollection GroupingCoverageSublimitItemGroups { get; private set; }

        /// <summary>
        /// Holds main grand total for project (per settings), *before* Market Cond. on Taxes
        /// </summary>
        [NotNull]
        public ActivityBreakdown Totals { get; private set; }

        /// <summary>
        /// Holds accumulated BSC set (also included in Totals above).
        /// </summary>
        [NotNull]
        public ActivityBreakdown BSC { get; private set; }
        [NotNull]
        public BSCActBDList BSCList { get; private set; }

        /// <summary>
        /// Holds accumulated Permits & Fees set (also included in Totals above).
        /// </summary>
        [NotNull]
        public ActivityBreakdown PermitsAndFees { get; private set; }

        /// <summary>
        /// Holds accumulated Price List Fees set (this is a subset of Permits & Fees and not included in Totals above).
        /// </summary>
        [NotNull]
        public ActivityBreakdown PriceListFees { get; private set; }

        [NotNull]
        public NonPwiAndPwiAmts NonComponentRetailLabor { get; private set; }
        [NotNull]
        public NonPwiAndPwiAmts NonComponentHomeownerLabor { get; private set; }
        [NotNull]
        public NonPwiAndPwiAmts NonComponentMaterial { get; private set; }
        [NotNull]
        public NonPwiAndPwiAmts NonComponentEquipment { get; private set; }
        [NotNull]
        public virtual ReportTotals ReportTots { get; private set; }
        public bool AccumulateRan { get; private set; }
        public bool LossRecapHasBeenUpdated { get; private set; }

        /// <summary>
        /// If this item is present and the cost/scope is greater than zero, then an additional cleaning item will be needed
        /// (to the one in the estimate).
        /// </summary>
        public double CorrosionMitigationCleaningItemTotal { get; private set; }
        [NotNull]
        public virtual PolicyLimitExcess PolicyLimitExcessInfo
        {
            get
            {
                if (_policyLimitExcess == null)
                {
                    _policyLimitExcess = new PolicyLimitExcess(EstData);
                }
                return _policyLimitExcess;
            }
        }
        public bool SublimitUsedByItem { get; private set; }

        [NotNull]
        public SysDictionary<int> FactoredCoverages
        {
            get
            {
                if (_factoredCovs == null)
                {
                    _factoredCovs = new SysDictionary<int>();

                    if (EstData.Xm8State.IsAvailable(AvailableEnum.CoverageFactor))
                    {
                        CoverageDoc cov;
                        CoveragesDoc covContainer = EstData.Adm.CoverageLossInfo.Coverages;
                        if (covContainer.GetFirst(true, out cov))
                        {
                            do
                            {
                                if (cov.Factor > 0)
                                {
                                    _factoredCovs.AddIfNotExists(cov.ID);
                                }
                            }
                            while (covContainer.GetNext(true, ref cov));
                        }
                    }
                }
                return _factoredCovs;
            }
        }

        #endregion

        #endregion

        #region Initialization

        public ProjAmounts([NotNull] EstData estData, ProjAmountsIgnore ignore)
        {
            EstData = estData;
            _settings = new Settings(estData, ignore);
            _calcBscReductionCorrectly = EstData.IsDefect27ResetRepriceFlagSet();
            Reset();
        }

        #endregion

        #region Accumulation Methods

        #region General Accumulation Methods

        /// <summary>
        /// If settings allow, we will build a summary of totals by category, activity, and cov, etc. prior
        /// to applying the filter.  (It takes longer to generate the applied filter, however, it is more efficient in
        /// that we do not always need to Accumulate() after the first run.)
        /// <para/>
        /// If this is not feasible (for example, when we are filtering by grp marks), retrieve the filter amounts first.
        /// </summary>
        public void Accumulate()
        {
            if (AccumulateRan)
            {
                Reset();
            }
            AccumulateRan = true;

            if (!SummaryItemsPotentiallyAffectedByFilter(_settings))
            {
                AccumulateFull();
                return;
            }

            // Summary totals are built once with the filter switched off. The BSC, deductible and
            // limit reductions below read those unfiltered ReportTots, so this pass must run
            // before them.
            _settings.NoFilter = true;

            // Produce all summary totals prior to filter being applied (NOTE: This takes very little time, since
            // it is all SumItem based.
            AccumulateFull();

            // The filter must be back on before the reductions are filled. GetUnusedCoverageIDs
            // returns an empty list while NoFilter is set, and no reduction would be found.
            _settings.NoFilter = false;

            /* If there aren't any reductions to make for BSC, deductibles or policy limits, we are done. .*/

            FillBSCReductions();

            bool doDeducts = FillDeductibleReductions();
            bool doLimits = FillLimitReductions();

            // Clear out summary information...
            ResetExceptReductions();

            // Reset deductibles and/or policy limits
            Dictionary<int, double> origDeductAmts = null;
            Dictionary<int, Tuple<double, int>> origPolicyLimitAmts = null;

            // Adjusting deductibles and limits writes straight into the CoverageDoc objects of the
            // estimate. The finally block puts the stored values back even if the second pass
            // throws, so the project data is not left changed.
            try
            {
                // Reset items & base amounts
                origDeductAmts = AdjustDeductibles(doDeducts);
                origPolicyLimitAmts = AdjustPolicyLimits(doLimits);

                // Rerun the Summer
                AccumulateFull();
            }
            finally
            {
                // Restores run in the reverse order of the adjustments. Each one only touches the
                // coverage IDs it stored, so a coverage missing from EstData is skipped on both
                // sides.
                RestorePolicyLimits(doLimits, origPolicyLimitAmts);
                RestoreDeductibles(doDeducts, origDeductAmts);
            }
        }

        [CanBeNull]
        private Dictionary<int, double> AdjustDeductibles(bool makeAdjustment)
        {
            if (!makeAdjustment)
            {
                return null;
            }

            Dictionary<int, double> origDeductAmts = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> kvp in _deductibleReductions)
            {
                CoverageDoc coverage;
                if (EstData.Get(kvp.Key, out coverage))
                {
                    // Adjust amount and store original amount for restore
                    origDeductAmts.Add(kvp.Key, coverage.Deductible);
                    // The deductible never goes below zero. For example, a deductible of 1000 with
                    // a reduction of 1500 becomes 0, not -500.
                    coverage.Deductible = SysMath.AtLeastZero(coverage.Deductible - kvp.Value);
                }
            }
            return origDeductAmts;
        }

        private void RestoreDeductibles(bool adjustmentMade, [CanBeNull] Dictionary<int, double> origDeductAmts)
        {
            // Nothing is written back unless a matching adjustment stored values. A null or empty
            // dictionary is a no-op.
            if (!adjustmentMade || origDeductAmts == null || origDeductAmts.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<int, double> kvp in origDeductAmts)
            {
                CoverageDoc coverage;
                if (EstData.Get(kvp.Key, out coverage))
                {
                    coverage.Deductible = kvp.Value;
                }
            }
        }

        [CanBeNull]
        private Dictionary<int, Tuple<double, int>> AdjustPolicyLimits(bool makeAdjustment)
        {
            // Store and zero any applicable policy limits to get raw total (not adjusted for any policy limits...)
            if (!makeAdjustment)
            {
                return null;
            }

            double newValue;
            Dictionary<int, Tuple<double, int>> origPolicyLimitAmts = new Dictionary<int, Tuple<double, int>>();
            foreach (KeyValuePair<int, double> kvp in _limitReductions)
            {
                CoverageDoc coverage;
                if (EstData.Get(kvp.Key, out coverage))
                {
                    origPolicyLimitAmts.Add(kvp.Key, Tuple.Create(coverage.PolicyLimit, coverage.PolicyLimitPercentOfRefID));
                    // The reduction is taken from GetPolicyLimitAmount and not from the raw
                    // PolicyLimit field. The stored originals are the raw field and its percent-of
                    // reference, so the restore puts back exactly what was there. The result is
                    // clamped at zero.
                    newValue = SysMath.AtLeastZero(EstData.GetPolicyLimitAmount(coverage) - kvp.Value);
                    if (SysMath.IsZero(newValue))
                    {
                        // Project requires something > zero for restore to work...
                        newValue = 0.0001;
                    }
                    coverage.PolicyLimit = newValue;
                    // The reduced limit is a plain amount, not a percent of another coverage.
                    coverage.PolicyLimitPercentOfRefID = 0;
                }
            }
            return origPolicyLimitAmts;
        }

        private void RestorePolicyLimits(bool adjustmentMade, [CanBeNull] Dictionary<int, Tuple<double, int>> origPolicyLimitAmts)
        {
            if (!adjustmentMade || origPolicyLimitAmts == null || origPolicyLimitAmts.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<int, Tuple<double, int>> kvp in origPolicyLimitAmts)
            {
                CoverageDoc coverage;
                if (EstData.Get(kvp.Key, out coverage))
                {
                    coverage.PolicyLimit = kvp.Value.Item1;
                    coverage.PolicyLimitPercentOfRefID = kvp.Value.Item2;
                }
            }
        }

        [NotNull]
        private List<int> GetUnusedCoverageIDs()
        {
            List<int> list = new List<int>();
            if (!_settings.NoFilter && !_settings.AllCoverages)
            {
                CoveragesDoc covCnt = Settings.EstData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc cov;
                if (covCnt.GetFirst(true, out cov))
                {
                    do
                    {
                        CoveragePrintFilter filter;
                        // Additional coverages are matched by their type, and all others by
                        // AdditionalCovType.None, so the same name can be filtered apart by type.
                        AdditionalCovType ap = (cov.IsAdditionalCoverage ? cov.AdditionalCoverageType : AdditionalCovType.None);
                        if (!_settings.Coverages.Find(cov, ap, out filter))
                        {
                            list.Add(cov.ID);
                        }
                    }
                    while (covCnt.GetNext(true, ref cov));
                }
            }
            return list;
        }

        /// <summary>
        /// Used to get BSC Reduction amounts by Coverage by Component - used when perhaps a BSC itself
        /// is not being accumulated, but a coverage for the item is.
        /// </summary>
        private void FillBSCReductions()
        {
            // Coverages not being accumulated cause BSC reductions:
            List<int> unusedCoverageIDs = GetUnusedCoverageIDs();

            _bscReductions = new SysSortedList<int, double>();
            // Only components with a positive BSC total are looked at. A component with no BSC can
            // have nothing to reduce.
            for (int j = ComponentList.Count, i = 0; i < j; i++)
            {
                ComponentInfo cmp = ComponentList.Values[i];
                if (SysMath.CompareDoubles(cmp.GetBscAmt(_settings), 0) > 0)
                {
                    // Get the amt of *all* uncovered BSC's by coverage for the comp
                    double amt = (from unused in unusedCoverageIDs
                                  select cmp.GetBscAmt(unused, _settings)).Sum();

                    // Record diff (note that we only record if non-zero, because bsc reduction versions (keyed off
                    // component) only apply if a component BSC has been added by this routine.
                    if (SysMath.CompareDoubles(amt, 0) != 0)
                    {
                        _bscReductions.Add(cmp.CmpID, amt);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when at least one shared-deductible reduction was recorded. Accumulate
        /// uses this to decide whether coverage deductibles are changed for the second pass.
        /// </summary>
        private bool FillDeductibleReductions()
        {
            _deductibleReductions = new SysSortedList<int, double>();
            // Applies to settings where dedcuctibles have not been applied on a coverage by coverage basis.  (i.e.
            // we are filtering removing coverages, resulting in the accumulated amounts having incorrect deductible
            // applications.
            if (!_settings.AllCoverages && !_settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero)
            {
                List<SharedDeductibleInfo> linked = ReportTots.GetSharedDeductibles(EstData.Adm.CoverageLossInfo.Coverages);
                if (linked.Count > 0)
                {
                    List<int> unusedCoverageIDs = GetUnusedCoverageIDs();
                    foreach (int coverageID in unusedCoverageIDs)
                    {
                        // The Defect27_5 flag chooses between the raw and the adjusted deductible
                        // by coverage. Both read ReportTots from the unfiltered pass.
                        double amt = EstData.IsDefect27_5ResetRepriceFlagSet()
                            ? ReportTots.GetDeductByCov(coverageID)
                            : ReportTots.GetDeductAdjustedByCov(coverageID);
                        if (!SysMath.IsZero(amt))
                        {
                            // A dropped coverage's deductible is credited to the first coverage of
                            // the shared group it belongs to. The break stops it from being
                            // counted twice when it appears in more than one group.
                            foreach (SharedDeductibleInfo info in linked)
                            {
                                if (info.Contains(coverageID))
                                {
                                    int firstCoverageID = info.FirstCoverageID;
                                    // Several dropped coverages can share one first coverage, so
                                    // their amounts are added up under that single key.
                                    if (_deductibleReductions.ContainsKey(firstCoverageID))
                                    {
                                        _deductibleReductions[firstCoverageID] += amt;
                                    }
                                    else
                                    {
                                        _deductibleReductions.Add(firstCoverageID, amt);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                return (_deductibleReductions.Count > 0);
            }
            return false;
        }

        /// <summary>
        /// If using a CovItem filter, (i.e. turning off coverages that are shared policy limits) we'll need
        /// to reset the policy limit to make up for removal of items (used later to adjust base amounts by
        /// coverage accumulation...)
        /// </summary>
        private bool FillLimitReductions()
        {
            _limitReductions = new SysSortedList<int, double>();
            if (EstData.Adm.CoverageLossInfo.Coverages.ApplyLimits && !_settings.AllCoverages)
            {
                // load up limit reduction amounts (ex: Structure & Contents):
                if (PolicyLimitExcessInfo._sharedPolicyLimits.Count > 0)
                {
                    List<int> unusedCoverageIDs = GetUnusedCoverageIDs();
                    foreach (int coverageID in unusedCoverageIDs)
                    {
                        // The net claim of a dropped coverage is what it would have used of a
                        // shared limit. That amount is removed from the main coverage's limit so
                        // the printed coverages see the limit that was left.
                        double amt = ReportTots.GetNetClaimByCov(coverageID);
                        if (!SysMath.IsZero(amt))
                        {
                            SharedPolicyLimitCovList ap;
                            if (PolicyLimitExcessInfo._sharedPolicyLimits.TryGetValue(coverageID, out ap))
                            {
                                int mainCovID = ap.MainCoverageID;
                                if (_limitReductions.ContainsKey(mainCovID))
                                {
                                    _limitReductions[mainCovID] += amt;
                                }
                                else
                                {
                                    _limitReductions.Add(mainCovID, amt);
                                }
                            }
                        }
                    }
                }
                return (_limitReductions.Count > 0);
            }
            return false;
        }

        /// <summary>
        /// Accumulate everything.
        /// </summary>
        private void AccumulateFull()
        {
            // Settings may hold state from the last pass, so it is reset before anything is added
            // up.
            Settings.Reset();

            // Only accumulate groupings from the top:
            GroupingDoc root = _settings.EstData.RootGroup;
            // The recursion starts at the root. It visits every descendant before its parent, so
            // child totals are ready when they are rolled up.
            AccumulateGroupingFull(root);

            /* Add the group amounts together for relevant total (per settings) */

            // Add Min/Max for estimate into overall totals....
            if (LaborMinimumVirtualizor.HasLaborMinimums)
            {
                AccumulateGroupingFull(LaborMinimumVirtualizor.LaborMinimumGroup);
            }

            // Add in the group totals to get the grand total for the estimate...
            GroupInfo rootGroupInfo;
            if (GroupList.TryGetValue(root.ID, out rootGroupInfo))
            {
                // The root's own room lines and the totals rolled up from all its children are
                // both added to get the grand total.
                Totals.Add(rootGroupInfo.GroupTotals.RoomTotals);
                Totals.Add(rootGroupInfo.RoomTotals.RoomTotals);
            }

            /* Perform calculations with all totals known (and group total amounts adjusted). */
            CalculateBSCs();
            AddBscChargesToTotal();
            // This first report-total pass feeds AdjustTotalsToMatchReportTotals just below. It is
            // built before permits and fees exist, so those are repeated at the end.
            AccumulateReportTotals();
            ItemDistributedAmounts.AdjustTotalsToMatchReportTotals(ReportTots);
            // Store item distributed amounts needed for policy limit calculations (2009 defect PolicyLimitExcess)
            PolicyLimitExcessInfo.AddItemDistributedAmounts(ItemDistributedAmounts);
            // Component fee values must be set before fees are calculated, because price list fees
            // read them for their bases.
            SetCmpFeeValues();
            // Fees go in after BSCs. A percent-of-coverage fee reads Totals, which by now includes
            // BSC charges.
            AddPermitsAndFeesToTotal();
            ComponentList.AdjustExtendedAmounts(this);

            CategoryList.AdjustExtendedAmountsByCategory(_settings);
            ComponentList.AccumulateTotals();
            // The report totals are built again because permits, fees and the category and
            // component changes made above were not in the first pass.
            AccumulateReportTotals();
        }

        public SysSortedList<string, SFTradeSummaryInstance> GetSFTradeSummary()
        {
            bool minusAccumsWithCat = _settings.MinusAccumsWithCat;
            SysSortedList<string, SFTradeSummaryInstance> catList = new SysSortedList<string, SFTradeSummaryInstance>();
            SumItemDoc sumItem;
            if (LaborMinimumVirtualizor.GetFirstSum(null, null, null, null, 0, out sumItem) && sumItem != null)
            {
                do
                {
                    SumActivitiesDoc activities = sumItem.SumActivities;
                    SumActivityDoc activity;
                    if (activities.GetFirst(out activity))
                    {
                        do
                        {
                            string act = activity.Act;
                            ItemDistributed sumInfo = ItemDistributedAmounts.GetSumInfo(sumItem.ID, act);
                            if (sumInfo != null)
                            {
                                string key = sumItem.Cat;
                                // When minus lines are not kept with their category, "-" activity
                                // amounts are pooled under "DMO". This matches how IsItemInFilter
                                // treats categories.
                                if (!minusAccumsWithCat && act == "-")
                                {
                                    key = "DMO";
                                }
                                SFTradeSummaryInstance instance;
                                // The first hit for a key creates its instance. Later hits add
                                // RCV, ACV, depreciation, max additional amount and addons into
                                // it.
                                if (!catList.TryGetValue(key, out instance))
                                {
                                    instance = new SFTradeSummaryInstance();
                                    catList[key] = instance;
                                }
                                instance.rcv += sumInfo.RCV;
                                instance.acv += sumInfo.ACV;
                                instance.nonRecDepr += sumInfo.NonRecDepreciation;
                                instance.maxAddlAmt += sumInfo.MaxAddlAmt;
                                instance.addons += sumInfo.Addons;
                            }
                        }
                        while (activities.GetNext(ref activity));
                    }
                }
                while (LaborMinimumVirtualizor.GetNextSum(null, null, null, null, 0, sumItem, out sumItem) && sumItem != null);
            }
            return catList;
        }

        /// <summary>
        /// Accumulates a particular grouping and *all* its underlying groups.
        /// </summary>
        /// <param name="grp">Top grouping that we want to process along with its underlying pieces.</param>
        private void AccumulateGroupingFull([NotNull] GroupingDoc grp)
        {
            // The grouping count is taken before the recursion. InsertGroupingOrder below then
            // places this group at the position it held on entry, ahead of descendants that were
            // inserted meanwhile.
            int grpCount = GroupingCoverageSublimitItemGroups.GroupingCount;

            // Recurse until we get the complete group tree.
            GroupingDoc child;
            if (grp.GetFirst(out child) && child != null)
            {
                do
                {
                    AccumulateGroupingFull(child);
                }
                while (grp.GetNext(ref child) && child != null);
            }

            int grpID = grp.ID;
            // When only marked groups are wanted, an unmarked group adds nothing and does not pass
            // totals up. Its children were still visited and may have passed theirs on to it.
            if (_settings.GrpMarksOnly && !_settings.GroupMarks.IsMarked(grpID))
            {
                return;
            }

            RoomInfo roomInfo = new RoomInfo();

            // We don't fill the dimension values for groups with subroom0's.
            if (!grp.GetFirst(out child) && (ProjAmountsIgnore.IgnoreDimVars & _settings.Ignore) <= 0)
            {
                roomInfo.DimVars.FillFromGrp(_settings, grp);
            }

            // Accumulate all individual lines:
            ItemDoc item;
            ItemsDoc itemContainer = grp.Items;
            if (itemContainer.GetFirst(out item) && item != null)
            {
                bool foundItemsForGroup = false;
                do
                {
                    // Every line is counted, including lines the filter then rejects.
                    if (item.Type == ItemType.SummaryRef)
                    {
                        ++TotalLineItems;
                    }

                    bool minusOnly, noMinus, itemFilteredFromReportSettings;
                    if (IsItemInFilter(item, LaborMinimumVirtualizor.DoesItemAccumulate,
                        LaborMinimumVirtualizor.GetTransferItem,
                        out minusOnly, out noMinus, out itemFilteredFromReportSettings))
                    {
                        if (!foundItemsForGroup)
                        {
                            // The 1st accepted item in the Group.
                            foundItemsForGroup = true;
                            // A group enters the grouping order only once, on its first accepted
                            // item. Groups whose items are all filtered out never appear.
                            GroupingCoverageSublimitItemGroups.InsertGroupingOrder(grpCount, grp.ID);
                        }
                        AddItemToAccumulatorsFull(item, roomInfo, minusOnly, noMinus);
                        // The escape and exclusion flags are only tracked on filtered passes.
                        // AllItemsHaveBeenFiltered therefore ignores the unfiltered first pass of
                        // Accumulate.
                        if (!_settings.NoFilter)
                        {
                            _itemHasEscapedFilter = true;
                        }
                    }
                    else
                    {
                        // Items dropped for accumulation reasons, and not by report settings, do
                        // not count as filtered.
                        if (!_settings.NoFilter && itemFilteredFromReportSettings)
                        {
                            _filterHasExcludedItems = true;
                        }
                    }
                }
                while (itemContainer.GetNext(ref item));
            }

            /* TAG: Groups-only handling */

            // Set group totals on the GroupList.
            GroupList.SetRoomTotals(grpID, roomInfo);

            // Add totals to parent (assuming we are not doing marked groups only):
            int parentID;
            // Both this group's own room totals and what its children already passed to it are
            // added to the parent. This carries totals up the whole tree.
            if (LaborMinimumVirtualizor.GetGroupParentID(grp, out parentID))
            {
                GroupList.AddToGroupTotals(parentID, roomInfo);

                // Also add whatever was already calculated for this group (could be a parent group for subrooms).
                GroupInfo groupInfo;
                if (GroupList.TryGetValue(grpID, out groupInfo))
                {
                    GroupList.AddToGroupTotals(parentID, groupInfo.GroupTotals);
                }
            }
        }

        public bool IsItemInFilter([NotNull] TransferItemDoc trItem, out bool minusOnly,
            out bool noMinus, out bool itemFilteredFromReportSettings)
        {
            return IsItemInFilter(trItem, _settings, out minusOnly, out noMinus, out itemFilteredFromReportSettings);
        }

        /// <summary>
        /// The tag test on its own is split out so the static filter can call it with any Settings.
        /// </summary>
        private static bool IsIncludedInTagFilter([NotNull] TransferItemDoc trItem, [NotNull] Settings settings)
        {
            return EstData.IsIncludedInTagFilter(trItem, settings.TagFilters);
        }

        /// <summary>
        /// Filter test on an already resolved transfer item. It checks in order: PWI, coverage,
        /// activity, tags, then category. minusOnly and noMinus can only be set by the activity and
        /// category steps.
        /// </summary>
        public static bool IsItemInFilter(
            [NotNull] TransferItemDoc trItem, [NotNull] Settings settings,
            out bool minusOnly, out bool noMinus, out bool itemFilteredFromReportSettings)
        {
            // All outputs start false, so an early rejection never leaves a stale flag from an
            // earlier call.
            itemFilteredFromReportSettings = minusOnly = noMinus = false;

            // A PWI item is rejected when PWI is not printed. This counts as a report-settings
            // exclusion.
            if (!settings.PWI && trItem.PaidIfIncurred)
            {
                itemFilteredFromReportSettings = true;
                return false;
            }

            CoveragePrintFilter filter;
            if (!settings.AllCoverages && !settings.Coverages.Find(trItem.CoverageName, trItem.SubLimitCoverageName,
                                                                   trItem.CoverageBaseType,
                                                                   trItem.AdditionalCoverageType,
                                                                   out filter))
            {
                itemFilteredFromReportSettings = true;
                return false;
            }

            string act = trItem.Act;

            if (!settings.AllActivities && !IsInActivityFilter(act, settings.MarkedActivities, out minusOnly, out noMinus))
            {
                itemFilteredFromReportSettings = true;
                return false;
            }

            if (settings.FilterByTags && !IsIncludedInTagFilter(trItem, settings))
            {
                itemFilteredFromReportSettings = true;
                return false;
            }

            if (!settings.AllCategories && (settings.MarkedCats.Count > 0))
            {
                // Major problem: TransferItemDoc converts 'C' categories based on 'minus accums with category'
                // flag setting to '-', which means the DMO category for & lines is removed...
                // Why the above is true, then this determination for category is needed so that an ' & ' line
                // is included with DMO category.
                string cat = (act == "-" && !settings.MinusAccumsWithCat) ? "DMO" : trItem.Cat;
                if (!settings.MarkedCats.Contains(cat))
                {
                    // An unmarked "-" or "&" line can still go through as minus-only when "DMO" is
                    // marked and minus lines are pooled. Its minus part then counts under DMO.
                    if (!noMinus && (act == "-" || act == "&"))
                    {
                        if (settings.MarkedCats.Contains("DMO") && !settings.MinusAccumsWithCat)
                        {
                            minusOnly = true;
                            return true;
                        }
                    }
                    itemFilteredFromReportSettings = true;
                    return false;
                }

                // When categories are being used in the selection criteria, we want to treat a '&' line
                // in the '-' category as a DMO '+' line (if the moneyChanger tag has been found prior to
                // this point...). See above for reason.
                if (!minusOnly && (act == "+" || act == "&") && !settings.MarkedCats.Contains("DMO")
                    && !settings.MinusAccumsWithCat)
                {
                    noMinus = true;
                }
            }
            return true;
        }

        public bool IsItemInFilter([NotNull] ItemDoc item, ProjAmounts.DoesItemAccumulateHandler doesItemAccum,
            [NotNull] ProjAmounts.GetTransferItemHandler getTrItemHandler,
            out bool minusOnly, out bool noMinus, out bool itemFilteredFromReportSettings)
        {
            return IsItemInFilter(item, _settings, doesItemAccum, getTrItemHandler, out minusOnly, out noMinus,
                                  out itemFilteredFromReportSettings);
        }

        /// <summary>
        /// Filter test on an estimate item. It gates on accumulation and attachment first, then
        /// note rules, and finally hands off to the transfer-item filter on the item, or on the
        /// line it is attached to.
        /// </summary>
        public static bool IsItemInFilter([NotNull] ItemDoc item, [NotNull] Settings settings,
            DoesItemAccumulateHandler doesItemAccum, [NotNull] GetTransferItemHandler getTrItemHandler,
            out bool minusOnly, out bool noMinus, out bool itemFilteredFromReportSettings)
        {
            itemFilteredFromReportSettings = minusOnly = noMinus = false;

            // On the unfiltered pass every item is accepted with all flags false.
            if (settings.NoFilter)
            {
                return true;
            }

            // This is original way of filtering the items: (from C++)
            if (!settings.Excluded)
            {
                if (!doesItemAccum(item.ID))
                {
                    return false;
                }

                // If item is attached to another item, and that item is not included in the accum process,
                // then we don't want this item to print either.
                ItemDoc itemAttachedTo;
                if (item.Attached && item.GetItemAttachedTo(out itemAttachedTo) && !settings.EstData.LIN_DoesItemAccumulate(itemAttachedTo.ID))
                {
                    return false;
                }
            }

            // Check if item is a note, and if so, does it conform to notes only printing (ignore PWI setting, because
            // the TransferItemDoc will return false if the item is PWI - which by the true definition, it is not).
            if (item.Type == ItemType.Note && (settings.SuppressNotes || SkipNoteItem(item, settings)))
            {
                itemFilteredFromReportSettings = true;
                return false;
            }

            // Do not accumulate extraction note line items...
            if (item.Type == ItemType.NoteExtraction)
            {
                return false;
            }

            // With every filter wide open there is nothing more to test. The transfer item does
            // not need resolving.
            if (settings.PWI && settings.AllCoverages && settings.AllCategories && settings.AllActivities
                && !settings.FilterByTags)
            {
                return true;
            }

            /* TAG: PWI note handling */

            ItemDoc refItem;
            // A note or other non-line item is tested against the line it is attached to. If that
            // line can't be found, the item is kept.
            if (item.Type != ItemType.SummaryRef && item.Attached)
            {
                if (!item.GetItemAttachedTo(out refItem) || refItem == null)
                {
                    return true;
                }
            }
            else
            {
                refItem = item;
            }

            TransferItemDoc trItem;
            // If the transfer item can't be resolved the item is dropped. This is not flagged as a
            // report-settings exclusion.
            if (!getTrItemHandler(refItem, ItemFlags.Item | ItemFlags.Attributes, out trItem))
            {
                return false;
            }
            return IsItemInFilter(trItem, settings, out minusOnly, out noMinus, out itemFilteredFromReportSettings);
        }

        /// <summary>
        /// Returns true when a note should not print. That is when it has no note data, or it is
        /// internal and internal notes are excluded, or it is a system note and those are excluded.
        /// </summary>
        public static bool SkipNoteItem([NotNull] ItemDoc item, [NotNull] Settings settings)
        {
            ItemNoteDoc note;
            if (!item.GetNote(out note))
            {
                return true;
            }
            if (settings.ExcludeInternalNotes && note.InternalNote)
            {
                return true;
            }
            // Note item could still be a system note (from importing legacy file or other no
            // longer used notes) - if so and we've been directed to suppress such notes, then
            // the note does not get printed.
            if (settings.ExcludeLineItemSystemNotes && EstData.IsSystemNote(item))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Activity filter. "&amp;" lines pass when "-" or "+" is marked. With only "-" marked the
        /// result is minusOnly true; with only "+" it is noMinus true; with both, neither flag is
        /// set.
        /// </summary>
        public static bool IsInActivityFilter(string activity, [NotNull] KeyList markedActivities, out bool minusOnly,
                                              out bool noMinus)
        {
            minusOnly = noMinus = false;
            bool isMarked = markedActivities.Contains(activity);
            if (!isMarked && activity == "&")
            {
                bool minusIsMarked = markedActivities.Contains("-");
                bool plusIsMarked = markedActivities.Contains("+");
                if (minusIsMarked || plusIsMarked)
                {
                    isMarked = true;
                    if (!minusIsMarked || !plusIsMarked)
                    {
                        minusOnly = markedActivities.Contains("-");
                        noMinus = markedActivities.Contains("+");
                    }
                }
            }
            return isMarked;
        }


        #endregion

        #region Specific Accumulation Methods

        /// <summary>
        /// Returns whether or not we would need to accumulate the estimate through the filter to get the
        /// grand total (which includes summary items), or if we could actually read the summary items
        /// without an additional accumulate.
        /// </summary>
        private bool SummaryItemsPotentiallyAffectedByFilter([NotNull] Settings settings)
        {
            return (!settings.PWI || !settings.AllCoverages || !settings.AllCategories || _settings.GrpMarksOnly);
        }

        /// <summary>
        /// Accumulates the item based on its resolved TransferItem data (handles group marks as well)
        /// </summary>
        private void AddItemToAccumulatorsFull([NotNull] ItemDoc item, [NotNull] RoomInfo roomInfo,
            bool minusOnly, bool noMinus)
        {
            // Items whose transfer item can't be resolved add nothing at all. This includes counts
            // and notes.
            TransferItemDoc trItem;
            if (!LaborMinimumVirtualizor.GetTransferItem(item, minusOnly, noMinus, out trItem) || trItem == null)
            {
                return;
            }

            // Certain project totals, like v23 unit count, serache for structural lines
            // in the project (non-MIL), which resolves the associated unit quantity for all altzoned lines...
            if (item.Type == ItemType.SummaryRef)
            {
                if (!trItem.IsFromMIL)
                {
                    // Each category and selection code counts once, whatever its quantity or room,
                    // so TotalUniqueStructuralLineItems counts distinct codes.
                    string code = Item.BuildCode(trItem.Cat, trItem.Sel);
                    if (!_uniqueStructuralItems.Contains(code))
                    {
                        _uniqueStructuralItems.Add(code);
                    }
                }
            }
            else if (item.Type == ItemType.Note)
            {
                roomInfo.IncreaseNoteCount(trItem.KnownCoverageID);

                // Caclulating the 2 unattached note pages in the page calculation routines assume that
                // item order <=> known coverage order - this way, there is no problem with item ordering
                // causing incorrect unattached/attached blocks or coverages...
                if (!item.Attached)
                {
                    ItemNoteDoc note;
                    // Unattached notes with coverage 0 are counted apart, for the page layout
                    // rules in the comment above.
                    if (item.GetNote(out note) && note.CoverageID == 0)
                    {
                        roomInfo.IncreaseUnattachedNoteWithNoCoverageCount();
                    }
                }
            }

            // Track 'never apply factors' estimate state...
            int id;
            int subLimitCovId;
            // The coverage and sublimit IDs found here are used for permits, person days,
            // groupings and age counts further down.
            EstData.ResolveCoverageIDs(trItem, false, out id, out subLimitCovId);
            if (FactoredCoverages.Contains(id))
            {
                roomInfo.ContainsFactoredCovItems = true;
            }
            else
            {
                roomInfo.ContainsUnfactoredCovItems = true;
            }

            // We are done with anything that is not an alteration line
            if (trItem.Type != Jalterel.Core.Project.TransferItemType.Item)
            {
                // Increase note & pcm count by coverage...
                roomInfo.IncreaseItemCount(trItem.KnownCoverageID);
                return;
            }

            // Alteration lines from here on...

            // Apply user settings to extended amounts: 
            AdjustBasedOnAccumSettings(trItem);
            ActivityBreakdown actBD = GetItemActivityBreakdown(trItem);

            /* Accumulate category totals */

            // For those that only want DTP accum's in the DMO category.  Note that this also
            // will adjust the 'C' category to be negative if the minusAccumWithCat setting
            // has not been set.  This is done in addition to doing this in ExtendedPriceData.CalcAmtFromData().
            // It is done again here for v23-v24+ project comparisons...  This way the accum with
            // category setting converts all 'C' category amounts to '-' for both the extended
            // pricing engine & the reports pricing vector.
            if (!_settings.ExcludeMILFromCatList || !trItem.IsFromMIL)
            {
                CategoryList.Add(_settings, trItem.Cat, trItem.Act, actBD, _settings.MinusAccumsWithCat, trItem);
            }

            // Also use this accumulator for page output (to list MIL separately if desired):
            if ((_settings.Ignore & ProjAmountsIgnore.IgnoreMILCategoryTotals) == 0 && trItem.IsFromMIL)
            {
                MILCategoryList.Add(_settings, trItem.Cat, trItem.Act, actBD, _settings.MinusAccumsWithCat, trItem);
            }

            /* Accumulate phase totals */
            if ((_settings.Ignore & ProjAmountsIgnore.IgnorePhaseTotals) == 0)
            {
                if (!_settings.ExcludeMILFromPhaseList || !trItem.IsFromMIL)
                {
                    PhaseList.Add(_settings, trItem, actBD);
                }
            }

            /* Accumulate summary item totals */
            if ((_settings.Ignore & ProjAmountsIgnore.IgnoreSummaryItemTotals) == 0)
            {
                ItemSummaryRefDoc summaryRefDoc;
                // A line with no summary reference only skips the summary list. Components, room
                // totals, distributed amounts, fees and everything below still take it.
                if (item.GetSummaryRef(out summaryRefDoc))
                {
                    SummaryItemList.Add(summaryRefDoc.SumRef, actBD, trItem.Qty);
                }
            }

            /* Accumulate Components */

            // Only collect components outside of MIL:
            if (trItem.PriceNote.Length == 0)
            {
                ComponentList.Add(_settings, trItem);
            }

            /* Accumulate Room Totals */

            // Will always have base totals, and depending on attached reported cost, will have expected
            // costs (extended at 100% of base and their base costs) as well.
            double extendedPrice = 0;
            double extendedReportCost = 0;
            int decs = _settings.EstData.QuickLookup.UnitPriceDecPlaces;
            // Report cost amounts are only figured for a positive reported unit cost. The variance
            // is the reported extended cost minus the priced amount, for example 120.00 - 100.00 =
            // 20.00.
            if (SysMath.CompareDoubles(trItem.ReportedCost, 0) > 0)
            {
                // 2010 defect UPCostReport - use raw u/c for calc'ing for report costs and variances.
                extendedReportCost = Calculate.ExtendedCost(trItem.ReportedCost, trItem.Qty, null);
                extendedPrice = extendedReportCost - trItem.GetExtendedPrice(trItem.Act, trItem.Qty, decs);
            }

            roomInfo.Add(actBD, trItem.RestoredMaterials,
                         trItem.ReportedCost, extendedReportCost, extendedPrice, trItem.KnownCoverageID);

            if ((_settings.Ignore & ProjAmountsIgnore.IgnoreNonComponentTotals) == 0)
            {
                AddItemToNonComponentAmounts(trItem, actBD);
            }

            /* Distribute amounts for SumItems by coverage & sublimit */

            // We will use the item pieces for this process and pull the individual activity results
            // as needed - since the filter amounts will be known and will summarize down to the the sums
            // but to better handle sublimits, et. al. we'll need to distribute by item pieces, and then
            // the Sum List handling for the activities will sum it all together correctly.
            int itemID = item.ID;
            ItemDistributedAmounts.Add(actBD, itemID, LaborMinimumVirtualizor.GetSumIDFromLinID(itemID), trItem);

            // Accumulate corrosion mitigation cleaning amounts when item is present...
            if (CorrosionMitigationMapping.IsMappedCleaningItem(EstData.Xm8State, trItem.Cat, trItem.Sel))
            {
                // Report assumes amounts are already rounded:
                CorrosionMitigationCleaningItemTotal += SysMath.Round(trItem.GetExtendedPrice(trItem.Act, trItem.Qty, decs), 2);
            }

            /* SubLimit handling */
            if (!SublimitUsedByItem && trItem.SubLimitCoverageName.Length > 0 && subLimitCovId > 0)
            {
                SublimitUsedByItem = true;
            }

            /* Permits & Fees handling */

            // Check for any permits/fees with this category assigned to them.  If so, add to total:
            PermitAndFeeList.AddToBase(_settings.EstData.Prm.PermitsAndFees, trItem.Cat, trItem.Sel, trItem.Act,
                                        id, actBD);
            PermitAndFeeList.AddToBase(_settings.EstData.Prm.PLFees, trItem, id, actBD);

            /* Compile Person Days: (used in calculating fees) */
            _personDays.AddItem(actBD, id, trItem.Tags);

            /* Building Age Info: Compile amounts by Coverage and by Building Age range */
            ItemAgeGroups.Add(actBD, itemID, trItem);

            /* Group Replacement Grouping:
             * Accumulate is done on an item basis and a sum basis (one sum created for each item that has summary ref.)
             * as determined by a modification to FillItemSummaryCollection() in ItemDistributedAmounts.
             * Sum by Item may be done for grouping, A-sheet, etc. reports */
            GroupingCoverageSublimitItemGroups.Add(item, id, subLimitCovId, actBD);

            /* Group Replacement Grouping */
            ReplacedItemGroupings.Add(trItem, actBD, item.GrpID);

            // This counts the items that have an age for each coverage.
            if (trItem.Age > 0)
            {
                CoverageItemsWithAge.Add(id, 1);
            }
        }

        [NotNull]
        public ActivityBreakdown GetItemActivityBreakdown([NotNull] TransferItemDoc trItem)
        {
            ActivityBreakdown actBD = new ActivityBreakdown();
            actBD.FillFromTransferItem(_settings, trItem);

            // Subtract amount of orig item if added through upgrade flow:
            if (ItemDoc.IsUpgradeItem(trItem.Availability) && trItem.Replaces.Count > 0)
            {
                GetUpgradeItemActivityBD(trItem, ref actBD);
            }

            return actBD;
        }

        /// <summary>
        /// Gets subtracted amount for upgrade item comparison to original item (for uprade differencing)
        /// </summary>
        /// <param name="upGrdTrItem">TransferItem of an upgrade item</param>
        /// <param name="upGrdItemActBD">The activity breakdown for the upgrade item</param>
        private void GetUpgradeItemActivityBD([NotNull] TransferItemDoc upGrdTrItem,
            [NotNull] ref ActivityBreakdown upGrdItemActBD)
        {
            IDRefList origIDs = upGrdTrItem.Replaces;
            int origIDsCount = origIDs.Count;
            // When one original is replaced by several upgrade items, only one of them may carry
            // the difference. This case is handled apart so the original is not subtracted several
            // times.
            if (origIDsCount == 1)
            {
                // Single orig item to single or mult upgraded item situation...
                ItemDoc origItem;
                IDRefList origItmReplBy;
                ItemReplacedByType origReplType;
                if (EstData.Get(origIDs[0], out origItem) 
                    && EstData.QuickLookup.GetReplacedBy(origItem.ID, out origItmReplBy, out origReplType)
                    && origItmReplBy != null && origItmReplBy.Count > 1 && ItemDoc.IsUpgradedItem(origReplType))
                {
                    GetUpgradeItemActivityBdForMultUpgrade(origItem, origItmReplBy,
                        upGrdTrItem, ref upGrdItemActBD);
                    return;
                }
            }

            ActivityBreakdown totalOrigActBD = new ActivityBreakdown();
            for (int i = 0; i < origIDsCount; i++)
            {
                ActivityBreakdown origItemActBD;
                if (GetOriginalItemActBD(origIDs[i], upGrdTrItem, out origItemActBD))
                {
                    totalOrigActBD.Add(origItemActBD);
                }
            }

            // Here's the calc that displays the diff between upgraded item and what it replaces:
            upGrdItemActBD.Subtract(totalOrigActBD);
            // A negative difference is shown as zero. The item is recorded so
            // UpgradeItemsLessThanOriginalItemsExist can report it.
            if (upGrdItemActBD.GetSummedEPD(new ActBDCalcSumValues { vType = ValueType.RCV,
                epType = ExtPriceType.Total }).TotalPrice < 0)
            {
                // Zero-out totals when upgrade amt is lower than original amt (defect 2011 UPItmLowerCosPrc).
                upGrdItemActBD = new ActivityBreakdown();
                _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
            }
        }

        /// <summary>
        /// Gets subtracted amount for upgrade item comparison to original item (for uprade differencing),
        /// selecting the highest priced upgraded item out of the group if more than one is being
        /// subtracted from the original item.
        /// </summary>
        /// <param name="origItem">Original item.</param>
        /// <param name="origItmReplBy">List of the item IDs for all the upgraded items that were used to replace the
        /// origItem.  Generally, more than one in this list indicates several upgrade item versions that can be used
        /// to replace the original item.</param>
        /// <param name="upGrdTrItem">TransferItem of an upgrade item</param>
        /// <param name="upGrdItemActBD">The activity breakdown for the upgrade item</param>
        private void GetUpgradeItemActivityBdForMultUpgrade([NotNull] ItemDoc origItem,
            [NotNull] IDRefList origItmReplBy, [NotNull] TransferItemDoc upGrdTrItem,
            [NotNull] ref ActivityBreakdown upGrdItemActBD)
        {
            SingleOrigToMultUpgradeInfo upgradeInfo;
            ActivityBreakdown origItemActBD;
            if (OrigItemReplacedByMultUpgrdItems.TryGetValue(origItem.ID, out upgradeInfo))
            {
                // The cache says all the upgrades together cost less than the original, so each
                // item of the group is zeroed and recorded.
                if (upgradeInfo.CombinedUpgrdAmtLessThanOrig)
                {
                    upGrdItemActBD = new ActivityBreakdown();
                    _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
                }
                else
                {
                    // Only the most expensive upgrade item has the original subtracted. The others
                    // keep their full amount.
                    if (upGrdTrItem.RefItemID == upgradeInfo.MostExpensiveUpgrdItmID
                        && GetOriginalItemActBD(origItem, upGrdTrItem, out origItemActBD))
                    {
                        upGrdItemActBD.Subtract(origItemActBD);
                    }
                }
                return;
            }

            ActivityBreakdown totalOrigActBD = new ActivityBreakdown();
            int itmIdOfMostExpensiveUpgrdItmBeingSubtracted = 0;
            double amtOfMostExpensiveUpgrdItmSoFar = 0;
            // The upgrade item being processed uses its breakdown as it stands. Its siblings are
            // rebuilt, and only if they pass the filter.
            foreach (int itemID in origItmReplBy)
            {
                ActivityBreakdown upGrdItemTotalActBD = null;
                if (itemID == upGrdTrItem.RefItemID)
                {
                    upGrdItemTotalActBD = upGrdItemActBD;
                }
                else
                {
                    // Get the upgrade item's trItem and actBD for comparison based on alt w/alt settings...
                    ItemDoc upGrdItem;
                    bool minus, noMinus, itemFilteredFromReportSettings;
                    TransferItemDoc upGrdItemTrItem;
                    if (EstData.Get(itemID, out upGrdItem)
                        && IsItemInFilter(upGrdItem, LaborMinimumVirtualizor.DoesItemAccumulate,
                            LaborMinimumVirtualizor.GetTransferItem, out minus, out noMinus, out itemFilteredFromReportSettings)
                        && LaborMinimumVirtualizor.GetTransferItem(upGrdItem, minus, noMinus, out upGrdItemTrItem))
                    {
                        upGrdItemTotalActBD = new ActivityBreakdown();
                        upGrdItemTotalActBD.FillFromTransferItem(_settings, upGrdItemTrItem);
                    }
                }

                if (upGrdItemTotalActBD != null)
                {
                    totalOrigActBD.Add(upGrdItemTotalActBD);
                    double upGrdEPD = upGrdItemTotalActBD.GetSummedEPD(new ActBDCalcSumValues
                    {
                        vType = ValueType.RCV,
                        epType = ExtPriceType.Total
                    }).TotalPrice;
                    // The comparison is strict, so on a tie the first item seen wins. If no item
                    // has a positive amount the ID stays 0, and no item carries the subtraction.
                    if (SysMath.CompareDoubles(upGrdEPD, amtOfMostExpensiveUpgrdItmSoFar) > 0)
                    {
                        itmIdOfMostExpensiveUpgrdItmBeingSubtracted = itemID;
                        amtOfMostExpensiveUpgrdItmSoFar = upGrdEPD;
                    }
                }
            }

            upgradeInfo = new SingleOrigToMultUpgradeInfo()
            {
                MostExpensiveUpgrdItmID = itmIdOfMostExpensiveUpgrdItmBeingSubtracted
            };
            ActivityBreakdown origItmActBD;
            if (GetOriginalItemActBD(origItem, upGrdTrItem, out origItmActBD))
            {
                // The combined upgrades minus the original decides whether the whole group is
                // treated as cheaper than the original.
                totalOrigActBD.Subtract(origItmActBD);
                if (totalOrigActBD.GetSummedEPD(new ActBDCalcSumValues
                {
                    vType = ValueType.RCV,
                    epType = ExtPriceType.Total
                }).TotalPrice < 0)
                {
                    // Zero-out totals when upgrade amt is lower than original amt (per defect 2011 UPItmLowerCosPrc).
                    upgradeInfo.CombinedUpgrdAmtLessThanOrig = true;
                    AddOrigItemReplacedByMultUpgrdItems(origItem.ID, upgradeInfo);
                    _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
                    upGrdItemActBD = new ActivityBreakdown();
                    return;
                }
            }
            AddOrigItemReplacedByMultUpgrdItems(origItem.ID, upgradeInfo);

            // Here's the calc that displays the diff between upgraded item and what it replaces (assuming
            // the upgrade item is the most expensive item of the bunch...)
            if (upGrdTrItem.RefItemID == upgradeInfo.MostExpensiveUpgrdItmID && origItmActBD != null)
            {
                upGrdItemActBD.Subtract(origItmActBD);
            }
        }

        /// <summary>
        /// Adds item to OrigItemReplacedByMultUpgrdItems list - arleady entered as a precaution.
        /// </summary>
        private void AddOrigItemReplacedByMultUpgrdItems(int id, SingleOrigToMultUpgradeInfo info)
        {
            if (!OrigItemReplacedByMultUpgrdItems.ContainsKey(id))
            {
                OrigItemReplacedByMultUpgrdItems.Add(id, info);
            }
        }

        /// <summary>
        /// Gets subtracted amount for upgrade item comparison to original item (for upgrade differencing).
        /// </summary>
        /// <param name="origItemID">ID of original item.</param>
        /// <param name="upgradeTrItem">TransferItem of an upgrade item</param>
        /// <param name="origItemActBD">Original item's activity Breakdown.</param>
        private bool GetOriginalItemActBD(int origItemID, [NotNull] TransferItemDoc upgradeTrItem,
            out ActivityBreakdown origItemActBD)
        {
            ItemDoc origItem;
            if (EstData.Get(origItemID, out origItem))
            {
                return GetOriginalItemActBD(origItem, upgradeTrItem, out origItemActBD);
            }
            origItemActBD = null;
            return false;
        }

        /// <summary>
        /// Gets subtracted amount for upgrade item comparison to original item (for upgrade differencing).
        /// </summary>
        /// <param name="upgradeTrItem">TransferItem of an upgrade item</param>
        /// <param name="origItemActBD">Original item's activity Breakdown.</param>
        private bool GetOriginalItemActBD([NotNull] ItemDoc origItem, [NotNull] TransferItemDoc upgradeTrItem,
            out ActivityBreakdown origItemActBD)
        {
            // Builds the original item's breakdown for subtraction. It must pass the current
            // filter or false is returned.
            bool minus, noMinus, itemFilteredFromReportSettings;
            TransferItemDoc origItemTrItem;
            if (IsItemInFilter(origItem, LaborMinimumVirtualizor.DoesItemAccumulate,
                LaborMinimumVirtualizor.GetTransferItem, out minus, out noMinus, out itemFilteredFromReportSettings)
                && LaborMinimumVirtualizor.GetTransferItem(origItem, minus, noMinus, out origItemTrItem))
            {
                // Depreciation is cleared, and coverage, sublimit and PWI are taken from the
                // upgrade item. The subtraction then lands in the same buckets as the upgrade
                // amounts.
                origItemTrItem.DeprecType = DeprecType.Unknown;
                origItemTrItem.Deprec = 0;
                origItemTrItem.KnownCoverageID = upgradeTrItem.KnownCoverageID;
                origItemTrItem.KnownSubLimitCoverageID = upgradeTrItem.KnownSubLimitCoverageID;
                origItemTrItem.PaidIfIncurred = upgradeTrItem.PaidIfIncurred;
                origItemActBD = new ActivityBreakdown();
                origItemActBD.FillFromTransferItem(_settings, origItemTrItem);

                return true;
            }
            origItemActBD = null;
            return false;
        }

        /// <summary>
        /// Adds labor, material and equipment to the non-component totals only for activities that
        /// don't use a component of that type. This keeps component-priced amounts from being
        /// counted twice. Labor is split between homeowner and retail.
        /// </summary>
        private void AddItemToNonComponentAmounts([NotNull] TransferItemDoc trItem, [NotNull] ActivityBreakdown actBD)
        {
            TransferItemActivityDoc actDoc;
            if (trItem.ItemActivities.GetFirst(out actDoc))
            {
                do
                {
                    bool cmpLabor, cmpMat, cmpEq;
                    actDoc.ComponentTypesUsed(out cmpLabor, out cmpMat, out cmpEq);
                    if (!cmpLabor)
                    {
                        ActBDCalcSumValues cValues = new ActBDCalcSumValues
                           {
                               act = actDoc.Act,
                               vType = ValueType.RCV,
                               epType = ExtPriceType.Labor
                           };
                        double laborAmt = actBD.CalculateSum(cValues);
                        if (trItem.Homeowner)
                        {
                            NonComponentHomeownerLabor.Add(laborAmt, trItem.PaidIfIncurred);
                        }
                        else
                        {
                            NonComponentRetailLabor.Add(laborAmt, trItem.PaidIfIncurred);
                        }
                    }
                    if (!cmpMat)
                    {
                        ActBDCalcSumValues cValues = new ActBDCalcSumValues
                           {
                               act = actDoc.Act,
                               vType = ValueType.RCV,
                               epType = ExtPriceType.Material
                           };
                        double matAmt = actBD.CalculateSum(cValues);
                        NonComponentMaterial.Add(matAmt, trItem.PaidIfIncurred);
                    }
                    if (!cmpEq)
                    {
                        ActBDCalcSumValues cValues = new ActBDCalcSumValues
                           {
                               act = actDoc.Act,
                               vType = ValueType.RCV,
                               epType = ExtPriceType.Equipment
                           };
                        double eqAmt = actBD.CalculateSum(cValues);
                        NonComponentEquipment.Add(eqAmt, trItem.PaidIfIncurred);
                    }
                }
                while (trItem.ItemActivities.GetNext(ref actDoc));
            }
        }

        #region Handle BSC's
        /// <summary>
        /// Builds BSC lines for components in two passes. The first makes the normal BSCs. The
        /// second adds credit versions for components whose BSC is replaced by upgraded labor.
        /// </summary>
        private void CalculateBSCs()
        {
            EstData estData = _settings.EstData;
            // BSCs exist only under the home office labor cost model without a global labor
            // efficiency override.
            if (estData.Prm.LaborCostModel != LCMChoice.BSC || estData.LaborEfficienciesType == LaborEfficienciesType.NewConstruction)
            {
                return; // no BSCs whatsoever
            }

            Dictionary<int, TransferItemDoc> bscsNeedingFakeCreditVersion = new Dictionary<int, TransferItemDoc>();
            
            // Calc for BSC lines pass 1 (think Office Chairs):
            ComponentDoc cmp;
            foreach (ComponentInfo cmpInfo in ComponentList.Values)
            {
                if (!IsApplicableBSC(cmpInfo, out cmp) || cmpInfo == null || cmp == null)
                {
                    continue;
                }
                CalculateBSC(cmpInfo, cmp, ref bscsNeedingFakeCreditVersion);
            }

            // Calc for BSC's that replace other BSC's
            foreach (KeyValuePair<int, TransferItemDoc> kvp in bscsNeedingFakeCreditVersion)
            {
                int cmpID = kvp.Key;
                TransferItemDoc lineItem = kvp.Value;

                ComponentInfo cmpInfo;
                ComponentDoc cmpDoc;
                if (!ComponentList.TryGetValue(cmpID, out cmpInfo) || !_settings.EstData.Get(cmpID, out cmpDoc))
                {
                    continue;
                }

                ComponentInfo bscInfo = null;
                SysDictionary<string> linIdActKeys;
                SysDictionary<int> usedCoverages;
                IDRefList upgradedByLabCmpIDs = GetUpgradedByLabCmpIDs(cmpInfo.UpgradedByLineItemIDs,
                    out linIdActKeys, out usedCoverages);
                foreach (int upgradedByCmpID in upgradedByLabCmpIDs)
                {
                    ComponentInfo upgradedByLabInfo;
                    if (!ComponentList.TryGetValue(upgradedByCmpID, out upgradedByLabInfo)
                        || upgradedByLabInfo == null)
                    {
                        continue;
                    }

                    // Each upgrading labor component is copied, and the copy is tagged with the
                    // original component ID, so the credit can be traced back.
                    ComponentInfo upgradedByBscInfo = new ComponentInfo(upgradedByLabInfo) {FakeCmpOrigID = cmpID};

                    // Convert PWI to Non-PWI if the upgraded labor only used for BSC is non-PWI...
                    if (cmpInfo.BscIsUpgradedUsedForSettlementOnly)
                    {
                        upgradedByBscInfo.MakeNonPwiAmountsPwi();
                        upgradedByBscInfo.BscIsPwiOnly = true;
                    }
                    upgradedByBscInfo.BscIsAdditionalUpgradeCoverageOnly = true;

                    if (bscInfo == null)
                    {
                        bscInfo = upgradedByBscInfo;
                        FakeCreditBscList.Add(cmpID, bscInfo);
                    }
                    else
                    {
                        bscInfo.Add(upgradedByBscInfo);
                    }
                }
                
                if (bscInfo != null)
                {
                    // The credit line starts with no coverage. It gets one coverage at a time in
                    // the loop below.
                    lineItem.KnownCoverageID = 0;
                    lineItem.CreditItem = true;

                    // Set whether PWI or Non-PWI;
                    lineItem.PaidIfIncurred = bscInfo.BscIsPwiOnly;

                    // Build trItem for new BSC (note: this is a credit version of the BSC):
                    double creditBscBase = Calculate.CreditAmount(CalculateBSC(cmpDoc));

                    // Set the base amount for base BSC's (uses sum handling to create proper distribution based
                    // on the particular pieces).
                    bscInfo.PutBscAmt(creditBscBase);

                    // Create dummy activity breakdown so we can pass to Distribute routine:
                    ActivityBreakdown bscFakeCreditActBD = new ActivityBreakdown();
                    bscFakeCreditActBD.FillFromTransferItem(_settings, lineItem);

                    // Redistribute the amounts by the information we stored off earlier (need to recreate sums since the
                    // credit group could've been removed by params, etc.)
                    BreakdownByIdDoubleVal distributedAmts = ItemDistributedAmounts.DistributeFakeCreditBsc(
                        bscFakeCreditActBD, bscInfo, upgradedByLabCmpIDs,
                        linIdActKeys != null ? new List<string>(linIdActKeys) : new List<string>(),
                        usedCoverages != null ? new List<int>(usedCoverages) : new List<int>(), _settings);

                    // Now load the breakdown's up with the report amounts...
                    List<int> unusedCoverageIDs = GetUnusedCoverageIDs();
                    for (int i = 0; i < distributedAmts.Count; i++)
                    {
                        int coverageID = distributedAmts.GetNthID(i);
                        if (unusedCoverageIDs.Contains(coverageID))
                        {
                            continue;
                        }
                        // Credit amounts are taken as absolute values here. The credit sign comes
                        // from CreditItem on the line.
                        double amount = Math.Abs(distributedAmts.GetNthAmount(i));
                        if (SysMath.CompareDoubles(amount, 0) == 0)
                        {
                            continue;
                        }
                        lineItem.KnownCoverageID = coverageID;
                        TransferItemActivityDoc activity;
                        if (lineItem.ItemActivities.Get("+", out activity))
                        {
                            activity.LabBase = amount;
                        }
                        bscFakeCreditActBD = new ActivityBreakdown();
                        bscFakeCreditActBD.FillFromTransferItem(_settings, lineItem);
                        BSCList.Add(cmpID, bscFakeCreditActBD);
                        BSC.Add(bscFakeCreditActBD);
                    }

                    // Let component report amt (before allocation) reflect another re-distribution routine above
                    // that rebalances the base to account for BSC reductions required by some filters.
                    bscInfo.PutBscAmt(_calcBscReductionCorrectly ? creditBscBase : creditBscBase - GetBscReduction(cmpID));
                }
            }
        }

        /// <summary>
        /// Gathers, from the lines that replace a component, the upgrading labor components that
        /// qualify for BSC. It also returns the line and activity keys and the coverages involved.
        /// Returns null when there are no replacing lines.
        /// </summary>
        private IDRefList GetUpgradedByLabCmpIDs([CanBeNull] IDRefList replacedBy,
            out SysDictionary<string> linIdActKeys, out SysDictionary<int> usedCoverages)
        {
            IDRefList upgradedByLabCmpIDs = null;
            linIdActKeys = new SysDictionary<string>();
            usedCoverages = new SysDictionary<int>();

            // Grab all upgradedBy label cmp Ids and put into a single ID-RefList.
            SumItemDoc sum = null;
            if (replacedBy != null && replacedBy.Count > 0)
            {
                upgradedByLabCmpIDs = new IDRefList();
                foreach (int linID in replacedBy)
                {
                    int sumID = EstData.GetSumIDFromLinID(linID);
                    // Lines with no summary item, or whose summary item can't be loaded, are
                    // skipped.
                    if (sumID <= 0 || !EstData.Get(sumID, out sum)) continue;
                    SumActivitiesDoc sumActs = sum.SumActivities;
                    SumActivityDoc sumAct;
                    if (sumActs.GetFirst(out sumAct))
                    {
                        int covID = sum.CoverageID;
                        do
                        {
                            // Make sure BSC flag is set for this upgraded comp:
                            SumAssembliesDoc assemblies = sumAct.SumAssemblies;
                            SumAssemblyDoc asmb = null;
                            if (assemblies.GetFirst(out asmb))
                            {
                                do
                                {
                                    int cmpID = asmb.CmpRef;
                                    ComponentInfo upgradedByLabInfo;
                                    ComponentDoc cmp;
                                    if (ComponentList.TryGetValue(cmpID, out upgradedByLabInfo)
                                        && upgradedByLabInfo.BscIsAdditionalUpgradeCoverageOnly
                                        && IsApplicableBSC(upgradedByLabInfo, out cmp)
                                        && !SysMath.IsZeroOrNegative(cmp.BscQty))
                                    {
                                        upgradedByLabCmpIDs.Add(cmpID);
                                        string linIdActKey = ItemDistributedAmounts.BuildKey(linID, sumAct.Act);
                                        if (linIdActKey != null)
                                        {
                                            linIdActKeys.AddIfNotExists(linIdActKey);
                                        }
                                        usedCoverages.AddIfNotExists(covID);
                                    }
                                }
                                while (assemblies.GetNext(ref asmb));
                            }
                        }
                        while (sumActs.GetNext(ref sumAct));
                    }
                }
            }
            return upgradedByLabCmpIDs;
        }

        /// <summary>
        /// A component gets a BSC only when all of these hold: labor division, standard efficiency,
        /// BSC applies on both the doc and the info, at least one non-credit item, and a positive
        /// quantity.
        /// </summary>
        private bool IsApplicableBSC([CanBeNull] ComponentInfo cmpInfo, out ComponentDoc cmp)
        {
            cmp = null;
            return cmpInfo != null
                && cmpInfo.Div == "L"
                && _settings.EstData.Get(cmpInfo.CmpID, out cmp) 
                && cmp.LaborEfficiency == LaborEfficienciesType.RSRWithBreakout 
                && cmp.BscApplies
                && cmpInfo.ApplyBsc
                && cmpInfo.AtLeastOneItemNonCredit
                && cmpInfo.GetQty(true, true, true) > 0;
        }

        private double CalculateBSC([NotNull] ComponentDoc cmp)
        {
            // When the Defect27 flag is set, the filter reduction is taken off here. This one
            // amount then feeds both the distributed lines and the stored component amount.
            double amt = Calculate.BscAmount(cmp.Base, cmp.LabMarkup,
                EstData.GetLaborBurden(cmp), cmp.BscQty);
            if (_calcBscReductionCorrectly)
            {
                amt -= GetBscReduction(cmp.ID);
            }
            return amt;
        }

        private void CalculateBSC([NotNull] ComponentInfo cmpInfo, [NotNull] ComponentDoc cmp,
            [NotNull] ref Dictionary<int, TransferItemDoc> bscsNeedingFakeCreditVersion)
        {
            int cmpID = cmpInfo.CmpID;
            double bscBase = CalculateBSC(cmp);

            // Build trItem for new BSC:
            TransferItemDoc lineItem = TransferItemDoc.Create();
            TransferItemActivitiesDoc actsDoc = lineItem.ItemActivities;
            TransferItemActivityDoc actDoc = actsDoc.CreateNewActivity("+");
            actDoc.LabBase = bscBase;
            lineItem.Qty = 1;
            // The BSC line is taxable only if the component is taxable and at least one of its
            // items is.
            if (cmp.Taxable && cmpInfo.AtLeastOneItemTaxable)
            {
                lineItem.Taxable = true;
            }
            bool bscApplyOP = false;
            double nonRepairTaxBase = 0;
            double repairTaxBase = 0;
            QuickLookup quickLookup = EstData.QuickLookup;
            int sumIdCount = quickLookup.GetCmpNumSumLinks(cmpID);
            for (int i = 0; i < sumIdCount; i++)
            {
                int sumID = quickLookup.GetCmpNthSumLink(cmpID, i);
                SumItemDoc sum;
                EstData.Get(sumID, out sum);
                // The BSC line takes O&P as soon as any linked summary item is O&P-able. The flag
                // is also recorded on the component.
                if (!bscApplyOP && sum.OPable)
                {
                    bscApplyOP = true;
                    cmpInfo.BscIsOP = true;
                }
                // Best way to do this: not look at category and element, but figure the biggest base price is
                // *most likely* reason for having taxable and ops options...
                double amt, qty;
                EstData.QuickLookup.GetSumItemTotalQtyAndAmt(sumID, out qty, out amt);

                // The following matches defect 2010 UPLckBaseWthTax, which also uses the taxable base...
                // ("subtotal with addons or some other tax combo)
                if (sum.TaxJobType == 0)
                {
                    nonRepairTaxBase += Math.Abs(amt);
                }
                else
                {
                    repairTaxBase += Math.Abs(amt);
                }
            }
            if (bscApplyOP)
            {
                lineItem.RawOPable = true;
            }
            // The tax job type follows the larger absolute base, and ties go to 0. For example, a
            // non-repair base of 500 against a repair base of 300 gives 0.
            lineItem.TaxJobType = (SysMath.CompareDoubles(nonRepairTaxBase, repairTaxBase) >= 0) ? 0 : 1;
            if (cmpInfo.BscIsPwiOnly)
            {
                lineItem.PaidIfIncurred = true;
            }
            TransferCategoryDoc category = new TransferCategoryDoc {Code = GetHighestUsedCatForCmp(cmpID)};
            lineItem.CatDoc = category;

            // Create dummy activity breakdown so we can pass to Distribute routine:
            ActivityBreakdown bscActBD = new ActivityBreakdown();
            bscActBD.FillFromTransferItem(_settings, lineItem);

            // Save the base amount for base BSC's (uses sum handling to create proper distribution based
            // on the particular pieces).
            cmpInfo.PutBscAmt(bscBase);

            // Redistribute the saved amounts by sum item/activity piece(needed for coverage & sublimit info,
            // plus permits/fees need filter adjusted amounts for component BSC's)
            ItemDistributedAmounts.DistributeBSC(bscActBD, cmpID, cmpInfo, _settings);

            // Now get the amounts by coverage, etc...
            BreakdownByIdDoubleVal distributedAmts = ItemDistributedAmounts.GetBSCBaseForCoverages2(cmpID,
                _settings.AdditionalUpgradeCovs);

            // Now load the breakdown's up with the report amounts...
            List<int> unusedCoverageIDs = GetUnusedCoverageIDs();
            for (int i = 0; i < distributedAmts.Count; i++)
            {
                int coverageID = distributedAmts.GetNthID(i);
                // Coverages dropped by the filter get no BSC line, and zero amounts are skipped.
                if (unusedCoverageIDs.Contains(coverageID))
                {
                    continue;
                }
                double amount = distributedAmts.GetNthAmount(i);
                if (SysMath.CompareDoubles(amount, 0) == 0)
                {
                    continue;
                }
                lineItem.KnownCoverageID = coverageID;
                // The same line item is reused, changing only its coverage and labor base for each
                // breakdown that is added.
                actDoc.LabBase = amount;
                bscActBD = new ActivityBreakdown();
                bscActBD.FillFromTransferItem(_settings, lineItem);
                BSCList.Add(cmpID, bscActBD);
                BSC.Add(bscActBD);
            }

            // Let processing of BSC report amt (before allocation) reflect redistributed routine above that
            // rebalances the base to account for BSC reductions required by some filters
            cmpInfo.PutBscAmt(_calcBscReductionCorrectly ? bscBase : bscBase - GetBscReduction(cmpID));

            // Does BSC replace the labor item it was derived from?
            if (cmpInfo.BscIsUpgradedOnly && cmpInfo.UpgradedByLineItemIDs != null
                && cmpInfo.UpgradedByLineItemIDs.Count > 0)
            {
                lineItem.KnownCoverageID = 0;
                bscsNeedingFakeCreditVersion.Add(cmpID, lineItem);
            }
        }

        /// <summary>
        /// Returns 0 when no reductions were filled, or when the component has none.
        /// </summary>
        private double GetBscReduction(int componentID)
        {
            double amt = 0;
            if (_bscReductions != null)
            {
                _bscReductions.TryGetValue(componentID, out amt);
            }
            return amt;
        }

        private void AddBscChargesToTotal()
        {
            // Add total BSC amounts to totals
            Totals.Add(BSC);
        }

        /// <summary>
        /// Returns the category where the component has the largest quantity. On a tie the first
        /// category wins. It returns "" when no category has a positive quantity.
        /// </summary>
        [NotNull]
        private string GetHighestUsedCatForCmp(int cmpID)
        {
            // Get highest qty category:
            double maxQty = 0;
            string returnCat = "";
            foreach (CategoryInfo catInfo in CategoryList.Values)
            {
                ComponentInfo cmpinfo;
                if (catInfo.ComponentList.TryGetValue(cmpID, out cmpinfo))
                {
                    double qty = cmpinfo.GetQty(true, true, false);
                    if (qty > maxQty)
                    {
                        maxQty = qty;
                        returnCat = catInfo.CatCode;
                    }
                }
            }
            return returnCat;
        }
        #endregion

        /// <summary>
        /// Sets component values for price list fees on every coverage. Only components that have
        /// tags take part.
        /// </summary>
        private void SetCmpFeeValues()
        {
            List<int> covIDs = EstData.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
            for (int j = covIDs.Count, i = 0; i < j; i++)
            {
                int covID = covIDs[i];
                foreach (ComponentInfo cmpInfo in ComponentList.Values)
                {
                    ComponentDoc cmp;
                    if (EstData.Get(cmpInfo.CmpID, out cmp) && cmp.Tags.Length > 0)
                    {
                        PermitAndFeeList.SetComponentValues(EstData.Prm.PLFees, cmpInfo, cmp, covID);
                    }
                }
            }
        }

        #region Permit & Fees

        private void AddPermitsAndFeesToTotal()
        {
            // Get all fees and calculate/add to total.
            PermitFeeDoc fee;
            PermitsFeesDoc feeContainer = _settings.EstData.Prm.PermitsAndFees;
            if (feeContainer.GetFirst(out fee) && fee != null)
            {
                do
                {
                    AddPermitOrFeeToTotal(fee);
                }
                while (feeContainer.GetNext(ref fee) && fee != null);
            }

            // Do any Price List Fees and calculate/add to total.
            PLFeeDoc plFee;
            PLFeesDoc plFeeContainer = _settings.EstData.Prm.PLFees;
            if (plFeeContainer.GetFirst(out plFee) && plFee != null)
            {
                do
                {
                    AddPLFeeToTotal(plFee);
                }
                while (plFeeContainer.GetNext(ref plFee) && plFee != null);
            }

            // Need to accumulate report totals again since this changed!
            Totals.Add(PermitsAndFees);
        }

        private void AddPermitOrFeeToTotal([NotNull] PermitFeeDoc fee)
        {
            PermitOrFeeInfo info;
            // A fee not yet in the list gets a new entry, with false marking it as a permit and
            // not a price list fee.
            if (!PermitAndFeeList.TryGetValue(fee.ID, out info))
            {
                info = new PermitOrFeeInfo(false);
                PermitAndFeeList.Add(fee.ID, info);
            }

            if (info == null)
            {
                return;
            }

            switch (fee.CalculationType)
            {
                case PermitFeeCalcType.LaborHours:
                    CalculatePermitOrFeeBasedOnLaborHrs(fee, info);
                    break;
                case PermitFeeCalcType.PercentOfItems:
                    CalculatePermitOrFeeBasedOnPercentOfItems(fee, info);
                    break;
                case PermitFeeCalcType.PerPersonDay:
                    CalculatePermitOrFeeBasedOnPersonDays(fee, info);
                    break;
                case PermitFeeCalcType.PercentOfCoverage:
                    CalculatePermitOrFeeBasedOnPercentOfCov(fee, info);
                    break;
                default:
                    CalculatePermitOrFeeBasedOnFlatAmount(fee, info);
                    break;
            }
        }

        private void CalculatePermitOrFeeBasedOnLaborHrs([NotNull] PermitFeeDoc fee, [NotNull] PermitOrFeeInfo info)
        {
            // Contractor hours are split by coverage, each rounded to 0.01, with dropped coverages
            // set to 0. They are then adjusted to add up to the rounded total before the rate is
            // applied. For example, 12.5 hours at a rate of 40 gives 500.00.
            if (!PermitAndFeeList.IsOldStyleCalculation)
            {
                // When set, we want to add up all coverage hours to get total, then distribute the amounts to
                // the correct coverages using the distribute routine:
                // (Documentation states that unused coverages not be included in this calculation.)
                List<int> covIDs = EstData.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
                List<int> unusedCoverageIDs = GetUnusedCoverageIDs();
                int count = covIDs.Count;
                double[] baseAmts = new double[count];
                for (int j = 0; j < count; j++)
                {
                    int covID = covIDs[j];
                    baseAmts[j] = unusedCoverageIDs.Contains(covID) 
                        ? 0 : SysMath.Round(ComponentList.GetContractorLaborHoursByCov(covID), 2);
                }
                SysMath.AdjustTotalDecisively(baseAmts, SysMath.Round(ComponentList.ContractorLaborHours, 2), 2);
                double[] extAmts = GetPermitOrFeeExtendedAmounts(baseAmts, fee.Amount, count);
                SetPermitOrFeeInfo(fee, info, baseAmts, extAmts, covIDs);
            }
            else
            {
                // Old style - same labor hours for each coverage:
                int covID = PermitAndFeeList.OldStyleCalculationCovID;
                info.SetBaseAmountByCoverage(covID, SysMath.Round(ComponentList.ContractorLaborHours, 2));
                info.SetExtendedAmountByCoverage(covID, SysMath.Round(info.BaseAmount * fee.Amount, 2));
                // In old style the cap applies to the one amount. In new style the cap is spread
                // over coverages in SetPermitOrFeeInfo.
                RestrictPermitOrFeeAmountToMax(info, fee.Max, covID);
                AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
            }
        }

        private void CalculatePermitOrFeeBasedOnPercentOfItems([NotNull] PermitFeeDoc fee,
            [NotNull] PermitOrFeeInfo info)
        {
            List<int> covIDs = EstData.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
            int count = covIDs.Count;
            double[] extAmts = new double[count];
            for (int j = 0; j < count; j++)
            {
                // The fee amount is a percent here. For example, a base of 2000 at 5 gives 2000 *
                // 5 * .01 = 100.00.
                extAmts[j] = SysMath.Round((info.GetBaseAmountByCoverage(covIDs[j]) * fee.Amount * .01), 2);
            }
            SetPermitOrFeeInfo(fee, info, null, extAmts, covIDs);
        }

        private void CalculatePermitOrFeeBasedOnPersonDays([NotNull] PermitFeeDoc fee,
            [NotNull] PermitOrFeeInfo info)
        {
            if (!PermitAndFeeList.IsOldStyleCalculation)
            {
                List<int> covIDs = EstData.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
                int count = covIDs.Count;
                List<int> unusedCoverageIDs = GetUnusedCoverageIDs();
                double[] baseAmts = new double[count];
                for (int j = 0; j < count; j++)
                {
                    int covID = covIDs[j];
                    baseAmts[j] = unusedCoverageIDs.Contains(covID)
                                ? 0 : _personDays.GetPersonDaysByCov(fee.TagName, covID);
                }
                double[] extAmts = GetPermitOrFeeExtendedAmounts(baseAmts, fee.Amount, count);
                SetPermitOrFeeInfo(fee, info, baseAmts, extAmts, covIDs);
            }
            else
            {
                // Old style - same labor hours for each coverage:
                int covID = PermitAndFeeList.OldStyleCalculationCovID;
                // Old style puts all person days on a single coverage.
                info.SetBaseAmountByCoverage(covID, _personDays.GetPersonDaysByCov(fee.TagName, -1));
                info.SetExtendedAmountByCoverage(covID, SysMath.Round(info.BaseAmount * fee.Amount, 2));
                RestrictPermitOrFeeAmountToMax(info, fee.Max, covID);
                AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
            }
        }

        private void CalculatePermitOrFeeBasedOnPercentOfCov([NotNull] PermitFeeDoc fee,
            [NotNull] PermitOrFeeInfo info)
        {
            int covID = fee.KnownCoverageID;
            ActBDCalcSumValues cValues = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Total
            };
            CoverageAndSublimitCollection covAndSublimits
                = new CoverageAndSublimitCollection(1) {{covID, null}};
            cValues.CoveragesAndSublimits = covAndSublimits;
            // The base is the coverage's RCV total from Totals, which already includes BSCs. For
            // example, 10000 at 2 gives 200.00.
            double baseAmt = Totals.CalculateSum(cValues);
            info.SetBaseAmountByCoverage(covID, baseAmt);
            info.SetExtendedAmountByCoverage(covID, SysMath.Round(info.BaseAmount * fee.Amount * .01, 2));
            RestrictPermitOrFeeAmountToMax(info, fee.Max, covID);
            AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
        }

        private void CalculatePermitOrFeeBasedOnFlatAmount([NotNull] PermitFeeDoc fee, [NotNull] PermitOrFeeInfo info)
        {
            int covID = fee.KnownCoverageID;
            // A flat fee is charged in full on its coverage, up to the max.
            info.SetExtendedAmountByCoverage(covID, fee.Amount);
            RestrictPermitOrFeeAmountToMax(info, fee.Max, covID);
            AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
        }

        [NotNull]
        private static double[] GetPermitOrFeeExtendedAmounts([NotNull] double[] baseAmts, double rate,
            int numCovs)
        {
            double[] extAmts = new double[numCovs];
            for (int j = 0; j < numCovs; j++)
            {
                extAmts[j] = SysMath.Round((baseAmts[j] * rate), 2);
            }
            return extAmts;
        }

        private void SetPermitOrFeeInfo([NotNull] BaseFeeDoc fee, [NotNull] PermitOrFeeInfo info,
            double[] baseAmts, [NotNull] double[] extAmts, [NotNull] List<int> allCovs)
        {
            // A fee whose amounts are all zero adds nothing, and its base amounts are not stored
            // either.
            double total = SysMath.DoubleArraySum(extAmts);
            if (!SysMath.IsZero(total))
            {
                // The cap is applied to the total across coverages, not to each coverage.
                RestrictPermitOrFeeAmountsToMax(extAmts, fee.Max, total);
                for (int j = allCovs.Count, i = 0; i < j; i++)
                {
                    int covID = allCovs[i];
                    if (baseAmts != null)
                    {
                        info.SetBaseAmountByCoverage(covID, baseAmts[i]);
                    }
                    info.SetExtendedAmountByCoverage(covID, extAmts[i]);
                    AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
                }
            }
        }

        private static void RestrictPermitOrFeeAmountToMax([NotNull] PermitOrFeeInfo info, double max, int covID)
        {
            // A max of zero or less means no cap.
            if (!SysMath.IsZeroOrNegative(max) && SysMath.CompareDoubles(info.GetExtendedAmountByCoverage(covID), max) > 0)
            {
                info.SetExtendedAmountByCoverage(covID, max);
            }
        }

        private static void RestrictPermitOrFeeAmountsToMax([NotNull] double[] extAmts, double max,
            double totalExtAmount)
        {
            if (!SysMath.IsZeroOrNegative(max) && SysMath.CompareDoubles(totalExtAmount, max) > 0)
            {
                SysMath.ProportionallyAdjustTotal(extAmts, max, 2, true);
            }
        }

        private void AddPermitOrFeeToTotal([NotNull] PermitOrFeeInfo info, PermitFeeTaxAsType taxAsType,
            int covID, bool applyAddons)
        {
            double extPrice = info.GetExtendedAmountByCoverage(covID);
            // Zero amounts make no line, so a coverage with no fee leaves no empty breakdown.
            if (SysMath.IsZero(extPrice))
            {
                return;
            }

            // Build trItem for new permit/fee:
            TransferItemDoc lineItem = TransferItemDoc.Create();
            lineItem.MakePermitItem(extPrice, taxAsType, covID, applyAddons);

            // Add in the permit/fee to the component, filter, and totals:
            ActivityBreakdown permitAndFeesActBD = new ActivityBreakdown();
            permitAndFeesActBD.FillFromTransferItem(_settings, lineItem);
            PermitsAndFees.Add(permitAndFeesActBD);
            if (info.IsPriceListFee)
            {
                PriceListFees.Add(permitAndFeesActBD);
            }
            info.ExtendedAmountBD.Add(permitAndFeesActBD);

            // Every fee line is also passed to the policy limit excess data, flagged as price list
            // fee or not.
            PolicyLimitExcessInfo.AddPermitOrFeesItem(lineItem, permitAndFeesActBD, info.IsPriceListFee);
        }

        private void AddPLFeeToTotal([NotNull] PLFeeDoc fee)
        {
            PermitOrFeeInfo info;
            // Price list fees are stored in the same list as permits under fee.ID + 1000. Any
            // lookup of a price list fee must use the same offset.
            if (!PermitAndFeeList.TryGetValue((fee.ID + 1000), out info))
            {
                info = new PermitOrFeeInfo(true);
                PermitAndFeeList.Add((fee.ID + 1000), info);
            }
            if (info == null)
            {
                return;
            }

            // Calculation types not listed here add nothing.
            switch (fee.CalculationType)
            {
                case PLFeeCalcType.PercentOfItems:
                case PLFeeCalcType.PercentOfCmps:
                    CalculatePLFeeBasedOnPercent(fee, info);
                    break;
                case PLFeeCalcType.QtyOfItems:
                case PLFeeCalcType.QtyOfCmps:
                    CalculatePLFeeBasedOnQty(fee, info);
                    break;
            }
        }

        private void CalculatePLFeeBasedOnPercent([NotNull] PLFeeDoc fee, [NotNull] PermitOrFeeInfo info)
        {
            List<int> covIDs = EstData.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
            int count = covIDs.Count;
            double[] extAmts = new double[count];
            for (int j = 0; j < count; j++)
            {
                extAmts[j] = SysMath.Round((info.GetBaseAmountByCoverage(covIDs[j]) * fee.Amount * .01), 2);
            }
            SetPermitOrFeeInfo(fee, info, null, extAmts, covIDs);
        }

        private void CalculatePLFeeBasedOnQty([NotNull] PLFeeDoc fee, [NotNull] PermitOrFeeInfo info)
        {
            List<int> covIDs = EstData.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
            int count = covIDs.Count;
            double[] extAmts = new double[count];
            for (int j = 0; j < count; j++)
            {
                extAmts[j] = SysMath.Round((info.GetQtyByCoverage(covIDs[j]) * fee.Amount), 2);
            }
            SetPermitOrFeeInfo(fee, info, extAmts, extAmts, covIDs);
        }
        #endregion

        #endregion

        #endregion

        #region Processing Methods

        /// <summary>
        /// Rebuilds report totals from the current Totals. It must run again whenever Totals or
        /// manual adjustments change.
        /// </summary>
        public void AccumulateReportTotals()
        {
            ReportTots.Empty(Totals);
            ReportTots.Accumulate();
        }

        /// <summary>
        /// Handles vAddnOnDev in getting the correct amount
        /// </summary>
        private static bool GetAddonsIndex(
            [NotNull] ExtendedPriceData extPrice,
            [NotNull] ActBDCalcSumValues cValues,
            out int idx)
        {
            // A string addon number is a category to resolve. An unknown category gives 0 from the
            // callers.
            if (cValues.addonNum is string)
            {
                if (!extPrice.GetAddonNumFromCategory(cValues.addonNum.ToString(), out idx))
                {
                    return false;
                }
            }
            else
            {
                // Main handling from activities - since the category handling covers both...
                idx = (int)cValues.addonNum;
            }

            return true;
        }

        /// <summary>
        /// Retrieves n-th addon amounts in the 'extended cost' assuming TaxJobType is not set.
        /// </summary>
        private static double GetAddonsBase1([NotNull] ExtendedPriceData extPrice, [NotNull] ActBDCalcSumValues cValues)
        {
            // With no addon number the total of all addons is returned.
            if (cValues.addonNum == null)
            {
                return extPrice.GetAddonsBase1Total();
            }
            int idx;
            double total;
            return (GetAddonsIndex(extPrice, cValues, out idx) && extPrice.GetNthAddonBase1(idx, out total) ? total : 0);
        }

        /// <summary>
        /// Retrieves n-th addon amounts in the 'extended cost'  assuming TaxJobType is not set.
        /// </summary>
        private static double GetAddons1([NotNull] ExtendedPriceData extPrice, [NotNull] ActBDCalcSumValues cValues)
        {
            if (cValues.addonNum == null)
            {
                return extPrice.GetAddons1Total();
            }
            int idx;
            double total;
            return (GetAddonsIndex(extPrice, cValues, out idx) && extPrice.GetNthAddon1(idx, out total) ? total : 0);
        }

        /// <summary>
        /// Retrieves n-th addon amounts in the 'extended cost' assuming TaxJobType is set.
        /// </summary>
        private static double GetAddonsBase2([NotNull] ExtendedPriceData extPrice, [NotNull] ActBDCalcSumValues cValues)
        {
            if (cValues.addonNum == null)
            {
                return extPrice.GetAddonsBase2Total();
            }
            int idx;
            double total;
            return (GetAddonsIndex(extPrice, cValues, out idx) && extPrice.GetNthAddonBase2(idx, out total) ? total : 0);
        }

        /// <summary>
        /// Retrieves n-th addon amounts in the 'extended cost' assuming TaxJobType is set.
        /// </summary>
        private static double GetAddons2([NotNull] ExtendedPriceData extPrice, [NotNull] ActBDCalcSumValues cValues)
        {
            if (cValues.addonNum == null)
            {
                return extPrice.GetAddons2Total();
            }
            int idx;
            double total;
            return (GetAddonsIndex(extPrice, cValues, out idx) && extPrice.GetNthAddon2(idx, out total) ? total : 0);
        }

        /// <summary>
        /// Returns one piece of an extended price, picked by epType. A type not listed returns 0.
        /// </summary>
        public static double GetExtPricePiece([NotNull] ExtendedPriceData extPrice,
            [NotNull] ActBDCalcSumValues cValues)
        {
            if (cValues.epType == ExtPriceType.Subtotal)
            {
                return extPrice.BasePrice;
            }

            if (cValues.epType == ExtPriceType.Labor)
            {
                return extPrice.Labor;
            }
            if (cValues.epType == ExtPriceType.LabBase)
            {
                return extPrice.LabBase;
            }
            if (cValues.epType == ExtPriceType.LabMarkup)
            {
                return extPrice.LabMarkup;
            }
            if (cValues.epType == ExtPriceType.LabBurden)
            {
                return extPrice.LabBurden;
            }
            if (cValues.epType == ExtPriceType.LabNoBurden)
            {
                return extPrice.LabBase + extPrice.LabMarkup;
            }

            if (cValues.epType == ExtPriceType.LabNoOverhead)
            {
                return extPrice.LabBase + extPrice.LabBurden;
            }

            if (cValues.epType == ExtPriceType.LabWithSoftCosts)
            {
                return extPrice.Labor + extPrice.SoftCosts;
            }

            if (cValues.epType == ExtPriceType.Material)
            {
                return extPrice.Material;
            }
            if (cValues.epType == ExtPriceType.MatContSupply)
            {
                return extPrice.MatCS;
            }
            if (cValues.epType == ExtPriceType.MatNonContSupply)
            {
                return extPrice.MatNCS;
            }
            if (cValues.epType == ExtPriceType.Equipment)
            {
                return extPrice.Equipment;
            }

            if (cValues.epType == ExtPriceType.SoftCosts)
            {
                return extPrice.SoftCosts;
            }
            if (cValues.epType == ExtPriceType.MarketConditions)
            {
                return extPrice.MarketConditions;
            }
            if (cValues.epType == ExtPriceType.HomeownerAdjustments)
            {
                return extPrice.HomeownerAdjustment;
            }
            if (cValues.epType == ExtPriceType.HardCosts)
            {
                return extPrice.BasePrice - extPrice.SoftCosts;
            }

            if (cValues.epType == ExtPriceType.OverheadBase || cValues.epType == ExtPriceType.MarginBase
                || cValues.epType == ExtPriceType.MarkupBase)
            {
                return GetAddonsBase1(extPrice, cValues);
            }
            if (cValues.epType == ExtPriceType.Overhead || cValues.epType == ExtPriceType.Margin
                || cValues.epType == ExtPriceType.Markup)
            {
                return GetAddons1(extPrice, cValues);
            }

            if (cValues.epType == ExtPriceType.ProfitBase)
            {
                return GetAddonsBase2(extPrice, cValues);
            }
            if (cValues.epType == ExtPriceType.Profit)
            {
                return GetAddons2(extPrice, cValues);
            }
            if (cValues.epType == ExtPriceType.Addons)
            {
                return GetAddons1(extPrice, cValues) + GetAddons2(extPrice, cValues);
            }

            if (cValues.epType == ExtPriceType.SubTotalWithAddons)
            {
                return extPrice.BasePrice + GetAddons1(extPrice, cValues) + GetAddons2(extPrice, cValues);
            }

            if (cValues.epType == ExtPriceType.Taxes)
            {
                return GetExtPriceTaxPiece(extPrice, cValues);
            }
            if (cValues.epType == ExtPriceType.TaxTotal)
            {
                return extPrice.GetTax();
            }

            if (cValues.epType == ExtPriceType.Total)
            {
                return extPrice.TotalPrice;
            }
            if (cValues.epType == ExtPriceType.MaterialWithTax)
            {
                return extPrice.MaterialWithTax;
            }

            if (cValues.epType == ExtPriceType.SubtotalWithAddonsOnTaxTypeTax)
            {
                // We are adding addons in & adding in the amount that is taxed...
                return cValues.AddonsOnTaxTypeTaxNums == null ? extPrice.BasePrice
                        : extPrice.BasePrice + extPrice.GetTax(cValues.AddonsOnTaxTypeTaxNums, ExtendedPriceData.TaxType.TaxBeforeAddons);
            }
            return 0;
        }

        /// <summary>
        /// Returns one tax or tax base piece, picked by eptType. A type not listed returns 0.
        /// </summary>
        public static double GetExtPriceTaxPiece([NotNull] ExtendedPriceData extPrice,
            [NotNull] ActBDCalcSumValues cValues)
        {
            if (cValues.eptType == ExtPriceTaxType.SubtotalBase)
            {
                return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxBeforeAddons, cValues.taxNum);
            }
            if (cValues.eptType == ExtPriceTaxType.Subtotal)
            {
                return extPrice.GetTax(ExtendedPriceData.TaxType.TaxBeforeAddons, cValues.taxNum);
            }

            if (cValues.eptType == ExtPriceTaxType.AddonsBase)
            {
                return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxOnAddons, cValues.taxNum);
            }
            if (cValues.eptType == ExtPriceTaxType.Addons)
            {
                return extPrice.GetTax(ExtendedPriceData.TaxType.TaxOnAddons, cValues.taxNum);
            }

            if (cValues.eptType == ExtPriceTaxType.TotalBase)
            {
                return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxTotal, cValues.taxNum);
            }
            if (cValues.eptType == ExtPriceTaxType.Total)
            {
                return extPrice.GetTax(ExtendedPriceData.TaxType.TaxTotal, cValues.taxNum);
            }

            if (cValues.eptType == ExtPriceTaxType.ContSupply)
            {
                return extPrice.GetTax(ExtendedPriceData.TaxType.TaxBeforeAddonsMatCS, cValues.taxNum);
            }
            if (cValues.eptType == ExtPriceTaxType.NonContSupply)
            {
                return extPrice.GetTax(ExtendedPriceData.TaxType.TaxBeforeAddonsMatNCS, cValues.taxNum);
            }

            if (cValues.eptType == ExtPriceTaxType.ContSupplyBase)
            {
                return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxBeforeAddonsMatCS, cValues.taxNum);
            }
            if (cValues.eptType == ExtPriceTaxType.NonContSupplyBase)
            {
                return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxBeforeAddonsMatNCS, cValues.taxNum);
            }

            if (cValues.eptType == ExtPriceTaxType.Material)
            {
                return extPrice.GetTax(ExtendedPriceData.TaxType.TaxMaterialTotal, cValues.taxNum);
            }
            return 0;
        }

        #endregion

        #region Impl / Reset Methods

        /// <summary>
        /// A full reset also drops the reductions and filter flags. Accumulate uses it only when
        /// running again, since a second pass must keep the reductions.
        /// </summary>
        private void Reset()
        {
            ResetExceptReductions();
            _bscReductions = null;
            _deductibleReductions = null;
            _limitReductions = null;
            _uniqueStructuralItems = new SysSortedList<string>();
            _filterHasExcludedItems = false;
            _itemHasEscapedFilter = false;
            LossRecapHasBeenUpdated = false;
        }

        private void ResetExceptReductions()
        {
            // Every list and total is recreated, so nothing from an earlier pass is added in
            // twice.
            GroupList = new GroupList();
            CategoryList = new CategoryList();
            MILCategoryList = new CategoryList();
            PhaseList = new PhaseList();
            SummaryItemList = new SummaryItemList();
            ComponentList = new ComponentList();
            FakeCreditBscList = new Dictionary<int, ComponentInfo>();
            PermitAndFeeList = new PermitAndFeeList(EstData);
            _personDays = new PersonDays();
            Totals = new ActivityBreakdown();
            BSC = new ActivityBreakdown();
            BSCList = new BSCActBDList();
            PermitsAndFees = new ActivityBreakdown();
            PriceListFees = new ActivityBreakdown();
            // ReportTots is built over the new Totals, so it must come after Totals is created.
            ReportTots = new ReportTotals(this, Totals);
            ItemDistributedAmounts = new ItemDistributedAmounts(EstData);
            ItemAgeGroups = new ItemAgeGroupCollection();
            ReplacedItemGroupings = new GroupingReplacedItemSummaryCollection();
            GroupingCoverageSublimitItemGroups = new GroupingCoverageSublimitItemCollection();
            NonComponentRetailLabor = new NonPwiAndPwiAmts();
            NonComponentHomeownerLabor = new NonPwiAndPwiAmts();
            NonComponentMaterial = new NonPwiAndPwiAmts();
            NonComponentEquipment = new NonPwiAndPwiAmts();
            CorrosionMitigationCleaningItemTotal = 0;
            TotalLineItems = 0;
            // Clearing the cached policy limit data makes PolicyLimitExcessInfo build it again for
            // this pass.
            _policyLimitExcess = null;
            SublimitUsedByItem = false;
            OrigItemReplacedByMultUpgrdItems = new Dictionary<int, SingleOrigToMultUpgradeInfo>();
            _upgradeItemsLessThanOrigItem = new IDRefList();
            CoverageItemsWithAge = new BreakdownByIdDoubleVal();
        }

        #endregion Impl / Reset Methods

        #region Shared Junk
        private void LoadRTTotals([NotNull] ReportTotalsDoc rtDoc)
        {
            ReportTotals rt = ReportTots;
            // Fills the saved report totals from ReportTots and Totals, with amounts rounded to
            // cents.
            rtDoc.RCV = rt.RCVWithPFAndAddonsTotal;
            rtDoc.Permit.Amount = rt.PermitAndFeesTotal;
            rtDoc.BSCs.Total = rt.BSCTotal;

            {
                ActBDCalcSumValues cValues = new ActBDCalcSumValues
                {
                    vType = ValueType.RCV,
                    epType = ExtPriceType.Overhead
                };
                RTAddonAmts addon1 = rtDoc.Addon1;
                addon1.Total = SysMath.Round(Totals.CalculateSum(cValues), 2);
                addon1.OnPermit = SysMath.Round(rt.Addons1PermitAndFeesAmountTotal, 2);
                addon1.OnBSC = SysMath.Round(rt.Addons1BSCAmountTotal, 2);
            }

            {
                ActBDCalcSumValues cValues = new ActBDCalcSumValues
                {
                    vType = ValueType.RCV,
                    epType = ExtPriceType.Profit
                };
                RTAddonAmts addon2 = rtDoc.Addon2;
                addon2.Total = SysMath.Round(Totals.CalculateSum(cValues), 2);
                addon2.OnPermit = SysMath.Round(rt.Addons2PermitAndFeesAmountTotal, 2);
                addon2.OnBSC = SysMath.Round(rt.Addons2BSCAmountTotal, 2);
            }

            // Taxes AND Out of Sequence (Market) Condition Taxes
            rtDoc.SalesTax.Total = SysMath.Round(rt.SalesTaxAmountTotal, 2);

            {
                ActBDCalcSumValues cValues = new ActBDCalcSumValues
                {
                    vType = ValueType.RCV,
                    epType = ExtPriceType.Taxes,
                    eptType = ExtPriceTaxType.Overhead
                };
                rtDoc.SalesTax.OnAddon1 = SysMath.Round(Totals.CalculateSum(cValues), 2);
            }
            {
                ActBDCalcSumValues cValues = new ActBDCalcSumValues
                {
                    vType = ValueType.RCV,
                    epType = ExtPriceType.Taxes,
                    eptType = ExtPriceTaxType.Profit
                };
                rtDoc.SalesTax.OnAddon2 = SysMath.Round(Totals.CalculateSum(cValues), 2);
            }
        }

        private void LoadRTCategories([NotNull] ReportTotalsDoc rtDoc)
        {
            ActBDCalcSumValues cValues = new ActBDCalcSumValues();
            CategoryList catList = CategoryList;
            for (int j = catList.Count, i = 0; i < j; i++)
            {
                CategoryInfo catInfo = catList.Values[i];
                RTCategoryDoc newRTCatItem = new RTCategoryDoc { Code = catInfo.CatCode };

                // The category is looked up in ReportTots by its code, so it needs a report total
                // under that code.
                ReportTotalsInstance instance = ReportTots.CategoryTotals[newRTCatItem.Code];
                newRTCatItem.Addon1 = instance.Addons1;
                newRTCatItem.Addon2 = instance.Addons2;

                cValues.vType = ValueType.RCV;
                cValues.epType = ExtPriceType.LabBase;
                newRTCatItem.LaborBaseWage = catInfo.CatTotals.CalculateSum(cValues);

                cValues.epType = ExtPriceType.LabBurden;
                newRTCatItem.LaborBurden = catInfo.CatTotals.CalculateSum(cValues);

                cValues.epType = ExtPriceType.LabMarkup;
                newRTCatItem.LaborMarkup = catInfo.CatTotals.CalculateSum(cValues);

                cValues.epType = ExtPriceType.Material;
                newRTCatItem.Material = catInfo.CatTotals.CalculateSum(cValues);

                cValues.epType = ExtPriceType.Equipment;
                newRTCatItem.Equipment = catInfo.CatTotals.CalculateSum(cValues);

                cValues.epType = ExtPriceType.MarketConditions;
                newRTCatItem.MarketConditions = catInfo.CatTotals.CalculateSum(cValues);
                newRTCatItem.LaborHours = SysMath.Round(catInfo.LaborHours, 2);

                rtDoc.Details.Categories.Add(newRTCatItem);
            }
        }
        #endregion
        
        #region Upgrade item handling (item < orig item)

        /// <summary>
        /// Adds one display line for each readable item to msg and returns their line numbers.
        /// Items that can't be loaded are skipped. The breakdown is filled once for each item and
        /// is not reset between items.
        /// </summary>
        private IDRefList AddLinesToMsg([NotNull] IDRefList itemIDs, ActBDCalcSumValues cValues,
            [NotNull] ref StringBuilder msg)
        {
            ActivityBreakdown itemActBD = new ActivityBreakdown();
            IDRefList displayedLineNumIDs = new IDRefList();
            foreach (int itemID in itemIDs)
            {
                TransferItemDoc trItem;
                trItem = TransferItemDoc.Create();
                if (trItem.GetFromLinObj(EstData, itemID) != ErrorStatus.Success)
                {
                    continue;
                }
                displayedLineNumIDs.Add(trItem.LineNumber);
                itemActBD.FillFromTransferItem(Settings, trItem);
                Translator t = EstData.Translator;
                msg.AppendLine(string.Format("\t{0}.  {1} {2} ({3}) {4:C}", trItem.LineNumber,
                    t.CatCodeToDisplay(trItem.Cat), t.SelCodeToDisplay(trItem.Cat, trItem.Sel),
                    t.ActCodeToDisplay(trItem.Act), SysMath.Round(itemActBD.CalculateSum(cValues), 2)));
            }
            return displayedLineNumIDs;
        }

        #endregion

        #region Optional Update Routines

        /// <summary>
        /// Returns a text equivalent of the ReportTotalsDoc, as it would appear in the XML stored with
        /// the project (used to load the details in the ADM page, as well as used for report processing
        /// that we want to avoid having to re-run the calculation engine for.
        /// </summary>
        public ReportTotalsDoc ReportTotalsXml
        {
            get
            {
                ReportTotalsDoc rtDoc = new ReportTotalsDoc();
                // we are summing for totals:
                LoadRTTotals(rtDoc);
                // and we are summing category totals:
                LoadRTCategories(rtDoc);

                // Remove empty ReportDoc's (standard)
                ((XactDoc)rtDoc).RemoveEmpties();

                return rtDoc;
            }
        }

        #endregion

        #region Debug

        // used for debugging - get as much info as you want
        public string DumpValues()
        {
            string str = "";
            str += "Report Values:\n---------------------------------------------\n";
            str += ReportTots.DumpValues();
            return str;
        }
        #endregion Debug

        #region Apply Household Settings Methods

        /// <summary>
        /// Changes the transfer item in place to follow the depreciation and PWI settings. A null
        /// item is ignored.
        /// </summary>
        public void AdjustBasedOnAccumSettings([CanBeNull] TransferItemDoc trItem)
        {
            if (trItem == null)
            {
                return;
            }
            // NOTE:  may want to use GetRefItem version if looking at an att that is effecting
            // the normal or recoverable depr state...

            // Excludes deprec in all circumstances:
            if (_settings.ExcludeDepreciation)
            {
                trItem.DeprecType = DeprecType.Unknown;
                trItem.Deprec = 0;
            }
            else
            {
                // Case with deprec but recoverables only
                if (trItem.Recoverable)
                {
                    // Wheter it is or not, test to see if we are suppressing it in totals:
                    if (_settings.ExcludeRecDeprec)
                    {
                        trItem.DeprecType = DeprecType.Unknown;
                        trItem.Deprec = 0;
                    }

                    // No longer applies
                    if (_settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero
                        || (_settings.Calculate28Su11Way && IsApplyToAcv(trItem.KnownCoverageID)))
                    {
                        trItem.Recoverable = false;
                    }
                }
                // We're applying PWI n/a logic to all situations...
            }

            if (_settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero)
            {
                // For weeding out non-pwis in p/l mods by filter option:
                if (trItem.PaidIfIncurred)
                {
                    trItem.PaidIfIncurred = false;
                }
            }
        }

        /// <summary>
        /// KNOWN ISSUE:  Only checks for the overridden state of the coverage's Apply To (i.e. does not check for
        /// ENTIRE APPLY TO level override at this point)
        /// </summary>
        public bool IsApplyToAcv(int covID)
        {
            // The coverage map is built on first use and kept for the life of this object.
            if (_applyToAcv == null)
            {
                _applyToAcv = new Dictionary<int, bool>();
                CoveragesDoc cvg = EstData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc cg;
                if (cvg.GetFirst(true, out cg))
                {
                    do
                    {
                        _applyToAcv.Add(cg.ID, cg.GetApplyTo() == CovApplyTo.ACV);
                    }
                    while (cvg.GetNext(true, ref cg));
                }
            }

            bool atAcv;
            // An unknown coverage reads as false.
            _applyToAcv.TryGetValue(covID, out atAcv);
            return atAcv;
        }

        /// <summary>
        /// Builds a message listing upgrade items that cost less than what they replace. It returns
        /// false, with null outputs, when there are none.
        /// </summary>
        public bool UpgradeItemsLessThanOriginalItemsExist(out StringBuilder info,
            out IDRefList returnUpgradeIdRefList)
        {
            // The message is built from a copy, so the recorded list stays as it is.
            IDRefList upgradeIdRefList = new IDRefList(_upgradeItemsLessThanOrigItem);
            if (upgradeIdRefList.Count == 0)
            {
                info = null;
                returnUpgradeIdRefList = null;
                return false;
            }

            returnUpgradeIdRefList = new IDRefList(upgradeIdRefList);
            int totalItems = 0;
            info = new StringBuilder();
            for (int i = 0; i < upgradeIdRefList.Count; i++)
            {
                int upgradeItemID = upgradeIdRefList[i];
                TransferItemDoc trItem = TransferItemDoc.Create();
                if (trItem.GetFromLinObj(EstData, upgradeItemID) != ErrorStatus.Success)
                {
                    continue;
                }
                IDRefList itemIDs = new IDRefList {upgradeItemID};
                IDRefList replacedBy = trItem.Replaces;
                ItemReplacedByType replType;
                IDRefList upGrdItmIDsThatReplItem;
                if (replacedBy.Count == 1 && EstData.QuickLookup.GetReplacedBy(replacedBy[0], out upGrdItmIDsThatReplItem, out replType)
                    && upGrdItmIDsThatReplItem != null && upGrdItmIDsThatReplItem.Count > 1)
                {
                    // Multiple upgraded items used to replace the original:
                    itemIDs = upGrdItmIDsThatReplItem;

                    // Clear out underlying lines...
                    foreach (int itemID in itemIDs)
                    {
                        // Don't remove if need to display...
                        if (itemID != upgradeItemID)
                        {
                            // Other members of a multi-upgrade group are removed from the list.
                            // The group is listed once, under the item met first.
                            upgradeIdRefList.Remove(itemID);
                        }
                    }
                }
                if (totalItems > 0)
                {
                    info.AppendLine();
                }

                // The heading is inserted at this mark after the lines are written, since its
                // wording depends on how many lines were listed.
                int insertMark = info.Length;
                info.AppendLine();

                ActBDCalcSumValues cValues = new ActBDCalcSumValues
                {
                    vType = ValueType.RCV, epType = ExtPriceType.Total, eptType = ExtPriceTaxType.Total
                };
                int grpRefID = trItem.RefGrpID;
                IDRefList displayedLineNumIDs = AddLinesToMsg(itemIDs, cValues, ref info);
                IDRefList replByDispLineNumIDs = AddLinesToMsg(replacedBy, cValues, ref info);
                
                bool singleItmIdsToDisp = displayedLineNumIDs.Count == 1;
                bool singleReplByIdsToDisp = replByDispLineNumIDs.Count == 1;
                string grpDesc = LaborMinimumVirtualizor.GetSubroom0Desc(grpRefID);
                object[] parms = new object[] { ++totalItems, displayedLineNumIDs,
                    replByDispLineNumIDs, EstData.Translator.GrpDescToDisplay(grpDesc) };
                if (singleItmIdsToDisp && singleReplByIdsToDisp)
                {
                    info.Insert(insertMark, RS.UPGRADE_LT_ORIG_SINGLE_SINGLE(parms[0], parms[1], parms[2], parms[3]));
                }
                else if (singleItmIdsToDisp)
                {
                    info.Insert(insertMark, RS.UPGRADE_LT_ORIG_SINGLE_MULT(parms[0], parms[1], parms[2], parms[3]));
                }
                else
                {
                    info.Insert(insertMark, RS.UPGRADE_LT_ORIG_MULT_SINGLE(parms[0], parms[1], parms[2], parms[3]));
                }
            }
            return info.Length > 0;
        }

        [CanBeNull]
        public ActivityBreakdown GetLaborMinimums()
        {
            GroupInfo groupInfo;
            if (!GroupList.TryGetValue(LaborMinimumVirtualizor.LaborMinimumGroupId, out groupInfo))
            {
                return null;
            }
            return groupInfo.RoomTotals.RoomTotals;
        }

        /// <summary>
        /// Update loss recap values after processing estimate (used before printing, and can be used after
        /// an estimate is transcribed or a check is entered, etc. via Loss Recap page processing.
        /// </summary>
        public void UpdateLossRecap(bool resetReportTotals = true)
        {
            CoveragesDoc coverages = EstData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc coverage;
            bool autoUpdate = EstData.ClaimInfo.AutoUpdateLossRecap;
            if (coverages.GetFirst(true, out coverage))
            {
                // Get values already on the page if we are not auto-updating things...
                if (!autoUpdate)
                {
                    SetManualAdjustments();
                }

                do
                {
                    LossDataDoc lrDoc = coverage.LossRecapData;

                    // Reset the claim values after remove values if auto-update is on...
                    if (autoUpdate)
                    {
                        // Removing the loss recap data would clear the valuation amounts, so they
                        // are saved and put back.
                        double origRCV = lrDoc.ValRCV;
                        double origACV = lrDoc.ValACV;
                        coverage.RemoveLossRecapData();
                        lrDoc = coverage.LossRecapData;
                        lrDoc.ValRCV = origRCV;
                        lrDoc.ValACV = origACV;
                    }

                    /* NOTE: the Loss Recap Accumulate Update routine displays the results...
                     * Compare to corresponding Report Event: Loss Recap Page or Ixrerio0CovLossRecapByCov.*/
                    ReportTotals rt = ReportTots;
                    int covID = coverage.ID;

                    if (autoUpdate)
                    {
                        lrDoc.RCL = rt.GetRCVWithPFAndAddonsNoPwiByCov(covID);
                        lrDoc.BettermentDepr = rt.GetNonRecoverableDeprecWithAddonsByCov(covID)
                                               + rt.GetRecoverableDeprecWithAddonsByCov(covID);
                        lrDoc.NonRecDeprec = rt.GetNonRecoverableDeprecWithAddonsByCov(covID);
                        lrDoc.DeductApplied = rt.GetDeductACVAdjustedByCov(covID);
                    }

                    lrDoc.ACVLoss = rt.GetACVWithPFAndAddonsNoPwiByCov(covID);
                    lrDoc.DirectReplacement = rt.GetRCVReplServByCov(covID);
                    lrDoc.PriorPayments = rt.GetAdvancePaymentsByCov(covID);
                    lrDoc.Coinsurance = rt.GetCoinsuranceACVByCov(covID);
                    lrDoc.OverLimits = (coverage.GetApplyTo() == CovApplyTo.ACV
                        ? rt.GetAmountOverLimitsACVByCov(covID)
                        : rt.GetAmountOverLimitsFullRCByCov(covID));
                    lrDoc.Salvage = rt.GetSalvageInsuredByCov(covID);
                    lrDoc.ACVClaim = rt.GetNetClaimACVByCov(covID);
                    lrDoc.RCVClaim = rt.GetNetClaimWithRecoverableByCov(covID);
                    lrDoc.PotentialSupp = Calculate.PotentialSuppClaim(lrDoc.ACVClaim, lrDoc.RCVClaim);
                }
                while (coverages.GetNext(true, ref coverage));
            }

            // Sum up json values again and restore Report Totals to own values - unless we are in line with
            // the data being synchronized prior to PDF processing.
            if (resetReportTotals && !autoUpdate)
            {
                ReportTots.ManualAdjustments.ResetAll();
                AccumulateReportTotals();
            }

            LossRecapHasBeenUpdated = true;
        }

        /// <summary>
        /// Feeds the values on the loss recap page into ReportTots as manual adjustments. It does
        /// nothing when auto update is on.
        /// </summary>
        public void SetManualAdjustments()
        {
            if (EstData.ClaimInfo.AutoUpdateLossRecap)
            {
                return;   // We don't use original one here...
            }

            ReportTotalManualAdjustments adj = ReportTots.ManualAdjustments;
            CoveragesDoc coverages = EstData.Adm.CoverageLossInfo.Coverages;

            CoverageDoc coverage;
            if (coverages.GetFirst(true, out coverage))
            {
                do
                {
                    int covID = coverage.ID;
                    adj.SetRCVWithPFAndAddonsNoPwi(covID, coverage.LossRecapData.RCL);
                    adj.SetNonRecDeprecWithAddons(covID, coverage.LossRecapData.NonRecDeprec);
                    adj.SetRecDeprecWithAddons(covID, coverage.LossRecapData.RecDeprec);
                    adj.SetDeductAdjusted(covID, coverage.LossRecapData.DeductApplied);
                    adj.ReportTotalWillSetAmtOverLimits = true;
                }
                while (coverages.GetNext(true, ref coverage));

                // Sum up json values and then restore Report Totals to own values:
                AccumulateReportTotals();
            }
        }

        #endregion Optional Update Routines

        /// <summary>
        /// Called to check for when groups are not included in the filter, but there exists summary items
        /// within the item stream.  The delegate is stored off instead of using an interface to facilitate
        /// changing the delgate out during group mark processing (which precludes the use of a permenant
        /// interface reference/address).
        /// </summary>
        public delegate bool DoesItemAccumulateHandler(int itemID);
        public delegate bool GetTransferItemHandler(
            ItemDoc item, ItemFlags flags, out TransferItemDoc trItem);
    }
}
