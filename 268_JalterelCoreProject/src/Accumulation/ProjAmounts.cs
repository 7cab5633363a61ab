/*
 * Accumulates an estimate's line items into group, category, phase, summary-item, component,
 * permit/fee and report totals, and derives best-selling-cost (BSC) labor lines, upgrade-item
 * offsets and loss recap values from them. Accumulate drives the work: it walks the grouping tree
 * from the root, then the labor minimum group, runs each item through the filter chain and feeds
 * it to every accumulator. It then builds BSC lines, report totals, permits and fees in a fixed
 * order. When report filters can hide coverages, it first runs an unfiltered pass and records the
 * hidden coverages' BSC, deductible and limit reductions. It then lowers the coverage documents'
 * deductibles and limits, reruns filtered, and restores the documents in a finally block.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.Misc;
using Jalterel.Core.ResourceStrings.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tuple = System.Tuple<double, int>;

namespace Jalterel.Core.Project.Accumulation {
    /// <summary>
    /// Holds the results of the most recent Accumulate call in its public properties; each new call
    /// replaces every accumulator object instead of clearing it, so references taken from an
    /// earlier run keep their old values.
    /// </summary>
    public class ProjAmounts {
        /// <summary>
        /// Predicate over an item ID; the filter drops an item at once when it returns false and
        /// excluded items are not wanted. Callers here pass
        /// LaborMinimumVirtualizor.DoesItemAccumulate.
        /// </summary>
        public delegate bool DoesItemAccumulateHandler(int itemID);

        /// <summary>
        /// Fetches the transfer container for an item with the requested flags; a false return
        /// makes the filter reject the item.
        /// </summary>
        public delegate bool GetTransferItemHandler(
            IItemDoc item, ItemFlags flags, out ITransferContainerWithItem trItem);

        /// <summary>
        /// Read once from the estimate. When set, CalculateBSC(IComponentDoc) subtracts the
        /// coverage BSC reduction from the amount itself; otherwise the reduction is subtracted
        /// only from the value stored on the ComponentInfo.
        /// </summary>
        private readonly bool _calcBscReductionCorrectly;
        /// <summary>
        /// When set, GetOriginalItemActBD renames the original item's activity to the upgrade
        /// item's activity before the original is subtracted.
        /// </summary>
        private readonly bool _calculateUpgradeItemsCorrectly;

        private readonly Settings _settings;

        /// <summary>
        /// May arrive through the constructor; otherwise the LaborMinimumVirtualizor property
        /// creates it on first use.
        /// </summary>
        private Jalterel.Core.Project.Busi.LaborMinimumVirtualizor _labMinVirtualizor;
        /// <summary>
        /// Person-day counts per tag and coverage, filled per accumulated item and read by
        /// TaggedHours permits and fees; recreated on each reset.
        /// </summary>
        private PersonDays _personDays;
        private PolicyLimitExcess _policyLimitExcess;
        /// <summary>
        /// BSC reduction per component ID, taken from coverages hidden by the filter. It is built
        /// between the unfiltered and filtered passes and read by GetBscReduction; Reset sets it to
        /// null, while ResetExceptReductions keeps it for the second pass.
        /// </summary>
        private SysSortedList<int, double> _bscReductions;
        /// <summary>
        /// Deductible reduction per first coverage ID of a shared deductible. AdjustDeductibles
        /// subtracts it from the coverage documents during the filtered pass.
        /// </summary>
        private SysSortedList<int, double> _deductibleReductions;
        /// <summary>
        /// Limit reduction per main coverage ID of a shared policy limit. AdjustPolicyLimits uses
        /// it during the filtered pass.
        /// </summary>
        private SysSortedList<int, double> _limitReductions;
        /// <summary>
        /// Distinct category+selector codes of SummaryRef items that do not come from MIL; a code
        /// already present is not added again.
        /// </summary>
        private SysSortedList<string> _uniqueStructuralItems;
        /// <summary>
        /// Set during a filtered pass when report settings rejected at least one item; cleared only
        /// by Reset.
        /// </summary>
        private bool _filterHasExcludedItems;
        /// <summary>
        /// Set during a filtered pass when at least one item got through the filter; cleared only
        /// by Reset.
        /// </summary>
        private bool _itemHasEscapedFilter;
        /// <summary>
        /// RefItemIDs of upgrade items whose amount net of the replaced original fell below zero
        /// and was blanked. UpgradeItemsLessThanOriginalItemsExist reports them.
        /// </summary>
        private ISet<int> _upgradeItemsLessThanOrigItem;
        /// <summary>
        /// Lazily built cache behind FactoredCoverages. No reset clears it, so it is computed once
        /// per instance.
        /// </summary>
        private HashSet<int> _factoredCovs;
        /// <summary>
        /// Lazily built cache of coverage ID to "applies to ACV". It is never cleared, so coverage
        /// changes made after the first lookup are not seen.
        /// </summary>
        private Dictionary<int, bool> _applyToAcv;

        /// <summary>
        /// Count of accumulated items with a positive age, per coverage ID; each such item adds 1.
        /// </summary>
        public BreakdownByIdDoubleVal CoverageItemsWithAge;

        public EstDataBase EstData {
            get;
            private set;
        }

        public IGeneralDataProvider GeneralDataProvider {
            get;
            private set;
        }

        /// <summary>
        /// Stores the estimate and provider, builds the Settings wrapper and reads the estimate's
        /// defect flags once. It then calls Reset so every accumulator property is non-null before
        /// the first Accumulate.
        /// </summary>
        public ProjAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider,
            CompanyTypeEnum companyType, ProjAmountsIgnore ignore,
            LaborMinimumVirtualizor laborMinimumVirtualizor = null) {
            this.EstData = estData;
            this.GeneralDataProvider = generalDataProvider;
            _settings = new Settings(estData, generalDataProvider, companyType, ignore);
            _calcBscReductionCorrectly = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice);
            _calculateUpgradeItemsCorrectly = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.UpgradeItemCalculationDefect);
            _labMinVirtualizor = laborMinimumVirtualizor;
            // Factor-item handling needs two things: the estimate's Defect28Su14ResetReprice
            // check, and at least one of the four factor-related availability options.
            IsFactorItems = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28Su14ResetReprice)
                && (generalDataProvider.IsAvailable(AvailableEnum.FactorItems) ||
                    generalDataProvider.IsAvailable(AvailableEnum.RoofingFactorOptions) ||
                    generalDataProvider.IsAvailable(AvailableEnum.FactorOnlyReplaceItems) ||
                    generalDataProvider.IsAvailable(AvailableEnum.FactorAllExceptRemoveItems));
            Reset();
        }

        /// <summary>
        /// Counts SummaryRef items in every group walked, including items the filter rejects,
        /// because the increment comes before the filter test. Only the last pass's count survives,
        /// since each reset sets it back to 0.
        /// </summary>
        public int TotalLineItems { get; private set; }

        /// <summary>
        /// Write-only setter; AddItemToAccumulatorsFull sets it when an item's selector equals the
        /// translator's miscellaneous selector.
        /// </summary>
        private bool AnyMiscItems {
            set { this._anyMiscItems = value; }
        }

        // I don't want to expose the projamounts settings to the world, so I am making a Settings
        // object to get at the settings and then having the projamounts have a settings object. This
        // way I can keep the settings sequestered
        public Settings Settings {
            get {
                return _settings;
            }
        }

        /// <summary>
        /// Creates the virtualizor from EstData on first access when none was passed in, and reuses
        /// it afterwards.
        /// </summary>
        public LaborMinimumVirtualizor LaborMinimumVirtualizor {
            get {
                return _labMinVirtualizor ?? (_labMinVirtualizor = new LaborMinimumVirtualizor(EstData));
            }
        }

        public GroupList GroupList {
            get;
            private set;
        }
        public CategoryList CategoryList {
            get;
            private set;
        }
        public CategoryList MILCategoryList {
            get;
            private set;
        }
        public PhaseList PhaseList {
            get;
            private set;
        }
        public SummaryItemList SummaryItemList {
            get;
            private set;
        }
        public ComponentList ComponentList {
            get;
            private set;
        }
        /// <summary>
        /// Keyed by the upgraded original component ID. The value is a ComponentInfo that merges
        /// copies of every component replacing it and is used to distribute the credit part of the
        /// BSC.
        /// </summary>
        public Dictionary<int, ComponentInfo> FakeCreditBscList {
            get;
            private set;
        }
        /// <summary>
        /// Keyed by original item ID; records the most expensive of several upgrade items and
        /// whether their combined amount fell below the original's.
        /// </summary>
        public Dictionary<int, SingleOrigToMultUpgradeInfo> OrigItemReplacedByMultUpgrdItems {
            get;
            private set;
        }
        public PermitAndFeeList PermitAndFeeList {
            get;
            private set;
        }
        /// <summary>
        /// True only when the estimate passes the FactoredPermitsAndFeesDefect check and roofing
        /// factor options are available; PermitOrFeeIsFactored switches on it.
        /// </summary>
        public bool UseNewWayToDetermineFactoredPermitOrFee {
            get {
                return EstData.Estimate.UseFixedCodeForDefect(DefectFlags.FactoredPermitsAndFeesDefect) &&
                        GeneralDataProvider.IsAvailable(AvailableEnum.RoofingFactorOptions);
            }
        }
        public ItemDistributedAmounts ItemDistributedAmounts {
            get;
            private set;
        }
        public ItemAgeGroupCollection ItemAgeGroups {
            get;
            private set;
        }
        public GroupingReplacedItemSummaryCollection ReplacedItemGroupings {
            get;
            private set;
        }
        public GroupingCoverageSublimitItemCollection GroupingCoverageSublimitItemGroups {
            get;
            private set;
        }

        public ActivityBreakdown Totals {
            get;
            private set;
        }
        public ActivityBreakdown BSC {
            get;
            private set;
        }
        public BSCActBDList BSCList {
            get;
            private set;
        }
        public ActivityBreakdown PermitsAndFees {
            get;
            private set;
        }
        public ActivityBreakdown PriceListFees {
            get;
            private set;
        }
        public NonPwiAndPwiAmts NonComponentRetailLabor {
            get;
            private set;
        }
        public NonPwiAndPwiAmts NonComponentHomeownerLabor {
            get;
            private set;
        }
        public NonPwiAndPwiAmts NonComponentMaterial {
            get;
            private set;
        }
        public NonPwiAndPwiAmts NonComponentEquipment {
            get;
            private set;
        }
        public virtual ReportTotals ReportTots {
            get;
            private set;
        }
        /// <summary>
        /// Set at the start of Accumulate, so a second call first runs a full Reset.
        /// </summary>
        public bool AccumulateRan {
            get;
            private set;
        }
        private bool LossRecapHasBeenUpdated {
            set { this._lossRecapHasBeenUpdated = value; }
        }

        private bool _anyMiscItems;
        private bool _lossRecapHasBeenUpdated;

        /// <summary>
        /// Sum of the rounded extended prices of items that the corrosion mitigation mapping lists
        /// as cleaning items.
        /// </summary>
        public double CorrosionMitigationCleaningItemTotal { get; private set; }

        /// <summary>
        /// Created lazily from EstData. ResetExceptReductions sets the field back to null, so each
        /// pass starts with a fresh instance.
        /// </summary>
        public virtual PolicyLimitExcess PolicyLimitExcessInfo {
            get {
                if (_policyLimitExcess == null) {
                    _policyLimitExcess = new PolicyLimitExcess(EstData);
                }
                return _policyLimitExcess;
            }
        }

        /// <summary>
        /// Becomes true once an accumulated item names a sublimit coverage that resolves to a
        /// positive ID.
        /// </summary>
        public bool SublimitUsedByItem { get; private set; }

        /// <summary>
        /// Built once on first access and then cached. It is empty unless the CoverageFactor option
        /// is available. A coverage is included when it has a positive factor that DoesFactorExist
        /// confirms, or when ApplyFactor is set.
        /// </summary>
        public HashSet<int> FactoredCoverages {
            get {
                if (_factoredCovs == null) {
                    _factoredCovs = new HashSet<int>();
                    if (GeneralDataProvider.IsAvailable(AvailableEnum.CoverageFactor)) {
                        foreach (ICoverageDoc cov in EstData.Estimate.Adm.CoverageLossInfo.Coverages.Items) {
                            if ((cov.Factor > 0 && cov.DoesFactorExist()) || cov.ApplyFactor) {
                                if (!_factoredCovs.Contains(cov.ID)) {
                                    _factoredCovs.Add(cov.ID);
                                }
                            }
                        }
                    }
                }
                return _factoredCovs;
            }
        }

        public bool IsFactorItems { get; }


        /// <summary>
        /// The second pass relies on ReportTots from the first pass. Reductions are read before
        /// ResetExceptReductions replaces the totals, and coverage documents are changed only for
        /// the duration of the filtered pass.
        /// </summary>
        public void Accumulate() {
            if (this.AccumulateRan) {
                Reset();
            }
            AccumulateRan = true;

            // If no filter can affect the totals, one pass is enough and no coverage document is
            // touched.
            if (SummaryItemsPotentiallyAffectedByFilter(_settings) == false) {
                this.AccumulateFull();
            } else {
                // Do a full accumulate first to determine the potential coverage deductible reductions
                // for a filter. The full accumulate will also accumulate the NoFilter values none-the-less
                _settings.NoFilter = true;
                // With NoFilter set, every item passes, so ReportTots holds the full per-coverage
                // deductibles and net claims that the reduction lists below are computed from.
                this.AccumulateFull();
                _settings.NoFilter = false;

                // Fill in BSC reduction list
                FillBSCReductions();

                // Fill deductible and limit reductions if any and adjust the projamount values to account for
                // the applicable reductions
                var adjustDeductible =  FillDeductibleReductions();
                // Both fills read the unfiltered ReportTots, so they must run before
                // ResetExceptReductions replaces it.
                var adjustPolicyLimit = FillLimitReductions();

                // Clears every accumulator but keeps the three reduction lists, because
                // CalculateBSC reads the BSC reductions during the filtered pass.
                ResetExceptReductions();

                Dictionary<int, double> origDeductAmts = null;
                Dictionary<int, Tuple> origPolicyLimitAmts = null;

                // The finally block restores limits and deductibles even when the filtered
                // accumulation throws. Each restore does nothing when its adjust step made no
                // change.
                try {
                    origDeductAmts = AdjustDeductibles(adjustDeductible);
                    origPolicyLimitAmts = AdjustPolicyLimits(adjustPolicyLimit);
                    // Now perform an accumulation of the projamount values
                    this.AccumulateFull();
                } finally {
                    RestorePolicyLimits(adjustPolicyLimit, origPolicyLimitAmts);
                    RestoreDeductibles(adjustDeductible, origDeductAmts);
                }
            }
        }

        /// <summary>
        /// Lowers each reduced coverage's deductible and floors it at zero. For example, a
        /// deductible of 1000 with a reduction of 300 becomes 700; with a reduction of 1500 it
        /// becomes 0. Returns the original amounts per coverage, or null when no adjustment was
        /// asked for. Coverages that cannot be found are skipped.
        /// </summary>
        private Dictionary<int, double> AdjustDeductibles(bool makeAdjustment) {
            if (!makeAdjustment) {
                return null;
            }

            var original = new Dictionary<int, double>();

            foreach (var item in _deductibleReductions) {
                if (EstData.Estimate.Get(item.Key, out ICoverageDoc doc)) {
                    original.Add(item.Key, doc.Deductible);
                    doc.Deductible = (doc.Deductible - item.Value).AtLeastZero();
                }
            }

            return original;
        }

        /// <summary>
        /// Puts back the deductibles recorded by AdjustDeductibles; nothing happens when no
        /// adjustment was made or nothing was recorded.
        /// </summary>
        private void RestoreDeductibles(bool adjustmentMade, Dictionary<int, double> origDeductAmts) {
            if (!adjustmentMade || origDeductAmts == null || origDeductAmts.Count == 0) {
                return;
            }

            foreach (var item in origDeductAmts) {
                if (EstData.Estimate.Get(item.Key, out ICoverageDoc doc)) {
                    doc.Deductible = item.Value;
                }
            }
        }

        /// <summary>
        /// Records each reduced coverage's limit and percent-of reference, then sets the limit to
        /// its effective amount minus the reduction, floored at zero. For example, an effective
        /// limit of 50000 with a reduction of 20000 becomes an absolute 30000.
        /// </summary>
        private Dictionary<int, Tuple> AdjustPolicyLimits(bool makeAdjustment) {
            if (!makeAdjustment) {
                return null;
            }

            var original = new Dictionary<int, Tuple>();

            foreach (var item in _limitReductions) {
                if (EstData.Estimate.Get(item.Key, out ICoverageDoc doc)) {
                    original.Add(item.Key, new Tuple(doc.PolicyLimit, doc.PolicyLimitPercentOfRefID));
                    var adjustedPolicyLimit = (EstData.Estimate.GetPolicyLimitAmount(doc) - item.Value).AtLeastZero();

                    // Only the first coverage whose limit is a percent of this one is adjusted,
                    // and it is done before the parent's own limit is replaced.
                    if (EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstCoverageWithPercentOfId(doc.ID, out ICoverageDoc childDoc)) {
                        AdjustPolicyLimitForPercentOf(childDoc, adjustedPolicyLimit, ref original);
                    }
                    // The percent-of reference is cleared, because the limit itself is now an
                    // absolute amount.
                    SetAdjustedPolicyLimit(doc, adjustedPolicyLimit, 0);
                }
            }
            return original;
        }

        /// <summary>
        /// The child's original limit and reference are recorded before anything changes, so
        /// RestorePolicyLimits can undo them along with the parent.
        /// </summary>
        private void AdjustPolicyLimitForPercentOf(ICoverageDoc coverageDoc, double adjustedParentPolicyLimit, ref Dictionary<int, Tuple> origPolicyLimitAmts) {
            origPolicyLimitAmts.Add(coverageDoc.ID, new Tuple(coverageDoc.PolicyLimit, coverageDoc.PolicyLimitPercentOfRefID));
            var origPolicyLimit = EstData.Estimate.GetPolicyLimitAmount(coverageDoc);
            // The child keeps the smaller of its own effective limit and the parent's new limit.
            // For example, a child worth 40000 under a new parent limit of 30000 drops to 30000; a
            // child worth 10000 stays at 10000.
            var adjustedPolicyLimit = SysMath.CompareDoubles(adjustedParentPolicyLimit, origPolicyLimit) < 0 ? adjustedParentPolicyLimit : origPolicyLimit;
            SetAdjustedPolicyLimit(coverageDoc, adjustedPolicyLimit, 0);
        }

        /// <summary>
        /// A zero adjusted limit is stored as .0001 instead of 0. The percent-of reference is
        /// overwritten with the value passed in, which callers here always pass as 0.
        /// </summary>
        private static void SetAdjustedPolicyLimit(ICoverageDoc coverageDoc, double adjustedLimit, int policyLimitPercentOfId) {
            if (adjustedLimit.IsZero()) {
                adjustedLimit = .0001;
            }
            coverageDoc.PolicyLimit = adjustedLimit;
            coverageDoc.PolicyLimitPercentOfRefID = policyLimitPercentOfId;
        }

        /// <summary>
        /// Restores both limit and percent-of reference from each recorded Tuple (Item1 = limit,
        /// Item2 = reference ID), including child coverages adjusted through the percent-of link.
        /// </summary>
        private void RestorePolicyLimits(bool adjustmentMade, Dictionary<int, Tuple> origPolicyLimitAmts) {
            if (!adjustmentMade || origPolicyLimitAmts == null || origPolicyLimitAmts.Count == 0) {
                return;
            }

            foreach (var item in origPolicyLimitAmts) {
                var limit = item.Value.Item1;
                var percentOfId = item.Value.Item2;
                if (EstData.Estimate.Get(item.Key, out ICoverageDoc cov)) {
                    cov.PolicyLimit = limit;
                    cov.PolicyLimitPercentOfRefID = percentOfId;
                }
            }
        }

        /// <summary>
        /// Returns all coverage IDs that are NOT being reported if the accumulation is being filtered.
        /// Otherwise, an empty list is returned.
        /// </summary>
        /// <returns></returns>
        public List<int> GetUnusedCoverageIDs() {
            // The list stays empty when no filter is active or all coverages are wanted. Otherwise
            // a coverage is unused when the coverage filter does not find it; its additional
            // coverage type is passed only when IsAdditionalCoverage holds, else None.
            var covIDs = new List<int>();
            if (!_settings.NoFilter && !_settings.AllCoverages) {
                foreach (var cov in this.Settings.EstData.Estimate.Adm.CoverageLossInfo.Coverages.Items) {
                    ICoveragePrintFilter filter;
                    AdditionalCovType addCoverageType = cov.IsAdditionalCoverage() ?
                            cov.AdditionalCoverageType : AdditionalCovType.None;
                    if (_settings.Coverages.Find(cov, addCoverageType, out filter) == false) {
                        covIDs.Add(cov.ID);
                    }
                }
            }
            return covIDs;
        }

        /// <summary>
        /// For each component with a positive BSC amount, sums its BSC amounts on the unused
        /// coverages and keeps nonzero sums. For example, a component whose BSC has 40 on hidden
        /// coverage A and 0 on hidden coverage B gets a reduction of 40.
        /// </summary>
        private void FillBSCReductions() {
            var covIDs = GetUnusedCoverageIDs();

            _bscReductions = new SysSortedList<int, double>();
            int count = this.ComponentList.Count;

            for (int i = 0; i < count; i++) {
                ComponentInfo cmpInfo = this.ComponentList.Values[i];
                if (SysMath.CompareDoubles(cmpInfo.GetBscAmt(_settings), 0) > 0) {
                    double bscReductionAmt = 0;
                    for (int j = 0; j < covIDs.Count; j++) {
                        int covID = covIDs[j];
                        bscReductionAmt += cmpInfo.GetBscAmt(covID, _settings);
                    }
                    if (SysMath.CompareDoubles(bscReductionAmt, 0) != 0) {
                        _bscReductions.Add(cmpInfo.CmpID, bscReductionAmt);
                    }
                }
            }
        }

        /// <summary>
        /// Maps deductible amounts of hidden coverages onto the shared deductible they belong to.
        /// Returns true only when at least one nonzero reduction was recorded.
        /// </summary>
        private bool FillDeductibleReductions() {
            _deductibleReductions = new SysSortedList<int, double>();
            // No reduction applies when all coverages are reported or deductibles are treated as
            // zero; the list is still created empty.
            if (_settings.AllCoverages || _settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero) {
                return false;
            }

            List<SharedDeductibleInfo> sharedDeductibles =
                this.ReportTots.GetSharedDeductibles(EstData.Estimate.Adm.CoverageLossInfo.Coverages);
            // Without shared deductibles nothing is reduced, so each coverage keeps its own
            // deductible.
            if (sharedDeductibles.Count > 0) {
                var covsNotBeingUsed = GetUnusedCoverageIDs();
                foreach (int covID in covsNotBeingUsed) {
                    // The Defect27ResetReprice check selects between the plain and the adjusted
                    // per-coverage deductible from the unfiltered pass.
                    var reduction = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice)
                        ? ReportTots.GetDeductByCov(covID)
                        : ReportTots.GetDeductAdjustedByCov(covID);
                    if (!SysMath.IsZero(reduction)) {
                        // We found a deductible reduction. Let's find out which coverage ID is
                        //      associated with it in the shared deductible list
                        // Then, we need to add it to the deductibleReductions object with the coverageId as the key
                        //      and the reduction amount as the value
                        foreach (SharedDeductibleInfo sharedDeductible in sharedDeductibles) {
                            // Only the first shared group that contains the coverage gets the
                            // amount. Keying by FirstCoverageID adds up hidden coverages that
                            // share one deductible; for example, 200 and 300 from two hidden
                            // members give a reduction of 500.
                            if (sharedDeductible.Contains(covID)) {
                                int firstCov = sharedDeductible.FirstCoverageID;
                                if (_deductibleReductions.ContainsKey(firstCov)) {
                                    _deductibleReductions[firstCov] += reduction;
                                } else {
                                    _deductibleReductions.Add(firstCov, reduction);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // A false return makes Accumulate skip AdjustDeductibles.
            return _deductibleReductions.Count > 0;
        }

        /// <summary>
        /// Reduces shared policy limits by the unfiltered net claim of each hidden coverage.
        /// Returns true when any reduction was recorded.
        /// </summary>
        private bool FillLimitReductions() {
            _limitReductions = new SysSortedList<int, double>();
            // We want to filter by policy limits ONLY if there are sublimits, not if there are just limits.
            // So the estimate has to have shared policy limits in order to continue.
            if (EstData.Estimate.Adm.CoverageLossInfo.Coverages.ApplyLimits && !_settings.AllCoverages) {
                // Only coverages listed in the shared policy limit table can produce a reduction.
                if (PolicyLimitExcessInfo._sharedPolicyLimits.Count > 0) {
                    var covsNotBeingUsed = GetUnusedCoverageIDs();
                    foreach (int covID in covsNotBeingUsed) {
                        var reduction = ReportTots.GetNetClaimByCov(covID);
                        if (!SysMath.IsZero(reduction) &&
                            PolicyLimitExcessInfo._sharedPolicyLimits.TryGetValue(covID,
                                out SharedPolicyLimitCovList sharedPolicy)) {
                            // We found sublimit(s) that are being used for this coverage. Now we need to determine
                            //      if any of those coverages are a shared policy limit. If so, we need to add it to
                            //      limitReductions.
                            int firstCov = sharedPolicy.MainCoverageID;
                            // Hidden coverages under the same main coverage add up into one
                            // reduction.
                            if (_limitReductions.ContainsKey(firstCov)) {
                                _limitReductions[firstCov] += reduction;
                            } else {
                                _limitReductions.Add(firstCov, reduction);
                            }
                        }
                    }
                }
            }
            return _limitReductions.Count > 0;
        }

        /// <summary>
        /// Performs the accumulation based on all of the filters and settings in the estimate.
        /// </summary>
        private void AccumulateFull() {
            // Settings are reset at the start of each pass, before any item is filtered.
            _settings.Reset();

            IGroupingDoc rootGrp = _settings.EstData.Estimate.RootGroup;

            // this method will accumulate its grouping children recursively
            this.AccumulateGroupingFull(rootGrp);

            // The labor minimum group is walked after the real tree, so its items enter the same
            // lists.
            if (this.LaborMinimumVirtualizor.HasLaborMinimums) {
                this.AccumulateGroupingFull(this.LaborMinimumVirtualizor.LaborMinimumGroup);
            }

            // Totals takes only the root group's GroupTotals and RoomTotals; no other GroupList
            // entry is added here.
            if (this.GroupList.TryGetValue(rootGrp.ID, out GroupInfo gInfo)) {
                Totals.Add(gInfo.GroupTotals.RoomTotals);
                Totals.Add(gInfo.RoomTotals.RoomTotals);
            }

            // BSC lines need the ComponentList and CategoryList filled by the walk, and their
            // charges are added to Totals before report totals are built.
            CalculateBSCs();
            this.AddBscChargesToTotal();

            // Report totals are built here so ItemDistributedAmounts can be matched to them, and
            // built again at the end after fees and component adjustments.
            this.AccumulateReportTotals();

            this.ItemDistributedAmounts.AdjustTotalsToMatchReportTotals(this.ReportTots);
            PolicyLimitExcessInfo.AddItemDistributedAmounts(this.ItemDistributedAmounts);

            // Component fee values must be in PermitAndFeeList before the price-list fees that
            // read them are calculated.
            this.SetCmpFeeValues();
            this.AddPermitsAndFeesToTotal();

            // Extended amounts are adjusted before ComponentList.AccumulateTotals sums them.
            this.ComponentList.AdjustExtendedAmounts(this);
            this.CategoryList.AdjustExtendedAmountsByCategory(_settings);
            this.ComponentList.AccumulateTotals();

            this.AccumulateReportTotals();
        }

        /// <summary>
        /// Walks children first, so a labor minimum subgroup has pushed its totals into its parent
        /// before the parent's own totals are read.
        /// </summary>
        private void AccumulateGroupingFull(IGroupingDoc grp) {
            // The count is read before the children are walked, so the index passed to
            // InsertGroupingOrder reflects the state before any descendant was added.
            int grpCount = GroupingCoverageSublimitItemGroups.GroupingCount;

            foreach (IGroupingDoc child in grp.GroupingItems) {
                AccumulateGroupingFull(child);
            }

            int grpID = grp.ID;
            // When only marked groups are wanted, an unmarked group adds nothing itself, but its
            // children were still walked above.
            if (!_settings.GrpMarksOnly || _settings.GroupMarks.IsMarked(grpID)) {
                RoomInfo rInfo = new RoomInfo();
                // Only a grp without children and without the Excluded bit set
                // puts dimension values into the dim vars.
                var grpHasChildren = grp.GroupingItems.Count > 0;
                var excludedFlagBitIsSet = (_settings.Ignore & ProjAmountsIgnore.Excluded) > 0;

                // Dimension variables come only from leaf groups, and only when the Excluded
                // ignore bit is clear.
                if (!grpHasChildren && !excludedFlagBitIsSet) {
                    rInfo.DimVars.FillFromGrp(_settings, grp,
                        GeneralDataProvider);
                }

                IItemsDoc itemsDoc = grp.Items;
                bool containsItemOfInterest = false;
                foreach (IItemDoc item in itemsDoc.Items) {
                    // SummaryRef items are counted whether or not they pass the filter.
                    if (item.Type == ItemDocType.SummaryRef) {
                        this.TotalLineItems++;
                    }
                    bool minusOnly, noMinus, itemFilteredFromReportSettings;
                    // Uses the virtualizor's handlers, so items of the labor minimum structure are
                    // resolved the same way as real ones.
                    if (this.IsItemInFilter(item, grp, LaborMinimumVirtualizor.DoesItemAccumulate,
                        LaborMinimumVirtualizor.GetTransferItem, out minusOnly, out noMinus, out itemFilteredFromReportSettings)) {
                        // The group's order entry is added once, at its first item that passes.
                        if (!containsItemOfInterest) {
                            containsItemOfInterest = true;
                            GroupingCoverageSublimitItemGroups.InsertGroupingOrder(grpCount, grp.ID);
                        }
                        this.AddItemToAccumulatorsFull(item, grp, rInfo, minusOnly, noMinus);
                        if (_settings.NoFilter == false) {
                            _itemHasEscapedFilter = true;
                        }
                    } else {
                        // remember that the report settings have excluded an item
                        if (_settings.NoFilter == false && itemFilteredFromReportSettings) {
                            _filterHasExcludedItems = true;
                        }
                    }
                }
                // Room totals are stored even when no item passed, so every group walked gets an
                // entry.
                this.GroupList.SetRoomTotals(grpID, rInfo);

                int parentID;
                // Only groups inside a labor minimum structure push their room and group totals up
                // to a parent here.
                if (LaborMinimumVirtualizor.GetGroupParentID(grp, out parentID)) {
                    // the group must be a group in a LaborMini structure (could be the LaborMini group itself as well as a subgroup)
                    this.GroupList.AddToGroupTotals(parentID, rInfo);
                    if (this.GroupList.TryGetValue(grpID, out GroupInfo gInfo)) {
                        this.GroupList.AddToGroupTotals(parentID, gInfo.GroupTotals);
                    }
                }
            }
        }

        private static bool IsIncludedInTagFilter(ITransferItemDoc trItem, Settings settings) {
            return EstDataBase.IsIncludedInTagFilter(trItem, settings.TagFilters);
        }

        /// <summary>
        /// Tests in order: paid-if-incurred, coverage, activity, tags, categories. The first test
        /// that fails marks the item as filtered by report settings and returns false. minusOnly
        /// and noMinus tell the caller to keep only one side of a "&amp;" (replace) item.
        /// </summary>
        public static bool IsItemInFilter(ITransferContainerWithItem trItemContainer, Settings settings, out bool minusOnly,
            out bool noMinus, out bool itemFilteredFromReportSettings) {
            var item = trItemContainer.Item;

            itemFilteredFromReportSettings = false;
            minusOnly = noMinus = false;
            if (settings.PWI == false &&
                item.PaidIfIncurred) {
                itemFilteredFromReportSettings = true;
                return false;
            }
            if (settings.AllCoverages == false &&
                settings.Coverages.Find(item.CoverageName, item.SubLimitCoverageName, item.CoverageBaseType,
                        item.AdditionalCoverageType, out _) == false) {
                itemFilteredFromReportSettings = true;
                return false;
            }
            var act = item.Act;
            // The activity test can already set minusOnly or noMinus for a "&" item.
            if (settings.AllActivities == false && !IsInActivityFilter(act, settings.MarkedActivities,
                        out minusOnly, out noMinus)) {
                itemFilteredFromReportSettings = true;
                return false;
            }
            // filter by tags
            if (settings.FilterByTags && !IsIncludedInTagFilter(item, settings)) {
                itemFilteredFromReportSettings = true;
                return false;
            }
            // With no category filter, or an empty set of marked categories, the item passes here.
            if (settings.AllCategories == false && settings.MarkedCats.Count > 0) {
                // Unless minus amounts stay with the item's category, a "-" item is judged by the
                // estimate's remove category.
                string cat = (act == "-" && settings.MinusAccumsWithCat == false) ?
                    settings.EstData.Estimate.EmbeddedPL.CategoryForRemove : item.Cat;
                if (settings.MarkedCats.Contains(cat) == false) {
                    // Example: a "&" item in unmarked category DRY, marked categories holding only
                    // the remove category, MinusAccumsWithCat false: the item passes with
                    // minusOnly, so only its removal side counts.
                    if (noMinus == false && (act == "-" || act == "&")) {
                        if (settings.MarkedCats.Contains(settings.EstData.Estimate.EmbeddedPL.CategoryForRemove) &&
                                settings.MinusAccumsWithCat == false) {
                            minusOnly = true;
                            return true;
                        }
                    }
                    itemFilteredFromReportSettings = true;
                    return false;
                } else {
                    // A "+" or "&" item in a marked category, while the remove category is
                    // unmarked and minus amounts are not kept with the category, passes with
                    // noMinus so its removal side is left out.
                    if (minusOnly == false && (act == "+" || act == "&")) {
                        if (settings.MarkedCats.Contains(settings.EstData.Estimate.EmbeddedPL.CategoryForRemove) == false &&
                                settings.MinusAccumsWithCat == false) {
                            noMinus = true;
                        }
                    }
                    return true;
                }
            } else {
                return true;
            }
        }

        public bool IsItemInFilter(IItemDoc item, IGroupingDoc group, DoesItemAccumulateHandler doesItemAccum,
            GetTransferItemHandler getTrItemHandler, out bool minusOnly, out bool noMinus,
            out bool itemFilteredFromReportSettings) {

            return IsItemInFilter(item, group, this._settings, doesItemAccum,
                getTrItemHandler, out minusOnly, out noMinus, out itemFilteredFromReportSettings);
        }

        /// <summary>
        /// Full item filter. NoFilter passes everything. Excluded items, items attached to excluded
        /// items, suppressed notes and sound items are dropped. The item, or the item it is
        /// attached to, is then tested against the report settings.
        /// </summary>
        public static bool IsItemInFilter(IItemDoc item, IGroupingDoc group, Settings settings, DoesItemAccumulateHandler doesItemAccum,
                                          GetTransferItemHandler getTrItemHandler, out bool minusOnly, out bool noMinus,
                                          out bool itemFilteredFromReportSettings) {
            itemFilteredFromReportSettings = false;
            minusOnly = noMinus = false;
            if (settings.NoFilter) {
                return true;
            }

            // Excluded false means excluded items must be left out, so the accumulate predicate
            // and the attached parent are both checked.
            if (settings.Excluded == false) {
                if (!doesItemAccum(item.ID)) {
                    return false; // we don't want to accumulate an excluded item
                }

                // Item is not excluded. See if it has an excluded parent that we should exclude it because of.
                if (item.Attached && item.GetItemAttachedTo(group, out var attachedToItem)) {
                    // The parent is checked through EstData directly, not through the
                    // doesItemAccum handler.
                    if (settings.EstData.LIN_DoesItemAccumulate(attachedToItem.ID) == false) {
                        // We want to exclude this item because it is attached to an item that is excluded
                        return false;
                    }
                }
            }

            // Notes rejected here count as filtered by report settings; the other early returns do
            // not.
            if (item.Type == ItemDocType.Note) {
                if (settings.SuppressNotes || SkipNoteItem(item, settings)) {
                    // exclude due to report setting
                    itemFilteredFromReportSettings = true;
                    return false;
                }
            }
            // Sound items are dropped whenever a filter is active.
            if (item.Type == ItemDocType.Sound) {
                return false;
            }

            // If no setting can reject an item, the transfer item is never loaded.
            bool noSettingsBlockingFilter = settings.PWI && settings.AllCoverages && settings.AllCategories &&
                                            settings.AllActivities && !settings.FilterByTags;
            if (noSettingsBlockingFilter) {
                return true;
            }

            IItemDoc refItem;
            // A non-summary attached item is judged by the item it is attached to; if that item
            // cannot be found, the attached item passes.
            if (item.Type != ItemDocType.SummaryRef && item.Attached) {
                if (!item.GetItemAttachedTo(group, out refItem) || refItem == null) {
                    return true;
                }
            } else {
                refItem = item;
            }

            ITransferContainerWithItem trItemContainer;
            // An item whose transfer data cannot be loaded is rejected without being marked as
            // filtered by report settings.
            if (!getTrItemHandler(refItem, ItemFlags.Item | ItemFlags.Attributes, out trItemContainer)) {
                return false;
            }

            return IsItemInFilter(trItemContainer, settings, out minusOnly, out noMinus,
                out itemFilteredFromReportSettings);
        }

        /// <summary>
        /// Returns true when the note should be left out: no note document, an internal note while
        /// those are excluded, a line-item system note while those are excluded, or a quality
        /// review note while those are not included.
        /// </summary>
        public static bool SkipNoteItem(IItemDoc item, Settings settings) {
            IItemNoteDoc note;
            if (!item.GetNote(out note)) {
                return true;
            }
            if (settings.ExcludeInternalNotes && note.InternalNote) {
                return true;
            }
            if (settings.ExcludeLineItemSystemNotes && EstDataBase.IsSystemNote(item)) {
                return true;
            }
            if (!settings.IncludeQualityReviewNotes && note.QualityReviewNote) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// An activity passes when it is marked. A "&amp;" that is not marked passes when "-" or
        /// "+" is marked. Example: only "-" marked gives a pass with minusOnly true. Both marked
        /// gives a pass with neither flag. Neither marked gives a failure.
        /// </summary>
        public static bool IsInActivityFilter(string activity, IReadOnlySet<string> markedActivities, out bool minusOnly,
                                              out bool noMinus) {
            minusOnly = noMinus = false;
            bool isInFilter = markedActivities.Contains(activity);
            if (!isInFilter &&
                activity == "&") // handle special case - & act can include lines with either a + or with a -;
            {
                bool minusSelected = markedActivities.Contains("-"), plusSelected = markedActivities.Contains("+");
                if (minusSelected || plusSelected) {
                    isInFilter = true;
                    // The side flags are set only when exactly one of "-" and "+" is marked.
                    if (minusSelected != plusSelected) {
                        minusOnly = markedActivities.Contains("-");
                        noMinus = markedActivities.Contains("+");
                    }
                }
            }
            return isInFilter;
        }

        /// <summary>
        /// We can get these filters out of the way to see if we don't need to accumulate summary items separately
        /// </summary>
        /// <returns></returns>
        private bool SummaryItemsPotentiallyAffectedByFilter(Settings settings) {
            // Activities and tags are not checked here, so a filter on those alone still gets a
            // single pass.
            if (settings.PWI && settings.AllCoverages && settings.AllCategories && !_settings.GrpMarksOnly) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Add only the transfer objects to the accumulators It is taken care of, has the item matching the filter
        /// criteria, ie attached to an item in a coverge in the lossinfo etc has been taken care of outside this
        /// private function.
        /// </summary>
        private void AddItemToAccumulatorsFull(IItemDoc item, IGroupingDoc group, RoomInfo roomInfo, bool minusOnly,
                                               bool noMinus) {
            // get the transfer object
            ITransferContainerWithItem trContainer;
            // The virtualizor supplies the transfer container, trimmed to the minus or plus side
            // when the filter asked for it; without a container the item adds nothing.
            if (LaborMinimumVirtualizor.GetTransferItem(item, minusOnly, noMinus, out trContainer) == false ||
                trContainer == null) {
                return;
            }

            ITransferItemDoc trItem = trContainer.Item;

            // Compares the selector with the translator's miscellaneous selector for the
            // estimate's language setting.
            if (trItem.Sel == EstData.GetGeneralDataProvider().GetTranslator().GetMiscSelector(EstData.Estimate.EmbeddedPL.NonEnglishBased)) {
                AnyMiscItems = true;
            }

            int coverageID, sublimitCoverageID;
            // SummaryRef items feed the structural code set; note items raise the room's note
            // counters.
            if (item.Type == ItemDocType.SummaryRef) {
                if (trItem.IsFromMIL() == false) {
                    string key = Jalterel.Core.Pricelist.Extensions.Item.BuildCode(trItem.Cat, trItem.Sel);
                    if (_uniqueStructuralItems.Contains(key) == false) {
                        _uniqueStructuralItems.Add(key);
                    }
                }
            } else if (item.Type == ItemDocType.Note) {
                roomInfo.IncreaseNoteCount(trItem.KnownCoverageID);
                if (!item.Attached) {
                    IItemNoteDoc note;
                    // The unattached-no-coverage counter rises only for notes whose own coverage
                    // ID is 0.
                    if (item.GetNote(out note) && note.CoverageID == 0) {
                        roomInfo.IncreaseUnattachedNoteWithNoCoverageCount();
                    }
                }
            }
            // get the coverage ids
            EstData.ResolveCoverageIDs(trItem, false, out coverageID, out sublimitCoverageID);

            // The room is marked as holding factored items when the coverage is factored, or when
            // factor-item handling applies and the item, or its upgrade original, applies a
            // factor.
            if (FactoredCoverages.Contains(coverageID) || (IsFactorItems && IsFactoredItem(trItem))) {
                roomInfo.ContainsFactoredCovItems = true;
            } else {
                roomInfo.ContainsUnfactoredCovItems = true;
            }

            // Items with a non-default type only raise the room's item count and return here, so
            // they reach no other accumulator.
            if (trItem.Type != default(ItemType)) {
                roomInfo.IncreaseItemCount(trItem.KnownCoverageID);
                return;
            } else {
                // Records each distinct activity per coverage, and whether each coverage holds
                // factored or unfactored items.
                var coveredActivities = roomInfo.CoveredActivities;
                int subjectCoverageID = trItem.KnownCoverageID;
                string activity = trItem.Act;
                if (!coveredActivities.ContainsKey(subjectCoverageID)) {
                    coveredActivities.Add(subjectCoverageID, new List<string>());
                }

                if (!coveredActivities[subjectCoverageID].Contains(activity)) {
                    coveredActivities[subjectCoverageID].Add(activity);
                }

                if (trItem.ApplyFactor) {
                    if (!roomInfo.CoverageIDsWithFactoredItems.Contains(subjectCoverageID)) {
                        roomInfo.CoverageIDsWithFactoredItems.Add(subjectCoverageID);
                    }
                } else {
                    if (!roomInfo.CoverageIDsWithUnfactoredItems.Contains(subjectCoverageID)) {
                        roomInfo.CoverageIDsWithUnfactoredItems.Add(subjectCoverageID);
                    }
                }
            }

            // change the activity, changed moved the changed data to here
            // I think originally this was how the + only cat and lines worked
            AdjustBasedOnAccumSettings(trItem);

            // get the activity breakdown for this item
            ActivityBreakdown actBD = GetItemActivityBreakdown(trContainer);

            // add it to categorylist
            if (_settings.ExcludeMILFromCatList == false || trItem.IsFromMIL() == false) {
                // MIL items go into the main category list unless ExcludeMILFromCatList is set.
                this.CategoryList.Add(_settings, trItem.Cat, trItem.Act, coverageID, actBD, _settings.MinusAccumsWithCat,
                            trContainer);
            }
            // MIL items also go into their own category list unless the MIL category totals are
            // ignored.
            if ((_settings.Ignore & ProjAmountsIgnore.IgnoreMILCategoryTotals) == 0) {
                if (trItem.IsFromMIL()) {
                    MILCategoryList.Add(_settings,  trItem.Cat, trItem.Act, coverageID, actBD, _settings.MinusAccumsWithCat,
                            trContainer);
                }
            }

            // Phase totals can be turned off by an ignore bit, and MIL items can be left out of
            // them.
            if ((_settings.Ignore & ProjAmountsIgnore.IgnorePhaseTotals) == 0) {
                if (_settings.ExcludeMILFromPhaseList == false || trItem.IsFromMIL() == false) {
                    this.PhaseList.Add(_settings, trItem, actBD);
                }
            }

            // add it to summaryitems list
            if ((_settings.Ignore & ProjAmountsIgnore.IgnoreSummaryItemTotals) == 0) {
                // Only items with a summary reference reach the summary item list, with their
                // quantity.
                IItemSummaryRefDoc refDoc;
                if (item.GetSummaryRef(out refDoc)) {
                    this.SummaryItemList.Add(refDoc.SumRef, actBD, trItem.Qty);
                }
            }

            // An empty price note means the item is not a mod, so it adds to the component list.
            if (trItem.PriceNote.Length == 0) {
                // it's not a mod, so add it to the component list
                this.ComponentList.Add(_settings, trContainer);
            }

            double extPrice = 0;
            double extPriceNotRounded = 0;
            int localPlace = _settings.EstData.GetUnitPriceDecPlaces();
            // Only a positive reported cost is extended. extPriceNotRounded is that extension
            // minus the item's own extended price. For example, a reported cost extension of
            // 105.00 against an extended price of 104.96 gives 0.04.
            if (SysMath.CompareDoubles(trItem.ReportedCost, 0) > 0) {
                extPrice = Calculate.ExtendedCost(trItem.ReportedCost, trItem.Qty, null);
                extPriceNotRounded = extPrice - trItem.GetExtendedPrice(trItem.Act, trItem.Qty, localPlace);
            }

            // The last argument tells the room whether the item sits in the labor minimum group.
            roomInfo.Add(actBD, trItem.RestoredMaterials, trItem.ReportedCost, extPrice,
                         extPriceNotRounded, trItem.KnownCoverageID, trItem.Cat, group.ID == LaborMinimumVirtualizor.LaborMinimumGroupId);

            if ((_settings.Ignore & ProjAmountsIgnore.IgnoreNonComponentTotals) == 0) {
                AddItemToNonComponentAmounts(trContainer, actBD);
            }

            // Distributed amounts are keyed by line item ID together with its summary ID from the
            // virtualizor.
            int itemID = item.ID;
            this.ItemDistributedAmounts.Add(actBD, itemID, LaborMinimumVirtualizor.GetSumIDFromLinID(itemID), trItem);

            // Each mapped cleaning item adds its extended price, rounded to two places.
            if (CorrosionMitigationMapping.IsMappedCleaningItem(EstData.GetCorrosionMitigationMapping,
                    trItem.Cat, trItem.Sel)) {
                this.CorrosionMitigationCleaningItemTotal +=
                    (trItem.GetExtendedPrice(trItem.Act, trItem.Qty, localPlace)
                    .Round(2));
            }

            if (!this.SublimitUsedByItem && trItem.SubLimitCoverageName.Length > 0 && sublimitCoverageID > 0) {
                this.SublimitUsedByItem = true;
            }

            // Both permit/fee lists take the item's breakdown as a base, one by
            // category/selector/activity and one by the transfer item.
            this.PermitAndFeeList.AddToBase(_settings.EstData.Estimate.Prm.PermitsAndFees, trItem.Cat, trItem.Sel,
                    trItem.Act, coverageID, actBD);
            this.PermitAndFeeList.AddToBase(_settings.EstData.Estimate.Prm.PLFees, trItem, coverageID, actBD);

            _personDays.AddItem(actBD, coverageID, trItem.Tags.ToReadOnlyList());

            this.ItemAgeGroups.Add(actBD, itemID, trItem);
            this.GroupingCoverageSublimitItemGroups.Add(item, group, coverageID, sublimitCoverageID, actBD);
            this.ReplacedItemGroupings.Add(trItem, actBD, group.ID);

            if (trItem.Age > 0) {
                this.CoverageItemsWithAge.Add(coverageID, 1);
            }
        }

        /// <summary>
        /// This method is meant for an upgrade item which transferItem.RefItemID is the original item ID.
        /// </summary>
        public bool IsFactoredItem(ITransferItemDoc trItem) {
            // For an attached upgrade item whose original item is attached to a SummaryRef item,
            // the factor flag is read from that SummaryRef item. In every other case, and whenever
            // a lookup fails, the item's own ApplyFactor is used.
            if (trItem == null) {
                return false;
            }

            IItemDoc refItem;
            IGroupingDoc grpDoc;
            IItemDoc attachedItem;
            if (trItem.Attached && EstData.Estimate.Get(trItem.RefItemID, out refItem, out grpDoc) && refItem != null &&
                    grpDoc != null && refItem.GetItemAttachedTo(grpDoc, out attachedItem) && attachedItem != null &&
                    attachedItem.Type == ItemDocType.SummaryRef) {
                // A fresh container is loaded for the SummaryRef item so the current item's
                // transfer data stays unchanged.
                ITransferContainerWithItem trContainerRefItem = EstData.CreateNewTransferContainerWithItem();
                if (trContainerRefItem.Item.GetFromLinObj(trContainerRefItem.Container,
                            EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, attachedItem.ID) ==
                        ItemReturnCode.OK) {
                    return trContainerRefItem.Item.ApplyFactor;
                }
            }
            return trItem.ApplyFactor;
        }

        /// <summary>
        /// Builds the item's activity breakdown. Upgrade items that replace others get the replaced
        /// amounts subtracted, so only the difference is accumulated.
        /// </summary>
        public ActivityBreakdown GetItemActivityBreakdown(ITransferContainerWithItem trContainer) {
            ITransferItemDoc trItem = trContainer.Item;
            ActivityBreakdown actBD = new ActivityBreakdown();
            actBD.FillFromTransferItem(this._settings, trContainer);

            if (trItem.Availability.IsUpgradeItem() && trItem.Replaces.Count > 0) {
                GetUpgradeItemActivityBD(trItem, ref actBD);
            }

            return actBD;
        }

        /// <summary>
        /// Uses the multi-upgrade path when exactly one original is replaced by more than one
        /// upgrade item; otherwise subtracts the summed breakdowns of all replaced originals.
        /// </summary>
        private void GetUpgradeItemActivityBD(ITransferItemDoc upGrdTrItem, ref ActivityBreakdown upGrdItemActBD) {
            IReadOnlySet<int> itemReplacesIDs = upGrdTrItem.Replaces;
            IItemDoc origItem;
            IGroupingDoc grp;
            // Special case where the one origItem has multiple upgrd items
            if (itemReplacesIDs.Count == 1 && EstData.Estimate.Get(itemReplacesIDs.First(), out origItem, out grp) &&
                    EstData.GetReplacedBy(origItem.ID, out var origItmReplBy, out var replaceByType) && origItmReplBy != null &&
                    origItmReplBy.Count > 1 && replaceByType.IsUpgradedItem()) {

                GetUpgradeItemActivityBdForMultUpgrade(origItem, grp, origItmReplBy, upGrdTrItem, ref upGrdItemActBD);

            } else {
                // Example: an upgrade worth 500 replacing an original worth 650 nets -150. The
                // breakdown is then blanked and the upgrade's RefItemID is recorded for the
                // warning message.
                ActivityBreakdown origItemActBD = new ActivityBreakdown();
                foreach (int itemID in itemReplacesIDs) {
                    ActivityBreakdown oItmActBD;
                    // Originals rejected by the filter, or without transfer data, are not
                    // subtracted.
                    if (GetOriginalItemActBD(itemID, upGrdTrItem, out oItmActBD)) {
                        origItemActBD.Add(oItmActBD);
                    }
                }

                upGrdItemActBD.Subtract(origItemActBD);
                if (upGrdItemActBD.GetSummedEPD(new ActBDCalcSumValues { vType = ValueType.RCV, epType = ExtPriceType.Total }).TotalPrice < 0) {
                    upGrdItemActBD = new ActivityBreakdown(); // if the amount is less than 0, it's easier to set the component to blank
                    _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
                }
            }
        }

        /// <summary>
        /// On the first visit, finds the most expensive upgrade item among the siblings and records
        /// whether their combined amount is below the original's. Later visits reuse that record.
        /// Only the most expensive sibling has the original subtracted; the others keep their full
        /// amounts unless the combined amount fell short.
        /// </summary>
        private void GetUpgradeItemActivityBdForMultUpgrade(IItemDoc origItem, IGroupingDoc group,  IReadOnlySet<int> origItmReplBy,
                ITransferItemDoc upGrdTrItem, ref ActivityBreakdown upGrdItemActBD) {

            SingleOrigToMultUpgradeInfo info;
            // A record exists once any sibling of this original has been processed during the
            // current pass.
            if (OrigItemReplacedByMultUpgrdItems.TryGetValue(origItem.ID, out info)) {
                // we already found this original item before, so if it's not the most expensive upgrade
                // item of multiple upgrade items we can return
                if (info.CombinedUpgrdAmtLessThanOrig) {
                    upGrdItemActBD = new ActivityBreakdown();
                    _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
                    return;
                }
                if (upGrdTrItem.RefItemID == info.MostExpensiveUpgrdItmID) {
                    ActivityBreakdown oItmActBD;
                    if (GetOriginalItemActBD(origItem, group, upGrdTrItem, out oItmActBD)) {
                        upGrdItemActBD.Subtract(oItmActBD);
                    }
                }
            } else {
                    // find the most expensive upgrade item of the multiple upgrade items
                    // to use it for the subtraction and add the other items to a sum activity breakdown
                var sumUpgradeItemsActBD = new ActivityBreakdown();

                int mostExpensiveUpgrdItmID = 0;
                double amountOfMostExpensiveUpgrdItm = 0;
                foreach (int itemID in origItmReplBy) {
                    ActivityBreakdown multUpgrdItmActBD = null;
                    // The sibling being processed reuses its own breakdown; the others are
                    // filtered and loaded fresh.
                    if (itemID == upGrdTrItem.RefItemID) {
                        multUpgrdItmActBD = upGrdItemActBD;
                    } else {
                        IItemDoc tmpItem;
                        IGroupingDoc tmpGrp;
                        if (EstData.Estimate.Get(itemID, out tmpItem, out tmpGrp)) {
                            bool onlyMinus, noMinus, itmFilteredFromReportSettings;

                            // do not accumulate if the item is filtered out
                            if (IsItemInFilter(tmpItem, tmpGrp, this.LaborMinimumVirtualizor.DoesItemAccumulate,
                                this.LaborMinimumVirtualizor.GetTransferItem, out onlyMinus, out noMinus,
                                out itmFilteredFromReportSettings)) {
                                ITransferContainerWithItem trContainer;
                                // The loaded breakdown counts toward the combined sibling amount
                                // below.
                                if (LaborMinimumVirtualizor.GetTransferItem(tmpItem, onlyMinus, noMinus, out trContainer)) {
                                    multUpgrdItmActBD = new ActivityBreakdown();
                                    multUpgrdItmActBD.FillFromTransferItem(this._settings, trContainer);
                                }


                            }
                        }
                    }
                    if (multUpgrdItmActBD != null) {
                        sumUpgradeItemsActBD.Add(multUpgrdItmActBD);

                        var amtOfMultUpgrdItem = multUpgrdItmActBD.GetSummedEPD(new ActBDCalcSumValues
                                                    { vType = ValueType.RCV, epType = ExtPriceType.Total }).TotalPrice;

                        // Only a strictly greater total replaces the current winner, so ties keep
                        // the earlier sibling. If no sibling's total is above zero, the winner ID
                        // stays 0.
                        if (SysMath.CompareDoubles(amtOfMultUpgrdItem, amountOfMostExpensiveUpgrdItm) > 0) {
                            mostExpensiveUpgrdItmID = itemID;
                            amountOfMostExpensiveUpgrdItm = amtOfMultUpgrdItem;
                        }
                    }
                }
                // The record is stored only after the original's subtraction test below, so a
                // shortfall is seen by later siblings.
                info = new SingleOrigToMultUpgradeInfo { MostExpensiveUpgrdItmID = mostExpensiveUpgrdItmID };

                ActivityBreakdown oItmActBD;
                if (GetOriginalItemActBD(origItem, group, upGrdTrItem, out oItmActBD)) {
                    sumUpgradeItemsActBD.Subtract(oItmActBD);
                    // Example: siblings of 300 and 200 against an original of 600 leave -100, so
                    // the combined amount is marked as less and this sibling is blanked.
                    if (sumUpgradeItemsActBD.GetSummedEPD(new ActBDCalcSumValues { vType = ValueType.RCV, epType = ExtPriceType.Total }).TotalPrice < 0) {
                        info.CombinedUpgrdAmtLessThanOrig = true;
                        AddOrigItemReplacedByMultUpgrdItems(origItem.ID, info);

                        _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
                        upGrdItemActBD = new ActivityBreakdown();
                        return;
                    }
                }
                AddOrigItemReplacedByMultUpgrdItems(origItem.ID, info);

                // The original's breakdown is subtracted only from the most expensive sibling, and
                // only if the original passed the filter.
                if (upGrdTrItem.RefItemID == info.MostExpensiveUpgrdItmID && oItmActBD != null) {
                    upGrdItemActBD.Subtract(oItmActBD);
                }
            }

        }

        /// <summary>
        /// Keeps the first record stored for an original; later adds for the same ID are ignored.
        /// </summary>
        private void AddOrigItemReplacedByMultUpgrdItems(int id, SingleOrigToMultUpgradeInfo info) {
            if (!this.OrigItemReplacedByMultUpgrdItems.ContainsKey(id)) {
                this.OrigItemReplacedByMultUpgrdItems.Add(id, info);
            }
        }

        /// <summary>
        /// Looks up the original item and its group by ID; false when the item is not found.
        /// </summary>
        public bool GetOriginalItemActBD(int origItemID, ITransferItemDoc upgradeTrItem, out ActivityBreakdown origItemActBD) {
            IItemDoc origItem;
            IGroupingDoc grp;
            if (EstData.Estimate.Get(origItemID, out origItem, out grp)) {
                return GetOriginalItemActBD(origItem, grp, upgradeTrItem, out origItemActBD);
            }

            origItemActBD = null;
            return false;
        }

        /// <summary>
        /// Loads the original through the filter. Its depreciation is removed, and coverage,
        /// sublimit and paid-if-incurred are copied from the upgrade item, so the subtraction lands
        /// in the upgrade's coverage buckets.
        /// </summary>
        private bool GetOriginalItemActBD(IItemDoc origItem, IGroupingDoc group, ITransferItemDoc upgradeTrItem,
            out ActivityBreakdown origItemActBD) {
            bool onlyMinus, noMinus, itmFilteredFromReportSettings;

            if (IsItemInFilter(origItem, group, LaborMinimumVirtualizor.DoesItemAccumulate,
                this.LaborMinimumVirtualizor.GetTransferItem, out onlyMinus, out noMinus,
                out itmFilteredFromReportSettings)) {
                ITransferContainerWithItem trContainer;
                if (LaborMinimumVirtualizor.GetTransferItem(origItem, onlyMinus, noMinus, out trContainer)) {
                    ITransferItemDoc item = trContainer.Item;
                    item.DeprecType = DeprecType.NonRecoverable;
                    item.Deprec = 0;
                    item.KnownCoverageID = upgradeTrItem.KnownCoverageID;
                    item.KnownSubLimitCoverageID = upgradeTrItem.KnownSubLimitCoverageID;
                    item.PaidIfIncurred = upgradeTrItem.PaidIfIncurred;

                    // Update activity for where the upgrade item activity is being reduced by the original item
                    //   activity. Example: Market Conditions on the original item is being treated as Waterproofing
                    //   on the upgrade item. So we want to reduce waterproofing by any waterproofing reduction
                    //   amounts not market conditions reduction amounts.
                    if (_calculateUpgradeItemsCorrectly) {
                        ChangeActivityIfNecessary(item, upgradeTrItem.Act);
                    }

                    origItemActBD = new ActivityBreakdown();
                    origItemActBD.FillFromTransferItem(this._settings, trContainer);
                    return true;
                }
            }

            origItemActBD = null;
            return false;
        }

        /// <summary>
        /// Renames both the matching activity document and the item's activity; nothing changes
        /// when they already match.
        /// </summary>
        private static void ChangeActivityIfNecessary(ITransferItemDoc item, string activity) {
            // Update activity for where the upgrade item activity is being reduced by the original item activity.
            // Example: Market Conditions on the original item is being treated as Waterproofing on the upgrade item.
            // So we want to reduce waterproofing by any waterproofing reduction amounts not market conditions reduction amounts.
            if (item.Act != activity) {
                // If no activity document carries the old code, only the item's activity field
                // changes.
                var actDoc = item.ItemActivities.GetByActivity(item.Act);
                if (actDoc != null) {
                    actDoc.Act = activity;
                }
                item.Act = activity;
            }
        }

        /// <summary>
        /// For each activity, every cost type (labor, material, equipment) that no component covers
        /// adds the activity's RCV amount of that type to a non-component total, split by
        /// paid-if-incurred. Labor also goes to homeowner or retail by the item's homeowner flag.
        /// </summary>
        private void AddItemToNonComponentAmounts(ITransferContainerWithItem trContainer, ActivityBreakdown actBD) {
            ITransferItemDoc trItem = trContainer.Item;
            foreach (ITransferItemActivityDoc trItemActivity in trItem.ItemActivities.Items) {
                bool containsLabor, containsMaterials, containsEquipment;
                trItemActivity.ComponentTypesUsed(trContainer.Container, out containsLabor,
                    out containsMaterials, out containsEquipment);
                if (containsLabor == false) {
                    ActBDCalcSumValues actBDCalcSumValues = new ActBDCalcSumValues { act = trItemActivity.Act,
                        vType = ValueType.RCV, epType = ExtPriceType.Labor };
                    double actBDSum = actBD.CalculateSum(actBDCalcSumValues);
                    if (trItem.Homeowner) {
                        NonComponentHomeownerLabor.Add(actBDSum, trItem.PaidIfIncurred);
                    } else {
                        NonComponentRetailLabor.Add(actBDSum, trItem.PaidIfIncurred);
                    }
                }

                if (containsMaterials == false) {
                    ActBDCalcSumValues actBDCalcSumValues = new ActBDCalcSumValues { act = trItemActivity.Act, vType = ValueType.RCV,
                        epType = ExtPriceType.Material };
                    double actBDSum = actBD.CalculateSum(actBDCalcSumValues);
                    NonComponentMaterial.Add(actBDSum, trItem.PaidIfIncurred);
                }

                if (containsEquipment == false) {
                    ActBDCalcSumValues actBDCalcSumValues = new ActBDCalcSumValues { act = trItemActivity.Act, vType = ValueType.RCV,
                        epType = ExtPriceType.Equipment };
                    double actBDSum = actBD.CalculateSum(actBDCalcSumValues);
                    NonComponentEquipment.Add(actBDSum, trItem.PaidIfIncurred);
                }
            }
        }

        /// <summary>
        /// BSC lines are built only under the BSC labor cost model and only when labor efficiencies
        /// are not manual. The first loop creates charge lines per component; the second builds
        /// credit versions for upgraded-only components.
        /// </summary>
        private void CalculateBSCs() {
            EstDataBase estData = _settings.EstData;
            if (estData.Estimate.Prm.LaborCostModel != LCMChoice.BSC ||
                estData.Estimate.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.Manual) {
                return;
            }

            var bscsNeedingFakeCreditVersion = new Dictionary<int, ITransferContainerWithItem>();
            foreach (ComponentInfo cmpInfo in this.ComponentList.Values) {
                IComponentDoc cmp;
                // Components that fail IsApplicableBSC get no BSC line.
                if (IsApplicableBSC(cmpInfo, out cmp) && cmpInfo != null && cmp != null) {
                    CalculateBSC(cmpInfo, cmp, ref bscsNeedingFakeCreditVersion);
                }
            }

            // Go through the bscs that need a fake credit version and make that version.
            foreach (var cmpIDAndTrContainer in bscsNeedingFakeCreditVersion) {
                // The value is the container already built by CalculateBSC for this component,
                // with its coverage cleared.
                var cmpID = cmpIDAndTrContainer.Key;
                var trContainer = cmpIDAndTrContainer.Value;
                var trItem = trContainer.Item;

                IComponentDoc cmpDoc;
                // Both the accumulated component and its estimate document are needed.
                if (this.ComponentList.TryGetValue(cmpID, out ComponentInfo cmpInfo) &&
                        _settings.EstData.Estimate.Get(cmpID, out cmpDoc)) {
                    
                    ComponentInfo multiUpgrdItemsCmpInfosCopied = null;
                    HashSet<string> linIdActKeys;
                    HashSet<int> usedCoverages;
                    // Returns the replacing components that qualify for BSC, plus the
                    // line/activity keys and coverages involved, which are used to distribute the
                    // credit.
                    IReadOnlySet<int> replacements = GetUpgradedByLabCmpIDs(cmpInfo.UpgradedByLineItemIDs, out linIdActKeys, out usedCoverages);
                    // this method also adds items that are on the upgraded by list and are upgraded for addditional
                    // coverages only (for only one upgrade item) - cmpInfo.BscIsAdditionalUpgradeCoverageOnly

                    // Make ComponentInfos that are copies of all items upgrading this orig item.
                    // These ComponentInfos when used with the BSC distribution will be used to
                    // distribute the credit part of the BSC across replacements in the same way the
                    // BSC's charge part is distributed across the replacements.
                    foreach (var replacedBy in replacements) {
                        // Replacements that are not in ComponentList, or have a null entry, are
                        // skipped.
                        ComponentInfo replacedByCmpInfoCopy;
                        if (this.ComponentList.TryGetValue(replacedBy, out replacedByCmpInfoCopy)) {
                            if (replacedByCmpInfoCopy == null) {
                                continue;
                            }

                            // Each copy is tagged with the original component ID; copies are made
                            // so the accumulated replacement entries stay unchanged.
                            var cmpInfoCopy = new ComponentInfo(replacedByCmpInfoCopy) { FakeCmpOrigID = cmpID };

                            // When the upgraded original serves settlement only, the copy's
                            // amounts are moved to paid-if-incurred.
                            if (cmpInfo.BscIsUpgradedUsedForSettlementOnly) {
                                cmpInfoCopy.MakeNonPwiAmountsPwi(); // needed for 97122
                                cmpInfoCopy.BscIsPwiOnly = true; // needed for 97122
                            }
                            cmpInfoCopy.BscIsAdditionalUpgradeCoverageOnly = true;

                            // The first copy is the one stored in FakeCreditBscList; later copies
                            // are merged into it.
                            if (multiUpgrdItemsCmpInfosCopied == null) {
                                multiUpgrdItemsCmpInfosCopied = cmpInfoCopy;
                                this.FakeCreditBscList.Add(cmpID, multiUpgrdItemsCmpInfosCopied);
                            } else {
                                multiUpgrdItemsCmpInfosCopied.Add(cmpInfoCopy);
                            }
                        }
                    }

                    // With no replacements copied, no credit line is made for this component.
                    if (multiUpgrdItemsCmpInfosCopied != null) {
                        trItem.KnownCoverageID = 0;
                        trItem.CreditItem = true;
                        trItem.PaidIfIncurred = multiUpgrdItemsCmpInfosCopied.BscIsPwiOnly;

                        // The BSC is recalculated from the component document and converted to a
                        // credit amount.
                        var bscAmount = Calculate.CreditAmount(this.CalculateBSC(cmpDoc));
                        multiUpgrdItemsCmpInfosCopied.PutBscAmt(bscAmount);

                        ActivityBreakdown bscActBD = new ActivityBreakdown();
                        bscActBD.FillFromTransferItem(this._settings, trContainer);

                        // Splits the credit BSC across coverages in the same way the charge was
                        // split over the replacements.
                        var coverageIDAndBscAmts = this.ItemDistributedAmounts.DistributeFakeCreditBsc(
                                bscActBD, multiUpgrdItemsCmpInfosCopied, 
                                replacements.ToList(), linIdActKeys != null ? new List<string>(linIdActKeys)
                                                                            : new List<string>(),
                                usedCoverages != null ? new List<int>(usedCoverages) 
                                                      : new List<int>(), 
                                _settings);

                        // As with the charge lines, coverages hidden by the filter get no credit
                        // line.
                        var coverageIDsNotBeingUsed = GetUnusedCoverageIDs();
                        for (int i = 0; i < coverageIDAndBscAmts.Count; i++) {
                            int coverageID = coverageIDAndBscAmts.GetNthID(i);

                            //filter out bscs belonging to uninvolved coverages
                            if (coverageIDsNotBeingUsed.Contains(coverageID)) {
                                continue;
                            }

                            // The distributed amount is made positive before being written as the
                            // "+" activity's labor base; the item was flagged as a credit above.
                            var bscAmt = Math.Abs(coverageIDAndBscAmts.GetNthAmount(i));
                            if (SysMath.CompareDoubles(bscAmt, 0) != 0) {
                                // The same container is reused for each coverage, changing only
                                // its coverage and labor base before refilling the breakdown.
                                trItem.KnownCoverageID = coverageID;
                                Jalterel.Core.Project.Busi.Transfer.ITransferItemActivityDoc existingActivity =
                                    trItem.ItemActivities.GetByActivity("+");
                                if (existingActivity != null) {
                                    existingActivity.LabBase = bscAmt;
                                }

                                bscActBD = new ActivityBreakdown();
                                bscActBD.FillFromTransferItem(this._settings, trContainer);

                                this.BSCList.Add(cmpID, bscActBD);
                                this.BSC.Add(bscActBD);
                            }
                        }
                        // Under the Defect27ResetReprice check, the reduction was already
                        // subtracted inside CalculateBSC, so it is not subtracted again here.
                        multiUpgrdItemsCmpInfosCopied.PutBscAmt(
                            _calcBscReductionCorrectly ? bscAmount : (bscAmount - GetBscReduction(cmpID)));
                    }
                }
            }
        }

        /// <summary>
        /// Returns IDs of items that have been upgraded for the BSC calculation and have upgraded
        /// for additional coverages only (used for a settlement only). Also fills out parameters with
        /// components specific to this process.
        /// </summary>
        /// <param name="replacedBy"></param>
        /// <param name="linIdActKeys"></param>
        /// <param name="usedCoverages"></param>
        /// <returns></returns>
        private IReadOnlySet<int> GetUpgradedByLabCmpIDs(IReadOnlySet<int> replacedBy,
            out HashSet<string> linIdActKeys, out HashSet<int> usedCoverages) {

            HashSet<int> cmpIDs = null;
            linIdActKeys = new HashSet<string>();
            usedCoverages = new HashSet<int>();

            // Without replacing lines, no ID set is created and no line keys or coverages are
            // collected.
            if (replacedBy != null && replacedBy.Count > 0) {
                cmpIDs = new HashSet<int>();
                foreach (int refLineID in replacedBy) {
                    ISumItemDoc sumItem;
                    int sumID = EstData.Estimate.GetSumIDFromLinID(refLineID);

                    // Coverage comes from the replacing line's summary item, found through its
                    // line ID.
                    if (sumID > 0 && EstData.Estimate.Get(sumID, out sumItem)) {
                        int coveragesID = sumItem.CoverageID;

                        foreach (ISumActivityDoc sumAct in sumItem.SumActivities.Items) {
                            foreach (ISumAssemblyDoc sumAssy in sumAct.SumAssemblies.Items) {
                                IComponentDoc cmp;
                                ComponentInfo cmpInfo;
                                int cmpID = sumAssy.CmpRef;
                                // A component qualifies only when it is accumulated, marked as an
                                // additional-upgrade-coverage BSC and passes IsApplicableBSC.
                                if (this.ComponentList.TryGetValue(cmpID, out cmpInfo) &&
                                    cmpInfo.BscIsAdditionalUpgradeCoverageOnly && IsApplicableBSC(cmpInfo, out cmp)) {

                                    // result.BSCReplacements contains the no negative qty cmps used for the BSC
                                    if (SysMath.IsZeroOrNegative(cmp.BscQty) == false) {
                                        cmpIDs.Add(cmpID);

                                        var linIdActKey = ItemDistributedAmounts.BuildKey(refLineID, sumAct.Act);
                                        if (linIdActKey != null && !linIdActKeys.Contains(linIdActKey)) {
                                            linIdActKeys.Add(linIdActKey);
                                        }

                                        if (!usedCoverages.Contains(coveragesID)) {
                                            usedCoverages.Add(coveragesID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return new ReadOnlySet<int>(cmpIDs);
        }

        /// <summary>
        /// A BSC applies only to a labor ("L") component whose document uses best-selling-cost
        /// efficiency with BSC enabled. The accumulated component must also allow BSC, have at
        /// least one non-credit item and a positive quantity.
        /// </summary>
        private bool IsApplicableBSC(ComponentInfo cmpInfo, out IComponentDoc cmp) {
            cmp = null;

            return cmpInfo != null &&
                    cmpInfo.Div == "L" &&
                    _settings.EstData.Estimate.Get(cmpInfo.CmpID, out cmp) &&
                    cmp.LaborEfficiency == LaborEfficienciesType.BestSellingCost &&
                    cmp.BscApplies &&
                    cmpInfo.ApplyBsc &&
                    cmpInfo.AtLeastOneItemNonCredit &&
                    cmpInfo.GetQty(true, true, true) > 0;
        }

        /// <summary>
        /// BSC amount from the component's base, labor markup, labor burden and BSC quantity; under
        /// the Defect27ResetReprice check the component's hidden-coverage reduction is subtracted
        /// here.
        /// </summary>
        private double CalculateBSC(IComponentDoc cmp) {
            var bscAmt = Calculate.BscAmount(cmp.Base, cmp.LabMarkup, cmp.GetLaborBurden(), cmp.BscQty);
            if (_calcBscReductionCorrectly) {
                bscAmt -= GetBscReduction(cmp.ID);
            }

            return bscAmt;
        }

        private void CalculateBSC(ComponentInfo cmpInfo, IComponentDoc cmp,
            ref Dictionary<int, ITransferContainerWithItem> bscsNeedingFakeCreditVersion) {
            // Base is only CPM style pricing. The BEC/BSC combinataion is restricted to CPM, so
            // Make adjustments only when a price list component is on an estimate component, otherwise base can be ignored
            var componentID = cmpInfo.CmpID;
            // The amount is calculated once and then split across coverages below.
            var bscAmt = CalculateBSC(cmp);

            // create the linitem
            var trContainer = _settings.CreateNewTransferContainer();
            // A synthetic one-quantity item with a single "+" activity carries the BSC as labor
            // base.
            var trItem = trContainer.Item;

            // add a + activity to the baseline activity breakdown, setting the labor amount
            var trActPlus = trItem.ItemActivities.CreateNewActivity("+");
            trActPlus.LabBase = bscAmt;
            trItem.Qty = 1;

            // make lin taxable if the component is taxable and at least one of its items is taxable
            if (cmp.Taxable && cmpInfo.AtLeastOneItemTaxable) {
                trItem.Taxable = true;
            }

            // BscIsOP is set by the first summary item linked to the component that is OPable;
            // later links cannot unset it.
            var first = true;
            double cFPrice = 0, pFPrice = 0;
            var numCmpSumLinks = EstData.GetCmpNumSumLinks(componentID);

            // Adds the absolute extended price of each linked summary item to the total of its tax
            // job type: type 0 into one total, any other type into the other.
            for (int j = 0; j < numCmpSumLinks; j++) {
                int linID = EstData.GetCmpNthSumLink(componentID, j);

                ISumItemDoc sumItem;
                EstData.Estimate.Get(linID, out sumItem);

                // set the active flag to active if any item calling it is active
                if (first == true && sumItem.OPable) {
                    first = false;
                    cmpInfo.BscIsOP = true;
                }

                // accumulate the tax job types
                double q;
                double xPrice;
                EstData.GetSumItemTotalQtyAndAmt(linID, out q, out xPrice);
                if (sumItem.TaxJobType == 0) {
                    cFPrice += Math.Abs(xPrice);
                } else {
                    pFPrice += Math.Abs(xPrice);
                }
            }

            if (cmpInfo.BscIsOP) {
                trItem.RawOPable = true;
            }
            // The larger total picks the line's tax job type, and ties go to 0. For example, 800
            // under type 0 and 1200 under others gives type 1.
            trItem.TaxJobType = (SysMath.CompareDoubles(cFPrice, pFPrice) >= 0) ? 0 : 1;

            if (cmpInfo.BscIsPwiOnly) {
                trItem.PaidIfIncurred = true;
            }

            // get the proper category
            ITransferCategoryDoc trCat = trContainer.Container.Categories.CreateItem();
            // The line goes into the category that holds the largest quantity of this component.
            trCat.Code = this.GetHighestUsedCatForCmp(componentID);
            trContainer.Container.Categories.AddOrOverwriteByCode(trCat);
            trItem.Cat = trCat.Code;

            // now get and save the bsc act breakdown and force it in to the right category
            ActivityBreakdown bscActBD = new ActivityBreakdown();
            bscActBD.FillFromTransferItem(this._settings, trContainer);
            // The full amount is stored before distribution, and overwritten after the
            // per-coverage lines are made.
            cmpInfo.PutBscAmt(bscAmt);

            // Distributes the whole BSC line over the component's items; the per-coverage bases
            // are then read back from that distribution.
            this.ItemDistributedAmounts.DistributeBSC(bscActBD, componentID, cmpInfo, _settings);

            // A line is made per reported coverage with a nonzero base; each one is added both to
            // the per-component list and to the BSC total.
            var coverageIDAndBscBase = this.ItemDistributedAmounts.GetBSCBaseForCoverages2(componentID, _settings.AdditionalUpgradeCovs);
            var coverageIDsNotBeingUsed = GetUnusedCoverageIDs();
            for (int i = 0; i < coverageIDAndBscBase.Count; i++) {
                int coverageID = coverageIDAndBscBase.GetNthID(i);

                //filter out bscs belonging to uninvolved coverages
                if (coverageIDsNotBeingUsed.Contains(coverageID)) {
                    continue;
                }

                var bscBase = coverageIDAndBscBase.GetNthAmount(i);
                if (SysMath.CompareDoubles(bscBase, 0) != 0) {
                    trItem.KnownCoverageID = coverageID;
                    trActPlus.LabBase = bscBase;

                    bscActBD = new ActivityBreakdown();
                    bscActBD.FillFromTransferItem(this._settings, trContainer);

                    this.BSCList.Add(componentID, bscActBD);
                    this.BSC.Add(bscActBD);
                }
            }
            // If this component was upgraded (by other lines) but doesn't have any NOT-upgraded
            // items related to any surviving coverage, nothing gets accumulated,
            // because none of its items passes the filter and the bsc amount, regardless, has
            // been subtracted from the original line item's amount. This code compensates
            // for the subtraction to NOT subtract here. However, this would have left that bsc
            // charge in place even though the other item was upgraded and so the original charge
            // should be reduced out. So, save a ComponentInfo in a list for later processing
            // that calculates a part of the bsc amount as a credit to reduce the ones for
            // the upgraded items and distribute accordingly.
            cmpInfo.PutBscAmt(_calcBscReductionCorrectly ? bscAmt : (bscAmt - GetBscReduction(componentID)));
            // Only upgraded-only components with replacing lines get a credit version in
            // CalculateBSCs.
            if (cmpInfo.BscIsUpgradedOnly && cmpInfo.UpgradedByLineItemIDs != null &&
                cmpInfo.UpgradedByLineItemIDs.Count > 0) {
                // need second copy of bsc total with sign reversed
                trItem.KnownCoverageID = 0;
                // The container is handed over for reuse, so its coverage is cleared first.
                bscsNeedingFakeCreditVersion.Add(componentID, trContainer);
            }
        }

        /// <summary>
        /// Returns 0 when no reduction list exists yet or the component has no entry.
        /// </summary>
        private double GetBscReduction(int componentID) {
            double reduction = 0;
            if (this._bscReductions != null) {
                this._bscReductions.TryGetValue(componentID, out reduction);
            }

            return reduction;
        }

        private void AddBscChargesToTotal() {
            Totals.Add(this.BSC);
        }

        /// <summary>
        /// Picks the category whose entry for the component has the highest quantity. Ties keep the
        /// first category met; an empty string comes back when no positive quantity is found.
        /// </summary>
        private string GetHighestUsedCatForCmp(int cmpID) {
            // basically we are counting all qtys of the component and seeing which category and activity qtys the most
            double highestQty = 0;
            string highestQtyCat = "";

            foreach (CategoryInfo cInfo in this.CategoryList.Values) {
                if (cInfo.ComponentList.TryGetValue(cmpID, out ComponentInfo cmpInfo)) {
                    double q = cmpInfo.GetQty(true, true, false);
                    if (q > highestQty) {
                        highestQty = q;
                        highestQtyCat = cInfo.CatCode;
                    }
                }
            }

            return highestQtyCat;
        }

        /// <summary>
        /// For every coverage, passes each component that carries price-list fee tags to
        /// PermitAndFeeList together with that coverage.
        /// </summary>
        private void SetCmpFeeValues() {
            List<int> covIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
            int numCovIDs = covIDs.Count;

            for (int i = 0; i < numCovIDs; i++) {
                int covID = covIDs[i];

                foreach (ComponentInfo cmpInfo in this.ComponentList.Values) {
                    IComponentDoc cmpDoc;
                    if (this.EstData.Estimate.Get(cmpInfo.CmpID, out cmpDoc) && cmpDoc.PLFeeTags.Length > 0) {
                        this.PermitAndFeeList.SetComponentValues(this.EstData.Estimate.Prm.PLFees, cmpInfo, cmpDoc, covID);
                    }
                }
            }
        }

        /// <summary>
        /// Permits and fees are calculated after all item and BSC totals exist, since some of them
        /// read Totals; their combined breakdown then goes into Totals.
        /// </summary>
        private void AddPermitsAndFeesToTotal() {
            foreach (IPermitFeeDoc fee in this._settings.EstData.Estimate.Prm.PermitsAndFees.Items) {
                this.AddPermitOrFeeToTotal(fee);
            }
            foreach (IPLFeeDoc fee in this._settings.EstData.Estimate.Prm.PLFees.Items) {
                this.AddPLFeeToTotal(fee);
            }
            this.Totals.Add(this.PermitsAndFees);
        }

        /// <summary>
        /// Gets or creates the fee's entry under its own ID, then picks the calculation by type;
        /// any type not listed is treated as a flat amount.
        /// </summary>
        private void AddPermitOrFeeToTotal(IPermitFeeDoc fee) {
            PermitOrFeeInfo pofInfo;

            if (!PermitAndFeeList.TryGetValue(fee.ID, out pofInfo)) {
                pofInfo = new PermitOrFeeInfo(false);
                PermitAndFeeList.Add(fee.ID, pofInfo);
            }

            if (pofInfo == null) {
                return;
            }

            switch (fee.CalculationType) {
                case PermitFeeCalcType.LaborHours:
                    CalculatePermitOrFeeBasedOnLaborHrs(fee, pofInfo);
                    break;
                case PermitFeeCalcType.PercentOfItems:
                    CalculatePermitOrFeeBasedOnPercentOfItems(fee, pofInfo);
                    break;
                case PermitFeeCalcType.TaggedHours:
                    CalculatePermitOrFeeBasedOnPersonDays(fee, pofInfo);
                    break;
                case PermitFeeCalcType.Percent:
                    CalculatePermitOrFeeBasedOnPercentOfCov(fee, pofInfo);
                    break;
                default:
                    CalculatePermitOrFeeBasedOnFlatAmount(fee, pofInfo);
                    break;
            }
        }

        /// <summary>
        /// The newer calculation splits contractor labor hours by coverage, with hidden coverages
        /// at 0. The older one puts the whole amount on a single coverage and caps it at the fee's
        /// maximum.
        /// </summary>
        private void CalculatePermitOrFeeBasedOnLaborHrs(IPermitFeeDoc fee, PermitOrFeeInfo info) {
            if (!PermitAndFeeList.IsOldStyleCalculation) {
                var covIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
                var covIDsNotBeingReported = GetUnusedCoverageIDs();

                int numCovIDs = covIDs.Count;
                double[] laborUnits = new double[numCovIDs];

                for (int i = 0; i < numCovIDs; i++) {
                    int covID = covIDs[i];
                    // Each coverage's hours are rounded to two places before the per-coverage
                    // values are adjusted to match the rounded overall total.
                    laborUnits[i] = covIDsNotBeingReported.Contains(covID) ? 0 : this.ComponentList.GetContractorLaborHoursByCov(covID).Round(2);
                }

                // Since the components and coverage assigned to the components could
                // be different than the line items, it is not possible to get an
                // accurate total for all coverages if this total is the basis
                // for calculating permits or fees. To prevent different totals,
                // the total will be calculated and depending on the difference between
                // the totals, portions of the total will be added or subtracted 
                // equally from all of the coverages.

                SysMath.AdjustTotalDecisively(laborUnits, ComponentList.ContractorLaborHours.Round(2), 2);

                // can't use GetPermitOrFeeInfo because it calculates rounded result
                double[] extAmts = GetPermitOrFeeExtendedAmounts(laborUnits, fee.Amount, numCovIDs);
                // Per-coverage amounts are hours times the fee rate, rounded to two places.
                SetPermitOrFeeInfo(fee, info, laborUnits, extAmts, covIDs);
            } else {
                // Example: 12.5 hours at a rate of 40 gives 500.00 on the single coverage, lowered
                // to the maximum when a positive maximum is smaller.
                int coverageID = PermitAndFeeList.OldStyleCalculationCovID;
                info.SetBaseAmountByCoverage(coverageID, ComponentList.ContractorLaborHours.Round(2));
                info.SetExtendedAmountByCoverage(coverageID, (info.BaseAmount * fee.Amount).Round(2));
                RestrictPermitOrFeeAmountToMax(info, fee.Max, coverageID);
                AddPermitOrFeeToTotal(info, fee, coverageID);
            }
        }

        /// <summary>
        /// Percentage of the base already recorded per coverage. For example, a base of 2000 at 5
        /// gives (2000 * 5 * 0.01) = 100.00.
        /// </summary>
        private void CalculatePermitOrFeeBasedOnPercentOfItems(IPermitFeeDoc fee, PermitOrFeeInfo info) {
            List<int> covIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);

            int numCovIDs = covIDs.Count;
            double[] extAmts = new double[numCovIDs];

            for (int i = 0; i < numCovIDs; i++) {
                extAmts[i] = (info.GetBaseAmountByCoverage(covIDs[i]) * fee.Amount * 0.01).Round(2);
            }

            SetPermitOrFeeInfo(fee, info, null, extAmts, covIDs);
        }

        /// <summary>
        /// Like the labor-hour version, but the base is person days for the fee's tag; hidden
        /// coverages get 0 in the newer calculation.
        /// </summary>
        private void CalculatePermitOrFeeBasedOnPersonDays(IPermitFeeDoc fee, PermitOrFeeInfo info) {
            if (!PermitAndFeeList.IsOldStyleCalculation) {
                var covIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);

                int numCovIDs = covIDs.Count;
                var covIDsNotBeingReported = GetUnusedCoverageIDs();
                double[] baseAmts = new double[numCovIDs];

                for (int i = 0; i < numCovIDs; i++) {
                    int covID = covIDs[i];
                    baseAmts[i] = covIDsNotBeingReported.Contains(covID) ? 0 : _personDays.GetPersonDaysByCov(fee.TagName, covID);
                }

                // can't use GetPermitOrFeeInfo because it calculates rounded result
                double[] extAmts = GetPermitOrFeeExtendedAmounts(baseAmts, fee.Amount, numCovIDs);
                SetPermitOrFeeInfo(fee, info, baseAmts, extAmts, covIDs);
            } else {
                var coverageID = this.PermitAndFeeList.OldStyleCalculationCovID;
                // The older calculation asks for person days with coverage -1.
                info.SetBaseAmountByCoverage(coverageID, _personDays.GetPersonDaysByCov(fee.TagName, -1));
                info.SetExtendedAmountByCoverage(coverageID, (info.BaseAmount * fee.Amount).Round(2));
                RestrictPermitOrFeeAmountToMax(info, fee.Max, coverageID);
                AddPermitOrFeeToTotal(info, fee, coverageID);
            }
        }

        /// <summary>
        /// The base is the RCV total in Totals for the fee's own coverage, and the fee is a
        /// percentage of it. For example, 10000 at 3 gives 300.00 before the maximum is applied.
        /// </summary>
        private void CalculatePermitOrFeeBasedOnPercentOfCov(IPermitFeeDoc fee, PermitOrFeeInfo info) {
            var coverageID = fee.KnownCoverageID;

            info.SetBaseAmountByCoverage(coverageID, Totals.CalculateSum(new ActBDCalcSumValues
            {
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1) { { coverageID, null } },
                vType = ValueType.RCV,
                epType = ExtPriceType.Total
            }));

            info.SetExtendedAmountByCoverage(coverageID, (info.BaseAmount * fee.Amount * 0.01).Round(2));
            RestrictPermitOrFeeAmountToMax(info, fee.Max, coverageID);
            AddPermitOrFeeToTotal(info, fee, coverageID);
        }

        /// <summary>
        /// A flat fee puts its amount on its own coverage, capped by a positive maximum.
        /// </summary>
        private void CalculatePermitOrFeeBasedOnFlatAmount(IPermitFeeDoc fee, PermitOrFeeInfo info) {
            var coverageID = fee.KnownCoverageID;
            info.SetExtendedAmountByCoverage(coverageID, fee.Amount);
            RestrictPermitOrFeeAmountToMax(info, fee.Max, coverageID);
            AddPermitOrFeeToTotal(info, fee, coverageID);
        }

        /// <summary>
        /// Multiplies each base by the rate and rounds to two places; numCovs must not exceed the
        /// length of baseAmts.
        /// </summary>
        private static double[] GetPermitOrFeeExtendedAmounts(double[] baseAmts, double rate, int numCovs) {
            var extAmts = new double[numCovs];
            for (var i = 0; i < numCovs; i++) {
                extAmts[i] = (baseAmts[i] * rate).Round(2);
            }

            return extAmts;
        }

        /// <summary>
        /// Nothing is recorded when the rounded amounts add up to zero. Otherwise the amounts are
        /// scaled down to a positive maximum, then stored per coverage and turned into fee lines.
        /// </summary>
        private void SetPermitOrFeeInfo(
                IBaseFeeDoc fee, PermitOrFeeInfo info,
                double[] baseAmts, double[] extAmts, List<int> allCovs) {

            var totalExtAmt = extAmts.DoubleArraySum();
            if (totalExtAmt.IsZero()) {
                return;
            }

            // Example: amounts of 300 and 100 against a maximum of 200 are scaled in proportion to
            // 150 and 50.
            RestrictPermitOrFeeAmountsToMax(extAmts, fee.Max, totalExtAmt);

            var numCovs = allCovs.Count;
            for (var i = 0; i < numCovs; i++) {
                var coverageID = allCovs[i];

                // Bases are stored only when the caller supplied them.
                if (baseAmts != null) {
                    info.SetBaseAmountByCoverage(coverageID, baseAmts[i]);
                }
                info.SetExtendedAmountByCoverage(coverageID, extAmts[i]);
                AddPermitOrFeeToTotal(info, fee, coverageID);
            }
        }

        /// <summary>
        /// A zero or negative maximum means no cap.
        /// </summary>
        private static void RestrictPermitOrFeeAmountToMax(PermitOrFeeInfo info, double max, int covID) {
            if (!max.IsZeroOrNegative() && SysMath.CompareDoubles(info.GetExtendedAmountByCoverage(covID), max) > 0) {
                info.SetExtendedAmountByCoverage(covID, max);
            }
        }

        private static void RestrictPermitOrFeeAmountsToMax(double[] extAmts, double max, double totalExtAmount) {
            if (!max.IsZeroOrNegative() && SysMath.CompareDoubles(totalExtAmount, max) > 0) {
                extAmts.ProportionallyAdjustTotal(max, 2, true);
            }
        }

        /// <summary>
        /// Builds a permit line for one coverage and adds its breakdown to PermitsAndFees, to
        /// PriceListFees when it is a price-list fee, to the entry's own breakdown and to the
        /// policy limit data. A zero amount adds nothing.
        /// </summary>
        private void AddPermitOrFeeToTotal(PermitOrFeeInfo info, IBaseFeeDoc permitFeeDoc, int covID) {
            var extAmt = info.GetExtendedAmountByCoverage(covID);
            if (extAmt.IsZero()) {
                return;
            }

            ICoverageDoc coverageDoc;
            EstData.Estimate.Get(covID, out coverageDoc);

            int factor;
            // The factored flag is stored per coverage on the entry before the line is built.
            var factored = PermitOrFeeIsFactored(coverageDoc, info.IsPriceListFee, out factor);
            info.SetIsFactored(covID, factored);

            ITransferContainerWithItem trContainer = Settings.CreateNewTransferContainer();
            ITransferItemDoc trItem = trContainer.Item;
            trItem.MakePermitItem(extAmt, permitFeeDoc.TaxAsType, covID, permitFeeDoc.ApplyAddons, factored, factor);
            ActivityBreakdown actBD = new ActivityBreakdown();
            actBD.FillFromTransferItem(_settings, trContainer);
            PermitsAndFees.Add(actBD);
            if (info.IsPriceListFee) {
                PriceListFees.Add(actBD);
            }
            info.ExtendedAmountBD.Add(actBD);
            PolicyLimitExcessInfo.AddPermitOrFeesItem(trItem, actBD, info.IsPriceListFee);
        }

        /// <summary>
        /// Under the newer rule, price-list fees are never factored (factor 1), and other fees
        /// follow the coverage's own permit/fee factor setting. Under the older rule, ApplyFactor
        /// decides and an unfactored fee reports factor 100.
        /// </summary>
        private bool PermitOrFeeIsFactored(ICoverageDoc coverage, bool isPriceListFee, out int factor) {
            if (UseNewWayToDetermineFactoredPermitOrFee) {
                if (isPriceListFee) {
                    factor = 1;
                    return false;
                }
                return coverage.DoesFactorApplyToPermitsAndFees(out factor);
            } 

            if (coverage.ApplyFactor) {
                factor = coverage.Factor;
                return true;
            }

            factor = 100;
            return false;
        }

        /// <summary>
        /// Price-list fee entries are looked up and created under fee.ID + 1000, with the
        /// price-list flag set.
        /// </summary>
        private void AddPLFeeToTotal(IPLFeeDoc fee) {
            PermitOrFeeInfo info;

            if (!PermitAndFeeList.TryGetValue(fee.ID + 1000, out info)) {
                info = new PermitOrFeeInfo(true);
                PermitAndFeeList.Add(fee.ID + 1000, info);
            }

            if (info == null) {
                return;
            }

            // Calculation types not listed here add nothing.
            switch (fee.CalculationType) {
                case PLFeeCalcType.CommissionPercent:
                case PLFeeCalcType.OverheadPercent:
                    CalculatePLFeeBasedOnPercent(fee, info);
                    break;
                case PLFeeCalcType.DepositAmountFlat:
                case PLFeeCalcType.LaborHoursFlat:
                case PLFeeCalcType.LaborHoursFlexible:
                case PLFeeCalcType.NoOfItemsFlat:
                    CalculatePLFeeBasedOnQty(fee, info);
                    break;
                case PLFeeCalcType.ConsumablesMaterialsFlat:
                case PLFeeCalcType.ConsumablesLaborAndMaterialsFlat:
                    CalculateConsumptionFee(fee, info);
                    break;
            }
        }

        /// <summary>
        /// Each coverage's recorded base is passed with the fee percentage to
        /// Calculate.RoundExtAmountsWithPercent.
        /// </summary>
        private void CalculatePLFeeBasedOnPercent(IPLFeeDoc fee, PermitOrFeeInfo info) {
            List<int> covIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);

            int numCovIDs = covIDs.Count;
            double[] extAmts = new double[numCovIDs];

            for (int i = 0; i < numCovIDs; i++) {
                extAmts[i] = Calculate.RoundExtAmountsWithPercent(info.GetBaseAmountByCoverage(covIDs[i]), fee.Amount);
            }
            SetPermitOrFeeInfo(fee, info, null, extAmts, covIDs);
        }

        /// <summary>
        /// Flexible labor-hour and item-count fees factor each coverage's quantity, round it when a
        /// rounding rule is set, and extend it by the amount. Other quantity types extend the raw
        /// quantity.
        /// </summary>
        private void CalculatePLFeeBasedOnQty(IPLFeeDoc fee, PermitOrFeeInfo info) {
            List<int> covIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);

            int numCovIDs = covIDs.Count;
            double[] extAmts = new double[numCovIDs];

            for (int i = 0; i < numCovIDs; i++) {
                if (fee.CalculationType == PLFeeCalcType.LaborHoursFlexible ||
                    fee.CalculationType == PLFeeCalcType.NoOfItemsFlat) {
                    var qty = Calculate.CalculateFactoredQty(info.GetQtyByCoverage(covIDs[i]), fee.QtyFactor);
                    if (fee.QtyRounding.HasValue) {
                        qty = Calculate.RoundFactoredQty(qty, fee.QtyRounding.Value);
                    }
                    extAmts[i] = Calculate.RoundExtAmounts(qty, fee.Amount, true);
                } else {
                    extAmts[i] = Calculate.RoundExtAmounts(info.GetQtyByCoverage(covIDs[i]), fee.Amount, false);
                }
            }
            // The extended amounts are passed as the base amounts too, so each coverage's base
            // ends up equal to its amount.
            SetPermitOrFeeInfo(fee, info, extAmts, extAmts, covIDs);
        }

        private void CalculateConsumptionFee(IPLFeeDoc fee, PermitOrFeeInfo info) {
        }

        /// <summary>
        /// Report totals are emptied and refilled from the current Totals.
        /// </summary>
        public void AccumulateReportTotals() {
            this.ReportTots.Empty(this.Totals);
            this.ReportTots.Accumulate();
        }

        /// <summary>
        /// addonNum is either a category string, which is resolved to an add-on index and can fail,
        /// or an integer index cast directly.
        /// </summary>
        private static bool GetAddonsIndex(ExtendedPriceData extPrice, ActBDCalcSumValues cValues, out int idx) {
            if (cValues.addonNum is string) {
                if (!extPrice.GetAddonNumFromCategory(cValues.addonNum.ToString(), out idx)) {
                    return false;
                }
            } else {
                idx = (int)cValues.addonNum;
            }

            return true;
        }

        /// <summary>
        /// A null add-on number returns the total over all add-ons; an add-on that cannot be found
        /// gives 0.
        /// </summary>
        private static double GetAddonsBase1(ExtendedPriceData extPrice, ActBDCalcSumValues cValues) {
            if (cValues.addonNum == null) {
                return extPrice.GetAddonsBase1Total();
            }
            int addonNum;
            double val;
            if (GetAddonsIndex(extPrice, cValues, out addonNum) &&
                extPrice.GetNthAddonBase1(addonNum, out val)) {
                return val;
            }

            return 0;
        }

        private static double GetAddons1(ExtendedPriceData extPrice, ActBDCalcSumValues cValues) {
            if (cValues.addonNum == null) {
                return extPrice.GetAddons1Total();
            }
            int addonNum;
            double val;
            if (GetAddonsIndex(extPrice, cValues, out addonNum) &&
                extPrice.GetNthAddon1(addonNum, out val)) {
                return val;
            }

            return 0;
        }

        private static double GetAddonsBase2(ExtendedPriceData extPrice, ActBDCalcSumValues cValues) {
            if (cValues.addonNum == null) {
                return extPrice.GetAddonsBase2Total();
            }
            int addonNum;
            double val;
            if (GetAddonsIndex(extPrice, cValues, out addonNum) &&
                extPrice.GetNthAddonBase2(addonNum, out val)) {
                return val;
            }

            return 0;
        }

        private static double GetAddons2(ExtendedPriceData extPrice, ActBDCalcSumValues cValues) {
            if (cValues.addonNum == null) {
                return extPrice.GetAddons2Total();
            }
            int addonNum;
            double val;
            if (GetAddonsIndex(extPrice, cValues, out addonNum) &&
                extPrice.GetNthAddon2(addonNum, out val)) {
                return val;
            }

            return 0;
        }

        // These are all public as a convenience to use by projamounts objects need a way
        // to access an extendedpriceobject

        public static double GetExtPricePiece(ExtendedPriceData extPrice, ActBDCalcSumValues cValues) {
            // Maps the requested price part to a field or sum of ExtendedPriceData. Overhead,
            // margin and markup share the first add-on slot, and profit uses the second. Any type
            // not listed gives 0.
            switch (cValues.epType) {
                case ExtPriceType.FactoredSubtotal:
                    return extPrice.FactoredBasePrice;
                case ExtPriceType.Subtotal:
                    return extPrice.BasePrice;
                case ExtPriceType.Labor:
                    return extPrice.Labor;
                case ExtPriceType.LabBase:
                    return extPrice.LabBase;
                case ExtPriceType.LabMarkup:
                    return extPrice.LabMarkup;
                case ExtPriceType.LabBurden:
                    return extPrice.LabBurden;
                case ExtPriceType.LabNoBurden:
                    // LabNoBurden is base plus markup, and LabNoOverhead is base plus burden.
                    return extPrice.LabBase + extPrice.LabMarkup;
                case ExtPriceType.LabNoOverhead:
                    return extPrice.LabBase + extPrice.LabBurden;
                case ExtPriceType.LabWithSoftCosts:
                    return extPrice.Labor + extPrice.SoftCosts;
                case ExtPriceType.Material:
                    return extPrice.Material;
                case ExtPriceType.MatContSupply:
                    return extPrice.MatCS;
                case ExtPriceType.MatNonContSupply:
                    return extPrice.MatNCS;
                case ExtPriceType.Equipment:
                    return extPrice.Equipment;
                case ExtPriceType.SoftCosts:
                    return extPrice.SoftCosts;
                case ExtPriceType.MarketConditions:
                    return extPrice.MarketConditions;
                case ExtPriceType.HomeownerAdjustments:
                    return extPrice.HomeownerAdjustment;
                case ExtPriceType.HardCosts:
                    // HardCosts is the subtotal minus soft costs.
                    return extPrice.BasePrice - extPrice.SoftCosts;
                case ExtPriceType.OverheadBase:
                case ExtPriceType.MarginBase:
                case ExtPriceType.MarkupBase:
                    return GetAddonsBase1(extPrice, cValues);
                case ExtPriceType.Overhead:
                case ExtPriceType.Margin:
                case ExtPriceType.Markup:
                    return GetAddons1(extPrice, cValues);
                case ExtPriceType.FactoredOverhead:
                    return extPrice.GetFactoredAddons1Total();
                case ExtPriceType.ProfitBase:
                    return GetAddonsBase2(extPrice, cValues);
                case ExtPriceType.Profit:
                    return GetAddons2(extPrice, cValues);
                case ExtPriceType.FactoredProfit:
                    return extPrice.GetFactoredAddons2Total();
                case ExtPriceType.Addons:
                    return GetAddons1(extPrice, cValues) + GetAddons2(extPrice, cValues);
                case ExtPriceType.SubTotalWithAddons:
                    return extPrice.BasePrice + GetAddons1(extPrice, cValues) + GetAddons2(extPrice, cValues);
                case ExtPriceType.Taxes:
                    return GetExtPriceTaxPiece(extPrice, cValues);
                case ExtPriceType.TaxTotal:
                    return extPrice.GetTax();
                case ExtPriceType.FactoredTotal:
                    return extPrice.FactoredTotalPrice;
                case ExtPriceType.Total:
                    return extPrice.TotalPrice;
                case ExtPriceType.MaterialWithTax:
                    return extPrice.MaterialWithTax;
                case ExtPriceType.SubtotalWithTax:
                    return extPrice.BasePrice + extPrice.GetTax(ExtendedPriceData.TaxType.TaxTotal);
                case ExtPriceType.SubtotalWithAddonsOnTaxTypeTax:
                    // Without explicit tax numbers this returns the bare subtotal.
                    return cValues.TaxNumbers == null ? extPrice.BasePrice
                           : extPrice.BasePrice +
                             extPrice.GetTax(cValues.TaxNumbers, ExtendedPriceData.TaxType.TaxBeforeAddons);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// A single taxNum is used when no TaxNumbers list is given; the tax type then picks
        /// between a tax base and a tax amount for one stage.
        /// </summary>
        public static double GetExtPriceTaxPiece(ExtendedPriceData extPrice, ActBDCalcSumValues cValues) {
            List<int> taxNumbers;
            if (cValues.TaxNumbers == null) {
                taxNumbers = new List<int>();
                taxNumbers.Add(cValues.taxNum);
            } else {
                taxNumbers = cValues.TaxNumbers.ToList();
            }
            switch (cValues.eptType) {
                case ExtPriceTaxType.SubtotalBase:
                    return extPrice.GetTaxBase(taxNumbers, ExtendedPriceData.TaxType.TaxBeforeAddons);
                case ExtPriceTaxType.Subtotal:
                    return extPrice.GetTax(taxNumbers, ExtendedPriceData.TaxType.TaxBeforeAddons);
                case ExtPriceTaxType.AddonsBase:
                    return extPrice.GetTaxBase(taxNumbers, ExtendedPriceData.TaxType.TaxOnAddons);
                case ExtPriceTaxType.Addons:
                    return extPrice.GetTax(taxNumbers, ExtendedPriceData.TaxType.TaxOnAddons);
                case ExtPriceTaxType.TotalBase:
                    return extPrice.GetTaxBase(taxNumbers, ExtendedPriceData.TaxType.TaxTotal);
                case ExtPriceTaxType.Total:
                    return extPrice.GetTax(taxNumbers, ExtendedPriceData.TaxType.TaxTotal);
                case ExtPriceTaxType.FactoredTotal:
                    return extPrice.GetFactoredTax(taxNumbers);
                case ExtPriceTaxType.ContSupply:
                    return extPrice.GetTax(taxNumbers, ExtendedPriceData.TaxType.TaxBeforeAddonsMatCS);
                case ExtPriceTaxType.NonContSupply:
                    return extPrice.GetTax(taxNumbers, ExtendedPriceData.TaxType.TaxBeforeAddonsMatNCS);
                case ExtPriceTaxType.ContSupplyBase:
                    return extPrice.GetTaxBase(taxNumbers, ExtendedPriceData.TaxType.TaxBeforeAddonsMatCS);
                case ExtPriceTaxType.NonContSupplyBase:
                    return extPrice.GetTaxBase(taxNumbers, ExtendedPriceData.TaxType.TaxBeforeAddonsMatNCS);
                case ExtPriceTaxType.Material:
                    return extPrice.GetTax(taxNumbers, ExtendedPriceData.TaxType.TaxMaterialTotal);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Full reset: also clears the reduction lists and the flags that span both passes.
        /// </summary>
        private void Reset() {
            ResetExceptReductions();
            _bscReductions = null;
            _deductibleReductions = null;
            _limitReductions = null;
            _uniqueStructuralItems = new SysSortedList<string>();
            _filterHasExcludedItems = false;
            _itemHasEscapedFilter = false;
            LossRecapHasBeenUpdated = false;
        }

        /// <summary>
        /// Replaces every accumulator with a new empty object. The three reduction lists are kept
        /// because the filtered pass reads them.
        /// </summary>
        private void ResetExceptReductions() {
            this.GroupList = new GroupList();
            this.CategoryList = new CategoryList();
            this.MILCategoryList = new CategoryList();
            this.PhaseList = new PhaseList();
            this.SummaryItemList = new SummaryItemList();
            this.ComponentList = new ComponentList();
            this.FakeCreditBscList = new Dictionary<int, ComponentInfo>();
            this.PermitAndFeeList = new PermitAndFeeList(EstData.Estimate);
            this._personDays = new PersonDays();

            this.Totals = new ActivityBreakdown();
            this.BSC = new ActivityBreakdown();
            this.BSCList = new BSCActBDList();
            this.PermitsAndFees = new ActivityBreakdown();
            this.PriceListFees = new ActivityBreakdown();
            // ReportTots is bound to the new Totals instance, so it must be created after Totals.
            this.ReportTots = new ReportTotals(this, this.Totals);

            this.ItemDistributedAmounts = new ItemDistributedAmounts(this.EstData);
            this.ItemAgeGroups = new ItemAgeGroupCollection();
            this.ReplacedItemGroupings = new GroupingReplacedItemSummaryCollection();
            this.GroupingCoverageSublimitItemGroups = new GroupingCoverageSublimitItemCollection();

            this.NonComponentRetailLabor = new NonPwiAndPwiAmts();
            this.NonComponentHomeownerLabor = new NonPwiAndPwiAmts();
            this.NonComponentMaterial = new NonPwiAndPwiAmts();
            this.NonComponentEquipment = new NonPwiAndPwiAmts();

            this.CorrosionMitigationCleaningItemTotal = 0.0;

            this.TotalLineItems = 0;

            _policyLimitExcess = null;

            this.SublimitUsedByItem = false;

            // The multi-upgrade records and the below-original set are cleared here, so only the
            // last pass's upgrade results are reported.
            this.OrigItemReplacedByMultUpgrdItems = new Dictionary<int, SingleOrigToMultUpgradeInfo>();
            _upgradeItemsLessThanOrigItem = new HashSet<int>();

            this.CoverageItemsWithAge = new BreakdownByIdDoubleVal();

            this.AnyMiscItems = false;
        }

        /// <summary>
        /// For each line item ID that loads, collects its line number and appends a tab-indented
        /// line with number, category, selector, activity and amount. The amount comes from one
        /// breakdown that keeps filling across the loop.
        /// </summary>
        private IReadOnlySet<int> AddLinesToMsg(IReadOnlySet<int> itemIDs, ActBDCalcSumValues cValues,
            ref StringBuilder msg) {
            ActivityBreakdown sAmt = new ActivityBreakdown();
            List<int> invalidOrRemovedLineNumbers = new List<int>();
            foreach (int itemID in itemIDs) {
                ITransferContainerWithItem trContainer = EstData.CreateNewTransferContainerWithItem();
                ITransferItemDoc trItem = trContainer.Item;
                if (trItem.GetFromLinObj(trContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate,
                                         itemID) == ItemReturnCode.OK) {
                    invalidOrRemovedLineNumbers.Add(trItem.LineNumber);
                    sAmt.FillFromTransferItem(this.Settings, trContainer);
                    ITranslator translator = EstData.GetGeneralDataProvider().GetTranslator();
                    object[] p =
                    {
                        trItem.LineNumber, translator.CatCodeToDisplay(trItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased),
                        translator.SelCodeToDisplay(trItem.Cat, trItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased),
                        translator.ActCodeToDisplay(trItem.Act),
                        sAmt.CalculateSum(cValues).Round(2)
                    };
                    // Formats the amount as currency under the current culture.
                    msg.AppendLine(
                        string.Format(
                            "\t{0}.  {1} {2} ({3}) {4:C}", p));
                }
            }
            return new ReadOnlySet<int>(invalidOrRemovedLineNumbers);
        }

        /// <summary>
        /// Changes the transfer item before its breakdown is built. When all depreciation is
        /// excluded, it becomes non-recoverable and zero. Otherwise recoverable depreciation can be
        /// zeroed, or made non-recoverable.
        /// </summary>
        public void AdjustBasedOnAccumSettings(ITransferItemDoc trItem) {
            if (trItem != null) {
                if (_settings.ExcludeDepreciation) {
                    trItem.DeprecType = DeprecType.NonRecoverable;
                    trItem.Deprec = 0;
                } else if (trItem.Recoverable == true) {
                    if (_settings.ExcludeRecDeprec) {
                        trItem.DeprecType = DeprecType.NonRecoverable;
                        trItem.Deprec = 0;
                    }
                    // && binds before ||, so the Calculate28Su11Way path also requires the
                    // coverage to apply to ACV.
                    if (this._settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero ||
                          _settings.Calculate28Su11Way && IsApplyToAcv(trItem.KnownCoverageID)) {
                        trItem.Recoverable = false;
                    }
                }
                // Under the treat-as-non-PWI setting, paid-if-incurred items lose that flag
                // whether or not they had depreciation.
                if (this._settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero && trItem.PaidIfIncurred == true) {
                    trItem.PaidIfIncurred = false;

                }
            }
        }

        /// <summary>
        /// Unknown coverage IDs return false.
        /// </summary>
        public bool IsApplyToAcv(int covID) {
            bool result;
            if (_applyToAcv == null) {
                _applyToAcv = new Dictionary<int, bool>();
                var covs = EstData.Estimate.Adm.CoverageLossInfo.Coverages;
                foreach (ICoverageDoc cov in covs.Items) {
                    _applyToAcv.Add(cov.ID, covs.GetApplyTo(cov) == CovApplyTo.ACV);
                }
            }
            _applyToAcv.TryGetValue(covID, out result);
            return result;
        }

        /// <summary>
        /// Builds one message per upgrade item whose net amount was blanked, listing the original
        /// and upgrade lines. Returns false with null outputs when no such item exists. The
        /// returned ID set is a copy of all recorded IDs.
        /// </summary>
        public bool UpgradeItemsLessThanOriginalItemsExist(out StringBuilder info, out ISet<int> returnUpgradeIdRefList) {
            var ids = new HashSet<int>(_upgradeItemsLessThanOrigItem);
            if (ids.Count == 0) {
                info = null;
                returnUpgradeIdRefList = null;
                return false;
            }

            returnUpgradeIdRefList = new HashSet<int>(ids);

            int numSingltn = 0;
            info = new StringBuilder();
            for (int i = 0; i < ids.Count; i++) {

                int itemID = ids.ElementAt(i);
                ITransferContainerWithItem trContainer = EstData.CreateNewTransferContainerWithItem();
                ITransferItemDoc trItem = trContainer.Item;
                if (trItem.GetFromLinObj(trContainer.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate,
                                         itemID) == ItemReturnCode.OK) {
                    IReadOnlySet<int> linIdsOrigItm = new ReadOnlySet<int>(new[] { itemID });
                    IReadOnlySet<int> replaces = trItem.Replaces;

                    // Special case where the origItem has multiple upgrd items
                    IReadOnlySet<int> linIdsMultipleUpgItm;
                    ItemReplacedByType typeList;
                    // For a multi-upgrade group, the listed originals are the sibling upgrade
                    // lines, and the other siblings are removed from the working copy ids.
                    if (replaces.Count == 1 && EstData.GetReplacedBy(replaces.FirstOrDefault(), out linIdsMultipleUpgItm, out typeList)
                        && linIdsMultipleUpgItm != null && linIdsMultipleUpgItm.Count > 1) {

                        linIdsOrigItm = linIdsMultipleUpgItm;
                        // remove all the line item ids that are part
                        // of the upgrade to other item IDs in the id list
                        foreach (int id in linIdsOrigItm) {
                            if (id != itemID) {
                                ids.Remove(id);
                            }
                        }
                    }

                    // A blank line separates messages after the first.
                    if (numSingltn > 0) {
                        info.AppendLine();
                    }

                    // The heading is inserted at this position once the line lists are known.
                    var msgBeforeCount = info.Length;

                    info.AppendLine();
                    var cValues = new ActBDCalcSumValues { vType = ValueType.RCV, epType = ExtPriceType.Total, eptType = ExtPriceTaxType.Total };
                    int itemRefGrpID = trItem.RefGrpID;
                    var invalidOrRemovedLinesOrigItems = AddLinesToMsg(linIdsOrigItm, cValues, ref info);
                    var invalidOrRemovedLinesUpgrdItems = AddLinesToMsg(new ReadOnlySet<int>(replaces), cValues, ref info);

                    var oneOrigSingltn = invalidOrRemovedLinesOrigItems.Count == 1;
                    var oneUpgrdSingltn = invalidOrRemovedLinesUpgrdItems.Count == 1;

                    var subroomDesc = LaborMinimumVirtualizor.GetSubroom0Desc(itemRefGrpID);

                    object[] p = {
                        ++numSingltn,
                        invalidOrRemovedLinesOrigItems, invalidOrRemovedLinesUpgrdItems,
                        EstData.GetGeneralDataProvider().GetTranslator().GrpDescToDisplay(subroomDesc)
                    };

                    // Chooses the resource string by whether each side loaded exactly one line;
                    // any case where the original side did not load exactly one uses the
                    // MULT_SINGLE form.
                    if (oneOrigSingltn && oneUpgrdSingltn) {
                        info.Insert(msgBeforeCount,
                            RS.UPGRADE_LT_ORIG_SINGLE_SINGLE(p[0], p[1], p[2], p[3]));
                    } else if (oneOrigSingltn) {
                        info.Insert(msgBeforeCount,
                            RS.UPGRADE_LT_ORIG_SINGLE_MULT(p[0], p[1], p[2], p[3]));
                    } else {
                        info.Insert(msgBeforeCount,
                            RS.UPGRADE_LT_ORIG_MULT_SINGLE(p[0], p[1], p[2], p[3]));
                    }
                }
            }
            return info.Length > 0;
        }

        /// <summary>
        /// Returns the labor minimum group's room totals, or null when that group was not
        /// accumulated.
        /// </summary>
        public ActivityBreakdown GetLaborMinimums() {
            GroupInfo gInfo;
            return !this.GroupList.TryGetValue(LaborMinimumVirtualizor.LaborMinimumGroupId, out gInfo) ?
                    null : gInfo.RoomTotals.RoomTotals;
        }

        /// <summary>
        /// Update the claim's loss recap data based on the project amounts accumulation results
        /// </summary>
        public void UpdateLossRecap(bool resetReportTotals = true) {
            // With automatic update, each coverage's recap is rebuilt from the report totals,
            // keeping only its valuation figures. Without it, the current recap figures are first
            // fed into the report totals as manual adjustments, and only the remaining fields are
            // recomputed.
            ICoveragesDoc covs = EstData.Estimate.Adm.CoverageLossInfo.Coverages;
            bool autoUpdateLossRecap = EstData.Estimate.ClaimInfo.AutoUpdateLossRecap;

            if (!autoUpdateLossRecap) {
                SetManualAdjustments();
            }

            foreach (ICoverageDoc cov in covs.Items) {
                ILossDataDoc recapData = cov.LossRecapData;

                // ValRCV and ValACV are saved before RemoveLossRecapData and written back to the
                // new recap.
                if (autoUpdateLossRecap) {
                    var valRCV = recapData.ValRCV;
                    var valACV = recapData.ValACV;
                    cov.RemoveLossRecapData();
                    recapData = cov.LossRecapData;
                    recapData.ValRCV = valRCV;
                    recapData.ValACV = valACV;
                }

                ReportTotals tots = ReportTots;
                int covID = cov.ID;

                if (autoUpdateLossRecap) {
                    // These four fields are recomputed only under automatic update; otherwise they
                    // keep what was entered.
                    recapData.SetRounded_RCL(tots.GetRCVWithPFAndAddonsNoPwiByCov(covID));
                    recapData.SetRounded_BettermentDepr(tots.GetNonRecoverableDeprecWithAddonsByCov(covID) +
                                              tots.GetRecoverableDeprecWithAddonsByCov(covID));
                    recapData.SetRounded_NonRecDeprec(tots.GetNonRecoverableDeprecWithAddonsByCov(covID));
                    recapData.SetRounded_DeductApplied(tots.GetDeductACVAdjustedByCov(covID));
                }

                recapData.SetRounded_ACVLoss(tots.GetACVWithPFAndAddonsNoPwiByCov(covID));
                recapData.SetRounded_DirectReplacement(tots.GetRCVReplServByCov(covID));
                recapData.SetRounded_PriorPayments(tots.GetAdvancePaymentsByCov(covID));

                recapData.Coinsurance = tots.GetCoinsuranceACVByCov(covID);

                // Coverages applying to ACV take the ACV over-limit amount; others take the full
                // replacement cost over-limit amount.
                recapData.SetRounded_OverLimits(covs.GetApplyTo(cov) == CovApplyTo.ACV
                        ? tots.GetAmountOverLimitsACVByCov(covID)
                        : tots.GetAmountOverLimitsFullRCByCov(covID));

                recapData.SetRounded_Salvage(tots.GetSalvageInsuredByCov(covID));
                recapData.SetRounded_ACVClaim(tots.GetNetClaimACVByCov(covID));
                recapData.SetRounded_RCVClaim(tots.GetNetClaimWithRecoverableByCov(covID));
                // Potential supplement is computed from the rounded ACV and RCV claim values just
                // stored.
                recapData.SetRounded_PotentialSupp((Calculate.PotentialSuppClaim(recapData.GetRounded_ACVClaim(), recapData.GetRounded_RCVClaim())));
            }

            // Under manual update, the adjustments are cleared again and the report totals
            // rebuilt, unless the caller asks to keep them.
            if (resetReportTotals && !autoUpdateLossRecap) {
                ReportTots.ManualAdjustments.ResetAll();
                AccumulateReportTotals();
            }

            LossRecapHasBeenUpdated = true;
        }

        /// <summary>
        /// Copies each coverage's recap figures into the report totals' manual adjustments, then
        /// rebuilds report totals when there is at least one coverage. Does nothing under automatic
        /// update.
        /// </summary>
        public void SetManualAdjustments() {
            if (EstData.Estimate.ClaimInfo.AutoUpdateLossRecap) {
                return;
            }

            ReportTotalManualAdjustments manAdj = ReportTots.ManualAdjustments;

            ICoveragesDoc covs = EstData.Estimate.Adm.CoverageLossInfo.Coverages;
            foreach (ICoverageDoc cov in covs.Items) {
                int covID = cov.ID;

                manAdj.SetRCVWithPFAndAddonsNoPwi(covID, cov.LossRecapData.GetRounded_RCL());
                manAdj.SetNonRecDeprecWithAddons(covID, cov.LossRecapData.GetRounded_NonRecDeprec());
                manAdj.SetRecDeprecWithAddons(covID, cov.LossRecapData.GetRecoverableDepreciation());
                manAdj.SetDeductAdjusted(covID, cov.LossRecapData.GetRounded_DeductApplied());
                manAdj.ReportTotalWillSetAmtOverLimits = true;
            }

            if (covs.Items != null && covs.Items.Any()) {
                AccumulateReportTotals();
            }
        }
    }
}
