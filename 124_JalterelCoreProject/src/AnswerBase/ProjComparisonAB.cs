/*
 * Answers report queries that compare two estimates, called estimate 1 and estimate 2 throughout.
 * A constructor builds one ProjAB per estimate and fills a single EstimateComparisonResults. It
 * does so either by running EstimateComparison.Compare, or by loading stored grouping results from
 * estimate 2's QrData and updating them with freshly accumulated amounts. GetValue and
 * GetNextValue walk the query's ABPair chain one pair at a time and answer from those results:
 * totals, rooms, subrooms, missing walls, items, BSCs, categories, summary items, sales taxes and
 * addons. Detail requests for one side are rewritten as ProjAB filters for that estimate.
 * Enumerations keep their position in the shared _abEnum state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Comparison;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Report;
using RC = Jalterel.Core.ResourceStrings.Report.RC;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Project.AnswerBase
{
    /// <summary>
    /// Every query first passes TopLevelFilterCheck, and then the first pair's AnswerID picks a
    /// comparison area. Each deeper helper consumes one more pair through Next. Helpers return
    /// NotHandled when the remaining chain or QuestionID does not fit the branch. They return
    /// NotFound when an index or referenced record is missing, and OK only after storing the value
    /// in _answer. A maintainer adding a question must keep to these three outcomes, because
    /// callers tell an unsupported question apart from an absent record by them.
    /// </summary>
    public class ProjComparisonAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// ProjAB for estimate 1; it answers EST1 detail requests, supplies estimate 1's ReportTots
        /// for deductibles, and reports the translator culture.
        /// </summary>
        private ProjAB _projAb1;
        /// <summary>
        /// ProjAB for estimate 2; it answers EST2 detail requests and every top-level query this
        /// class does not route itself, and its EstData stands for the whole comparison.
        /// </summary>
        private ProjAB _projAb2;
        /// <summary>
        /// Holds every comparison figure this class reads. The first constructor assigns it once.
        /// The QrAccumEstData constructor creates it and then updates it in place through
        /// UpdateComparisonResults, and after construction it is only read.
        /// </summary>
        private readonly EstimateComparisonResults _compResults;
        /// <summary>
        /// Image caches, each filled on first read by the matching Image property below and reused
        /// afterwards, so each resource is loaded at most once per instance.
        /// </summary>
        private byte[] _imgModified;
        private byte[] _imgDeleted;
        private byte[] _imgAdded;
        /// <summary>
        /// SetupProjABs passes this into each new ProjAB, so the first constructor stores it before
        /// calling that method.
        /// </summary>
        private readonly ICurrentCultureInfo _currentCultureInfo;
        /// <summary>
        /// Passed into each ProjAB alongside the culture service. Like that field, it must be set
        /// before SetupProjABs runs.
        /// </summary>
        private IFormsDataFactory _formsDataFactory;
        /// <summary>
        /// Both ProjABs get the same ignore flags, so their accumulated amounts leave out the same
        /// kinds of totals and stay comparable item for item.
        /// </summary>
        private const ProjAmountsIgnore _ignoreFlags =
            ProjAmountsIgnore.IgnoreComponentQuantities | ProjAmountsIgnore.IgnoreNonComponentTotals | ProjAmountsIgnore.IgnorePhaseTotals |
            ProjAmountsIgnore.IgnoreMILCategoryTotals | ProjAmountsIgnore.IgnoreCatTimeAndMaterial;
        /// <summary>
        /// Base comparison options shared by both constructors. The field is readonly, but the
        /// first constructor may still OR in Modification because constructors can assign readonly
        /// fields. The second constructor builds a local flag set from it instead.
        /// </summary>
        private readonly EstimateComparisonFlags _comparisonFlags =
            EstimateComparisonFlags.ItemIDMatchIsAlwaysPositive | EstimateComparisonFlags.GatherSubroomComparisonInfo | EstimateComparisonFlags.GatherIndividualBscComparisonInfo |
            EstimateComparisonFlags.GatherTaxComparisonInfo | EstimateComparisonFlags.GatherCategoryComparisonInfo | EstimateComparisonFlags.GatherAdditionalChargesInfo;

        /// <summary>
        /// Compares two estimates directly. It builds both ProjABs, then decides whether the pair
        /// counts as a modification, then loads the category filter, and only then runs
        /// EstimateComparison.Compare with the final flag set. A null catCodeFilterList leaves the
        /// category filter empty.
        /// </summary>
        public ProjComparisonAB(ICurrentCultureInfo currentCultureInfo, EstDataBase estData1, EstDataBase estData2, IFormsDataFactory formsDataFactory, string[] catCodeFilterList = null)
        {
            // Both injected services are stored before SetupProjABs runs, because that method
            // reads these fields when it creates each ProjAB.
            _currentCultureInfo = currentCultureInfo;
            _formsDataFactory = formsDataFactory;
            SetupProjABs(estData1, estData2);

            // Modification is added only when both estimates carry the same ProjCode and neither
            // had its scope copied from another project. For example, equal codes with estimate 2
            // marked ScopeCopiedFromAnotherProject leave the flag off.
            if (estData1.Estimate.Info.ProjCode == estData2.Estimate.Info.ProjCode && !estData1.Estimate.Info.ScopeCopiedFromAnotherProject && !estData2.Estimate.Info.ScopeCopiedFromAnotherProject)
                _comparisonFlags |= EstimateComparisonFlags.Modification;

            // The category filter belongs to CategoryComparison itself, not to this instance, so
            // it is reset and reloaded here ahead of Compare. Creating another instance later
            // replaces whatever this one loaded.
            AddCatCodesToFilter(catCodeFilterList);

            String errorString;
            _compResults = EstimateComparison.Compare(estData1, estData2, _comparisonFlags, out errorString);
        }

        /// <summary>
        /// Builds the comparison from a QrAccumEstData pair, with OriginalEstData as estimate 1 and
        /// CurrentEstData as estimate 2. Stored grouping results are reused instead of running a
        /// full Compare.
        /// </summary>
        public ProjComparisonAB(QrAccumEstData qrEstData)
        {
            SetupProjABs(qrEstData.OriginalEstData, qrEstData.CurrentEstData);
            // Accumulation has to come before UpdateComparisonResults, which is given both
            // ProjAmounts objects and so would otherwise see amounts that were never accumulated.
            Accumulate();
            // Groups are not recomputed here. They are loaded from the QrData of EstData, which is
            // estimate 2, and the other totals are then filled by the update call below.
            _compResults = new EstimateComparisonResults { Groups = GroupingComparisonResults.LoadFromQrDataDoc(EstData.Estimate.QrData) };
            // On this path Modification and CheckPlusToAmpersandChanges are always added, with no
            // ProjCode test. The result goes into a local, so the field keeps its base value.
            EstimateComparisonFlags flags = _comparisonFlags | EstimateComparisonFlags.Modification | EstimateComparisonFlags.CheckPlusToAmpersandChanges;
            EstimateComparison.UpdateComparisonResults(_compResults, _projAb1.ProjAmounts, _projAb2.ProjAmounts, flags);
        }

        /// <summary>
        /// Creates both ProjABs the same way: each gets _ignoreFlags, hides empty groups and sets
        /// its prefixes from its own estimate. Estimate 1 is set up fully before estimate 2.
        /// </summary>
        private void SetupProjABs(EstDataBase estData1, EstDataBase estData2)
        {
            _projAb1 = new ProjAB(_currentCultureInfo, estData1, _ignoreFlags, _formsDataFactory);
            // SuppressEmptyGrps is set before SetPrefixSettingsBasedOnEstimate, and the same two
            // steps are repeated for estimate 2, so both sides accumulate under identical
            // settings.
            _projAb1.ProjAmounts.Settings.SuppressEmptyGrps = true;
            _projAb1.SetPrefixSettingsBasedOnEstimate();

            _projAb2 = new ProjAB(_currentCultureInfo, estData2, _ignoreFlags, _formsDataFactory);
            _projAb2.ProjAmounts.Settings.SuppressEmptyGrps = true;
            _projAb2.SetPrefixSettingsBasedOnEstimate();
        }

        /// <summary>
        /// Estimate 2 stands for the comparison wherever one EstData is needed, including the
        /// NonEnglishBased flag that every code translation in this class reads.
        /// </summary>
        public EstDataBase EstData { get { return _projAb2.EstData; } }
        /// <summary>
        /// The explicit interface member returns the same estimate 2 data as the public property.
        /// </summary>
        EstDataBase IEstDataAB.EstData { get { return EstData; } }
        /// <summary>
        /// Lazy cache: the ?? assignment loads the resource on the first read and returns the
        /// stored array after that.
        /// </summary>
        private byte[] ImageModified { get { return _imgModified ?? (_imgModified = RC.GetImageResource("Images.Replace.png")); } }
        private byte[] ImageDeleted { get { return _imgDeleted ?? (_imgDeleted = RC.GetImageResource("Images.Downgrade.png")); } }
        private byte[] ImageAdded { get { return _imgAdded ?? (_imgAdded = RC.GetImageResource("Images.Upgrade.png")); } }

        /// <summary>
        /// Read from estimate 1's translator only. SetTranslatorCultureAsync changes both
        /// estimates, so the two normally agree.
        /// </summary>
        public string TranslatorCulture { get { return _projAb1.EstData.GetGeneralDataProvider().GetTranslator().Culture; } }

        /// <summary>
        /// Sets the culture on estimate 1 first, then on estimate 2 only from inside estimate 1's
        /// completion callback. onComplete is handed to estimate 2's call, so the caller hears back
        /// only after both have finished.
        /// </summary>
        public void SetTranslatorCultureAsync(string culture, Action onComplete)
        {
            _projAb1.EstData.SetCultureEDAsync(culture, () => _projAb2.EstData.SetCultureEDAsync(culture, onComplete));
        }

        /// <summary>
        /// Accumulates estimate 1 and then estimate 2. The QrAccumEstData constructor calls this
        /// before reading either ProjAmounts.
        /// </summary>
        public void Accumulate()
        {
            _projAb1.AccumulateProjAmounts();
            _projAb2.AccumulateProjAmounts();
        }

        /// <summary>
        /// Dispatches on the top-level pair's AnswerID and hands the chain starting at filter.Next
        /// to the area helper. IDs not listed go to estimate 2's ProjAB together with the whole
        /// filter.
        /// </summary>
        protected override ABStatus GetValue(ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus tlStatus = TopLevelFilterCheck(filter);
            if (tlStatus != ABStatus.OK)
                return tlStatus;

            ABID id = (ABID) filter.AnswerID;

            switch (id)
            {
                // PC_EST1 and PC_EST2 share one helper; only the ProjAB passed in differs.
                case ABID.PC_EST1:
                    return GetValueFromEstimate(filter.Next, _projAb1);

                case ABID.PC_EST2:
                    return GetValueFromEstimate(filter.Next, _projAb2);

                case ABID.PC_TOTALS:
                    return GetValueFromTotals(filter.Next);

                case ABID.PC_ROOMS:
                    return GetValueFromRooms(filter.Next);

                case ABID.PC_BSC:
                    return GetValueFromBSCs(filter.Next);

                case ABID.PC_SKETCH:
                    return GetValueFromSketch(filter.Next);

                case ABID.PC_CATEGORY:
                    return GetValueFromCategories(filter.Next);

                case ABID.PC_SALES_TAX:
                    return GetValueFromSalesTaxes(filter.Next);

                case ABID.PC_ADDONS:
                    return GetValueFromAddons(filter.Next);

                default:
                {
                    // Answers served by _projAb2 are tagged as coming from the second estimate
                    // when they are SketchCallbackParams, so sketch callbacks know which estimate
                    // to draw.
                    ABStatus status = _projAb2.GetValue(filter, _question, out _answer);
                    SketchCallbackParams callbackParams = _answer as SketchCallbackParams;
                    if (callbackParams != null)
                    {
                        callbackParams.SecondEstimate = true;
                    }

                    return status;
                }
            }
        }

        /// <summary>
        /// If pairs remain, the query belongs to the chosen ProjAB and is passed through unchanged.
        /// Only at the leaf does this method answer header fields of that estimate itself: name,
        /// price list, snapshot name and change number. Any other leaf question returns NotHandled.
        /// </summary>
        private ABStatus GetValueFromEstimate(ABSymbolTree3Doc.ABPair filter, ProjAB projAB)
        {
            if (filter != null)
                return projAB.GetValue(filter, _question, out _answer);

            switch (QuestionID)
            {
                case ABID.EST_NAME:
                    _answer = projAB.EstData.Estimate.Info.ProjCode;
                    return ABStatus.OK;

                case ABID.PL_CODE:
                    _answer = projAB.EstData.Estimate.Prm.PriceList;
                    return ABStatus.OK;

                case ABID.SNAPSHOT:
                    _answer = projAB.EstData.Estimate.Info.ProjectSnapshotName;
                    return ABStatus.OK;

                case ABID.CHANGE:
                    _answer = projAB.EstData.Estimate.Info.ProjectSnapshotChangeNum;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Totals accept only a COV_INFO pair next, and that pair's AnswerID is a coverage index
        /// into _compResults.Coverages.
        /// </summary>
        private ABStatus GetValueFromTotals(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null || filter.Question.QuestionID != (int)ABID.COV_INFO)
                return ABStatus.NotHandled;
            return GetValueFromTotalsCoverage(filter);
        }

        /// <summary>
        /// With no further pair, only COVERAGE is served, after the index is bounds-checked.
        /// Otherwise exactly one AMOUNT pair must follow, and its AnswerID selects EST1, EST2 or
        /// NET_CHANGE. Example: COV_INFO=1 then AMOUNT=EST2 with question RCV reads coverage 1 of
        /// estimate 2's grand totals.
        /// </summary>
        private ABStatus GetValueFromTotalsCoverage(ABSymbolTree3Doc.ABPair filter)
        {
            int covIdx = filter.AnswerID;
            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
            {
                if (QuestionID != ABID.COVERAGE)
                    return ABStatus.NotHandled;

                // Both ends are rejected here, so -1 names no coverage for this question; the
                // amount branches below pass covIdx on as it is.
                if (covIdx >= _compResults.Coverages.Count || covIdx < 0)
                    return ABStatus.NotFound;

                _answer = _compResults.Coverages[covIdx].Name;
                return ABStatus.OK;
            }

            // AMOUNT must be the last pair; a longer chain returns NotHandled rather than being
            // passed on.
            if (nextFilter.Question.QuestionID != (int)ABID.AMOUNT || nextFilter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.Next.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromEst1CovAmount(covIdx);

                case ABID.EST2:
                    return GetValueFromEst2CovAmount(covIdx);

                case ABID.NET_CHANGE:
                    return GetValueFromCovNetChange(covIdx);

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Each case reads the Amounts1 side of one comparison total for the given coverage. DEDUCT
        /// and RCV_TOTAL also consult estimate 1's ReportTots, with fromEstimate1 set to true.
        /// </summary>
        private ABStatus GetValueFromEst1CovAmount(int covIdx)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsIncludingIdenticalItems.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.BSC:
                    _answer = _compResults.BSCs.BaseAmounts.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDITIONAL:
                    _answer = _compResults.AdditionalCharges.BaseAmounts.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = _compResults.TotalSalesTaxes.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = _compResults.TotalAddons1.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = _compResults.TotalAddons2.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = _compResults.GetGrandTotals(false).Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.DEDUCT:
                    _answer = GetDeductible(covIdx, _projAb1.ProjAmounts.ReportTots, true);
                    return ABStatus.OK;

                case ABID.RCV_TOTAL:
                    // RCV_TOTAL takes the same grand total that RCV returns and subtracts estimate
                    // 1's deductible through GetRcvTotal.
                    _answer = GetRcvTotal(_compResults.GetGrandTotals(false).Amounts1.GetRcvByCov(covIdx), covIdx, _projAb1.ProjAmounts.ReportTots, true);
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// covIdx -1 is passed straight to GetDeductByCov. Any other index is first mapped to a
        /// coverage ID in the chosen estimate, and a failed mapping yields 0.0 instead of an error
        /// status. Example: covIdx 2 mapping to ID 7 returns GetDeductByCov(7).
        /// </summary>
        private double GetDeductible(int covIdx, ReportTotals rptTotals, bool fromEstimate1)
        {
            if (covIdx == -1)
                return rptTotals.GetDeductByCov(-1);

            int coverageID;
            return !_compResults.GetCoverageIdFromIndex(covIdx, fromEstimate1, out coverageID)
                       ? 0.0
                       : rptTotals.GetDeductByCov(coverageID);
        }

        /// <summary>
        /// Subtracts the deductible from rcv and passes the difference through SysMath.AtLeastZero.
        /// Example: rcv 1000 with a deductible of 250 gives AtLeastZero(750).
        /// </summary>
        private double GetRcvTotal(double rcv, int covIdx, ReportTotals rptTotals, bool fromEstimate1)
        {
            return SysMath.AtLeastZero(rcv - GetDeductible(covIdx, rptTotals, fromEstimate1));
        }

        /// <summary>
        /// Mirror of the estimate 1 method: it reads Amounts2 and estimate 2's ReportTots, with
        /// fromEstimate1 false so that coverage indexes map through estimate 2.
        /// </summary>
        private ABStatus GetValueFromEst2CovAmount(int covIdx)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsIncludingIdenticalItems.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.BSC:
                    _answer = _compResults.BSCs.BaseAmounts.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDITIONAL:
                    _answer = _compResults.AdditionalCharges.BaseAmounts.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = _compResults.TotalSalesTaxes.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = _compResults.TotalAddons1.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = _compResults.TotalAddons2.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = _compResults.GetGrandTotals(false).Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;

                case ABID.DEDUCT:
                    _answer = GetDeductible(covIdx, _projAb2.ProjAmounts.ReportTots, false);
                    return ABStatus.OK;

                case ABID.RCV_TOTAL:
                    _answer = GetRcvTotal(_compResults.GetGrandTotals(false).Amounts2.GetRcvByCov(covIdx), covIdx, _projAb2.ProjAmounts.ReportTots, false);
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Net change is always estimate 2 minus estimate 1. Most cases use the comparison object's
        /// own GetRcvNetChangeByCov; DEDUCT and RCV_TOTAL are built here from the two per-estimate
        /// values.
        /// </summary>
        private ABStatus GetValueFromCovNetChange(int covIdx)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsIncludingIdenticalItems.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;

                case ABID.BSC:
                    _answer = _compResults.BSCs.BaseAmounts.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDITIONAL:
                    _answer = _compResults.AdditionalCharges.BaseAmounts.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = _compResults.TotalSalesTaxes.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = _compResults.TotalAddons1.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = _compResults.TotalAddons2.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = _compResults.GetGrandTotals(false).GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;

                case ABID.DEDUCT:
                    // Deductible change is estimate 2's deductible minus estimate 1's, each mapped
                    // through its own estimate's coverage IDs. Example: 500 and 250 give 250.
                    _answer = GetDeductible(covIdx, _projAb2.ProjAmounts.ReportTots, false) - GetDeductible(covIdx, _projAb1.ProjAmounts.ReportTots, true);
                    return ABStatus.OK;

                case ABID.RCV_TOTAL:
                    // Each side goes through GetRcvTotal on its own, so AtLeastZero acts on each
                    // estimate's figure before the subtraction, not on the net. Example: 750 for
                    // estimate 2 and 500 for estimate 1 give 250.
                    _answer = GetRcvTotal(_compResults.GetGrandTotals(false).Amounts2.GetRcvByCov(covIdx), covIdx, _projAb2.ProjAmounts.ReportTots, false) -
                              GetRcvTotal(_compResults.GetGrandTotals(false).Amounts1.GetRcvByCov(covIdx), covIdx, _projAb1.ProjAmounts.ReportTots, true);
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// In the rooms branch, a ROOM pair selects one grouping result by index, and an AMOUNT
        /// pair asks for totals over all rooms. A missing pair returns NotHandled.
        /// </summary>
        private ABStatus GetValueFromRooms(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.ROOM:
                    return GetValueFromRoom(filter);

                case ABID.AMOUNT:
                    return GetValueFromRoomsAmount(filter);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The AMOUNT pair must end the chain, and its AnswerID picks estimate 1, estimate 2 or the
        /// net change.
        /// </summary>
        private ABStatus GetValueFromRoomsAmount(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromRoomsAmountEst1();

                case ABID.EST2:
                    return GetValueFromRoomsAmountEst2();

                case ABID.NET_CHANGE:
                    return GetValueFromRoomsAmountNetChange();

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// RCV reads TotalExcludingIdenticalItemsAndBscAndRecDeprec, and ITEM_TOTAL reads
        /// TotalBaseAmountsExcludingIdenticalItems, so items identical in both estimates count in
        /// neither figure.
        /// </summary>
        private ABStatus GetValueFromRoomsAmountEst1()
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = _compResults.TotalExcludingIdenticalItemsAndBscAndRecDeprec.Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsExcludingIdenticalItems.Amounts1.RcvTotal;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromRoomsAmountEst2()
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = _compResults.TotalExcludingIdenticalItemsAndBscAndRecDeprec.Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsExcludingIdenticalItems.Amounts2.RcvTotal;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The net change uses the same two totals as the per-side methods, so the three answers
        /// agree with each other.
        /// </summary>
        private ABStatus GetValueFromRoomsAmountNetChange()
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = _compResults.TotalExcludingIdenticalItemsAndBscAndRecDeprec.GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsExcludingIdenticalItems.GetRcvNetChange();
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The index comes from the ROOM pair's AnswerID and must fall inside Groups; a null entry
        /// also returns NotFound. At the leaf this method answers per-room flags. Otherwise the
        /// next pair's question picks info, amounts, one item or one subroom.
        /// </summary>
        private ABStatus GetValueFromRoom(ABSymbolTree3Doc.ABPair filter)
        {
            int index = filter.AnswerID;
            if (index < 0 || index >= _compResults.Groups.Count)
                return ABStatus.NotFound;

            GroupingComparisonResult result = _compResults.Groups[index];
            if (result == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)result.GetComparisonType();
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        // IMAGE turns the room's comparison type into image bytes through
                        // GetImageFromType, and TYPE returns the same type as an int.
                        _answer = GetImageFromType(result.GetComparisonType());
                        return ABStatus.OK;

                    case ABID.VARS_DIFF:
                        _answer = result.VarsDiffer;
                        return ABStatus.OK;

                    case ABID.LAST:
                        // LAST starts searching at the following room and is true when no later
                        // room has item differences. Example: with five rooms, index 2, and rooms
                        // 3 and 4 unchanged, the search returns false, so LAST is true.
                        int roomIdx = index + 1;
                        _answer = !GetNextRoomWithItemDifferences(ref roomIdx);
                        return ABStatus.OK;

                    case ABID.SUBROOM:
                        // SUBROOM at the leaf only reports whether any subroom differs; a SUBROOM
                        // pair further down selects a single one.
                        _answer = result.SubroomResults.HasDifferences();
                        return ABStatus.OK;
                }
            else
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.INFO:
                        return GetValueFromRoomInfo(nextFilter, result);

                    case ABID.AMOUNT:
                        return GetValueFromRoomAmount(nextFilter, result);

                    case ABID.ITEM:
                        return GetValueFromRoomItem(nextFilter, result.ItemResults);

                    case ABID.SUBROOM:
                        return GetValueFromSubroom(nextFilter, result);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The INFO pair's AnswerID picks whose group IDs and ProjAB answer the rest of the chain.
        /// </summary>
        private ABStatus GetValueFromRoomInfo(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromGrouping(filter.Next, grpResult.GroupIDs1, _projAb1);

                case ABID.EST2:
                    return GetValueFromGrouping(filter.Next, grpResult.GroupIDs2, _projAb2);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only the first group ID is used, even when a room maps to several. An empty list returns
        /// NotHandled.
        /// </summary>
        private ABStatus GetValueFromGrouping(ABSymbolTree3Doc.ABPair filter, List<int> grpIDs, ProjAB projAB)
        {
            if (grpIDs.Count == 0)
                return ABStatus.NotHandled;

            // The rebuilt filter is [INFO_LEV=GROUPING][GROUPING=id] followed by the caller's
            // remaining pairs.
            var projABFilter = CreateProjAbGroupingFilter(filter, grpIDs[0]);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// Room totals are computed from the room's ItemResults on each call. The AMOUNT pair must
        /// end the chain.
        /// </summary>
        private ABStatus GetValueFromRoomAmount(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromRoomAmountEst1(grpResult.ItemResults);

                case ABID.EST2:
                    return GetValueFromRoomAmountEst2(grpResult.ItemResults);

                case ABID.NET_CHANGE:
                    return GetValueFromRoomAmountNetChange(grpResult.ItemResults);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The same arguments go to the total getters here, in the estimate 2 method and in the net
        /// change method, so all three views of a room come from identical totals.
        /// </summary>
        private ABStatus GetValueFromRoomAmountEst1(ItemComparisonResults itemResults)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResults.GetTotalBaseAmounts(true, true).Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = itemResults.GetTotalSalesTaxes(true).Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = itemResults.GetTotalAddons1(true).Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = itemResults.GetTotalAddons2(true).Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = itemResults.GetGrandTotals(true, true).Amounts1.RcvTotal;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromRoomAmountEst2(ItemComparisonResults itemResults)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResults.GetTotalBaseAmounts(true, true).Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = itemResults.GetTotalSalesTaxes(true).Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = itemResults.GetTotalAddons1(true).Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = itemResults.GetTotalAddons2(true).Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = itemResults.GetGrandTotals(true, true).Amounts2.RcvTotal;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromRoomAmountNetChange(ItemComparisonResults itemResults)
        {
            switch(QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResults.GetTotalBaseAmounts(true, true).GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = itemResults.GetTotalSalesTaxes(true).GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = itemResults.GetTotalAddons1(true).GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = itemResults.GetTotalAddons2(true).GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = itemResults.GetGrandTotals(true, true).GetRcvNetChange();
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The index from the ITEM pair must lie within the room's ItemResults. At the leaf, TYPE
        /// and IMAGE describe the match, and the *_CHANGED and *_DIFF questions return per-field
        /// difference flags. DESC_W_LIN_NUM and FORMATTED_DESC build display strings from the item
        /// itself.
        /// </summary>
        private ABStatus GetValueFromRoomItem(ABSymbolTree3Doc.ABPair filter, ItemComparisonResults itemResults)
        {
            int index = filter.AnswerID;
            if (index < 0 || index >= itemResults.Count)
                return ABStatus.NotFound;

            ItemComparisonResult result = itemResults[index];
            if (result == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)result.GetComparisonType();
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        _answer = GetImageFromType(result.GetComparisonType());
                        return ABStatus.OK;

                    case ABID.CAT_CHANGED:
                        _answer = result.CategoryDifferent;
                        return ABStatus.OK;

                    case ABID.SEL_CHANGED:
                        _answer = result.SelectorDifferent;
                        return ABStatus.OK;

                    case ABID.ACT_CHANGED:
                        _answer = result.ActivityDifferent;
                        return ABStatus.OK;

                    case ABID.DESC_CHANGED:
                        _answer = result.DescriptionDifferent;
                        return ABStatus.OK;

                    case ABID.CALC_CHANGED:
                        _answer = result.CalcDifferent;
                        return ABStatus.OK;

                    case ABID.QTY_CHANGED:
                        _answer = result.QtyDifferent;
                        return ABStatus.OK;

                    case ABID.UNIT_CHANGED:
                        _answer = result.UnitCodeDifferent;
                        return ABStatus.OK;

                    case ABID.UNIT_PRICE_DIFF:
                        _answer = result.UnitPriceDifferent;
                        return ABStatus.OK;

                    case ABID.ADDONS_CHANGED:
                        _answer = result.ApplyAddonsDifferent;
                        return ABStatus.OK;

                    case ABID.TAXABLE_CHANGED:
                        _answer = result.TaxableDifferent;
                        return ABStatus.OK;

                    case ABID.DESC_W_LIN_NUM:
                        return GetItemDescription(result);

                    case ABID.FORMATTED_DESC:
                        return GetFormattedItemDescription(result);
                }
            else
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    // Deeper pairs under an item go either to per-side amounts or to a ProjAB
                    // through INFO.
                    case ABID.AMOUNT:
                        return GetValueFromRoomItemAmount(nextFilter, result);

                    case ABID.INFO:
                        return GetValueFromRoomItemInfo(nextFilter, result);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Matched maps to ImageModified, Added to ImageAdded and Removed to ImageDeleted. Any
        /// other comparison type answers null. Each image is loaded only when first needed.
        /// </summary>
        private byte[] GetImageFromType(ComparisonType comparisonType)
        {
            switch (comparisonType)
            {
                case ComparisonType.Matched:
                    return ImageModified;

                case ComparisonType.Added:
                    return ImageAdded;

                case ComparisonType.Removed:
                    return ImageDeleted;
            }

            return null;
        }

        /// <summary>
        /// Builds the plain description of estimate 1's item, looked up by ItemID1, and returns
        /// NotFound if the lookup fails. The codes are translated by estimate 2's translator using
        /// EstData's NonEnglishBased flag. The description is expanded and prefixed by estimate 1.
        /// </summary>
        private ABStatus GetItemDescription(ItemComparisonResult itemResult)
        {
            ITransferContainerWithItem trItemCt;
            if (!_projAb1.LaborMinimumVirtualizor.GetTransferItem(itemResult.ItemID1, null, out trItemCt))
                return ABStatus.NotFound;
            ITransferItemDoc trItem = trItemCt.Item;

            // The line number is taken before trItem.Act is overwritten below, because GetLineNum
            // tests the item's stored Act for '&'.
            string linNum = GetLineNum(trItem, itemResult.ItemAct1);
            string catCode = _projAb2.Translator.CatCodeToDisplay(trItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string selCode = _projAb2.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string actCode = _projAb2.Translator.ActCodeToDisplay(itemResult.ItemAct1);
            // The item's Act is set to the compared activity, or to '+' when ItemAct1 is null,
            // before the description is expanded. This changes the object returned by the lookup.
            trItem.Act = itemResult.ItemAct1 ?? "+";
            string desc;
            _projAb1.EstData.ExpandDescAndTranslate(trItemCt, out desc);
            _projAb1.PrefixDescription(ref desc, trItemCt);

            // The result is the line number and a dot, then category, selector, activity and
            // description separated by spaces, for example '1,204.' followed by the four parts.
            _answer = String.Format("{0}. {1} {2} {3} {4}", linNum, catCode, selCode, actCode, desc);
            return ABStatus.OK;
        }

        /// <summary>
        /// Builds the RTF version from estimate 2's item (ItemID2). When the item is not Matched,
        /// every part except the line number is bold. When it is Matched, each code and the
        /// description are bold only if their own difference flag is set.
        /// </summary>
        private ABStatus GetFormattedItemDescription(ItemComparisonResult itemResult)
        {
            ITransferContainerWithItem trItemCt;
            if (!_projAb2.LaborMinimumVirtualizor.GetTransferItem(itemResult.ItemID2, null, out trItemCt))
                return ABStatus.NotFound;
            ITransferItemDoc trItem = trItemCt.Item;

            bool changed = itemResult.GetComparisonType() != ComparisonType.Matched;
            // Opens the RTF group. The literal '}' produced by the '}}}' at the end of the format
            // string below closes it.
            string rtfHeader = @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n";
            string linNum = GetLineNum(trItem, itemResult.ItemAct2);

            string catCode = _projAb2.Translator.CatCodeToDisplay(trItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string catCodeFmt = (changed || itemResult.CategoryDifferent) ? BoldIt(catCode) : catCode;

            string selCode = _projAb2.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string selCodeFmt = (changed || itemResult.SelectorDifferent) ? BoldIt(selCode) : selCode;

            string actCode = _projAb2.Translator.ActCodeToDisplay(itemResult.ItemAct2);
            string actCodeFmt = (changed || itemResult.ActivityDifferent) ? BoldIt(actCode) : actCode;

            // As in the plain version, the activity is written onto the item before expansion, and
            // the line number was already computed from the stored Act.
            trItem.Act = itemResult.ItemAct2 ?? "+";
            string desc;
            _projAb2.EstData.ExpandDescAndTranslate(trItemCt, out desc);
            _projAb2.PrefixDescription(ref desc, trItemCt);
            string descFmt = (changed || itemResult.DescriptionDifferent) ? BoldIt(desc) : desc;

            // In String.Format '}}' is an escaped brace, so '{5}}}' writes descFmt and then the
            // single closing brace of the RTF group.
            _answer = String.Format("{0} {1}. {2} {3} {4} {5}}}", rtfHeader, linNum, catCodeFmt, selCodeFmt, actCodeFmt, descFmt);
            return ABStatus.OK;
        }

        /// <summary>
        /// Formats LineNumber with 'n0', which gives no decimals and uses the culture's group
        /// separators, for example 1234 as '1,234' under en-US. Only items whose stored Act is
        /// '&amp;' get a suffix: LIN_NUM_SUFFIX_A when the compared activity is '-', and
        /// LIN_NUM_SUFFIX_B otherwise.
        /// </summary>
        private static string GetLineNum(ITransferItemDoc trItem, string act)
        {
            string linNum = trItem.LineNumber.ToString("n0");
            if (trItem.Act == "&")
                linNum += (act == "-") ? RS.LIN_NUM_SUFFIX_A : RS.LIN_NUM_SUFFIX_B;
            return linNum;
        }

        /// <summary>
        /// Wraps text in the RTF \b and \b0 control words, turning bold on before the text and off
        /// after it. The space after \b ends that control word.
        /// </summary>
        private static string BoldIt(string textToBold)
        {
            return String.Format(@"\b {0} \b0", textToBold);
        }

        /// <summary>
        /// INFO under an item hands the rest of the chain to the chosen estimate's ProjAB, along
        /// with that side's item ID and activity.
        /// </summary>
        private ABStatus GetValueFromRoomItemInfo(ABSymbolTree3Doc.ABPair filter, ItemComparisonResult itemResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromProjAbItem(filter.Next, itemResult.ItemID1, itemResult.ItemAct1, _projAb1);

                case ABID.EST2:
                    return GetValueFromProjAbItem(filter.Next, itemResult.ItemID2, itemResult.ItemAct2, _projAb2);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// An item ID of 0 returns NotHandled. With an activity, the key is the ID and the activity
        /// joined as a string, so 57 and '-' give '57-'. Without one, the boxed int 57 is used.
        /// </summary>
        private ABStatus GetValueFromProjAbItem(ABSymbolTree3Doc.ABPair filter, int itemID, string act, ProjAB projAB)
        {
            if (itemID == 0)
                return ABStatus.NotHandled;

            var projABFilter = String.IsNullOrEmpty(act) ? CreateProjAbItemFilter(filter, itemID) : CreateProjAbItemFilter(filter, itemID + act);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// The AMOUNT pair under an item must end the chain, and its AnswerID picks a side or the
        /// net change.
        /// </summary>
        private ABStatus GetValueFromRoomItemAmount(ABSymbolTree3Doc.ABPair filter, ItemComparisonResult itemResult)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromRoomItemAmountEst1(itemResult);

                case ABID.EST2:
                    return GetValueFromRoomItemAmountEst2(itemResult);

                case ABID.NET_CHANGE:
                    return GetValueFromRoomItemAmountNetChange(itemResult);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// ITEM_TOTAL reads RCV1 and RCV reads RcvTotal1; the other cases read the item's sales tax
        /// and addon totals for estimate 1.
        /// </summary>
        private ABStatus GetValueFromRoomItemAmountEst1(ItemComparisonResult itemResult)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResult.RCV1;
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = itemResult.SalesTaxes.Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = itemResult.Addons1.Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = itemResult.Addons2.Amounts1.RcvTotal;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = itemResult.RcvTotal1;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromRoomItemAmountEst2(ItemComparisonResult itemResult)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResult.RCV2;
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = itemResult.SalesTaxes.Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = itemResult.Addons1.Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = itemResult.Addons2.Amounts2.RcvTotal;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = itemResult.RcvTotal2;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The net change per item takes ITEM_TOTAL from BaseAmounts and RCV from GetTotalAmounts,
        /// matching the split the per-side methods make between RCV1 and RcvTotal1.
        /// </summary>
        private ABStatus GetValueFromRoomItemAmountNetChange(ItemComparisonResult itemResult)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResult.BaseAmounts.GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.SALES_TAX:
                    _answer = itemResult.SalesTaxes.GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.ADDON1:
                    _answer = itemResult.Addons1.GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.ADDON2:
                    _answer = itemResult.Addons2.GetRcvNetChange();
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = itemResult.GetTotalAmounts().GetRcvNetChange();
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The subroom index must lie within the room's SubroomResults. Leaf questions return the
        /// type, images and measurement difference flags (W, C, WC and the others as named).
        /// Further pairs lead to the room's info, to one missing wall, or to the subroom's own
        /// info.
        /// </summary>
        private ABStatus GetValueFromSubroom(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult)
        {
            int index = filter.AnswerID;
            if (index < 0 || index >= grpResult.SubroomResults.Count)
                return ABStatus.NotFound;

            SubroomComparisonResult result = grpResult.SubroomResults[index];
            if (result == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)result.ComparisonType;
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        _answer = GetImageFromType(result.ComparisonType);
                        return ABStatus.OK;

                    case ABID.ROOM_IMAGE:
                        // ROOM_IMAGE describes the parent room's comparison type, not the
                        // subroom's.
                        _answer = GetImageFromType(grpResult.GetComparisonType());
                        return ABStatus.OK;

                    case ABID.VARS_DIFF:
                        _answer = result.VariablesDiffer();
                        return ABStatus.OK;

                    case ABID.FIRST:
                        int subroomIdx;
                        // FIRST is true only for the first subroom with differences: one must
                        // exist and its index must equal this one. Example: if differences first
                        // appear at subroom 1, index 1 gives true and index 3 gives false.
                        _answer = grpResult.SubroomResults.GetFirstSubroomWithDifferences(out subroomIdx) && index == subroomIdx;
                        return ABStatus.OK;

                    case ABID.W:
                        _answer = result.SfWallsDiffer;
                        return ABStatus.OK;

                    case ABID.C:
                        _answer = result.SfCeilingDiffer;
                        return ABStatus.OK;

                    case ABID.WC:
                        _answer = result.SfWallsCeilingsDiffer;
                        return ABStatus.OK;

                    case ABID.F:
                        _answer = result.SfFloorDiffer;
                        return ABStatus.OK;

                    case ABID.SY:
                        _answer = result.SyFloorDiffer;
                        return ABStatus.OK;

                    case ABID.PF:
                        _answer = result.LfFloorPerimeterDiffer;
                        return ABStatus.OK;

                    case ABID.LW:
                        _answer = result.SfLongWallDiffer;
                        return ABStatus.OK;

                    case ABID.SW:
                        _answer = result.SfShortWallDiffer;
                        return ABStatus.OK;

                    case ABID.PC:
                        _answer = result.LfCeilingPerimeterDiffer;
                        return ABStatus.OK;

                    case ABID.SQ:
                        _answer = result.SqSketchRoofDiffer;
                        return ABStatus.OK;

                    case ABID.SF:
                        _answer = result.SfSketchRoofSurfaceDiffer;
                        return ABStatus.OK;

                    case ABID.R:
                        _answer = result.LfSketchRoofRidgesDiffer;
                        return ABStatus.OK;

                    case ABID.P:
                        _answer = result.LfSketchRoofPerimeterDiffer;
                        return ABStatus.OK;

                    case ABID.HIP:
                        _answer = result.LfSketchHipLengthDiffer;
                        return ABStatus.OK;

                    case ABID.MW_DIFF:
                        // MW_DIFF answers whether any missing wall differs; a MISS_WALL pair
                        // selects a single wall.
                        _answer = result.MissingWallResults.HasDifferences();
                        return ABStatus.OK;
                }
            else
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    // A ROOM pair here reuses the room info path, so the next pair's AnswerID
                    // picks estimate 1 or 2 for the enclosing room.
                    case ABID.ROOM:
                        return GetValueFromRoomInfo(nextFilter, grpResult);

                    case ABID.MISS_WALL:
                        return GetValueFromMissingWall(nextFilter, grpResult, result);

                    case ABID.INFO:
                        return GetValueFromSubroomInfo(nextFilter, grpResult, result);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Picks a side, which needs at least one group ID or the result is NotFound. The estimate
        /// 2 branch also tags SketchCallbackParams answers with SecondEstimate.
        /// </summary>
        private ABStatus GetValueFromSubroomInfo(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult, SubroomComparisonResult subroomResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return grpResult.GroupIDs1.Count <= 0
                               ? ABStatus.NotFound
                               : GetValueFromProjAbSubroom(filter.Next, grpResult.GroupIDs1[0], subroomResult.SubroomIndex1, _projAb1);

                case ABID.EST2:
                    // Both branches are cast to int so the conditional has a single type, and the
                    // result is cast back to ABStatus on return.
                    var result = grpResult.GroupIDs2.Count > 0
                                     ? (int) GetValueFromProjAbSubroom(filter.Next, grpResult.GroupIDs2[0], subroomResult.SubroomIndex2, _projAb2)
                                     : (int) ABStatus.NotFound;

                    var callbackParams = _answer as SketchCallbackParams;
                    if (callbackParams != null)
                        callbackParams.SecondEstimate = true;

                    return (ABStatus) result;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// A zero group ID or a missing subroom index on this side gives NotFound. Otherwise the
        /// filter becomes [INFO_LEV=GROUPING][GROUPING=id][SUBROOM=idx] followed by the remaining
        /// pairs.
        /// </summary>
        private ABStatus GetValueFromProjAbSubroom(ABSymbolTree3Doc.ABPair filter, int grpID, int? subroomIdx, ProjAB projAB)
        {
            if (grpID == 0 || !subroomIdx.HasValue)
                return ABStatus.NotFound;

            var projABFilter = CreateProjAbSubroomFilter(filter, grpID, subroomIdx.Value);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// The index must lie within the subroom's MissingWallResults. Each difference flag also
        /// reads true when the wall is not Matched, so an added or removed wall shows every
        /// attribute as changed.
        /// </summary>
        private ABStatus GetValueFromMissingWall(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult, SubroomComparisonResult subroomResult)
        {
            int index = filter.AnswerID;
            var mwResults = subroomResult.MissingWallResults;
            if (index < 0 || index >= mwResults.Count)
                return ABStatus.NotFound;

            MissingWallComparisonResult mwResult = mwResults[index];
            if (mwResult == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)mwResult.ComparisonType;
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        _answer = GetImageFromType(mwResult.ComparisonType);
                        return ABStatus.OK;

                    case ABID.MW_TYPE:
                        _answer = mwResult.ComparisonType != ComparisonType.Matched || mwResult.TypeDiffers;
                        return ABStatus.OK;

                    case ABID.QTY_CHANGED:
                        _answer = mwResult.ComparisonType != ComparisonType.Matched || mwResult.QuantityDiffers;
                        return ABStatus.OK;

                    case ABID.DIMENSIONS:
                        _answer = mwResult.ComparisonType != ComparisonType.Matched || mwResult.DimensionsDiffer;
                        return ABStatus.OK;

                    case ABID.OPENS_INTO:
                        _answer = mwResult.ComparisonType != ComparisonType.Matched || mwResult.OpensIntoDiffers;
                        return ABStatus.OK;
                }
            else if (nextFilter.Question.QuestionID == (int)ABID.INFO)
                return GetValueFromMissingWallInfo(nextFilter, grpResult, subroomResult, mwResult);

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Side selection works as for subroom info: the chosen side needs a group ID, and the
        /// helper below checks that side's subroom and wall indexes.
        /// </summary>
        private ABStatus GetValueFromMissingWallInfo(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult, SubroomComparisonResult subroomResult, MissingWallComparisonResult mwResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return grpResult.GroupIDs1.Count > 0
                               ? GetValueFromProjAbMissingWall(filter.Next, grpResult.GroupIDs1[0], subroomResult.SubroomIndex1, mwResult.MissingWallIndex1, _projAb1)
                               : ABStatus.NotFound;

                case ABID.EST2:
                    return grpResult.GroupIDs2.Count > 0
                               ? GetValueFromProjAbMissingWall(filter.Next, grpResult.GroupIDs2[0], subroomResult.SubroomIndex2, mwResult.MissingWallIndex2, _projAb2)
                               : ABStatus.NotFound;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Any missing index gives NotFound. Otherwise the filter is
        /// [INFO_LEV=GROUPING][GROUPING=id][SUBROOM=s][MISS_WALL=w] followed by the remaining
        /// pairs.
        /// </summary>
        private ABStatus GetValueFromProjAbMissingWall(ABSymbolTree3Doc.ABPair filter, int grpID, int? subroomIdx, int? mwIdx, ProjAB projAB)
        {
            if (grpID == 0 || !subroomIdx.HasValue || !mwIdx.HasValue)
                return ABStatus.NotFound;

            var projABFilter = CreateProjAbMissingWallFilter(filter, grpID, subroomIdx.Value, mwIdx.Value);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// With no pair, only DIFF is answered, from BSCs.HasDifferences. Otherwise the next pair
        /// must be a BSC index.
        /// </summary>
        private ABStatus GetValueFromBSCs(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
            {
                if (QuestionID != ABID.DIFF)
                    return ABStatus.NotHandled;

                _answer = _compResults.BSCs.HasDifferences();
                return ABStatus.OK;
            }

            if (filter.Question.QuestionID != (int)ABID.BSC)
                return ABStatus.NotHandled;

            return GetValueFromBSC(filter);
        }

        /// <summary>
        /// Leaf questions return the BSC's type, image and its apply, hours and rate difference
        /// flags. An INFO pair hands the rest of the chain to one side's ProjAB by that side's
        /// component ID.
        /// </summary>
        private ABStatus GetValueFromBSC(ABSymbolTree3Doc.ABPair filter)
        {
            int idx = filter.AnswerID;
            if (idx >= _compResults.BSCs.Count)
                return ABStatus.NotFound;

            BSCComparisonResult bscResult = _compResults.BSCs[idx];
            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)bscResult.ComparisonType;
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        _answer = GetImageFromType(bscResult.ComparisonType);
                        return ABStatus.OK;

                    case ABID.APPLY:
                        _answer = bscResult.ApplyDiffers;
                        return ABStatus.OK;

                    case ABID.HOURS:
                        _answer = bscResult.HoursDiffer;
                        return ABStatus.OK;

                    case ABID.RATE:
                        _answer = bscResult.RateDiffers;
                        return ABStatus.OK;
                }
            else if (nextFilter.Question.QuestionID == (int)ABID.INFO)
                switch ((ABID)nextFilter.AnswerID)
                {
                    case ABID.EST1:
                        return GetValueFromProjAbBSC(nextFilter.Next, bscResult.ComponentID1, _projAb1);

                    case ABID.EST2:
                        return GetValueFromProjAbBSC(nextFilter.Next, bscResult.ComponentID2, _projAb2);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// A null component ID gives NotFound. Otherwise the filter is
        /// [INFO_LEV=COMPONENT][COMPONENT=id] followed by the remaining pairs.
        /// </summary>
        private ABStatus GetValueFromProjAbBSC(ABSymbolTree3Doc.ABPair filter, int? cmpID, ProjAB projAB)
        {
            if (!cmpID.HasValue)
                return ABStatus.NotFound;

            var projABFilter = CreateProjAbComponentFilter(filter, cmpID.Value);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// Only an INFO pair is served here; any other question returns NotFound rather than
        /// NotHandled.
        /// </summary>
        private ABStatus GetValueFromSketch(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.INFO:
                    return GetValueFromSketchInfo(filter);
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Builds [INFO_LEV=SKETCH][SKETCH=0], then drops the SKETCH pair so that only INFO_LEV
        /// leads, and appends the pairs after INFO. Example: INFO=EST2 followed by a pair X sends
        /// [INFO_LEV=SKETCH][X] to _projAb2.
        /// </summary>
        private ABStatus GetValueFromSketchInfo(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            var projABFilter = CreateProjAbFilter(ABID.SKETCH, 0);
            projABFilter.RemovePairFromTail();
            AppendFilter(ref projABFilter, filter.Next);

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return _projAb1.GetValue(projABFilter.Head, _question, out _answer);

                case ABID.EST2:
                    // Only the estimate 2 branch tags SketchCallbackParams with SecondEstimate;
                    // estimate 1 answers are left as returned.
                    var status = _projAb2.GetValue(projABFilter.Head, _question, out _answer);
                    var callbackParams = _answer as SketchCallbackParams;
                    if (callbackParams != null)
                        callbackParams.SecondEstimate = true;

                    return status;
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Categories take either one CATEGORY index or an AMOUNT pair for totals over all
        /// categories.
        /// </summary>
        private ABStatus GetValueFromCategories(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            switch ((ABID) filter.Question.QuestionID)
            {
                case ABID.CATEGORY:
                    return GetValueFromCategory(filter);

                case ABID.AMOUNT:
                    return GetValueFromCategoriesAmount(filter);
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCategoriesAmount(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID) filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromCategoriesAmountEst1();

                case ABID.EST2:
                    return GetValueFromCategoriesAmountEst2();

                case ABID.NET_CHANGE:
                    return GetValueFromCategoriesNetChange();
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only TOTAL is served, from CategoryResults.GetTotalForEst1; the estimate 2 and net
        /// change methods follow the same pattern.
        /// </summary>
        private ABStatus GetValueFromCategoriesAmountEst1()
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = _compResults.CategoryResults.GetTotalForEst1();
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCategoriesAmountEst2()
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = _compResults.CategoryResults.GetTotalForEst2();
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCategoriesNetChange()
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = _compResults.CategoryResults.GetNetChange();
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The index must lie within CategoryResults. At the leaf only TYPE is answered. Deeper
        /// pairs reach amounts, one summary item or category info.
        /// </summary>
        private ABStatus GetValueFromCategory(ABSymbolTree3Doc.ABPair filter)
        {
            int index = filter.AnswerID;
            if (index < 0 || index >= _compResults.CategoryResults.Count)
                return ABStatus.NotFound;

            CategoryComparisonResult result = _compResults.CategoryResults[index];
            if (result == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)result.ComparisonType;
                        return ABStatus.OK;

                    default:
                        return ABStatus.NotHandled;
                }
            else
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.AMOUNT:
                        return GetValueFromCategoryAmount(nextFilter, result);

                    case ABID.SUMMARY_ITEM:
                        return GetValueFromSummaryItem(nextFilter, result.SummaryItemResults);

                    case ABID.INFO:
                        return GetValueFromCategoryInfo(nextFilter, result);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// INFO under a category picks one side's category code and ProjAB. The overload below
        /// answers only a leaf DESC.
        /// </summary>
        private ABStatus GetValueFromCategoryInfo(ABSymbolTree3Doc.ABPair filter, CategoryComparisonResult catResult)
        {
            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            switch ((ABID) filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromCategoryInfo(nextFilter, _projAb1, catResult.CatCode1);

                case ABID.EST2:
                    return GetValueFromCategoryInfo(nextFilter, _projAb2, catResult.CatCode2);
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCategoryInfo(ABSymbolTree3Doc.ABPair filter, ProjAB projAB, string catCode)
        {
            if (filter == null)
                return QuestionID == ABID.DESC ? GetValueFromCategoryDesc(projAB, catCode) : ABStatus.NotHandled;

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// This needs a non-empty code, a non-empty translated code, a description from
        /// LaborMinimumVirtualizor and a non-empty translated description. A missing code returns
        /// NotHandled, and any other gap returns NotFound. The result reads '&lt;code&gt; -
        /// &lt;description&gt;'.
        /// </summary>
        private ABStatus GetValueFromCategoryDesc(ProjAB projAB, string catCode)
        {
            if (String.IsNullOrEmpty(catCode))
                return ABStatus.NotHandled;

            string translatedCatCode = projAB.Translator.CatCodeToDisplay(catCode, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string catDesc;
            if (!String.IsNullOrEmpty(translatedCatCode) && projAB.LaborMinimumVirtualizor.GetCategoryDescription(catCode, out catDesc))
            {
                string translatedCatDesc = projAB.Translator.CatDescToDisplay(catCode, catDesc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                if (!String.IsNullOrEmpty(translatedCatDesc))
                {
                    _answer = translatedCatCode + " - " + translatedCatDesc;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        private ABStatus GetValueFromCategoryAmount(ABSymbolTree3Doc.ABPair filter, CategoryComparisonResult catResult)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromCategoryAmountEst1(catResult);

                case ABID.EST2:
                    return GetValueFromCategoryAmountEst2(catResult);

                case ABID.NET_CHANGE:
                    return GetValueFromCategoryAmountNetChange(catResult);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// TOTAL reads the category's total excluding identical items for estimate 1.
        /// </summary>
        private ABStatus GetValueFromCategoryAmountEst1(CategoryComparisonResult catResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = catResult.TotalExcludingIdenticalItems1;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCategoryAmountEst2(CategoryComparisonResult catResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = catResult.TotalExcludingIdenticalItems2;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCategoryAmountNetChange(CategoryComparisonResult catResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    // Net change comes straight from the category result, not from subtracting the
                    // two totals here.
                    _answer = catResult.NetChange;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The index must lie within the category's SummaryItemResults. At the leaf this method
        /// answers the type, image, difference flags and two description forms. AMOUNT and INFO
        /// pairs go deeper.
        /// </summary>
        private ABStatus GetValueFromSummaryItem(ABSymbolTree3Doc.ABPair filter, SummaryItemComparisonResults sumItemResults)
        {
            int index = filter.AnswerID;
            if (index < 0 || index >= sumItemResults.Count)
                return ABStatus.NotFound;

            SummaryItemComparisonResult sumItemResult = sumItemResults[index];
            if (sumItemResult == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)sumItemResult.ComparisonType;
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        _answer = GetImageFromType(sumItemResult.ComparisonType);
                        return ABStatus.OK;
                        
                    case ABID.QTY_CHANGED:
                        _answer = sumItemResult.QuantityDiffers;
                        return ABStatus.OK;

                    case ABID.UNIT_CHANGED:
                        _answer = sumItemResult.UnitCodeDiffers;
                        return ABStatus.OK;

                    case ABID.UNIT_PRICE_DIFF:
                        _answer = sumItemResult.UnitPriceDiffers;
                        return ABStatus.OK;

                    case ABID.HOURS:
                        _answer = sumItemResult.LaborHoursDiffer;
                        return ABStatus.OK;

                    case ABID.DESC:
                        return GetSumItemDesc(sumItemResult);

                    case ABID.FORMATTED_DESC:
                        return GetFormattedSumItemDesc(sumItemResult);
                }
            else
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.AMOUNT:
                        return GetValueFromSumItemAmount(nextFilter, sumItemResult);

                    case ABID.INFO:
                        return GetValueFromSumItemInfo(nextFilter, sumItemResult);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Builds the plain description from estimate 1's summary item, fetched with
        /// ItemFlags.SumFill. A null SumItemID1 or a failed lookup gives NotFound. Unlike item
        /// descriptions, no line number is included and the description gets no prefix.
        /// </summary>
        private ABStatus GetSumItemDesc(SummaryItemComparisonResult sumItemResult)
        {
            if (!sumItemResult.SumItemID1.HasValue)
                return ABStatus.NotFound;

            ITransferContainerWithItem trItemCt;
            if (!_projAb1.LaborMinimumVirtualizor.GetTransferItemFromSum(sumItemResult.SumItemID1.Value, null, ItemFlags.SumFill, out trItemCt))
                return ABStatus.NotFound;
            ITransferItemDoc trItem = trItemCt.Item;

            string catCode = _projAb1.Translator.CatCodeToDisplay(trItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string selCode = _projAb1.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string actCode = _projAb1.Translator.ActCodeToDisplay(sumItemResult.Act1);
            string desc;
            _projAb1.EstData.ExpandDescAndTranslate(trItemCt, out desc);

            _answer = String.Format("{0} {1} {2} {3}", catCode, selCode, actCode, desc);
            return ABStatus.OK;
        }

        /// <summary>
        /// Builds the RTF description from estimate 2's summary item. The category code is bold
        /// only when the item is not Matched, since no category difference flag is checked.
        /// Selector, activity and description are also bold on their own flags.
        /// </summary>
        private ABStatus GetFormattedSumItemDesc(SummaryItemComparisonResult sumItemResult)
        {
            if (!sumItemResult.SumItemID2.HasValue)
                return ABStatus.NotFound;

            ITransferContainerWithItem trItemCt;
            if (!_projAb2.LaborMinimumVirtualizor.GetTransferItemFromSum(sumItemResult.SumItemID2.Value, null, ItemFlags.SumFill, out trItemCt))
                return ABStatus.NotFound;
            ITransferItemDoc trItem = trItemCt.Item;

            bool changed = sumItemResult.ComparisonType != ComparisonType.Matched;
            string catCode = _projAb2.Translator.CatCodeToDisplay(trItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string catCodeFmt = changed ? BoldIt(catCode) : catCode;

            string selCode = _projAb2.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            string selCodeFmt = (changed || sumItemResult.SelDiffers) ? BoldIt(selCode) : selCode;

            string actCode = _projAb2.Translator.ActCodeToDisplay(sumItemResult.Act2);
            string actCodeFmt = (changed || sumItemResult.ActDiffers) ? BoldIt(actCode) : actCode;

            string desc;
            _projAb1.EstData.ExpandDescAndTranslate(trItemCt, out desc);
            string descFmt = (changed || sumItemResult.DescDiffers) ? BoldIt(desc) : desc;

            // The RTF header is inlined here, and '}}}' again closes the group after descFmt.
            _answer = String.Format("{0} {1} {2} {3} {4}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n", catCodeFmt, selCodeFmt, actCodeFmt, descFmt);
            return ABStatus.OK;
        }

        /// <summary>
        /// The chosen side needs both an ID and a non-empty activity; otherwise the result is
        /// NotFound.
        /// </summary>
        private ABStatus GetValueFromSumItemInfo(ABSymbolTree3Doc.ABPair filter, SummaryItemComparisonResult sumItemResult)
        {
            switch ((ABID) filter.AnswerID)
            {
                case ABID.EST1:
                    return !sumItemResult.SumItemID1.HasValue || String.IsNullOrEmpty(sumItemResult.Act1)
                               ? ABStatus.NotFound
                               : GetValueFromProjAbSumItem(filter.Next, sumItemResult.SumItemID1.Value, _projAb1, sumItemResult.Act1);

                case ABID.EST2:
                    return !sumItemResult.SumItemID2.HasValue || String.IsNullOrEmpty(sumItemResult.Act2)
                               ? ABStatus.NotFound
                               : GetValueFromProjAbSumItem(filter.Next, sumItemResult.SumItemID2.Value, _projAb2, sumItemResult.Act2);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The key is the ID and activity joined as a string, so 12 and '+' give '12+', placed
        /// under [INFO_LEV=SUMMARY_ITEM][SUMMARY_ITEM=key]. A zero ID returns NotHandled.
        /// </summary>
        private ABStatus GetValueFromProjAbSumItem(ABSymbolTree3Doc.ABPair filter, int sumItemID, ProjAB projAB, string act)
        {
            if (sumItemID == 0)
                return ABStatus.NotHandled;

            var projABFilter = CreateProjAbSumItemFilter(filter, sumItemID, act);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        private ABStatus GetValueFromSumItemAmount(ABSymbolTree3Doc.ABPair filter, SummaryItemComparisonResult sumItemResult)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromSumItemAmountEst1(sumItemResult);

                case ABID.EST2:
                    return GetValueFromSumItemAmountEst2(sumItemResult);

                case ABID.NET_CHANGE:
                    return GetValueFromSumItemAmountNetChange(sumItemResult);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// TOTAL, QTY and HOURS read estimate 1's summary item values; the net change method
        /// supports TOTAL only.
        /// </summary>
        private ABStatus GetValueFromSumItemAmountEst1(SummaryItemComparisonResult sumItemResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = sumItemResult.Total1;
                    return ABStatus.OK;

                case ABID.QTY:
                    _answer = sumItemResult.Quantity1;
                    return ABStatus.OK;

                case ABID.HOURS:
                    _answer = sumItemResult.LaborHours1;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromSumItemAmountEst2(SummaryItemComparisonResult sumItemResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = sumItemResult.Total2;
                    return ABStatus.OK;

                case ABID.QTY:
                    _answer = sumItemResult.Quantity2;
                    return ABStatus.OK;

                case ABID.HOURS:
                    _answer = sumItemResult.LaborHours2;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromSumItemAmountNetChange(SummaryItemComparisonResult sumItemResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = sumItemResult.NetChange;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// With no pair, only DIFF is answered, from SalesTaxes.HasDifferences. Otherwise the next
        /// pair must be a SALES_TAX index.
        /// </summary>
        private ABStatus GetValueFromSalesTaxes(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
            {
                if (QuestionID != ABID.DIFF)
                    return ABStatus.NotHandled;

                _answer = _compResults.SalesTaxes.HasDifferences();
                return ABStatus.OK;
            }

            if (filter.Question.QuestionID != (int)ABID.SALES_TAX)
                return ABStatus.NotHandled;

            return GetValueFromSalesTax(filter);
        }

        /// <summary>
        /// The index is read through filter.Answer.GetInt() rather than AnswerID and compared only
        /// against Count. Leaf questions return the type, image and per-field flags. INFO or
        /// EXCEPTION pairs go deeper.
        /// </summary>
        private ABStatus GetValueFromSalesTax(ABSymbolTree3Doc.ABPair filter)
        {
            int index = filter.Answer.GetInt();
            if (index >= _compResults.SalesTaxes.Count)
                return ABStatus.NotFound;

            SalesTaxComparisonResult result = _compResults.SalesTaxes[index];
            if (result == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)result.ComparisonType;
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        _answer = GetImageFromType(result.ComparisonType);
                        return ABStatus.OK;

                    case ABID.NAME:
                        _answer = result.NameDiffers;
                        return ABStatus.OK;

                    case ABID.BASE:
                        _answer = result.BaseDiffers;
                        return ABStatus.OK;

                    case ABID.TAX_OP_TYPE:
                        _answer = result.AddonsTypeDiffers;
                        return ABStatus.OK;

                    case ABID.RESULT:
                        _answer = result.ResultDiffers;
                        return ABStatus.OK;

                    case ABID.RATE:
                        _answer = result.RateDiffers;
                        return ABStatus.OK;
                }
            else
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.INFO:
                        return GetValueFromSalesTaxInfo(nextFilter, result);
                    case ABID.EXCEPTION:
                        return GetValueFromSalesTaxException(nextFilter, result);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The side is chosen by filter.Answer.AnswerID, and each side passes its own tax index,
        /// which may be null.
        /// </summary>
        private ABStatus GetValueFromSalesTaxInfo(ABSymbolTree3Doc.ABPair filter, SalesTaxComparisonResult taxResult)
        {
            switch ((ABID)filter.Answer.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromProjAbSalesTax(filter.Next, taxResult.SalesTaxIndex1, _projAb1);

                case ABID.EST2:
                    return GetValueFromProjAbSalesTax(filter.Next, taxResult.SalesTaxIndex2, _projAb2);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// A null index gives NotFound. Otherwise the filter is [INFO_LEV=ESTIMATE][SALES_TAX=idx]
        /// followed by the remaining pairs, because taxes sit under the estimate level.
        /// </summary>
        private ABStatus GetValueFromProjAbSalesTax(ABSymbolTree3Doc.ABPair filter, int? taxIdx, ProjAB projAB)
        {
            if (!taxIdx.HasValue)
                return ABStatus.NotFound;

            var projABFilter = CreateProjAbSalesTaxFilter(filter, taxIdx.Value);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// The exception index from GetInt must be below TaxExceptionResults.Count. FORMATTED_DESC
        /// uses estimate 2's tax index, so its text describes estimate 2's exception.
        /// </summary>
        private ABStatus GetValueFromSalesTaxException(
            ABSymbolTree3Doc.ABPair filter, SalesTaxComparisonResult taxResult)
        {
            int index = filter.Answer.GetInt();
            if (index >= taxResult.TaxExceptionResults.Count)
                return ABStatus.NotFound;

            TaxExceptionComparisonResult result = taxResult.TaxExceptionResults[index];
            if (result == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)result.ComparisonType;
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        _answer = GetImageFromType(result.ComparisonType);
                        return ABStatus.OK;

                    case ABID.NAME:
                        _answer = result.NameDiffers;
                        return ABStatus.OK;

                    case ABID.IS_TAXABLE:
                        _answer = result.TaxableDiffers;
                        return ABStatus.OK;

                    case ABID.AMOUNT:
                        _answer = result.TaxableThresholdAmountDiffers;
                        return ABStatus.OK;

                    case ABID.PORTION:
                        _answer = result.TaxablePortionDiffers;
                        return ABStatus.OK;

                    case ABID.FORMATTED_DESC:
                        return GetFormattedExceptionTaxableAttributes(taxResult.SalesTaxIndex2, result);
                }
            else if (nextFilter.Question.QuestionID == (int)ABID.INFO)
                return GetValueFromTaxExceptionInfo(nextFilter, taxResult, result);

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Looks up estimate 2's tax and exception documents by position. ElementAtOrDefault yields
        /// null for an out-of-range index, and that becomes NotFound. NotTaxable and Taxable return
        /// plain text unless TaxableDiffers, while TaxableOnlyIf always returns RTF. Any other
        /// Taxable value gives NotHandled.
        /// </summary>
        private ABStatus GetFormattedExceptionTaxableAttributes(int? taxIdx2, TaxExceptionComparisonResult exceptionResult)
        {
            if (!taxIdx2.HasValue || !exceptionResult.ExceptionIndex2.HasValue)
                return ABStatus.NotFound;

            ISalesTaxDoc taxDoc = _projAb2.EstData.Estimate.Prm.SalesTaxes.Items.ElementAtOrDefault(taxIdx2.Value);
            if (taxDoc == null)
                return ABStatus.NotFound;

            IExceptionDoc exceptionDoc = taxDoc.Exceptions.Items.ElementAtOrDefault(exceptionResult.ExceptionIndex2.Value);
            if (exceptionDoc == null)
                return ABStatus.NotFound;

            switch (exceptionDoc.Taxable)
            {
                case TaxableType.NotTaxable:
                    _answer = exceptionResult.TaxableDiffers
                                  ? String.Format("{0} {1}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                                                  BoldIt(RS.NOT_TAXABLE))
                                  : RS.NOT_TAXABLE;
                    return ABStatus.OK;
                case TaxableType.Taxable:
                    _answer = exceptionResult.TaxableDiffers
                                  ? String.Format("{0} {1}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                                                  BoldIt(RS.PLD_TAXABLE))
                                  : RS.PLD_TAXABLE;
                    return ABStatus.OK;

                case TaxableType.TaxableOnlyIf:
                    // When the taxable kind itself differs, the whole text from
                    // GetFormattedTaxableOnlyIfAttributes is bold and the finer flags are not
                    // checked.
                    if (exceptionResult.TaxableDiffers)
                    {
                        _answer = String.Format("{0} {1}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                                                BoldIt(ProjAB.GetFormattedTaxableOnlyIfAttributes(exceptionDoc)));
                        return ABStatus.OK;
                    }

                    // 'C' applies the current culture's currency format, for example 500 as
                    // '$500.00' under en-US. Only the amount is bolded when the threshold differs.
                    string portionAmt = exceptionDoc.Amount.ToString("C");
                    if (exceptionResult.TaxableThresholdAmountDiffers)
                        portionAmt = BoldIt(portionAmt);

                    // Any portion type other than OnlyAmountInExcess reads as the full amount.
                    string portionType = exceptionDoc.PortionTaxable == PortionTaxableType.OnlyAmountInExcess ? RS.ST_EXCESS : RS.ST_FULL;
                    if (exceptionResult.TaxablePortionDiffers)
                        portionType = BoldIt(portionType);

                    // The amount and portion strings, possibly already bolded, go into the
                    // TAXABLE_ONLY_IF_GREATER_THAN resource text inside the RTF group.
                    _answer = String.Format("{0} {1}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                                            RS.TAXABLE_ONLY_IF_GREATER_THAN(portionAmt, portionType));
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromTaxExceptionInfo(ABSymbolTree3Doc.ABPair filter, SalesTaxComparisonResult taxResult, TaxExceptionComparisonResult exceptionResult)
        {
            switch ((ABID)filter.Answer.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromProjAbTaxException(filter.Next, taxResult.SalesTaxIndex1, exceptionResult.ExceptionIndex1, _projAb1);

                case ABID.EST2:
                    return GetValueFromProjAbTaxException(filter.Next, taxResult.SalesTaxIndex2, exceptionResult.ExceptionIndex2, _projAb2);
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromProjAbTaxException(ABSymbolTree3Doc.ABPair filter, int? taxIdx, int? exceptionIdx, ProjAB projAB)
        {
            if (!taxIdx.HasValue || !exceptionIdx.HasValue)
                return ABStatus.NotFound;

            var projABFilter = CreateProjAbTaxExceptionFilter(filter, taxIdx.Value, exceptionIdx.Value);
            return projAB.GetValue(projABFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// Addons are answered only at the leaf. Each flag is true when the two estimates' rates
        /// differ or when that addon's net change for coverage index -1 is not zero.
        /// </summary>
        private ABStatus GetValueFromAddons(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotHandled;

            switch (QuestionID)
            {
                case ABID.ADDON1:
                    _answer = 0 != SysMath.CompareDoubles(GetAddon1Percent(_projAb1.EstData), GetAddon1Percent(_projAb2.EstData)) ||
                              !SysMath.IsZero(_compResults.TotalAddons1.GetRcvNetChangeByCov(-1));
                    return ABStatus.OK;

                case ABID.ADDON2:
                    // ADDON2 compares Profit directly, while ADDON1 goes through GetAddon1Percent.
                    _answer = 0 != SysMath.CompareDoubles(_projAb1.EstData.Estimate.Prm.Profit, _projAb2.EstData.Estimate.Prm.Profit) ||
                              !SysMath.IsZero(_compResults.TotalAddons2.GetRcvNetChangeByCov(-1));
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Uses Overhead when MarginAndMarkup is not available for the estimate. Otherwise it uses
        /// Margin or Markup, depending on IsMargin.
        /// </summary>
        private static double GetAddon1Percent(EstDataBase estData)
        {
            if (!estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.MarginAndMarkup))
                return estData.Estimate.Prm.Overhead;

            return estData.Estimate.Prm.IsMargin ? estData.Estimate.Prm.Margin : estData.Estimate.Prm.Markup;
        }

        /// <summary>
        /// Enumeration counterpart of GetValue: the top-level AnswerID picks an area. Unlisted IDs,
        /// including PC_EST1, PC_EST2 and PC_ADDONS, go to _projAb2 with the whole filter.
        /// </summary>
        protected override ABStatus GetNextValue(ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus tlStatus = TopLevelFilterCheck(filter);
            if (tlStatus != ABStatus.OK)
                return tlStatus;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.PC_TOTALS:
                    return GetNextValueFromTotals(filter.Next);

                case ABID.PC_ROOMS:
                    return GetNextValueFromRooms(filter.Next);

                case ABID.PC_BSC:
                    return GetNextValueFromBSCs(filter.Next);

                case ABID.PC_SKETCH:
                    return GetNextValueFromSketch(filter.Next);

                case ABID.PC_CATEGORY:
                    return GetNextValueFromCategories(filter.Next);

                case ABID.PC_SALES_TAX:
                    return GetNextValueFromSalesTaxes(filter.Next);

                default:
                    return GetNextValueFromProjAB(_projAb2, filter);
            }
        }

        /// <summary>
        /// Coverage enumeration returns _abEnum.ItemNum itself as the answer, with no LastAnswer
        /// bookkeeping. Example: three coverages give 0, 1 and 2, then NotFound when ItemNum
        /// reaches 3.
        /// </summary>
        private ABStatus GetNextValueFromTotals(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter != null || QuestionID != ABID.COV_INFO)
                return ABStatus.NotHandled;

            if (_abEnum.ItemNum < _compResults.Coverages.Count)
            {
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }
            return ABStatus.NotFound;
        }

        private ABStatus GetNextValueFromRooms(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
            {
                switch (QuestionID)
                {
                    case ABID.ROOM:
                        // The first call (ItemNum 0) starts at room 0, and later calls resume
                        // after LastAnswer; rooms without item differences are skipped. Example:
                        // differences in rooms 1 and 4 yield 1, then 4, then NotFound.
                        int roomIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
                        if (GetNextRoomWithItemDifferences(ref roomIdx))
                        {
                            _abEnum.LastAnswer = roomIdx;
                            _answer = roomIdx;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                }
            }
            else if ((ABID)filter.Question.QuestionID == ABID.ROOM)
                return GetNextValueFromRoom(filter);

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Moves nextRoomIdx forward in place to the first room at or after it whose ItemResults
        /// has differences. When it returns false the index is left at Groups.Count.
        /// </summary>
        private bool GetNextRoomWithItemDifferences(ref int nextRoomIdx)
        {
            int count = _compResults.Groups.Count;
            while (nextRoomIdx < count)
            {
                if (_compResults.Groups[nextRoomIdx].ItemResults.HasDifferences())
                    return true;

                nextRoomIdx++;
            }

            return false;
        }

        /// <summary>
        /// Enumerates within one room. At the leaf it walks changed items or subrooms; deeper pairs
        /// enumerate room info through a ProjAB or the walls inside one subroom.
        /// </summary>
        private ABStatus GetNextValueFromRoom(ABSymbolTree3Doc.ABPair filter)
        {
            int index = filter.AnswerID;
            if (index < 0 || index >= _compResults.Groups.Count)
                return ABStatus.NotFound;

            GroupingComparisonResult result = _compResults.Groups[index];
            if (result == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                switch (QuestionID)
                {
                    case ABID.ITEM:
                        return GetNextRoomItem(result.ItemResults);

                    case ABID.SUBROOM:
                        return GetNextSubroom(result.SubroomResults);
                }
            else
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.INFO:
                        return GetNextValueFromRoomInfo(nextFilter, result);

                    case ABID.SUBROOM:
                        return GetNextValueFromSubroom(nextFilter, result);
                }

            return ABStatus.NotHandled;
        }

        private ABStatus GetNextValueFromRoomInfo(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetNextValueFromProjAbGrouping(filter.Next, _projAb1, grpResult.GroupIDs1);

                case ABID.EST2:
                    return GetNextValueFromProjAbGrouping(filter.Next, _projAb2, grpResult.GroupIDs2);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only the first group ID is used, and an empty list gives NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromProjAbGrouping(ABSymbolTree3Doc.ABPair filter, ProjAB projAB, List<int> grpIDs)
        {
            return grpIDs.Count == 0 ? ABStatus.NotHandled : GetNextValueFromProjAB(projAB, CreateProjAbGroupingFilter(filter, grpIDs[0]).Head);
        }

        /// <summary>
        /// Resumes after LastAnswer in the same way as the room enumeration, skipping items whose
        /// RCV totals are identical on both sides.
        /// </summary>
        private ABStatus GetNextRoomItem(ItemComparisonResults itemResults)
        {
            int startAnswer = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            int count = itemResults.Count;
            
            for (int i = startAnswer; i < count; i++)
            {
                if (!itemResults[i].RcvTotalsIdentical)
                {
                    _abEnum.LastAnswer = i;
                    _answer = i;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Yields only subrooms whose HasDifferences is true, in index order.
        /// </summary>
        private ABStatus GetNextSubroom(SubroomComparisonResults subroomResults)
        {
            int startAnswer = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            int count = subroomResults.Count;

            for (int i = startAnswer; i < count; i++)
            {
                if (subroomResults[i].HasDifferences())
                {
                    _abEnum.LastAnswer = i;
                    _answer = i;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// At the leaf only MISS_WALL is enumerated; otherwise an INFO pair must follow.
        /// </summary>
        private ABStatus GetNextValueFromSubroom(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult)
        {
            int index = filter.AnswerID;
            var subroomResults = grpResult.SubroomResults;
            if (index < 0 || index >= subroomResults.Count)
                return ABStatus.NotFound;

            SubroomComparisonResult subroomResult = subroomResults[index];
            if (subroomResult == null)
                return ABStatus.NotFound;

            ABSymbolTree3Doc.ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                return QuestionID != ABID.MISS_WALL ? ABStatus.NotHandled : GetNextMissingWall(subroomResult.MissingWallResults);
            
            if (nextFilter.Question.QuestionID != (int)ABID.INFO)
                return ABStatus.NotHandled;

            return GetNextValueFromSubroomInfo(nextFilter, grpResult, subroomResult);
        }

        /// <summary>
        /// Yields only missing walls whose HasDifferences is true, resuming after LastAnswer.
        /// </summary>
        private ABStatus GetNextMissingWall(MissingWallComparisonResults mwResults)
        {
            int startAnswer = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            int count = mwResults.Count;

            for (int i = startAnswer; i < count; i++)
            {
                if (mwResults[i].HasDifferences())
                {
                    _abEnum.LastAnswer = i;
                    _answer = i;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// A side with no subroom index gives NotFound. Otherwise that side's first group ID and
        /// subroom index build the ProjAB filter.
        /// </summary>
        private ABStatus GetNextValueFromSubroomInfo(ABSymbolTree3Doc.ABPair filter, GroupingComparisonResult grpResult, SubroomComparisonResult subroomResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    if(!subroomResult.SubroomIndex1.HasValue)
                        return ABStatus.NotFound;

                    var projABFilter1 = CreateProjAbSubroomFilter(filter.Next, grpResult.GroupIDs1[0], subroomResult.SubroomIndex1.Value);
                    return GetNextValueFromProjAB(_projAb1, projABFilter1.Head);

                case ABID.EST2:
                    if (!subroomResult.SubroomIndex2.HasValue)
                        return ABStatus.NotFound;

                    var projABFilter2 = CreateProjAbSubroomFilter(filter.Next, grpResult.GroupIDs2[0], subroomResult.SubroomIndex2.Value);
                    return GetNextValueFromProjAB(_projAb2, projABFilter2.Head);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Every enumeration handed to a ProjAB goes through here so that _abEnum stays in step.
        /// Only an OK status triggers the adjustment.
        /// </summary>
        private ABStatus GetNextValueFromProjAB(ProjAB projAB, ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus status = projAB.GetNextValue(filter, _question, _abEnum, out _answer);
            if (status == ABStatus.OK)
                _abEnum.ItemNum--; // put itemNum back to original value because ProjAB call incremented it. ProjAB doesn't have any idea that there's more filter to cascade into.

            return status;
        }

        /// <summary>
        /// At the leaf only BSC is enumerated; any pair below PC_BSC returns NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromBSCs(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter != null || QuestionID != ABID.BSC)
                return ABStatus.NotHandled;

            return GetNextBSC();
        }

        /// <summary>
        /// Yields only BSCs whose HasDifferences is true, resuming after LastAnswer.
        /// </summary>
        private ABStatus GetNextBSC()
        {
            int startAnswer = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            int count = _compResults.BSCs.Count;

            for (int i = startAnswer; i < count; i++)
            {
                if (_compResults.BSCs[i].HasDifferences())
                {
                    _abEnum.LastAnswer = i;
                    _answer = i;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        private ABStatus GetNextValueFromSketch(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.INFO:
                    return GetNextValueFromSketchInfo(filter);
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Builds the same filter as GetValueFromSketchInfo. No SecondEstimate tagging happens on
        /// this path.
        /// </summary>
        private ABStatus GetNextValueFromSketchInfo(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            var projABFilter = CreateProjAbFilter(ABID.SKETCH, 0);
            projABFilter.RemovePairFromTail();
            AppendFilter(ref projABFilter, filter.Next);

            switch ((ABID) filter.AnswerID)
            {
                case ABID.EST1:
                    return GetNextValueFromProjAB(_projAb1, projABFilter.Head);

                case ABID.EST2:
                    return GetNextValueFromProjAB(_projAb2, projABFilter.Head);
            }

            return ABStatus.NotFound;
        }

        private ABStatus GetNextValueFromCategories(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
            {
                switch (QuestionID)
                {
                    case ABID.CATEGORY:
                        // Yields categories whose HasNetChangeDifference is true, resuming after
                        // LastAnswer.
                        int startAnswer = _abEnum.ItemNum == 0 ? 0 : (int) _abEnum.LastAnswer + 1;
                        int count = _compResults.CategoryResults.Count;
                        for (int i = startAnswer; i < count; i++)
                        {
                            if (_compResults.CategoryResults[i].HasNetChangeDifference())
                            {
                                _abEnum.LastAnswer = i;
                                _answer = i;
                                return ABStatus.OK;
                            }
                        }

                        return ABStatus.NotFound;
                }
            }
            else if ((ABID) filter.Question.QuestionID == ABID.CATEGORY)
                return GetNextValueFromCategory(filter);

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Within one category, only a leaf SUMMARY_ITEM question is enumerated.
        /// </summary>
        private ABStatus GetNextValueFromCategory(ABSymbolTree3Doc.ABPair filter)
        {
            int index = filter.AnswerID;
            if (index < 0 || index >= _compResults.CategoryResults.Count)
                return ABStatus.NotFound;

            CategoryComparisonResult result = _compResults.CategoryResults[index];
            if (result == null)
                return ABStatus.NotFound;

            if (filter.Next == null)
                switch (QuestionID)
                {
                    case ABID.SUMMARY_ITEM:
                        return GetNextSummaryItem(result.SummaryItemResults);
                }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Yields summary items whose HasNetChangeDifference is true, resuming after LastAnswer.
        /// </summary>
        private ABStatus GetNextSummaryItem(SummaryItemComparisonResults sumItemResults)
        {
            int startAnswer = _abEnum.ItemNum == 0 ? 0 : (int) _abEnum.LastAnswer + 1;
            int count = sumItemResults.Count;

            for (int i = startAnswer; i < count; i++)
            {
                if (sumItemResults[i].HasNetChangeDifference())
                {
                    _abEnum.LastAnswer = i;
                    _answer = i;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// With no pair, sales taxes are enumerated. A SALES_TAX pair narrows the enumeration to
        /// that tax's exceptions.
        /// </summary>
        private ABStatus GetNextValueFromSalesTaxes(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter == null)
            {
                return QuestionID == ABID.SALES_TAX ? GetNextSalesTax() : ABStatus.NotHandled;
            }

            if (filter.Question.QuestionID != (int)ABID.SALES_TAX)
                return ABStatus.NotHandled;

            return GetNextValueFromSalesTax(filter);
        }

        private ABStatus GetNextSalesTax()
        {
            int startAnswer = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            int count = _compResults.SalesTaxes.Count;

            for (int i = startAnswer; i < count; i++)
            {
                if (_compResults.SalesTaxes[i].HasDifferences())
                {
                    _abEnum.LastAnswer = i;
                    _answer = i;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Only a leaf EXCEPTION question is served. The tax index from GetInt is checked against
        /// Count, and a null entry gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromSalesTax(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null || QuestionID != ABID.EXCEPTION)
                return ABStatus.NotHandled;

            int index = filter.Answer.GetInt();
            if (index >= _compResults.SalesTaxes.Count)
                return ABStatus.NotFound;

            SalesTaxComparisonResult result = _compResults.SalesTaxes[index];
            return result == null ? ABStatus.NotFound : GetNextTaxException(result.TaxExceptionResults);
        }

        /// <summary>
        /// Yields exceptions whose HasDifferences is true, resuming after LastAnswer.
        /// </summary>
        private ABStatus GetNextTaxException(TaxExceptionComparisonResults exceptionResults)
        {
            int startAnswer = (_abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1);
            int count = exceptionResults.Count;

            for (int i = startAnswer; i < count; i++)
            {
                if (exceptionResults[i].HasDifferences())
                {
                    _abEnum.LastAnswer = i;
                    _answer = i;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        private static ABSymbolTree3Doc.ABPairSet CreateProjAbGroupingFilter(ABSymbolTree3Doc.ABPair filter, int grpID)
        {
            return CreateProjAbFilter(filter, ABID.GROUPING, grpID);
        }

        /// <summary>
        /// itemID is typed object so that callers can pass either an int or an ID-plus-activity
        /// string as the key.
        /// </summary>
        private static ABSymbolTree3Doc.ABPairSet CreateProjAbItemFilter(ABSymbolTree3Doc.ABPair filter, object itemID)
        {
            return CreateProjAbFilter(filter, ABID.ITEM, itemID);
        }

        private static ABSymbolTree3Doc.ABPairSet CreateProjAbSumItemFilter(ABSymbolTree3Doc.ABPair filter, int sumItemID, string act)
        {
            return CreateProjAbFilter(filter, ABID.SUMMARY_ITEM, sumItemID + act);
        }

        /// <summary>
        /// Unlike the single-level helpers, this adds a SUBROOM pair after GROUPING and before the
        /// caller's pairs.
        /// </summary>
        private static ABSymbolTree3Doc.ABPairSet CreateProjAbSubroomFilter(ABSymbolTree3Doc.ABPair filter, int grpID, int subroomIdx)
        {
            ABSymbolTree3Doc.ABPairSet projABFilter = CreateProjAbFilter(ABID.GROUPING, grpID);
            projABFilter.AddPairToTail(new ABSymbolTree3Doc.ABPair((int) ABID.SUBROOM, subroomIdx));
            AppendFilter(ref projABFilter, filter);
            return projABFilter;
        }

        private static ABSymbolTree3Doc.ABPairSet CreateProjAbMissingWallFilter(ABSymbolTree3Doc.ABPair filter, int grpID, int subroomIdx, int mwIdx)
        {
            ABSymbolTree3Doc.ABPairSet projABFilter = CreateProjAbFilter(ABID.GROUPING, grpID);
            projABFilter.AddPairToTail(new ABSymbolTree3Doc.ABPair((int)ABID.SUBROOM, subroomIdx));
            projABFilter.AddPairToTail(new ABSymbolTree3Doc.ABPair((int)ABID.MISS_WALL, mwIdx));
            AppendFilter(ref projABFilter, filter);
            return projABFilter;
        }

        private static ABSymbolTree3Doc.ABPairSet CreateProjAbComponentFilter(ABSymbolTree3Doc.ABPair filter, int cmpID)
        {
            return CreateProjAbFilter(filter, ABID.COMPONENT, cmpID);
        }

        /// <summary>
        /// Uses ESTIMATE as the INFO_LEV value and SALES_TAX as the level pair; the exception
        /// helper below adds a TAX_EXCEPTION pair after them.
        /// </summary>
        private static ABSymbolTree3Doc.ABPairSet CreateProjAbSalesTaxFilter(ABSymbolTree3Doc.ABPair filter, int taxIdx)
        {
            var projABFilter = CreateProjAbFilter(ABID.ESTIMATE, ABID.SALES_TAX, taxIdx);
            AppendFilter(ref projABFilter, filter);
            return projABFilter;
        }

        private static ABSymbolTree3Doc.ABPairSet CreateProjAbTaxExceptionFilter(ABSymbolTree3Doc.ABPair filter, int taxIdx, int exceptionIdx)
        {
            var projABFilter = CreateProjAbFilter(ABID.ESTIMATE, ABID.SALES_TAX, taxIdx);
            projABFilter.AddPairToTail(new ABSymbolTree3Doc.ABPair((int)ABID.TAX_EXCEPTION, exceptionIdx));
            AppendFilter(ref projABFilter, filter);
            return projABFilter;
        }

        /// <summary>
        /// Builds the two-pair head for one level, then appends the caller's chain.
        /// </summary>
        private static ABSymbolTree3Doc.ABPairSet CreateProjAbFilter(ABSymbolTree3Doc.ABPair filter, ABID level, object id)
        {
            ABSymbolTree3Doc.ABPairSet projAbFilter = CreateProjAbFilter(level, id);
            AppendFilter(ref projAbFilter, filter);
            return projAbFilter;
        }

        /// <summary>
        /// Adds each pair from filter to the tail, following Next to the end of the chain; a null
        /// filter adds nothing.
        /// </summary>
        private static void AppendFilter(ref ABSymbolTree3Doc.ABPairSet projAbFilter, ABSymbolTree3Doc.ABPair filter)
        {
            for (ABSymbolTree3Doc.ABPair nextFilter = filter; nextFilter != null; nextFilter = nextFilter.Next)
                projAbFilter.AddPairToTail(nextFilter);
        }

        /// <summary>
        /// Uses the same ID both as the INFO_LEV value and as the level pair, so GROUPING gives
        /// [INFO_LEV=GROUPING][GROUPING=id].
        /// </summary>
        private static ABSymbolTree3Doc.ABPairSet CreateProjAbFilter(ABID level, object id)
        {
            return CreateProjAbFilter(level, level, id);
        }

        /// <summary>
        /// Starts a new pair set with an INFO_LEV pair at its head and makes that pair the handler.
        /// It resets the working handler and only then adds the level pair with the given ID.
        /// </summary>
        private static ABSymbolTree3Doc.ABPairSet CreateProjAbFilter(ABID infoLevLevel, ABID level, object id)
        {
            ABSymbolTree3Doc.ABPair infoLevFilter = new ABSymbolTree3Doc.ABPair((int)ABID.INFO_LEV, infoLevLevel);

            ABSymbolTree3Doc.ABPairSet projAbFilter = new ABSymbolTree3Doc.ABPairSet();
            projAbFilter.AddPairToHead(infoLevFilter);
            projAbFilter.HandlerPair = infoLevFilter;
            projAbFilter.ResetWorkingHandler();

            projAbFilter.AddPairToTail(new ABSymbolTree3Doc.ABPair((int)level, id));
            return projAbFilter;
        }

        /// <summary>
        /// Clears the shared CategoryComparison.CatCodesFilter and adds each given code through
        /// AddIfNotExists. A null array leaves the filter empty.
        /// </summary>
        private void AddCatCodesToFilter(string[] catCodes)
        {
            CategoryComparison.CatCodesFilter.Clear();

            if (catCodes != null)
                foreach (string catCode in catCodes)
                    CategoryComparison.CatCodesFilter.AddIfNotExists(catCode);
        }

        /// <summary>
        /// Each handler wraps one ProjAB's GetValueFromSketchImage: handler 1 is bound to estimate
        /// 1's ProjAB and handler 2 to estimate 2's.
        /// </summary>
        public SketchImageHandler GetSketchImageHandler1()
        {
            return new SketchImageHandler(_projAb1.GetValueFromSketchImage);
        }

        public SketchImageHandler GetSketchImageHandler2()
        {
            return new SketchImageHandler(_projAb2.GetValueFromSketchImage);
        }
    }
}
