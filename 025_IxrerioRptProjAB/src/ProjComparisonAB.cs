/*
 * Answers report questions that compare two estimates, a first (earlier) one and a second (later)
 * one. Each estimate is wrapped in a ProjAB, and one EstimateComparisonResults holds the compared
 * data: coverages, groupings (rooms) with their items, subrooms and missing walls, BSCs,
 * categories with summary items, and sales taxes with their exceptions. A constructor fills those
 * results, either by comparing the two estimates directly or by loading groups from QR data and
 * updating them from accumulated amounts. GetValue and GetNextValue walk the ABPair filter chain
 * one level at a time. They answer comparison questions from the results, or rebuild a filter and
 * forward per-estimate questions to the matching ProjAB.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;

using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

using EstimateData = Ixrerio.Busi.EstimateData;

namespace Ixrerio.Rpt.ProjAB
{
    /// <summary>
    /// Comparison answer provider over two estimates. Any top-level answer ID that is not routed
    /// here falls through to the second estimate's ProjAB, for both single answers and enumeration.
    /// </summary>
    public class ProjComparisonAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Passed to both ProjAB constructors, so both sides are accumulated with the same ignore
        /// settings for bid item names, bid item descriptions and bucket names.
        /// </summary>
        private const ProjAmountsIgnore _ignoreFlags = ProjAmountsIgnore.BidItemNames | ProjAmountsIgnore.BidItemDescriptions | ProjAmountsIgnore.BucketNames;
        /// <summary>
        /// Base comparison flags. The first constructor may OR WorksheetCompare into this field.
        /// The QR constructor builds a local copy with extra flags and leaves this field unchanged.
        /// </summary>
        private readonly EstimateComparisonFlags _comparisonFlags = EstimateComparisonFlags.CheckAllDifferences | EstimateComparisonFlags.MatchSharingItems;
        /// <summary>
        /// Wraps the first estimate. It is set by SetupProjABs at the start of both constructors,
        /// before any other member reads it.
        /// </summary>
        [NotNull] private ProjAB _projAb1;
        /// <summary>
        /// Wraps the second estimate. EstData, the QR groups and the fallback answers all come from
        /// this side.
        /// </summary>
        [NotNull] private ProjAB _projAb2;
        /// <summary>
        /// Assigned exactly once in each constructor. Every comparison answer below (totals, rooms,
        /// BSCs, categories, taxes) reads from this object.
        /// </summary>
        private readonly EstimateComparisonResults _compResults;

        /// <summary>
        /// Byte caches for the three change-marker images. They stay null until the matching
        /// property below is first read.
        /// </summary>
        private byte[] _imgModified;
        private byte[] _imgDeleted;
        private byte[] _imgAdded;

        /// <summary>
        /// Builds the comparison by running EstimateComparison.Compare on the two estimates. Unlike
        /// the QR constructor, it does not call Accumulate.
        /// </summary>
        public ProjComparisonAB([NotNull] EstimateData.EstData estData1, [NotNull] EstimateData.EstData estData2)
        {
            // Wraps both estimates first. The Compare call below receives estData1 and estData2
            // themselves, not the ProjAB amounts.
            SetupProjABs(estData1, estData2);
            // Determine if one estimate is the baseline for another
            if (estData1.Info.ProjCode == estData2.Info.ProjCode && !estData1.Info.ScopeCopiedFromAnotherProject && !estData2.Info.ScopeCopiedFromAnotherProject)
            {
                // WorksheetCompare is added only when both estimates share a project code and
                // neither one had its scope copied from another project. For example, equal codes
                // where the second estimate's scope was copied leave the flag off.
                _comparisonFlags |= EstimateComparisonFlags.WorksheetCompare;
            }
            string fatalError;
            // The results come from Compare using the flags settled above. The out error text is
            // filled by the call, and the results object is kept as returned.
            _compResults = EstimateComparison.Compare(estData1, estData2, _comparisonFlags, out fatalError);
        }

        /// <summary>
        /// Builds the comparison from QR accumulation data, treating the original estimate as the
        /// first side and the current estimate as the second. Groups are loaded from stored QR data
        /// rather than recomputed by Compare.
        /// </summary>
        public ProjComparisonAB([NotNull] QrAccumEstData qrEstData)
        {
            SetupProjABs(qrEstData.OriginalEstData, qrEstData.CurrentEstData);
            // Must run before UpdateComparisonResults below, because that call reads both sides'
            // ProjAmounts, which Accumulate fills.
            Accumulate();
            // EstData is the second (current) estimate here, so the group results are loaded from
            // that estimate's QR data document.
            _compResults = new EstimateComparisonResults { Groups = GroupingComparisonResults.LoadFromQrDataDoc(EstData.QrData) };
            // Both extra flags are added unconditionally here, without the project-code test the
            // other constructor applies. They go into a local copy, so _comparisonFlags keeps its
            // base value.
            var comparisonFlags = _comparisonFlags | EstimateComparisonFlags.WorksheetCompare
                                                                | EstimateComparisonFlags.UseProjAmountsForExtraResults;
            // Fills the remaining comparison data from the two accumulated ProjAmounts into the
            // results that already hold the loaded groups.
            EstimateComparison.UpdateComparisonResults(_compResults, _projAb1.ProjAmounts, _projAb2.ProjAmounts, comparisonFlags);
        }

        /// <summary>
        /// Gives both sides identical setup in the same order: create the wrapper with the shared
        /// ignore flags, suppress empty groups, then set description-prefix settings from the
        /// estimate.
        /// </summary>
        private void SetupProjABs([NotNull] EstimateData.EstData estData1, [NotNull] EstimateData.EstData estData2)
        {
            _projAb1 = new ProjAB(estData1, _ignoreFlags);
            // Set on the amounts settings before any accumulation, so empty groups are left out
            // when Accumulate later runs.
            _projAb1.ProjAmounts.Settings.SuppressEmptyGrps = true;
            _projAb1.SetPrefixSettingsBasedOnEstimate();
            _projAb2 = new ProjAB(estData2, _ignoreFlags);
            _projAb2.ProjAmounts.Settings.SuppressEmptyGrps = true;
            _projAb2.SetPrefixSettingsBasedOnEstimate();
        }

        /// <summary>
        /// Represents the later of the 2 estimates in the comparison
        /// </summary>
        [NotNull]
        public EstimateData.EstData EstData
        {
            // Always the second estimate, in both constructors.
            get { return _projAb2.EstData; }
        }

        [CanBeNull]
        private byte[] ImageModified
        {
            // Lazy cache with ??=-style assignment. If the resource lookup returns null, nothing
            // is cached and the next read tries the lookup again.
            get { return _imgModified ?? (_imgModified = Core.Data.Res.RC.GetImageResource("Images.Replace.png")); }
        }

        [CanBeNull]
        private byte[] ImageDeleted
        {
            // Same lazy caching as ImageModified, for the marker used with ComparisonType.Removed.
            get { return _imgDeleted ?? (_imgDeleted = Core.Data.Res.RC.GetImageResource("Images.Downgrade.png")); }
        }

        [CanBeNull]
        private byte[] ImageAdded
        {
            // Same lazy caching, for the marker used with ComparisonType.Added.
            get { return _imgAdded ?? (_imgAdded = Core.Data.Res.RC.GetImageResource("Images.Upgrade.png")); }
        }

        [NotNull]
        public string TranslatorCulture
        {
            // Reads only the first estimate's translator culture. This matches the second one as
            // long as the culture is changed only through this setter.
            get { return _projAb1.EstData.Translator.Culture; }
            set
            {
                // Both translators receive the same culture, so display strings built from either
                // side use one language.
                _projAb1.EstData.Translator.SetCulture(value);
                _projAb2.EstData.Translator.SetCulture(value);
            }
        }

        /// <summary>
        /// Accumulates amounts for both sides. The QR constructor calls this before its results
        /// update. Deductible questions read ReportTots from these amounts.
        /// </summary>
        public void Accumulate()
        {
            _projAb1.AccumulateProjAmounts();
            _projAb2.AccumulateProjAmounts();
        }

        /// <summary>
        /// Entry point for single answers. It validates the top-level pair, routes on its answer ID
        /// to a comparison branch, and hands that branch the rest of the filter chain
        /// (filter.Next).
        /// </summary>
        protected override ABStatus GetValue([NotNull] ABPair filter)
        {
            // Any status other than OK from the base check is returned unchanged, and no branch is
            // tried.
            ABStatus status = TopLevelFilterCheck(filter);
            if (status != ABStatus.OK)
                return status;

            // The top pair's answer ID selects the comparison section. The two ProjComp*Estimate
            // IDs address one side directly instead of the comparison.
            switch ((ABID)filter.AnswerID)
            {
                case ABID.ProjCompFirstEstimate:
                    return GetValueFromEstimate(filter.Next, _projAb1);
                case ABID.ProjCompSecondEstimate:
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
                case ABID.ProjCompAddon:
                    return GetValueFromAddons(filter.Next);
            }

            // Unrouted IDs go to the second estimate with the whole filter, including the top
            // pair. A returned string that is a full set of sketch callback parameters is
            // rewritten so the callback targets the second estimate.
            status = _projAb2.GetValue(filter, _question, out _answer);
            var scparams = _answer as string;
            if (status == ABStatus.OK && scparams != null && SketchCallbackParams.IsFullValidParams(scparams))
                _answer = SetToUseSecondEstimate(scparams);
            return status;
        }

        /// <summary>
        /// With more filter pairs, the whole remaining chain is forwarded to the chosen ProjAB.
        /// With none, the method answers four identity questions directly, and any other question
        /// returns NotHandled.
        /// </summary>
        private ABStatus GetValueFromEstimate(ABPair filter, [NotNull] ProjAB projAB)
        {
            if (filter != null)
                return projAB.GetValue(filter, _question, out _answer);
            switch (QuestionID)
            {
                case ABID.EST_NAME:
                    _answer = projAB.EstData.Info.ProjCode;
                    return ABStatus.OK;
                case ABID.PL_CODE:
                    _answer = projAB.EstData.Prm.PriceList;
                    return ABStatus.OK;
                case ABID.SNAPSHOT:
                    _answer = projAB.EstData.Info.ProjectSnapshotName;
                    return ABStatus.OK;
                case ABID.CHANGE:
                    _answer = projAB.EstData.Info.ProjectSnapshotChangeNum;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The pair below PC_TOTALS must ask ProjCompTotalNum. Its answer ID is then used as a
        /// coverage index.
        /// </summary>
        private ABStatus GetValueFromTotals(ABPair filter)
        {
            if (filter == null || (ABID)filter.Question.QuestionID != ABID.ProjCompTotalNum)
                return ABStatus.NotHandled;
            return GetValueFromTotalsCoverage(filter);
        }

        /// <summary>
        /// Two shapes are accepted. With no pair below the coverage pair, only CovName is answered.
        /// Otherwise exactly one AMOUNT pair must follow, and its answer ID picks first, second or
        /// net change.
        /// </summary>
        private ABStatus GetValueFromTotalsCoverage([NotNull] ABPair filter)
        {
            int covIdx = filter.AnswerID;
            ABPair nextFilter = filter.Next;
            if (nextFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.CovName:
                        // Bounds check against the compared coverages. An index outside
                        // 0..Count-1, including -1, gives NotFound.
                        if (covIdx < _compResults.Coverages.Count && covIdx >= 0)
                        {
                            _answer = _compResults.Coverages[covIdx].Name;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                }
                return ABStatus.NotHandled;
            }

            // The AMOUNT pair must be the last pair in the chain. A longer chain, or a different
            // question, returns NotHandled.
            if ((ABID)nextFilter.Question.QuestionID != ABID.AMOUNT || nextFilter.Next != null)
                return ABStatus.NotHandled;

            // filter.Next is the same AMOUNT pair held in nextFilter. Its answer ID selects which
            // side's amounts to report.
            switch ((ABID)filter.Next.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromEst1CovAmount(covIdx);
                case ABID.EST2:
                    return GetValueFromEst2CovAmount(covIdx);
                case ABID.NET_CHANGE:
                    return GetValueFromCovNetChange(covIdx);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads the first side (Amounts1) of each comparison total for the given coverage index.
        /// DEDUCT and RCV_TOTAL also use the first ProjAB's report totals and map the index through
        /// the first estimate's coverages.
        /// </summary>
        private ABStatus GetValueFromEst1CovAmount(int covIdx)
        {
            switch (QuestionID)
            {
                case ABID.DEDUCT:
                    _answer = GetDeductible(covIdx, _projAb1.ProjAmounts.ReportTots, true);
                    return ABStatus.OK;
                case ABID.BSC:
                    _answer = _compResults.BSCs.BaseAmounts.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.ADDITIONAL:
                    _answer = _compResults.AdditionalCharges.BaseAmounts.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.RCV:
                    // The grand totals are fetched with the argument false on every coverage-level
                    // path. The room-level paths call their own GetGrandTotals with true.
                    _answer = _compResults.GetGrandTotals(false).Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsIncludingIdenticalItems.Amounts1.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.RCV_TOTAL:
                    // Grand-total RCV minus the deductible, floored at zero. For example, RCV 800
                    // with a 1000 deductible gives 0, and RCV 1500 with 500 gives 1000.
                    _answer = GetRcvTotal(_compResults.GetGrandTotals(false).Amounts1.GetRcvByCov(covIdx), covIdx, _projAb1.ProjAmounts.ReportTots, true);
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
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// A coverage index of -1 goes straight through as -1 to the report totals. Any other index
        /// is first mapped to that side's coverage ID. If the mapping fails, the deductible is 0
        /// and the report totals are not read.
        /// </summary>
        private double GetDeductible(int covIdx, [NotNull] ReportTotals rptTotals, bool fromEstimate1)
        {
            if (covIdx == -1)
                return rptTotals.GetDeductByCov(-1);
            int covID;
            // The fromEstimate1 flag chooses whose coverage list the index is resolved against,
            // since the same comparison index can map to different IDs on each side.
            return _compResults.GetCoverageIdFromIndex(covIdx, fromEstimate1, out covID) ? rptTotals.GetDeductByCov(covID) : 0;
        }

        private double GetRcvTotal(double rcv, int covIdx, [NotNull] ReportTotals rptTotals, bool fromEstimate1)
        {
            // Clamp example: rcv 300 with a deductible of 500 gives 0 rather than -200.
            return SysMath.AtLeastZero(rcv - GetDeductible(covIdx, rptTotals, fromEstimate1));
        }

        /// <summary>
        /// Mirror of the first-side method. It reads Amounts2 and resolves deductibles through the
        /// second ProjAB's report totals with fromEstimate1 false.
        /// </summary>
        private ABStatus GetValueFromEst2CovAmount(int covIdx)
        {
            switch (QuestionID)
            {
                case ABID.DEDUCT:
                    _answer = GetDeductible(covIdx, _projAb2.ProjAmounts.ReportTots, false);
                    return ABStatus.OK;
                case ABID.BSC:
                    _answer = _compResults.BSCs.BaseAmounts.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.ADDITIONAL:
                    _answer = _compResults.AdditionalCharges.BaseAmounts.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.RCV:
                    _answer = _compResults.GetGrandTotals(false).Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsIncludingIdenticalItems.Amounts2.GetRcvByCov(covIdx);
                    return ABStatus.OK;
                case ABID.RCV_TOTAL:
                    _answer = GetRcvTotal(_compResults.GetGrandTotals(false).Amounts2.GetRcvByCov(covIdx), covIdx, _projAb2.ProjAmounts.ReportTots, false);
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
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Net change is always second minus first. Most cases use the comparison object's own
        /// per-coverage net change. DEDUCT and RCV_TOTAL are computed here from the two sides.
        /// </summary>
        private ABStatus GetValueFromCovNetChange(int covIdx)
        {
            switch (QuestionID)
            {
                case ABID.DEDUCT:
                    // A positive value means the second estimate's deductible is higher. For
                    // example, 1000 versus 500 gives 500.
                    _answer = GetDeductible(covIdx, _projAb2.ProjAmounts.ReportTots, false) - GetDeductible(covIdx, _projAb1.ProjAmounts.ReportTots, true);
                    return ABStatus.OK;
                case ABID.BSC:
                    _answer = _compResults.BSCs.BaseAmounts.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;
                case ABID.ADDITIONAL:
                    _answer = _compResults.AdditionalCharges.BaseAmounts.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;
                case ABID.RCV:
                    _answer = _compResults.GetGrandTotals(false).GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsIncludingIdenticalItems.GetRcvNetChangeByCov(covIdx);
                    return ABStatus.OK;
                case ABID.RCV_TOTAL:
                    // Each side is clamped at zero before subtracting, so this differs from the
                    // net RCV minus the net deductible. Example: first side RCV 300 with
                    // deductible 500 gives 0, second side RCV 900 with deductible 500 gives 400,
                    // so the answer is 400 rather than 600.
                    _answer = GetRcvTotal(_compResults.GetGrandTotals(false).Amounts2.GetRcvByCov(covIdx), covIdx, _projAb2.ProjAmounts.ReportTots, false) 
                        - GetRcvTotal(_compResults.GetGrandTotals(false).Amounts1.GetRcvByCov(covIdx), covIdx, _projAb1.ProjAmounts.ReportTots, true);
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
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Below PC_ROOMS, a ROOM pair addresses one grouping by index, while an AMOUNT pair asks
        /// for totals across all rooms.
        /// </summary>
        private ABStatus GetValueFromRooms(ABPair filter)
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
        /// The all-rooms AMOUNT pair must be the last pair. Its answer ID picks first, second or
        /// net change, and any other value returns NotHandled.
        /// </summary>
        private ABStatus GetValueFromRoomsAmount([NotNull] ABPair filter)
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
        /// All-rooms totals for the first side. RCV uses the total that excludes identical items
        /// and BSCs, while ITEM_TOTAL uses base amounts that exclude identical items.
        /// </summary>
        private ABStatus GetValueFromRoomsAmountEst1()
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = _compResults.TotalExcludingIdenticalItemsAndBsc.Amounts1.RcvTotal;
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsExcludingIdenticalItems.Amounts1.RcvTotal;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Same two totals as the first-side method, read from Amounts2.
        /// </summary>
        private ABStatus GetValueFromRoomsAmountEst2()
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = _compResults.TotalExcludingIdenticalItemsAndBsc.Amounts2.RcvTotal;
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsExcludingIdenticalItems.Amounts2.RcvTotal;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Net change of the same two all-rooms totals, taken from each comparison total's own
        /// net-change method.
        /// </summary>
        private ABStatus GetValueFromRoomsAmountNetChange()
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = _compResults.TotalExcludingIdenticalItemsAndBsc.GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = _compResults.TotalBaseAmountsExcludingIdenticalItems.GetRcvNetChange();
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves one compared grouping by index, giving NotFound for an index out of range or a
        /// null entry. With no pair below, it answers room-level flags. Otherwise it routes to room
        /// info, items, amounts or subrooms.
        /// </summary>
        private ABStatus GetValueFromRoom([NotNull] ABPair filter)
        {
            int groupingIdx = filter.AnswerID;
            if (groupingIdx < 0 || groupingIdx >= _compResults.Groups.Count)
                return ABStatus.NotFound;
            GroupingComparisonResult grpResult = _compResults.Groups[groupingIdx];
            if (grpResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        // The comparison type is returned as its int value, not the enum.
                        _answer = (int)grpResult.GetComparisonType();
                        return ABStatus.OK;
                    case ABID.IMAGE:
                        // The answer is a null image, with status OK, when the type is not
                        // Modified, Added or Removed.
                        _answer = GetImageFromType(grpResult.GetComparisonType());
                        return ABStatus.OK;
                    case ABID.VARS_DIFF:
                        _answer = grpResult.VarsDiffer;
                        return ABStatus.OK;
                    case ABID.ProjCompRoomNextItemWithDifferences:
                        // checked makes the +1 throw OverflowException when the index is
                        // int.MaxValue. The answer is true when no later room has item
                        // differences, so this room is the last one with differences. Example:
                        // differences only in rooms 1 and 3 of 0..4 gives false on room 1 (room 3
                        // is found) and true on room 3.
                        int nextRoomIdx = checked(groupingIdx + 1);
                        _answer = !GetNextRoomWithItemDifferences(ref nextRoomIdx);
                        return ABStatus.OK;
                    case ABID.SUBROOM:
                        // True when any subroom of this room has differences. Per-subroom details
                        // are reached through a SUBROOM pair below.
                        _answer = grpResult.SubroomResults.HasDifferences();
                        return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            // The pair's question ID is compared as int against the ABID values. Each sub-level
            // receives the sub-pair itself, and its answer ID carries the index or side.
            switch ((int)subFilter.Question.QuestionID)
            {
                case (int)ABID.INFO:
                    return GetValueFromRoomInfo(subFilter, grpResult);
                case (int)ABID.ITEM:
                    return GetValueFromRoomItem(subFilter, grpResult.ItemResults);
                case (int)ABID.AMOUNT:
                    return GetValueFromRoomAmount(subFilter, grpResult);
                case (int)ABID.SUBROOM:
                    return GetValueFromSubroom(subFilter, grpResult);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The answer ID of the INFO pair chooses the side. Each side passes its own list of group
        /// IDs from this comparison result.
        /// </summary>
        private ABStatus GetValueFromRoomInfo([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult)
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
        /// A room may map to several groups on one side, but only the first ID is used. An empty
        /// list means the room does not exist on that side and returns NotHandled.
        /// </summary>
        private ABStatus GetValueFromGrouping(ABPair filter, [NotNull] IDRefList grpIDs, [NotNull] ProjAB projAB)
        {
            if (grpIDs.Count == 0)
                return ABStatus.NotHandled;
            // The forwarded chain is an information-level GROUPING pair, then the GROUPING/ID
            // pair, then whatever pairs followed INFO.
            ABPairSet projAbFilter = CreateProjAbGroupingFilter(filter, grpIDs[0]);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// A per-room AMOUNT pair must be the last pair. Its answer ID picks first, second or net
        /// change.
        /// </summary>
        private ABStatus GetValueFromRoomAmount([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult)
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
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Per-room totals for the first side. Every total is fetched with the argument true,
        /// unlike the coverage-level grand totals, which use false.
        /// </summary>
        private ABStatus GetValueFromRoomAmountEst1([NotNull] ItemComparisonResults itemResults)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResults.GetTotalBaseAmounts(true).Amounts1.RcvTotal;
                    return ABStatus.OK;
                case ABID.RCV:
                    _answer = itemResults.GetGrandTotals(true).Amounts1.RcvTotal;
                    return ABStatus.OK;
                case ABID.ADDON1:
                    _answer = itemResults.GetTotalAddons1(true).Amounts1.RcvTotal;
                    return ABStatus.OK;
                case ABID.ADDON2:
                    _answer = itemResults.GetTotalAddons2(true).Amounts1.RcvTotal;
                    return ABStatus.OK;
                case ABID.SALES_TAX:
                    _answer = itemResults.GetTotalSalesTaxes(true).Amounts1.RcvTotal;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Same five per-room totals as the first-side method, read from Amounts2.
        /// </summary>
        private ABStatus GetValueFromRoomAmountEst2([NotNull] ItemComparisonResults itemResults)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResults.GetTotalBaseAmounts(true).Amounts2.RcvTotal;
                    return ABStatus.OK;
                case ABID.RCV:
                    _answer = itemResults.GetGrandTotals(true).Amounts2.RcvTotal;
                    return ABStatus.OK;
                case ABID.ADDON1:
                    _answer = itemResults.GetTotalAddons1(true).Amounts2.RcvTotal;
                    return ABStatus.OK;
                case ABID.ADDON2:
                    _answer = itemResults.GetTotalAddons2(true).Amounts2.RcvTotal;
                    return ABStatus.OK;
                case ABID.SALES_TAX:
                    _answer = itemResults.GetTotalSalesTaxes(true).Amounts2.RcvTotal;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Per-room net changes of the same five totals, each from its comparison total's
        /// GetRcvNetChange.
        /// </summary>
        private ABStatus GetValueFromRoomAmountNetChange([NotNull] ItemComparisonResults itemResults)
        {
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = itemResults.GetTotalBaseAmounts(true).GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.RCV:
                    _answer = itemResults.GetGrandTotals(true).GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.ADDON1:
                    _answer = itemResults.GetTotalAddons1(true).GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.ADDON2:
                    _answer = itemResults.GetTotalAddons2(true).GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.SALES_TAX:
                    _answer = itemResults.GetTotalSalesTaxes(true).GetRcvNetChange();
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves one item comparison within a room by index, giving NotFound for an index out of
        /// range or a null entry. With no pair below, it answers change flags and descriptions.
        /// Otherwise it routes to item info or amounts.
        /// </summary>
        private ABStatus GetValueFromRoomItem([NotNull] ABPair filter, [NotNull] ItemComparisonResults itemResults)
        {
            int itemIdx = filter.AnswerID;
            if (itemIdx < 0 || itemIdx >= itemResults.Count)
                return ABStatus.NotFound;
            ItemComparisonResult itemResult = itemResults[itemIdx];
            if (itemResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)itemResult.GetComparisonType();
                        return ABStatus.OK;
                    case ABID.IMAGE:
                        _answer = GetImageFromType(itemResult.GetComparisonType());
                        return ABStatus.OK;
                    case ABID.CAT_CHANGED:
                        _answer = itemResult.CategoryDifferent;
                        return ABStatus.OK;
                    case ABID.SEL_CHANGED:
                        _answer = itemResult.SelectorDifferent;
                        return ABStatus.OK;
                    case ABID.ACT_CHANGED:
                        _answer = itemResult.ActivityDifferent;
                        return ABStatus.OK;
                    case ABID.DESC_CHANGED:
                        _answer = itemResult.DescriptionDifferent;
                        return ABStatus.OK;
                    case ABID.CALC_CHANGED:
                        _answer = itemResult.CalcDifferent;
                        return ABStatus.OK;
                    case ABID.QTY_CHANGED:
                        _answer = itemResult.QtyDifferent;
                        return ABStatus.OK;
                    case ABID.UNIT_CHANGED:
                        _answer = itemResult.UnitCodeDifferent;
                        return ABStatus.OK;
                    case ABID.ADDONS_CHANGED:
                        _answer = itemResult.ApplyAddonsDifferent;
                        return ABStatus.OK;
                    case ABID.TAXABLE_CHANGED:
                        _answer = itemResult.TaxableDifferent;
                        return ABStatus.OK;
                    // The formatted RTF description is built from the second estimate's item. The
                    // plain ProjCompItemDescription below comes from the first estimate's item.
                    case ABID.FORMATTED_DESC:
                        return GetFormattedItemDescription(itemResult);
                    case ABID.UNIT_PRICE_DIFF:
                        _answer = itemResult.UnitPriceDifferent;
                        return ABStatus.OK;
                    case ABID.ProjCompItemDescription:
                        return GetItemDescription(itemResult);
                }
                return ABStatus.NotHandled;
            }

            // Only INFO and AMOUNT are valid below an item. Any other question returns NotHandled.
            switch ((int)subFilter.Question.QuestionID)
            {
                case (int)ABID.INFO:
                    return GetValueFromRoomItemInfo(subFilter, itemResult);
                case (int)ABID.AMOUNT:
                    return GetValueFromRoomItemAmount(subFilter, itemResult);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Maps a comparison type to its marker image. Any other type, including an unchanged
        /// entry, gives null. Callers still return OK, so the report receives a null image.
        /// </summary>
        [CanBeNull]
        private byte[] GetImageFromType(ComparisonType comparisonType)
        {
            switch (comparisonType)
            {
                case ComparisonType.Modified:
                    return ImageModified;
                case ComparisonType.Added:
                    return ImageAdded;
                case ComparisonType.Removed:
                    return ImageDeleted;
            }
            return null;
        }

        /// <summary>
        /// Builds a plain text description for the first estimate's item, formatted as "line.
        /// category selector activity description". If the item ID cannot be resolved to a transfer
        /// item, the result is NotFound.
        /// </summary>
        private ABStatus GetItemDescription([NotNull] ItemComparisonResult itemResult)
        {
            TransferItemDoc trItem;
            if (!_projAb1.LaborMinimumVirtualizor.GetTransferItem(itemResult.ItemID1, null, out trItem))
                return ABStatus.NotFound;

            // GetLineNum runs before Act is overwritten below, because it tests the transfer
            // item's own Act for "&".
            string lineNum = GetLineNum(trItem, itemResult.ItemAct1);
            string catDisp = _projAb2.Translator.CatCodeToDisplay(trItem.Cat);
            string selDisp = _projAb2.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel);
            string actDisp = _projAb2.Translator.ActCodeToDisplay(itemResult.ItemAct1);
            // The compared activity, or "+" when there is none, is written onto the transfer item
            // before it is passed to ExpandDescAndTranslate and PrefixDescription.
            trItem.Act = itemResult.ItemAct1 ?? "+";
            string desc;
            _projAb1.EstData.ExpandDescAndTranslate(trItem, out desc);
            _projAb1.PrefixDescription(ref desc, trItem);
            _answer = String.Format("{0}. {1} {2} {3} {4}", lineNum, catDisp, selDisp, actDisp, desc);
            return ABStatus.OK;
        }

        /// <summary>
        /// Builds an RTF description for the second estimate's item, using the same field order as
        /// the plain version. It returns NotFound when ItemID2 does not resolve to a transfer item.
        /// </summary>
        private ABStatus GetFormattedItemDescription([NotNull] ItemComparisonResult itemResult)
        {
            TransferItemDoc trItem;
            if (!_projAb2.LaborMinimumVirtualizor.GetTransferItem(itemResult.ItemID2, null, out trItem))
                return ABStatus.NotFound;

            string lineNum = GetLineNum(trItem, itemResult.ItemAct2);
            // Added or removed items bold every part. Modified items bold only the parts whose own
            // difference flag is set.
            bool boldIt = itemResult.GetComparisonType() != ComparisonType.Modified;
            string catDisp = _projAb2.Translator.CatCodeToDisplay(trItem.Cat);
            string selDisp = _projAb2.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel);
            string actDisp = _projAb2.Translator.ActCodeToDisplay(itemResult.ItemAct2);
            trItem.Act = itemResult.ItemAct2 ?? "+";
            string desc;
            _projAb2.EstData.ExpandDescAndTranslate(trItem, out desc);
            _projAb2.PrefixDescription(ref desc, trItem);
            // "}}}" in the format string is an escaped brace pair followed by one literal brace,
            // so the output ends with a single "}" that closes the RTF group opened by the header
            // argument.
            _answer = String.Format("{0} {1}. {2} {3} {4} {5}}}",
                @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                lineNum,
                boldIt || itemResult.CategoryDifferent ? BoldIt(catDisp) : catDisp,
                boldIt || itemResult.SelectorDifferent ? BoldIt(selDisp) : selDisp,
                boldIt || itemResult.ActivityDifferent ? BoldIt(actDisp) : actDisp,
                boldIt || itemResult.DescriptionDifferent ? BoldIt(desc) : desc);
            return ABStatus.OK;
        }

        [CanBeNull]
        private static string GetLineNum([NotNull] TransferItemDoc trItem, [CanBeNull] string act)
        {
            // "n0" formats the integer with group separators and no decimals under the current
            // culture. For example, 1234 becomes "1,234" in en-US.
            string lineNum = trItem.LineNumber.ToString("n0");
            // A suffix is added only when the item's own Act is "&". An activity of "-" gets
            // suffix A, and any other activity, including null, gets suffix B.
            if (trItem.Act == "&")
                lineNum += act == "-" ? RS.LIN_NUM_SUFFIX_A : RS.LIN_NUM_SUFFIX_B;
            return lineNum;
        }

        private static string BoldIt(string textToBold)
        {
            // In RTF, \b turns bold on and \b0 turns it off. The spaces end each control word so
            // the text is not read as part of it.
            return String.Format(@"\b {0} \b0", textToBold);
        }

        /// <summary>
        /// The answer ID of the INFO pair chooses the side. Each side passes its own item ID and
        /// activity from the comparison result.
        /// </summary>
        private ABStatus GetValueFromRoomItemInfo([NotNull] ABPair filter, [NotNull] ItemComparisonResult itemResult)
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
        /// An item ID of 0 means the item is absent on that side, so the result is NotHandled. The
        /// key is the int ID when there is no activity, and otherwise the string ID+activity. For
        /// example, 57 with "-" gives "57-".
        /// </summary>
        private ABStatus GetValueFromProjAbItem([CanBeNull] ABPair filter, int itemID, [CanBeNull] string act, [NotNull] ProjAB projAB)
        {
            if (itemID == 0)
                return ABStatus.NotHandled;

            // Both branches call the same helper, whose id parameter is an object, so either an
            // int or a string key can be passed.
            var projAbFilter = String.IsNullOrEmpty(act)
                         ? CreateProjAbItemFilter(filter, itemID)
                         : CreateProjAbItemFilter(filter, itemID + act);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// An item AMOUNT pair must be the last pair. Its answer ID picks first, second or net
        /// change.
        /// </summary>
        private ABStatus GetValueFromRoomItemAmount([NotNull] ABPair filter, [NotNull] ItemComparisonResult itemResult)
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
        /// For a single item, RCV maps to RcvTotal1 and ITEM_TOTAL maps to RCV1. The add-on and tax
        /// cases read the first-side totals of the item's own comparisons.
        /// </summary>
        private ABStatus GetValueFromRoomItemAmountEst1([NotNull] ItemComparisonResult itemResult)
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = itemResult.RcvTotal1;
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = itemResult.RCV1;
                    return ABStatus.OK;
                case ABID.ADDON1:
                    _answer = itemResult.Addons1.Amounts1.RcvTotal;
                    return ABStatus.OK;
                case ABID.ADDON2:
                    _answer = itemResult.Addons2.Amounts1.RcvTotal;
                    return ABStatus.OK;
                case ABID.SALES_TAX:
                    _answer = itemResult.SalesTaxes.Amounts1.RcvTotal;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Mirror of the first-side method: RcvTotal2, RCV2 and the Amounts2 side of the item's
        /// add-on and tax comparisons.
        /// </summary>
        private ABStatus GetValueFromRoomItemAmountEst2([NotNull] ItemComparisonResult itemResult)
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = itemResult.RcvTotal2;
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = itemResult.RCV2;
                    return ABStatus.OK;
                case ABID.ADDON1:
                    _answer = itemResult.Addons1.Amounts2.RcvTotal;
                    return ABStatus.OK;
                case ABID.ADDON2:
                    _answer = itemResult.Addons2.Amounts2.RcvTotal;
                    return ABStatus.OK;
                case ABID.SALES_TAX:
                    _answer = itemResult.SalesTaxes.Amounts2.RcvTotal;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// RCV net change comes from the item's combined total amounts, while ITEM_TOTAL uses only
        /// its base amounts.
        /// </summary>
        private ABStatus GetValueFromRoomItemAmountNetChange([NotNull] ItemComparisonResult itemResult)
        {
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = itemResult.GetTotalAmounts().GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.ITEM_TOTAL:
                    _answer = itemResult.BaseAmounts.GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.ADDON1:
                    _answer = itemResult.Addons1.GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.ADDON2:
                    _answer = itemResult.Addons2.GetRcvNetChange();
                    return ABStatus.OK;
                case ABID.SALES_TAX:
                    _answer = itemResult.SalesTaxes.GetRcvNetChange();
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves one subroom comparison of a room by index, giving NotFound for an index out of
        /// range or a null entry. With no pair below, it answers a set of difference flags.
        /// Otherwise it routes to room info, subroom info or missing walls.
        /// </summary>
        private ABStatus GetValueFromSubroom([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult)
        {
            int subroomIdx = filter.AnswerID;
            if (subroomIdx < 0 || subroomIdx >= grpResult.SubroomResults.Count)
                return ABStatus.NotFound;
            SubroomComparisonResult subResult = grpResult.SubroomResults[subroomIdx];
            if (subResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)subResult.ComparisonType;
                        return ABStatus.OK;
                    case ABID.IMAGE:
                        _answer = GetImageFromType(subResult.ComparisonType);
                        return ABStatus.OK;
                    case ABID.VARS_DIFF:
                        _answer = subResult.VariablesDiffer();
                        return ABStatus.OK;
                    // ROOM_IMAGE uses the parent room's comparison type rather than the subroom's,
                    // so a subroom row can show the room's marker.
                    case ABID.ROOM_IMAGE:
                        _answer = GetImageFromType(grpResult.GetComparisonType());
                        return ABStatus.OK;
                    case ABID.W:
                        _answer = subResult.SfWallsDiffer;
                        return ABStatus.OK;
                    case ABID.C:
                        _answer = subResult.SfCeilingDiffer;
                        return ABStatus.OK;
                    case ABID.WC:
                        _answer = subResult.SfWallsCeilingsDiffer;
                        return ABStatus.OK;
                    case ABID.FIRST:
                        int subIdx;
                        // True only when some subroom differs and the first differing one is this
                        // index. When no subroom differs, the answer is false for every index.
                        _answer = grpResult.SubroomResults.GetFirstSubroomWithDifferences(out subIdx) && subroomIdx == subIdx;
                        return ABStatus.OK;
                    case ABID.F:
                        _answer = subResult.SfFloorDiffer;
                        return ABStatus.OK;
                    case ABID.SY:
                        _answer = subResult.SyFloorDiffer;
                        return ABStatus.OK;
                    case ABID.PF:
                        _answer = subResult.LfFloorPerimeterDiffer;
                        return ABStatus.OK;
                    case ABID.LW:
                        _answer = subResult.SfLongWallDiffer;
                        return ABStatus.OK;
                    case ABID.SW:
                        _answer = subResult.SfShortWallDiffer;
                        return ABStatus.OK;
                    case ABID.PC:
                        _answer = subResult.LfCeilingPerimeterDiffer;
                        return ABStatus.OK;
                    case ABID.SF:
                        _answer = subResult.SfSketchRoofSurfaceDiffer;
                        return ABStatus.OK;
                    case ABID.SQ:
                        _answer = subResult.SqSketchRoofDiffer;
                        return ABStatus.OK;
                    case ABID.R:
                        _answer = subResult.LfSketchRoofRidgesDiffer;
                        return ABStatus.OK;
                    case ABID.P:
                        _answer = subResult.LfSketchRoofPerimeterDiffer;
                        return ABStatus.OK;
                    case ABID.HIP:
                        _answer = subResult.LfSketchHipLengthDiffer;
                        return ABStatus.OK;
                    case ABID.MW_DIFF:
                        // True when any missing wall of this subroom has differences.
                        _answer = subResult.MissingWallResults.HasDifferences();
                        return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            // A ROOM pair below a subroom is answered like room info for the parent grouping,
            // ignoring the subroom.
            switch ((int)subFilter.Question.QuestionID)
            {
                case (int)ABID.ROOM:
                    return GetValueFromRoomInfo(subFilter, grpResult);
                case (int)ABID.INFO:
                    return GetValueFromSubroomInfo(subFilter, grpResult, subResult);
                case (int)ABID.MISS_WALL:
                    return GetValueFromMissingWall(subFilter, grpResult, subResult);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves the subroom on one side through that side's first group ID and its own subroom
        /// index. A side with no group IDs gives NotFound.
        /// </summary>
        private ABStatus GetValueFromSubroomInfo([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult, [NotNull] SubroomComparisonResult subroomResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    if (grpResult.GroupIDs1.Count <= 0)
                        return ABStatus.NotFound;
                    return GetValueFromProjAbSubroom(filter.Next, grpResult.GroupIDs1[0], subroomResult.SubroomIndex1, _projAb1);
                case ABID.EST2:
                    // The second-estimate path also rewrites full sketch callback parameters to
                    // target the second estimate, as the top-level fallback does.
                    ABStatus status = grpResult.GroupIDs2.Count > 0 ? GetValueFromProjAbSubroom(filter.Next, grpResult.GroupIDs2[0], subroomResult.SubroomIndex2, _projAb2) : ABStatus.NotFound;
                    var scparams = _answer as string;
                    if (status == ABStatus.OK && scparams != null && SketchCallbackParams.IsFullValidParams(scparams))
                        _answer = SetToUseSecondEstimate(scparams);
                    return status;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// NotFound when the group ID is 0 or the subroom has no index on this side. The forwarded
        /// chain is information level GROUPING, then GROUPING/ID, then SUBROOM/index, then the
        /// remaining pairs.
        /// </summary>
        private ABStatus GetValueFromProjAbSubroom([CanBeNull] ABPair filter, int grpID, int? subroomIdx, [NotNull] ProjAB projAB)
        {
            if (grpID == 0 || subroomIdx == null)
                return ABStatus.NotFound;
            ABPairSet projAbFilter = CreateProjAbSubroomFilter(filter, grpID, subroomIdx.Value);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// Resolves one missing-wall comparison by index, giving NotFound for an index out of range
        /// or a null entry. With no pair below, it answers difference flags. Otherwise only INFO is
        /// accepted.
        /// </summary>
        private ABStatus GetValueFromMissingWall([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult, [NotNull] SubroomComparisonResult subroomResult)
        {
            int missingWallIdx = filter.AnswerID;
            MissingWallComparisonResults missingWallResults = subroomResult.MissingWallResults;
            if (missingWallIdx < 0 || missingWallIdx >= missingWallResults.Count)
                return ABStatus.NotFound;
            MissingWallComparisonResult missingWallResult = missingWallResults[missingWallIdx];
            if (missingWallResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)missingWallResult.ComparisonType;
                        return ABStatus.OK;
                    case ABID.IMAGE:
                        _answer = GetImageFromType(missingWallResult.ComparisonType);
                        return ABStatus.OK;
                    case ABID.ProjCompMissingWallTypeDiffers:
                        // For an added or removed wall, every attribute flag is reported as
                        // differing. Only a Modified wall consults the specific flag. The three
                        // cases that follow use the same rule.
                        _answer = missingWallResult.ComparisonType != ComparisonType.Modified || missingWallResult.TypeDiffers;
                        return ABStatus.OK;
                    case ABID.QTY_CHANGED:
                        _answer = missingWallResult.ComparisonType != ComparisonType.Modified || missingWallResult.QuantityDiffers;
                        return ABStatus.OK;
                    case ABID.ProjCompDimensionDiffer:
                        _answer = missingWallResult.ComparisonType != ComparisonType.Modified || missingWallResult.DimensionsDiffer;
                        return ABStatus.OK;
                    case ABID.ProjCompMissingWallOpensIntoDiffers:
                        _answer = missingWallResult.ComparisonType != ComparisonType.Modified || missingWallResult.OpensIntoDiffers;
                        return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            switch ((int)subFilter.Question.QuestionID)
            {
                case (int)ABID.INFO:
                    return GetValueFromMissingWallInfo(subFilter, grpResult, subroomResult, missingWallResult);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Chooses the side and passes that side's first group ID, subroom index and missing-wall
        /// index. A side with no group IDs gives NotFound.
        /// </summary>
        private ABStatus GetValueFromMissingWallInfo([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult, [NotNull] SubroomComparisonResult subroomResult, [NotNull] MissingWallComparisonResult mwResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    if (grpResult.GroupIDs1.Count <= 0)
                        return ABStatus.NotFound;
                    return GetValueFromProjAbMissingWall(filter.Next, grpResult.GroupIDs1[0], subroomResult.SubroomIndex1, mwResult.MissingWallIndex1, _projAb1);
                case ABID.EST2:
                    if (grpResult.GroupIDs2.Count <= 0)
                        return ABStatus.NotFound;
                    return GetValueFromProjAbMissingWall(filter.Next, grpResult.GroupIDs2[0], subroomResult.SubroomIndex2, mwResult.MissingWallIndex2, _projAb2);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// NotFound when the group ID is 0 or either index is missing on this side. Otherwise a
        /// three-level GROUPING/SUBROOM/MISS_WALL filter is forwarded.
        /// </summary>
        private ABStatus GetValueFromProjAbMissingWall([CanBeNull] ABPair filter, int grpID, int? subroomIdx, int? mwIdx, [NotNull] ProjAB projAB)
        {
            if (grpID == 0 || subroomIdx == null || mwIdx == null)
                return ABStatus.NotFound;
            ABPairSet projAbFilter = CreateProjAbMissingWallFilter(filter, grpID, subroomIdx.Value, mwIdx.Value);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// With no pair below PC_BSC, only ProjCompGroupingDiffers is answered, with whether any
        /// BSC differs. Otherwise the next pair must ask BSC.
        /// </summary>
        private ABStatus GetValueFromBSCs(ABPair filter)
        {
            if (filter == null)
            {
                if (QuestionID != ABID.ProjCompGroupingDiffers)
                    return ABStatus.NotHandled;
                _answer = _compResults.BSCs.HasDifferences();
                return ABStatus.OK;
            }
            if ((int)filter.Question.QuestionID != (int)ABID.BSC)
                return ABStatus.NotHandled;
            return GetValueFromBSC(filter);
        }

        /// <summary>
        /// The BSC pair's answer ID is the index. An index at or beyond the BSC count gives
        /// NotFound. With no pair below, the method answers the comparison type and three
        /// difference flags.
        /// </summary>
        private ABStatus GetValueFromBSC([NotNull] ABPair filter)
        {
            int bscIdx = filter.AnswerID;
            if (bscIdx >= _compResults.BSCs.Count)
                return ABStatus.NotFound;
            BSCComparisonResult bscResult = _compResults.BSCs[bscIdx];
            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                ABID curID = QuestionID;
                switch (curID)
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
                return ABStatus.NotHandled;
            }

            // Only an INFO pair may follow a BSC. Its answer ID picks the side, and the pair after
            // it is forwarded.
            if ((ABID)subFilter.Question.QuestionID != ABID.INFO)
                return ABStatus.NotHandled;
            switch ((ABID)subFilter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromProjAbBSC(subFilter.Next, bscResult.ComponentID1, _projAb1);
                case ABID.EST2:
                    return GetValueFromProjAbBSC(subFilter.Next, bscResult.ComponentID2, _projAb2);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// A null component ID means the BSC is absent on that side. Otherwise the forwarded chain
        /// starts with a BidScopeCompID level pair.
        /// </summary>
        private ABStatus GetValueFromProjAbBSC([CanBeNull] ABPair filter, int? cmpID, [NotNull] ProjAB projAB)
        {
            if (cmpID == null)
                return ABStatus.NotFound;
            ABPairSet projAbFilter = CreateProjAbComponentFilter(filter, cmpID.Value);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// Only INFO is handled below PC_SKETCH. Any other question returns NotFound, not
        /// NotHandled.
        /// </summary>
        private ABStatus GetValueFromSketch(ABPair filter)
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
        /// The filter is started with a PLLinkScope level pair, then RemovePairFromTail drops that
        /// pair. This leaves only the information-level handler pair, followed by the pairs after
        /// INFO.
        /// </summary>
        private ABStatus GetValueFromSketchInfo(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;
            var projAbFilter = CreateProjAbFilter(ABID.PLLinkScope, 0);
            projAbFilter.RemovePairFromTail();
            AppendFilter(ref projAbFilter, filter.Next);

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return _projAb1.GetValue(projAbFilter.Head, _question, out _answer);
                case ABID.EST2:
                    // For the second estimate, a returned full sketch callback parameter string is
                    // rewritten to target that estimate. First-estimate answers are returned
                    // unchanged.
                    ABStatus status = _projAb2.GetValue(projAbFilter.Head, _question, out _answer);
                    var scparams = _answer as string;
                    if (status == ABStatus.OK && scparams != null && SketchCallbackParams.IsFullValidParams(scparams))
                        _answer = SetToUseSecondEstimate((string)_answer);
                    return status;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Below PC_CATEGORY, a CATEGORY pair addresses one category by index, while an AMOUNT pair
        /// asks for totals across all categories.
        /// </summary>
        private ABStatus GetValueFromCategories(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;
            switch ((int)filter.Question.QuestionID)
            {
                case (int)ABID.CATEGORY:
                    return GetValueFromCategory(filter);
                case (int)ABID.AMOUNT:
                    return GetValueFromCategoriesAmount(filter);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// An all-categories AMOUNT pair must be the last pair. Its answer ID picks first, second
        /// or net change.
        /// </summary>
        private ABStatus GetValueFromCategoriesAmount([NotNull] ABPair filter)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromCategoriesAmountEst1();
                case ABID.EST2:
                    return GetValueFromCategoriesAmountEst2();
                case ABID.NET_CHANGE:
                    return GetValueFromCategoriesNetChange();
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Only TOTAL is answered, from the category results' first-estimate total.
        /// </summary>
        private ABStatus GetValueFromCategoriesAmountEst1()
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = _compResults.CategoryResults.GetTotalForEst1();
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        private ABStatus GetValueFromCategoriesAmountEst2()
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = _compResults.CategoryResults.GetTotalForEst2();
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Only TOTAL is answered, from the category results' own net change.
        /// </summary>
        private ABStatus GetValueFromCategoriesNetChange()
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = _compResults.CategoryResults.GetNetChange();
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Resolves one category comparison by index, giving NotFound for an index out of range or
        /// a null entry. Alone it answers only TYPE. Below it, it routes AMOUNT, INFO and
        /// SUMMARY_ITEM.
        /// </summary>
        private ABStatus GetValueFromCategory([NotNull] ABPair filter)
        {
            int catIdx = filter.AnswerID;
            if (catIdx < 0 || catIdx >= _compResults.CategoryResults.Count)
                return ABStatus.NotFound;
            CategoryComparisonResult catResult = _compResults.CategoryResults[catIdx];
            if (catResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)catResult.ComparisonType;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            switch ((int)subFilter.Question.QuestionID)
            {
                case (int)ABID.AMOUNT:
                    return GetValueFromCategoryAmount(subFilter, catResult);
                case (int)ABID.INFO:
                    return GetValueFromCategoryInfo(subFilter, catResult);
                case (int)ABID.SUMMARY_ITEM:
                    return GetValueFromSummaryItem(subFilter, catResult.SummaryItemResults);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Chooses the side and that side's category code. The code may be null when the category
        /// exists on one side only.
        /// </summary>
        private ABStatus GetValueFromCategoryInfo([NotNull] ABPair filter, [NotNull] CategoryComparisonResult catResult)
        {
            ABPair subFilter = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetValueFromCategoryInfo(subFilter, _projAb1, catResult.CatCode1);
                case ABID.EST2:
                    return GetValueFromCategoryInfo(subFilter, _projAb2, catResult.CatCode2);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only DESC is answered, and only when no pair follows. Every other shape returns
        /// NotHandled.
        /// </summary>
        private ABStatus GetValueFromCategoryInfo([CanBeNull] ABPair filter, [NotNull] ProjAB projAB, [CanBeNull] string catCode)
        {
            if (filter == null)
            {
                switch (QuestionID)
                {
                    case ABID.DESC:
                        return GetValueFromCategoryDesc(projAB, catCode);
                }
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers "code - description" in display form, for example "ABC - text". An empty code
        /// gives NotHandled. An empty display code, a failed description lookup or an empty
        /// translated description gives NotFound.
        /// </summary>
        private ABStatus GetValueFromCategoryDesc([NotNull] ProjAB projAB, [CanBeNull] string catCode)
        {
            if (String.IsNullOrEmpty(catCode))
                return ABStatus.NotHandled;
            string catCodeDisp = projAB.Translator.CatCodeToDisplay(catCode);
            string catDesc;
            if (!String.IsNullOrEmpty(catCodeDisp) && projAB.LaborMinimumVirtualizor.GetCategoryDescription(catCode, out catDesc))
            {
                var catDescDisp = projAB.Translator.CatDescToDisplay(catCode, catDesc);
                if (!String.IsNullOrEmpty(catDescDisp))
                {
                    _answer = catCodeDisp + " - " + catDescDisp;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// A per-category AMOUNT pair must be the last pair. Its answer ID picks first, second or
        /// net change.
        /// </summary>
        private ABStatus GetValueFromCategoryAmount([NotNull] ABPair filter, [NotNull] CategoryComparisonResult catResult)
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
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Only TOTAL is answered, from the category's first-side total that excludes identical
        /// items.
        /// </summary>
        private ABStatus GetValueFromCategoryAmountEst1([NotNull] CategoryComparisonResult catResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = catResult.TotalExcludingIdenticalItems1;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        private ABStatus GetValueFromCategoryAmountEst2([NotNull] CategoryComparisonResult catResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = catResult.TotalExcludingIdenticalItems2;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Only TOTAL is answered, from the category's own NetChange value.
        /// </summary>
        private ABStatus GetValueFromCategoryAmountNetChange([NotNull] CategoryComparisonResult catResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = catResult.NetChange;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Resolves one summary-item comparison of a category by index, giving NotFound for an
        /// index out of range or a null entry. Alone it answers flags and descriptions. Below it,
        /// it routes AMOUNT and INFO.
        /// </summary>
        private ABStatus GetValueFromSummaryItem([NotNull] ABPair filter, [NotNull] SummaryItemComparisonResults sumItemResults)
        {
            int sumItemIdx = filter.AnswerID;
            if (sumItemIdx < 0 || sumItemIdx >= sumItemResults.Count)
                return ABStatus.NotFound;
            SummaryItemComparisonResult sumItemResult = sumItemResults[sumItemIdx];
            if (sumItemResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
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
                return ABStatus.NotHandled;
            }

            switch ((int)subFilter.Question.QuestionID)
            {
                case (int)ABID.AMOUNT:
                    return GetValueFromSumItemAmount(subFilter, sumItemResult);
                case (int)ABID.INFO:
                    return GetValueFromSumItemInfo(subFilter, sumItemResult);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Plain description of the first estimate's summary item, formatted as "category selector
        /// activity description". A missing first-side ID or a failed SumFill lookup gives
        /// NotFound.
        /// </summary>
        private ABStatus GetSumItemDesc([NotNull] SummaryItemComparisonResult sumItemResult)
        {
            if (sumItemResult.SumItemID1 == null)
                return ABStatus.NotFound;
            TransferItemDoc trItem;
            if (!_projAb1.LaborMinimumVirtualizor.GetTransferItemFromSum((int)sumItemResult.SumItemID1, null, ItemFlags.SumFill, out trItem))
                return ABStatus.NotFound;
            string catDispStr = _projAb1.Translator.CatCodeToDisplay(trItem.Cat);
            string selDispStr = _projAb1.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel);
            string actDispStr = _projAb1.Translator.ActCodeToDisplay(sumItemResult.Act1);
            string descStr;
            _projAb1.EstData.ExpandDescAndTranslate(trItem, out descStr);
            _answer = String.Format("{0} {1} {2} {3}",
                                    catDispStr, selDispStr, actDispStr, descStr);
            return ABStatus.OK;
        }

        /// <summary>
        /// RTF description of the second estimate's summary item. Added or removed items bold every
        /// part, while a Modified item bolds selector, activity or description only when that part
        /// differs.
        /// </summary>
        private ABStatus GetFormattedSumItemDesc([NotNull] SummaryItemComparisonResult sumItemResult)
        {
            if (sumItemResult.SumItemID2 == null)
                return ABStatus.NotFound;
            TransferItemDoc trItem;
            if (!_projAb2.LaborMinimumVirtualizor.GetTransferItemFromSum((int)sumItemResult.SumItemID2, null, ItemFlags.SumFill, out trItem))
                return ABStatus.NotFound;
            // The category part is bold only for added or removed items, since no
            // category-difference flag is checked for summary items.
            bool boldIt = sumItemResult.ComparisonType != ComparisonType.Modified;
            string catDisp = _projAb2.Translator.CatCodeToDisplay(trItem.Cat);
            string selDisp = _projAb2.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel);
            string actDisp = _projAb2.Translator.ActCodeToDisplay(sumItemResult.Act2);
            string desc;
            _projAb1.EstData.ExpandDescAndTranslate(trItem, out desc);
            _answer = String.Format("{0} {1} {2} {3} {4}}}",
                                    @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                                    boldIt ? BoldIt(catDisp) : catDisp,
                                    boldIt || sumItemResult.SelDiffers ? BoldIt(selDisp) : selDisp,
                                    boldIt || sumItemResult.ActDiffers ? BoldIt(actDisp) : actDisp,
                                    boldIt || sumItemResult.DescDiffers ? BoldIt(desc) : desc);
            return ABStatus.OK;
        }

        /// <summary>
        /// Both the summary item ID and its activity must exist on the chosen side, or the result
        /// is NotFound.
        /// </summary>
        private ABStatus GetValueFromSumItemInfo([NotNull] ABPair filter, [NotNull] SummaryItemComparisonResult sumItemResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    if (sumItemResult.SumItemID1 == null || String.IsNullOrEmpty(sumItemResult.Act1))
                        return ABStatus.NotFound;
                    return GetValueFromProjAbSumItem(filter.Next, (int)sumItemResult.SumItemID1, _projAb1, sumItemResult.Act1);
                case ABID.EST2:
                    if (sumItemResult.SumItemID2 == null || String.IsNullOrEmpty(sumItemResult.Act2))
                        return ABStatus.NotFound;
                    return GetValueFromProjAbSumItem(filter.Next, (int)sumItemResult.SumItemID2, _projAb2, sumItemResult.Act2);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// An ID of 0 gives NotHandled. The key is the ID joined with the activity, so 12 and "+"
        /// give "12+".
        /// </summary>
        private ABStatus GetValueFromProjAbSumItem([CanBeNull] ABPair filter, int sumItemID, [NotNull] ProjAB projAB, [NotNull] string act)
        {
            if (sumItemID == 0)
                return ABStatus.NotHandled;
            ABPairSet projAbFilter = CreateProjAbSumItemFilter(filter, sumItemID, act);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// A summary-item AMOUNT pair must be the last pair. Its answer ID picks first, second or
        /// net change.
        /// </summary>
        private ABStatus GetValueFromSumItemAmount([NotNull] ABPair filter, [NotNull] SummaryItemComparisonResult sumItemResult)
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
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// TOTAL, QTY and HOURS read the first-side values of the summary item comparison.
        /// </summary>
        private ABStatus GetValueFromSumItemAmountEst1([NotNull] SummaryItemComparisonResult sumItemResult)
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
                default:
                    return ABStatus.NotHandled;
            }
        }

        private ABStatus GetValueFromSumItemAmountEst2([NotNull] SummaryItemComparisonResult sumItemResult)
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
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Only TOTAL has a net change here. Quantity and hours net changes are not answered.
        /// </summary>
        private ABStatus GetValueFromSumItemAmountNetChange([NotNull] SummaryItemComparisonResult sumItemResult)
        {
            switch (QuestionID)
            {
                case ABID.TOTAL:
                    _answer = sumItemResult.NetChange;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// With no pair below PC_SALES_TAX, only ProjCompGroupingDiffers is answered. Otherwise the
        /// next pair must ask SALES_TAX.
        /// </summary>
        private ABStatus GetValueFromSalesTaxes(ABPair filter)
        {
            if (filter == null)
            {
                if (QuestionID != ABID.ProjCompGroupingDiffers)
                    return ABStatus.NotHandled;
                _answer = _compResults.SalesTaxes.HasDifferences();
                return ABStatus.OK;
            }
            if ((ABID)filter.Question.QuestionID != ABID.SALES_TAX)
                return ABStatus.NotHandled;
            return GetValueFromSalesTax(filter);
        }

        /// <summary>
        /// The tax index is read with filter.Answer.GetInt(), not AnswerID. An index at or beyond
        /// the tax count gives NotFound, and so does a null entry.
        /// </summary>
        private ABStatus GetValueFromSalesTax([NotNull] ABPair filter)
        {
            int taxIdx = filter.Answer.GetInt();
            if (taxIdx >= _compResults.SalesTaxes.Count)
                return ABStatus.NotFound;
            SalesTaxComparisonResult taxResult = _compResults.SalesTaxes[taxIdx];
            if (taxResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)taxResult.ComparisonType;
                        return ABStatus.OK;
                    case ABID.IMAGE:
                        _answer = GetImageFromType(taxResult.ComparisonType);
                        return ABStatus.OK;
                    case ABID.NAME:
                        _answer = taxResult.NameDiffers;
                        return ABStatus.OK;
                    case ABID.BASE:
                        _answer = taxResult.BaseDiffers;
                        return ABStatus.OK;
                    case ABID.TAX_OP_TYPE:
                        _answer = taxResult.AddonsTypeDiffers;
                        return ABStatus.OK;
                    case ABID.RESULT:
                        _answer = taxResult.ResultDiffers;
                        return ABStatus.OK;
                    case ABID.RATE:
                        _answer = taxResult.RateDiffers;
                        return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            // Below a tax, INFO addresses one estimate's tax, while EXCEPTION addresses a compared
            // exception by index.
            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.INFO:
                    return GetValueFromSalesTaxInfo(subFilter, taxResult);
                case ABID.EXCEPTION:
                    return GetValueFromSalesTaxException(subFilter, taxResult);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads the side from filter.Answer.AnswerID and passes that side's tax index, which may
        /// be null.
        /// </summary>
        private ABStatus GetValueFromSalesTaxInfo([NotNull] ABPair filter, [NotNull] SalesTaxComparisonResult taxResult)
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
        /// A null index means the tax is absent on that side. The forwarded chain starts with a
        /// PLTaxInfoIndex information level and a SALES_TAX/index pair.
        /// </summary>
        private ABStatus GetValueFromProjAbSalesTax([CanBeNull] ABPair filter, [CanBeNull] int? taxIdx, [NotNull] ProjAB projAB)
        {
            if (taxIdx == null)
                return ABStatus.NotFound;
            ABPairSet projAbFilter = CreateProjAbSalesTaxFilter(filter, taxIdx.Value);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// Resolves one exception comparison by its GetInt() index, giving NotFound at or beyond
        /// the count or for a null entry. Alone it answers flags or a formatted text. Below it,
        /// only INFO is accepted.
        /// </summary>
        private ABStatus GetValueFromSalesTaxException([NotNull] ABPair filter, [NotNull] SalesTaxComparisonResult taxResult)
        {
            int exceptionIdx = filter.Answer.GetInt();
            if (exceptionIdx >= taxResult.TaxExceptionResults.Count)
                return ABStatus.NotFound;
            TaxExceptionComparisonResult exceptionResult = taxResult.TaxExceptionResults[exceptionIdx];
            if (exceptionResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = (int)exceptionResult.ComparisonType;
                        return ABStatus.OK;
                    case ABID.IMAGE:
                        _answer = GetImageFromType(exceptionResult.ComparisonType);
                        return ABStatus.OK;
                    case ABID.NAME:
                        _answer = exceptionResult.NameDiffers;
                        return ABStatus.OK;
                    case ABID.IS_TAXABLE:
                        _answer = exceptionResult.TaxableDiffers;
                        return ABStatus.OK;
                    case ABID.AMOUNT:
                        _answer = exceptionResult.TaxableThresholdAmountDiffers;
                        return ABStatus.OK;
                    case ABID.PORTION:
                        _answer = exceptionResult.TaxablePortionDiffers;
                        return ABStatus.OK;
                    case ABID.FORMATTED_DESC:
                        // The formatted text is always built from the second estimate's tax and
                        // exception documents.
                        return GetFormattedExceptionTaxableAttributes(taxResult.SalesTaxIndex2, exceptionResult);
                }
                return ABStatus.NotHandled;
            }

            if ((ABID)subFilter.Question.QuestionID != ABID.INFO)
                return ABStatus.NotHandled;
            return GetValueFromTaxExceptionInfo(subFilter, taxResult, exceptionResult); 
        }

        /// <summary>
        /// Produces the second estimate's taxable setting as text. The result is RTF when any part
        /// is bold and plain resource text when nothing differs. A missing index or a null document
        /// gives NotFound.
        /// </summary>
        private ABStatus GetFormattedExceptionTaxableAttributes([CanBeNull] int? taxIdx2, [NotNull] TaxExceptionComparisonResult exceptionResult)
        {
            if (taxIdx2 == null || exceptionResult.ExceptionIndex2 == null)
                return ABStatus.NotFound;
            SalesTaxDoc taxDoc = _projAb2.EstData.SalesTaxes[taxIdx2.Value];
            if (taxDoc == null)
                return ABStatus.NotFound;
            ExceptionDoc exceptionDoc = taxDoc.Exceptions[exceptionResult.ExceptionIndex2.Value];
            if (exceptionDoc == null)
                return ABStatus.NotFound;
            switch (exceptionDoc.Taxable)
            {
                case ExceptionDoc.TaxableType.NotTaxable:
                    // NotTaxable and Taxable each use a single resource string, wrapped in RTF and
                    // bold only when the taxable kind differs.
                    _answer = exceptionResult.TaxableDiffers ? String.Format("{0} {1}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n", BoldIt(RS.NOT_TAXABLE)) : RS.NOT_TAXABLE;
                    break;
                case ExceptionDoc.TaxableType.Taxable:
                    _answer = exceptionResult.TaxableDiffers ? String.Format("{0} {1}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n", BoldIt(RS.PLD_TAXABLE)) : RS.PLD_TAXABLE;
                    break;
                case ExceptionDoc.TaxableType.TaxableOnlyIf:
                    if (exceptionResult.TaxableDiffers)
                    {
                        // When the taxable kind itself differs, the whole "only if" text is bolded
                        // as one piece.
                        _answer = String.Format("{0} {1}}}",
                                                @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                                                BoldIt(ProjAB.GetFormattedTaxableOnlyIfAttributes(exceptionDoc)));
                    }
                    else
                    {
                        // "C" formats the threshold as currency under the current culture. The
                        // amount and the portion are each bolded separately when only they differ.
                        var taxableThresholdAmtDisp = exceptionDoc.Amount.ToString("C");
                        if (exceptionResult.TaxableThresholdAmountDiffers)
                            taxableThresholdAmtDisp = BoldIt(taxableThresholdAmtDisp);
                        // OnlyAmountInExcess selects the excess wording, and every other portion
                        // value selects the full wording.
                        var taxablePortionDisp = (exceptionDoc.PortionTaxable == ExceptionDoc.PortionTaxableType.OnlyAmountInExcess) ? RS.ST_EXCESS : RS.ST_FULL;
                        if (exceptionResult.TaxablePortionDiffers)
                            taxablePortionDisp = BoldIt(taxablePortionDisp);
                        _answer = String.Format("{0} {1}}}", @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n",
                                                RS.TAXABLE_ONLY_IF_GREATER_THAN(taxableThresholdAmtDisp, taxablePortionDisp));
                    }
                    break;
                // Any other taxable kind leaves _answer untouched and returns NotHandled.
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Reads the side from filter.Answer.AnswerID and passes that side's tax index and
        /// exception index.
        /// </summary>
        private ABStatus GetValueFromTaxExceptionInfo([NotNull] ABPair filter, [NotNull] SalesTaxComparisonResult taxResult, [NotNull] TaxExceptionComparisonResult exceptionResult)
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

        /// <summary>
        /// Either index being null means the exception is absent on that side. The forwarded chain
        /// is PLTaxInfoIndex level, SALES_TAX/tax index, EXCEPTION/index, then the remaining pairs.
        /// </summary>
        private ABStatus GetValueFromProjAbTaxException([CanBeNull] ABPair filter, [CanBeNull] int? taxIdx, [CanBeNull] int? exceptionIdx, [NotNull] ProjAB projAB)
        {
            if (taxIdx == null || exceptionIdx == null)
                return ABStatus.NotFound;
            ABPairSet projAbFilter = CreateProjAbTaxExceptionFilter(filter, taxIdx.Value, exceptionIdx.Value);
            return projAB.GetValue(projAbFilter.Head, _question, out _answer);
        }

        /// <summary>
        /// Answers whether each add-on changed, and only when no pair follows. An add-on counts as
        /// changed when its percentages differ or its total across all coverages (index -1) has a
        /// non-zero net change. For example, equal 10% rates with totals that moved by 50 give
        /// true.
        /// </summary>
        private ABStatus GetValueFromAddons(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotHandled;
            switch (QuestionID)
            {
                case ABID.ADDON1:
                    _answer = SysMath.CompareDoubles(GetAddon1Percent(_projAb1.EstData), GetAddon1Percent(_projAb2.EstData)) != 0
                        || !SysMath.IsZero(_compResults.TotalAddons1.GetRcvNetChangeByCov(-1));
                    return ABStatus.OK;
                case ABID.ADDON2:
                    // ADDON2 compares the Profit parameter directly, with no markup or margin
                    // choice.
                    _answer = SysMath.CompareDoubles(_projAb1.EstData.Prm.Profit, _projAb2.EstData.Prm.Profit) != 0
                        || !SysMath.IsZero(_compResults.TotalAddons2.GetRcvNetChangeByCov(-1));
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// When the estimate does not have markup/margin available, Overhead is the add-on 1
        /// percentage. Otherwise Markup is used when not in margin mode, and Margin when it is.
        /// </summary>
        private static double GetAddon1Percent([NotNull] EstimateData.EstData estData)
        {
            return !estData.Xm8State.IsAvailable(AvailableEnum.MarkupMargin) ? estData.Prm.Overhead
                                                 : !estData.Prm.IsMargin ? estData.Prm.Markup : estData.Prm.Margin;
        }

        /// <summary>
        /// Entry point for enumeration. It applies the same top-level check, routes the answer ID
        /// to the comparison enumerators, and sends all other IDs to the second ProjAB with the
        /// full filter.
        /// </summary>
        protected override ABStatus GetNextValue([NotNull] ABPair filter)
        {
            ABStatus status = TopLevelFilterCheck(filter);
            if (status != ABStatus.OK)
                return status;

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
            }
            return GetNextValueFromProjAB(_projAb2, filter);
        }

        /// <summary>
        /// The coverage enumerator uses ItemNum itself as the next coverage index. Each call
        /// answers ItemNum until it reaches the coverage count, and then returns NotFound.
        /// </summary>
        private ABStatus GetNextValueFromTotals(ABPair filter)
        {
            if (filter != null || QuestionID != ABID.ProjCompTotalNum)
                return ABStatus.NotHandled;

            if (_abEnum.ItemNum < _compResults.Coverages.Count)
            {
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// With no pair below PC_ROOMS, this enumerates room indices whose items differ. The first
        /// call (ItemNum 0) starts at 0, and later calls resume after LastAnswer. Example:
        /// differences in rooms 2 and 5 give 2, then 5, then NotFound.
        /// </summary>
        private ABStatus GetNextValueFromRooms(ABPair filter)
        {
            if (filter == null)
            {
                if (QuestionID != ABID.ROOM)
                    return ABStatus.NotHandled;
                // LastAnswer is cast to int, so it must hold the index stored by the previous
                // successful call.
                int nextRoomIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
                if (GetNextRoomWithItemDifferences(ref nextRoomIdx))
                {
                    _answer = nextRoomIdx;
                    _abEnum.LastAnswer = nextRoomIdx;
                    return ABStatus.OK;
                }
                return ABStatus.NotFound;
            }

            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.ROOM:
                    return GetNextValueFromRoom(filter);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Advances the ref index to the first room, at or after its start, whose item results have
        /// differences, and returns true there. When none is found, the index ends at the room
        /// count and the result is false.
        /// </summary>
        private bool GetNextRoomWithItemDifferences(ref int nextRoomIdx)
        {
            int grpResultsCount = _compResults.Groups.Count;
            while (nextRoomIdx < grpResultsCount)
            {
                GroupingComparisonResult grpResult = _compResults.Groups[nextRoomIdx];
                if (grpResult.ItemResults.HasDifferences())
                    return true;
                ++nextRoomIdx;
            }
            return false;
        }

        /// <summary>
        /// Resolves the room the same way GetValueFromRoom does. Alone it enumerates that room's
        /// items or subrooms. Below it, it routes INFO and SUBROOM pairs.
        /// </summary>
        private ABStatus GetNextValueFromRoom([NotNull] ABPair filter)
        {
            int groupingIdx = filter.AnswerID;
            if (groupingIdx < 0 || groupingIdx >= _compResults.Groups.Count)
                return ABStatus.NotFound;
            GroupingComparisonResult grpResult = _compResults.Groups[groupingIdx];
            if (grpResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.ITEM:
                        return GetNextRoomItem(grpResult.ItemResults);
                    case ABID.SUBROOM:
                        return GetNextSubroom(grpResult.SubroomResults);
                }
                return ABStatus.NotHandled;
            }

            switch ((int)subFilter.Question.QuestionID)
            {
                case (int)ABID.INFO:
                    return GetNextValueFromRoomInfo(subFilter, grpResult);
                case (int)ABID.SUBROOM:
                    return GetNextValueFromSubroom(subFilter, grpResult);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Chooses the side and enumerates within that side's first group through its ProjAB.
        /// </summary>
        private ABStatus GetNextValueFromRoomInfo([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult)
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
        /// An empty group list gives NotHandled. Otherwise a GROUPING filter is built from the
        /// first ID and forwarded for enumeration.
        /// </summary>
        private ABStatus GetNextValueFromProjAbGrouping([CanBeNull] ABPair filter, [NotNull] ProjAB projAB, [NotNull] IDRefList grpIDs)
        {
            return grpIDs.Count == 0 ? ABStatus.NotHandled : GetNextValueFromProjAB(projAB, CreateProjAbGroupingFilter(filter, grpIDs[0]).Head);
        }

        /// <summary>
        /// Enumerates item indices, skipping items whose RCV totals are identical on both sides. It
        /// starts at 0 on the first call and after LastAnswer on later calls.
        /// </summary>
        private ABStatus GetNextRoomItem([NotNull] ItemComparisonResults itemResults)
        {
            int itemCount = itemResults.Count;
            int nextItemIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            while (nextItemIdx < itemCount)
            {
                if (!itemResults[nextItemIdx].RcvTotalsIdentical)
                {
                    _answer = nextItemIdx;
                    _abEnum.LastAnswer = nextItemIdx;
                    return ABStatus.OK;
                }
                ++nextItemIdx;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Enumerates indices of subrooms with differences, using the same start-and-resume rule as
        /// the other enumerators.
        /// </summary>
        private ABStatus GetNextSubroom([NotNull] SubroomComparisonResults subroomResults)
        {
            int subroomCount = subroomResults.Count;
            var nextSubroomIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            while (nextSubroomIdx < subroomCount)
            {
                if (subroomResults[nextSubroomIdx].HasDifferences())
                {
                    _answer = nextSubroomIdx;
                    _abEnum.LastAnswer = nextSubroomIdx;
                    return ABStatus.OK;
                }
                ++nextSubroomIdx;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Resolves a subroom by index. Alone it only enumerates missing walls. Below it, only INFO
        /// is accepted.
        /// </summary>
        private ABStatus GetNextValueFromSubroom([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult)
        {
            int subroomIdx = filter.AnswerID;
            SubroomComparisonResults subroomResults = grpResult.SubroomResults;
            if (subroomIdx < 0 || subroomIdx >= subroomResults.Count)
                return ABStatus.NotFound;
            SubroomComparisonResult subroomResult = subroomResults[subroomIdx];
            if (subroomResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                if (QuestionID != ABID.MISS_WALL)
                    return ABStatus.NotHandled;
                return GetNextMissingWall(subroomResult.MissingWallResults);
            }

            if ((ABID)subFilter.Question.QuestionID != ABID.INFO)
                return ABStatus.NotHandled;
            return GetNextValueFromSubroomInfo(subFilter, grpResult, subroomResult);
        }

        /// <summary>
        /// Enumerates indices of missing walls that have differences, stopping with NotFound at the
        /// end of the list.
        /// </summary>
        private ABStatus GetNextMissingWall([NotNull] MissingWallComparisonResults mwResults)
        {
            int mwCount = mwResults.Count;
            int nextMWIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            while (nextMWIdx < mwCount)
            {
                if (mwResults[nextMWIdx].HasDifferences())
                {
                    _answer = nextMWIdx;
                    _abEnum.LastAnswer = nextMWIdx;
                    return ABStatus.OK;
                }
                ++nextMWIdx;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Enumerates within one side's subroom. It returns NotFound when the subroom has no index
        /// on that side, and otherwise uses that side's first group ID.
        /// </summary>
        private ABStatus GetNextValueFromSubroomInfo([NotNull] ABPair filter, [NotNull] GroupingComparisonResult grpResult, [NotNull] SubroomComparisonResult subroomResult)
        {
            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    if (subroomResult.SubroomIndex1 == null)
                        return ABStatus.NotFound;
                    ABPairSet projAbFilter = CreateProjAbSubroomFilter(filter.Next, grpResult.GroupIDs1[0], subroomResult.SubroomIndex1.Value);
                    return GetNextValueFromProjAB(_projAb1, projAbFilter.Head);
                case ABID.EST2:
                    if (subroomResult.SubroomIndex2 == null)
                        return ABStatus.NotFound;
                    projAbFilter = CreateProjAbSubroomFilter(filter.Next, grpResult.GroupIDs2[0], subroomResult.SubroomIndex2.Value);
                    return GetNextValueFromProjAB(_projAb2, projAbFilter.Head);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The same _abEnum is passed to the ProjAB. After every OK answer, ItemNum is decremented
        /// here, so the count kept by this object is one lower per forwarded answer than the
        /// ProjAB's step left it.
        /// </summary>
        private ABStatus GetNextValueFromProjAB([NotNull] ProjAB projAB, [CanBeNull] ABPair filter)
        {
            ABStatus status = projAB.GetNextValue(filter, _question, _abEnum, out _answer);
            if (status == ABStatus.OK)
                _abEnum.ItemNum--;
            return status;
        }

        /// <summary>
        /// BSC enumeration needs no pair below PC_BSC and the BSC question.
        /// </summary>
        private ABStatus GetNextValueFromBSCs([CanBeNull] ABPair filter)
        {
            if (filter != null || QuestionID != ABID.BSC)
                return ABStatus.NotHandled;
            return GetNextBSC();
        }

        /// <summary>
        /// Enumerates indices of BSCs with differences, starting at 0 on the first call and after
        /// LastAnswer on later ones.
        /// </summary>
        private ABStatus GetNextBSC()
        {
            int count = _compResults.BSCs.Count;
            int nextBSCIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            while (nextBSCIdx < count)
            {
                if (_compResults.BSCs[nextBSCIdx].HasDifferences())
                {
                    _answer = nextBSCIdx;
                    _abEnum.LastAnswer = nextBSCIdx;
                    return ABStatus.OK;
                }
                ++nextBSCIdx;
            }
            return ABStatus.NotFound;
        }

        private ABStatus GetNextValueFromSketch(ABPair filter)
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
        /// Builds the same information-level-only filter as GetValueFromSketchInfo and enumerates
        /// through the chosen side. An answer ID other than EST1 or EST2 gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromSketchInfo(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;
            var projAbFilter = CreateProjAbFilter(ABID.PLLinkScope, 0);
            projAbFilter.RemovePairFromTail();
            AppendFilter(ref projAbFilter, filter.Next);

            switch ((ABID)filter.AnswerID)
            {
                case ABID.EST1:
                    return GetNextValueFromProjAB(_projAb1, projAbFilter.Head);
                case ABID.EST2:
                    return GetNextValueFromProjAB(_projAb2, projAbFilter.Head);
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// With no pair below, this enumerates category indices whose net change differs. A
        /// CATEGORY pair instead enumerates within that category.
        /// </summary>
        private ABStatus GetNextValueFromCategories([CanBeNull] ABPair filter)
        {
            if (filter == null)
            {
                if (QuestionID != ABID.CATEGORY)
                    return ABStatus.NotHandled;
                int count = _compResults.CategoryResults.Count;
                int nextCatIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
                while (nextCatIdx < count)
                {
                    CategoryComparisonResult catResult = _compResults.CategoryResults[nextCatIdx];
                    if (catResult.HasNetChangeDifference())
                    {
                        _answer = nextCatIdx;
                        _abEnum.LastAnswer = nextCatIdx;
                        return ABStatus.OK;
                    }
                    ++nextCatIdx;
                }
                return ABStatus.NotFound;
            }

            switch ((int)filter.Question.QuestionID)
            {
                case (int)ABID.CATEGORY:
                    return GetNextValueFromCategory(filter);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves a category by index and enumerates only its summary items. Any deeper pair
        /// returns NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromCategory([NotNull] ABPair filter)
        {
            int catIdx = filter.AnswerID;
            if (catIdx < 0 || catIdx >= _compResults.CategoryResults.Count)
                return ABStatus.NotFound;
            CategoryComparisonResult catResult = _compResults.CategoryResults[catIdx];
            if (catResult == null)
                return ABStatus.NotFound;

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.SUMMARY_ITEM:
                        return GetNextSummaryItem(catResult.SummaryItemResults);
                }
                return ABStatus.NotHandled;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates indices of summary items that have a net-change difference.
        /// </summary>
        private ABStatus GetNextSummaryItem([NotNull] SummaryItemComparisonResults sumItemResults)
        {
            int count = sumItemResults.Count;
            int nextSumItemIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            while (nextSumItemIdx < count)
            {
                var curResult = sumItemResults[nextSumItemIdx];
                if (curResult.HasNetChangeDifference())
                {
                    _answer = nextSumItemIdx;
                    _abEnum.LastAnswer = nextSumItemIdx;
                    return ABStatus.OK;
                }
                ++nextSumItemIdx;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// With no pair below, this enumerates sales taxes. A SALES_TAX pair instead enumerates
        /// that tax's exceptions.
        /// </summary>
        private ABStatus GetNextValueFromSalesTaxes([CanBeNull] ABPair filter)
        {
            if (filter == null)
            {
                return QuestionID == ABID.SALES_TAX ? GetNextSalesTax() : ABStatus.NotHandled;
            }
            if ((ABID)filter.Question.QuestionID != ABID.SALES_TAX)
                return ABStatus.NotHandled;
            return GetNextValueFromSalesTax(filter);
        }

        private ABStatus GetNextSalesTax()
        {
            int count = _compResults.SalesTaxes.Count;
            int nextTaxIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            while (nextTaxIdx < count)
            {
                if (_compResults.SalesTaxes[nextTaxIdx].HasDifferences())
                {
                    _answer = nextTaxIdx;
                    _abEnum.LastAnswer = nextTaxIdx;
                    return ABStatus.OK;
                }
                ++nextTaxIdx;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// The tax pair must be last and the question must be EXCEPTION. The tax index comes from
        /// GetInt(), with the same upper-bound and null checks as GetValueFromSalesTax.
        /// </summary>
        private ABStatus GetNextValueFromSalesTax([NotNull] ABPair filter)
        {
            if (filter.Next != null || QuestionID != ABID.EXCEPTION)
                return ABStatus.NotHandled;
            int taxIdx = filter.Answer.GetInt();
            if (taxIdx >= _compResults.SalesTaxes.Count)
                return ABStatus.NotFound;
            SalesTaxComparisonResult taxResult = _compResults.SalesTaxes[taxIdx];
            if (taxResult == null)
                return ABStatus.NotFound;

            return GetNextTaxException(taxResult.TaxExceptionResults);
        }

        /// <summary>
        /// Enumerates indices of tax exceptions that have differences.
        /// </summary>
        private ABStatus GetNextTaxException([NotNull] TaxExceptionComparisonResults exceptionResults)
        {
            int count = exceptionResults.Count;
            int nextExceptionIdx = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1;
            while (nextExceptionIdx < count)
            {
                if (exceptionResults[nextExceptionIdx].HasDifferences())
                {
                    _answer = nextExceptionIdx;
                    _abEnum.LastAnswer = nextExceptionIdx;
                    return ABStatus.OK;
                }
                ++nextExceptionIdx;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// The builders below create ProjAB filters. Each has an information-level handler pair at
        /// the head, one or more level/ID pairs, and then the caller's remaining chain appended in
        /// order.
        /// </summary>
        [NotNull]
        private static ABPairSet CreateProjAbGroupingFilter([CanBeNull] ABPair filter, int grpID)
        {
            return CreateProjAbFilter(filter, ABID.GROUPING, grpID);
        }

        [NotNull]
        private static ABPairSet CreateProjAbItemFilter([CanBeNull] ABPair filter, object itemID)
        {
            return CreateProjAbFilter(filter, ABID.ITEM, itemID);
        }

        [NotNull]
        private static ABPairSet CreateProjAbSumItemFilter([CanBeNull] ABPair filter, int sumItemID, [NotNull] string act)
        {
            // The key is built by string concatenation, so 12 with "+" becomes "12+".
            return CreateProjAbFilter(filter, ABID.SUMMARY_ITEM, sumItemID + act);
        }

        /// <summary>
        /// Three pairs are needed, so the subroom pair is added by hand between the GROUPING pair
        /// and the appended chain.
        /// </summary>
        [NotNull]
        private static ABPairSet CreateProjAbSubroomFilter([CanBeNull] ABPair filter, int grpID, int subroomIdx)
        {
            ABPairSet subroomFilter = CreateProjAbFilter(ABID.GROUPING, grpID);
            subroomFilter.AddPairToTail(new ABPair((int)ABID.SUBROOM, subroomIdx));
            AppendFilter(ref subroomFilter, filter);
            return subroomFilter;
        }
        
        [NotNull]
        private static ABPairSet CreateProjAbMissingWallFilter([CanBeNull] ABPair filter, int grpID, int subroomIdx, int mwIdx)
        {
            ABPairSet missingWallFilter = CreateProjAbFilter(ABID.GROUPING, grpID);
            missingWallFilter.AddPairToTail(new ABPair((int)ABID.SUBROOM, subroomIdx));
            missingWallFilter.AddPairToTail(new ABPair((int)ABID.MISS_WALL, mwIdx));
            AppendFilter(ref missingWallFilter, filter);
            return missingWallFilter;
        }

        [NotNull]
        private static ABPairSet CreateProjAbComponentFilter([CanBeNull] ABPair filter, int cmpID)
        {
            var componentFilter = CreateProjAbFilter(filter, ABID.BidScopeCompID, cmpID);
            return componentFilter;
        }

        [NotNull]
        private static ABPairSet CreateProjAbSalesTaxFilter([CanBeNull] ABPair filter, int taxIdx)
        {
            // The information level is PLTaxInfoIndex while the addressed pair is SALES_TAX, so
            // the three-argument overload is used.
            var salesTaxFilter = CreateProjAbFilter(ABID.PLTaxInfoIndex, ABID.SALES_TAX, taxIdx);
            AppendFilter(ref salesTaxFilter, filter);
            return salesTaxFilter;
        }

        [NotNull]
        private static ABPairSet CreateProjAbTaxExceptionFilter([CanBeNull] ABPair filter, int taxIdx, int exceptionIdx)
        {
            var taxExceptionFilter = CreateProjAbFilter(ABID.PLTaxInfoIndex, ABID.SALES_TAX, taxIdx);
            taxExceptionFilter.AddPairToTail(new ABPair((int)ABID.EXCEPTION, exceptionIdx));
            AppendFilter(ref taxExceptionFilter, filter);
            return taxExceptionFilter;
        }

        [NotNull]
        private static ABPairSet CreateProjAbFilter([CanBeNull] ABPair filter, ABID level, object id)
        {
            ABPairSet result = CreateProjAbFilter(level, id);
            AppendFilter(ref result, filter);
            return result;
        }

        /// <summary>
        /// Adds the pair passed in and each pair reached through Next, in chain order. A null
        /// filter adds nothing, and the ref variable itself is never reassigned.
        /// </summary>
        private static void AppendFilter([NotNull] ref ABPairSet projAbFilter, [CanBeNull] ABPair filter)
        {
            for (ABPair curFilter = filter; curFilter != null; curFilter = curFilter.Next)
                projAbFilter.AddPairToTail(curFilter);
        }

        [NotNull]
        private static ABPairSet CreateProjAbFilter(ABID level, object id)
        {
            return CreateProjAbFilter(level, level, id);
        }

        /// <summary>
        /// Always returns two pairs. The head InformationLevel pair is also registered as the
        /// handler pair, with the working handler reset before the level/ID pair is added.
        /// </summary>
        [NotNull]
        private static ABPairSet CreateProjAbFilter(ABID infoLevLevel, ABID level, object id)
        {
            var projAbFilter = new ABPairSet();
            var infoLevPair = new ABPair((int)ABID.InformationLevel, infoLevLevel);
            projAbFilter.AddPairToHead(infoLevPair);
            projAbFilter.HandlerPair = infoLevPair;
            projAbFilter.ResetWorkingHandler();
            projAbFilter.AddPairToTail(new ABPair((int)level, id));
            return projAbFilter;
        }

        /// <summary>
        /// Parses the callback parameter string, sets SecondEstimate, and serialises it back, so
        /// the sketch callback resolves against the second estimate.
        /// </summary>
        [NotNull]
        private static string SetToUseSecondEstimate([NotNull] string scparams)
        {
            return new SketchCallbackParams(scparams) { SecondEstimate = true }.ConvertToString();
        }

        /// <summary>
        /// Exposes the first ProjAB's sketch image method as a delegate. GetSketchImageHandler2
        /// does the same for the second ProjAB.
        /// </summary>
        [NotNull]
        public SketchImageHandler GetSketchImageHandler1()
        {
            return _projAb1.GetValueFromSketchImage;
        }

        [NotNull]
        public SketchImageHandler GetSketchImageHandler2()
        {
            return _projAb2.GetValueFromSketchImage;
        }
    }
}
