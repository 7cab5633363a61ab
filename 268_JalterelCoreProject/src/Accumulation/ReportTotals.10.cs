/*
 * Works out how a deductible shared by several coverages is spread across them, and then fits each
 * coverage's deductible, salvage retention and direct-replacement amounts into what the coverage
 * can still absorb on its ACV, RC, residual and PWI portions. GetSharedDeductibles groups coverage
 * IDs under the coverage whose deductible they share. DistributeFullDeductible takes one such
 * group, ranks its members with GetDedDistRankings and writes the result into _deduct, using
 * GetTotalSoFar to size each coverage's capacity. The later Calculate methods loop over _covs, and
 * each reads per-coverage collections written by the one before it, so they must run in the order
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.EstimateData;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Math = System.Math;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        #region Deductible related calculations

        /// <summary>
        /// Builds one SharedDeductibleInfo per deductible-owning coverage, holding the IDs of every
        /// coverage that draws on it; a coverage whose deductible coverage cannot be resolved is
        /// left out of every group.
        /// </summary>
        internal List<SharedDeductibleInfo> GetSharedDeductibles(ICoveragesDoc covs)
        {
            var sharedDeductibles = new List<SharedDeductibleInfo>();
            // Additional coverages join a group only when this fixed-code flag is on; otherwise
            // they are skipped.
            var fixedReSeed = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);

            foreach (var coverage in covs.Items)
            {
                if (!fixedReSeed && coverage.IsAdditionalCoverage())
                {
                    continue;
                }

                int deductibleCovId;
                if (!coverage.IsAdditionalCoverage())
                {
                    // A regular coverage uses its own reference, so one with a zero reference gets
                    // an ID of 0 and is dropped by the check below.
                    deductibleCovId = coverage.SharedDeductibleRefID;
                }
                else
                {
                    if (!((IProjectDoc)_projAmts.EstData.Estimate).Get(coverage.AssociatedCoverageID, out ICoverageDoc associatedCov))
                    {
                        continue;
                    }
                    // An additional coverage follows its associated coverage: that coverage's
                    // shared reference if set, otherwise the associated coverage's own ID.
                    deductibleCovId = associatedCov.SharedDeductibleRefID == 0 ? associatedCov.ID : associatedCov.SharedDeductibleRefID;
                }

                if (deductibleCovId <= 0 || !((IProjectDoc)_projAmts.EstData.Estimate).Get(deductibleCovId, out ICoverageDoc deductibleCov))
                {
                    continue;
                }

                var sharedDeductInfo = new SharedDeductibleInfo(deductibleCovId, deductibleCov.Deductible);
                // Grouping depends on how SharedDeductibleInfo defines equality for IndexOf; a
                // match appends this coverage to the existing group instead of starting a new one.
                var existingSharedDeductibleInfo = sharedDeductibles.IndexOf(sharedDeductInfo);
                if (existingSharedDeductibleInfo == -1)
                {
                    sharedDeductInfo.Add(coverage.ID);
                    sharedDeductibles.Add(sharedDeductInfo);
                }
                else
                {
                    sharedDeductibles[existingSharedDeductibleInfo].Add(coverage.ID);
                }
            }
            return sharedDeductibles;
        }

        /// <summary>
        /// Spends the group's shared deductible in fixed passes over the ranked coverages: limit
        /// overage, RC overage, prior payment-tracker deductible, remaining total,
        /// direct-replacement total, recoverable depreciation, then any coverage with an item
        /// total. Each later pass runs only while some deductible is left, and any remainder goes
        /// to the first ranked coverage.
        /// </summary>
        private void DistributeFullDeductible(SharedDeductibleInfo sharedDeductInfo, bool commercialPenaltyAfterDeduct)
        {
            if (sharedDeductInfo == null)
            {
                return;
            }

            // Seeds the first coverage with the full amount; the first pass below overwrites this
            // for every coverage that made it into the ranking.
            _deduct.Set(sharedDeductInfo.FirstCoverageID, sharedDeductInfo.SharedDeductible);

            var remainingDeductibleToDistribute = sharedDeductInfo.SharedDeductible;
            var fixedApplyRCOverage = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect53606);
            var dedDistRanking = GetDedDistRankings(sharedDeductInfo, commercialPenaltyAfterDeduct, fixedApplyRCOverage);

            // This pass uses Set, not Add, and runs over all entries without stopping, so every
            // ranked coverage is reset, with 0 once the deductible is used up. Later passes add on
            // top. Example: deductible 1000, overages 300 then 0 gives 300 and 0, leaving 700.
            foreach (var rankInfo in dedDistRanking)
            {
                if (rankInfo == null)
                {
                    continue;
                }

                var overage = rankInfo.Overage;
                var deduction = SysMath.CompareDoubles(overage, remainingDeductibleToDistribute) > 0 ? remainingDeductibleToDistribute : overage;
                _deduct.Set(rankInfo.CoverageID, deduction);
                remainingDeductibleToDistribute -= deduction;
            }

            if (SysMath.CompareDoubles(remainingDeductibleToDistribute, 0) <= 0)
            {
                return;
            }

            // Second pass only for non-ACV coverages: the extra room is the RC overage above the
            // ACV overage already taken, e.g. RCOverage 500, Overage 300 gives up to 200 more.
            if (fixedApplyRCOverage)
            {
                foreach (var rankInfo in dedDistRanking)
                {
                    if (rankInfo == null || rankInfo.IsApplyToACV)
                    {
                        continue;
                    }

                    var overage = SysMath.AtLeastZero(rankInfo.RCOverage - rankInfo.Overage);
                    var deduction = SysMath.CompareDoubles(overage, remainingDeductibleToDistribute) > 0 ? remainingDeductibleToDistribute : overage;
                    _deduct.Add(rankInfo.CoverageID, deduction);
                    remainingDeductibleToDistribute -= deduction;
                    if (SysMath.CompareDoubles(remainingDeductibleToDistribute, 0) <= 0)
                    {
                        return;
                    }
                }
            }

            var fixedExpectedUnrecDepreciationRecalc = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_5ResetReprice);
            if (!_projAmts.EstData.Estimate.Adm.CoverageLossInfo.CollapseOldTOLOnPrint)
            {
                // Only runs once an ACV payment has been made, so deductible taken in the payment
                // tracker is repeated before anything new is spread.
                if (_projAmts.EstData.Estimate.PaymentTracker.LastGenerated.HasValue && _projAmts.EstData.Estimate.PaymentTracker.ACVPaymentMade())
                {
                    foreach (var rankInfo in dedDistRanking)
                    {
                        if (rankInfo == null)
                        {
                            continue;
                        }
                        var covId = rankInfo.CoverageID;
                        var totalSoFar = GetTotalSoFar(rankInfo, covId, fixedExpectedUnrecDepreciationRecalc, true);
                        var currDed = _deduct.GetAmountByID(covId);
                        var ptTotalDed = _ptDeds.GetAmountByID(covId);
                        // Room is the tracker's deductible capped by the coverage's total so far,
                        // less what is already deducted here. Example: totalSoFar 800, tracker
                        // 600, current 300 gives 300.
                        var ptResDed = Math.Max(Math.Min(totalSoFar, ptTotalDed) - currDed, 0.0);
                        var deduction = SysMath.CompareDoubles(ptResDed, remainingDeductibleToDistribute) > 0 ? remainingDeductibleToDistribute : ptResDed;
                        _deduct.Add(covId, deduction);
                        remainingDeductibleToDistribute -= deduction;
                        if (SysMath.CompareDoubles(remainingDeductibleToDistribute, 0) <= 0)
                        {
                            return;
                        }
                    }
                }
            }

            // Fills each coverage up to its total so far with direct replacement removed. Example
            // continuing 700 left: first coverage with 500 room takes 500, second takes the last
            // 200 and the method returns.
            foreach (var rankInfo in dedDistRanking)
            {
                if (rankInfo == null)
                {
                    continue;
                }
                var covId = rankInfo.CoverageID;
                var totalSoFar = GetTotalSoFar(rankInfo, covId, fixedExpectedUnrecDepreciationRecalc, true);
                var deduction = SysMath.CompareDoubles(totalSoFar, remainingDeductibleToDistribute) > 0
                    ? remainingDeductibleToDistribute
                    : totalSoFar;
                _deduct.Add(covId, deduction);
                remainingDeductibleToDistribute -= deduction;
                if (SysMath.CompareDoubles(remainingDeductibleToDistribute, 0) <= 0)
                {
                    return;
                }
            }

            // With the newer calculation, coverages carrying direct replacement get a further pass
            // whose capacity includes that replacement amount.
            if (_useNew28Calc)
            {
                foreach (var rankInfo in dedDistRanking)
                {
                    if (rankInfo == null)
                    {
                        continue;
                    }

                    var covId = rankInfo.CoverageID;
                    if (SysMath.IsZeroOrNegative(_rcvReplServ.GetAmountByID(covId)))
                    {
                        continue;
                    }

                    var totalSoFar = GetTotalSoFar(rankInfo, covId, fixedExpectedUnrecDepreciationRecalc, false);
                    var deduction = SysMath.CompareDoubles(totalSoFar, remainingDeductibleToDistribute) > 0
                        ? remainingDeductibleToDistribute
                        : totalSoFar;
                    _deduct.Add(covId, deduction);
                    remainingDeductibleToDistribute -= deduction;
                    if (SysMath.CompareDoubles(remainingDeductibleToDistribute, 0) <= 0)
                    {
                        return;
                    }
                }
            }

            // Recoverable depreciation is used only for coverages not applied to ACV and only when
            // it is positive.
            foreach (var rankInfo in dedDistRanking)
            {
                if (rankInfo == null)
                {
                    continue;
                }
                var covId = rankInfo.CoverageID;
                var recDeprecWithAddons = _recoverableDeprecWithAddons.GetAmountByID(covId);
                if (!rankInfo.IsApplyToACV && SysMath.CompareDoubles(recDeprecWithAddons, 0) > 0)
                {
                    var deduction = SysMath.CompareDoubles(recDeprecWithAddons, remainingDeductibleToDistribute) > 0
                        ? remainingDeductibleToDistribute
                        : recDeprecWithAddons;
                    _deduct.Add(covId, deduction);
                    remainingDeductibleToDistribute -= deduction;
                }

                if (SysMath.CompareDoubles(remainingDeductibleToDistribute, 0) <= 0)
                {
                    return;
                }
            }

            // Anything still left goes whole to the first ranked coverage with a positive item
            // total.
            foreach (var rankInfo in dedDistRanking)
            {
                if (rankInfo == null)
                {
                    continue;
                }
                var covId = rankInfo.CoverageID;
                if (SysMath.CompareDoubles(_itemTotal.GetAmountByID(covId), 0) > 0)
                {
                    _deduct.Add(covId, remainingDeductibleToDistribute);
                    return;
                }
            }

            // Last fallback: the first ranked coverage takes the rest. With an empty ranking the
            // remainder is not recorded anywhere.
            var firstRankInfo = dedDistRanking.FirstOrDefault();
            if (firstRankInfo != null)
            {
                _deduct.Add(firstRankInfo.CoverageID, remainingDeductibleToDistribute);
            }
        }

        /// <summary>
        /// Capacity of one coverage: its factored total (the ACV variant when _isSF), minus the
        /// ranking's overage and advance payments, optionally minus salvage and direct replacement,
        /// rounded to cents and floored at 0. Example: 1200 - 200 - 100 - 50 - 150 = 700.
        /// </summary>
        private double GetTotalSoFar(DedRankingInfo rankInfo, int covID, bool subtractSalvage, bool subtractDirectRepl)
        {
            var totalSoFar = (_isSF ? _factoredAcvNoPwiWithAddonsNoDedNoSr : _factoredTotal).GetAmountByID(covID);
            totalSoFar = totalSoFar - rankInfo.Overage - _advancePmts.GetAmountByID(covID);

            if (subtractSalvage)
            {
                totalSoFar -= _salvageInsured.GetAmountByID(covID);
            }

            if (subtractDirectRepl)
            {
                totalSoFar -= _rcvReplServ.GetAmountByID(covID);
            }

            return SysMath.AtLeastZero(SysMath.Round(totalSoFar, 2));
        }

        /// <summary>
        /// Builds one DedRankingInfo per coverage in the group, holding how far its limit overage
        /// exceeds the coinsurance penalty in ACV and RC terms, then orders the list with
        /// DedRankingInfo.HighestToLowestComparer.
        /// </summary>
        private List<DedRankingInfo> GetDedDistRankings(SharedDeductibleInfo sharedDeductInfo, bool commercialPenaltyAfterDeduct, bool includeRCOverage)
        {
            var dedDistRanking = new List<DedRankingInfo>();

            // The full shared deductible is passed to every penalty calculation; it is not reduced
            // within this loop.
            var remainingDeductibleToDistribute = sharedDeductInfo.SharedDeductible;
            var fixedReSeed = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);
            var applyDeductToBuildingFirst = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.ApplyDeductibleToBuildingFirst;

            foreach (var coverageId in sharedDeductInfo)
            {
                double rawOverage = 0;
                double ptOverRCV = 0;
                double overage = 0;
                double rcOverage = 0;

                // When the deductible goes to the building first, no limit overage is read, so
                // Overage and RCOverage both come out 0 and the first distribution pass assigns
                // nothing.
                if (_projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(coverageId, out var limitInfo) && limitInfo != null && !applyDeductToBuildingFirst)
                {
                    rawOverage = _isSF
                        ? limitInfo.GetFactoredAcvOverageAmount(true, true)
                        : limitInfo.GetAcvOverageAmount(true, true);

                    if (includeRCOverage)
                    {
                        ptOverRCV = limitInfo.GetReplacementCostOverageAmount(true, true);
                    }
                }

                var covDocLst = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
                var coverage = covDocLst.GetByID(coverageId);
                var applyToACV = false;

                if (coverage != null)
                {
                    // Without the fixed-code flag an additional upgrade coverage is left out of
                    // the ranking entirely, so no pass can give it deductible.
                    if (!fixedReSeed && coverage.IsAdditionalUpgradeCoverage())
                    {
                        continue;
                    }

                    var acvNoPwiWithAddonNoDed = _isSF
                        ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(coverageId)
                        : _acvWithPFAndAddonsNoPwi.GetAmountByID(coverageId);

                    var polLimitAmt = _projAmts.EstData.Estimate.GetPolicyLimitAmount(coverage);

                    // Coinsurance penalty on the ACV side, rounded to cents; it is subtracted from
                    // the raw overage below.
                    overage = SysMath.Round(Calculate.CoinsPenalty(acvNoPwiWithAddonNoDed, commercialPenaltyAfterDeduct, remainingDeductibleToDistribute, coverage.CoInsurancePercent, polLimitAmt, coverage.LossRecapData.GetRounded_ValACV()), 2);

                    if (includeRCOverage)
                    {
                        rcOverage = SysMath.Round(
                            Calculate.CoinsPenalty(
                                _acvNRWithPFAndAddonsNoPwi.GetAmountByID(coverageId),
                                commercialPenaltyAfterDeduct,
                                remainingDeductibleToDistribute,
                                coverage.CoInsurancePercent,
                                polLimitAmt,
                                coverage.LossRecapData.GetRounded_ValRCV()),
                            2);

                        // Under the fixed-code flag a positive RC overage cannot exceed the
                        // coverage's ACV amount.
                        if (fixedReSeed && !SysMath.IsZeroOrNegative(ptOverRCV))
                        {
                            ptOverRCV = SysMath.CompareDoubles(acvNoPwiWithAddonNoDed, ptOverRCV) > 0 ? ptOverRCV : acvNoPwiWithAddonNoDed;
                        }
                    }

                    applyToACV = covDocLst.GetApplyTo(coverage) == CovApplyTo.ACV;
                }

                // Both differences are floored at 0. Example: raw overage 800, penalty 300 gives
                // Overage 500. A coverage not found in the list keeps its raw overage and is
                // treated as not applied to ACV.
                var rankInfo = new DedRankingInfo(coverageId, SysMath.AtLeastZero(rawOverage - overage), applyToACV, SysMath.AtLeastZero(ptOverRCV - rcOverage));
                dedDistRanking.Add(rankInfo);
            }

            // The comparer alone decides which coverage each distribution pass reaches first.
            dedDistRanking = dedDistRanking
                .OrderBy(thing => thing, DedRankingInfo.HighestToLowestComparer.Singleton)
                .ToList();

            return dedDistRanking;
        }

        #endregion

        #region Post-initial establishment calculations

        /// <summary>
        /// For each coverage, splits the adjusted deductible into the part that fits the ACV
        /// amount, the part that fits the RC amount, and residuals pushed into recoverable
        /// depreciation and PWI. Example with the newer calculation: deductible 1000, factored 700,
        /// ACV coinsurance 100: ACV 600, RC 700, full residual 300.
        /// </summary>
        private void CalculateAdjustedDeductibles()
        {
            for (int i = 0, loopTo = _covs.Count; i < loopTo; i++)
            {
                var covId = _covs.Keys[i];
                var deduct = _rtManualAdj.GetDeductAdjusted(covId);
                var factoredTotal = _factoredTotal.GetAmountByID(covId);

                var forShrinking = _useNew28Calc
                    ? SysMath.AtLeastZero(factoredTotal - _coinsACVAdj.GetAmountByID(covId))
                    : SysMath.AtLeastZero(factoredTotal - _rcvReplServ.GetAmountByID(covId) - _coinsACVAdj.GetAmountByID(covId));

                var fullResidual = 0.0;
                // The residual from this ACV call is overwritten by the RC call next; only the RC
                // residual is kept.
                _deductAdjACV.Set(covId, GetAdjustedAmount(deduct, forShrinking, out fullResidual));

                forShrinking = _useNew28Calc ? SysMath.AtLeastZero(factoredTotal) : SysMath.AtLeastZero(factoredTotal - _rcvReplServ.GetAmountByID(covId));
                var deductAdjRC = GetAdjustedAmount(deduct, forShrinking, out fullResidual);
                _deductAdjRC.Set(covId, deductAdjRC);
                _deductFullResidual.Set(covId, fullResidual);

                var forShrinkingRes = SysMath.AtLeastZero(SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covId) - _coinsRCAdj.GetAmountByID(covId), 2));
                // The residual is capped by recoverable depreciation less the RC coinsurance
                // adjustment. Example: full residual 300, room 250 gives 250.
                var resIfBldgIfOnTop = SysMath.CompareDoubles(fullResidual, forShrinkingRes) > 0 ? forShrinkingRes : fullResidual;
                _deductResidual.Set(covId, resIfBldgIfOnTop);

                // PWI
                var deductFFACVPWI = SysMath.AtLeastZero(SysMath.Round(deduct - _deductAdjACV.GetAmountByID(covId), 2));
                _deductResidualACVPWI.Set(covId, deductFFACVPWI);

                // What the ACV part could not take (1000 - 600 = 400 in the example) is capped by
                // the PWI amount less its ACV coinsurance adjustment.
                var newForShrinking = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covId) - _coinsACVAdjPWI.GetAmountByID(covId), 2));
                _deductResidualACVPWIAdj.Set(covId, SysMath.CompareDoubles(deductFFACVPWI, newForShrinking) > 0 ? newForShrinking : deductFFACVPWI);

                // RC PWI takes what the residual cap left over: 300 - 250 = 50 in the example,
                // then capped by PWI room.
                var deductFFRCPWI = SysMath.AtLeastZero(SysMath.Round(fullResidual - resIfBldgIfOnTop, 2));
                _deductResidualRCPWI.Set(covId, deductFFRCPWI);

                newForShrinking = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covId) - _coinsRCAdjPWI.GetAmountByID(covId), 2));
                _deductResidualRCPWIAdj.Set(covId, SysMath.CompareDoubles(deductFFRCPWI, newForShrinking) > 0 ? newForShrinking : deductFFRCPWI);
            }
        }

        /// <summary>
        /// Used to determine remain capped amount in shrink-wrap.
        /// </summary>
        /// <param name="fullAmt">Where to stop.</param>
        /// <param name="totalSoFar">Already applied.</param>
        /// <param name="residual">Unapplied, the leftover.</param>
        /// <returns>Amount to apply.</returns>
        public static double GetAdjustedAmount(double fullAmt, double totalSoFar, out double residual)
        {
            // Returns the smaller of the two and puts the uncovered part in residual. Example:
            // fullAmt 500, totalSoFar 320 returns 320 with residual 180. When the values compare
            // equal within CompareDoubles, fullAmt comes back with residual 0.
            if (SysMath.CompareDoubles(totalSoFar, fullAmt) < 0)
            {
                residual = fullAmt - totalSoFar;
                return totalSoFar;
            }

            residual = 0;
            return fullAmt;
        }

        /// <summary>
        /// Fits salvage retention into each coverage after deductibles and over-limit amounts;
        /// reads the results of CalculateAdjustedDeductibles, so it must run after it.
        /// </summary>
        private void CalculateAdjustedSalvRetention()
        {
            for (int i = 0, loopTo = _covs.Count; i < loopTo; i++)
            {
                var covId = _covs.Keys[i];

                var forShrinking = _useNew28Calc
                    ? _factoredTotal.GetAmountByID(covId)
                    : _factoredTotal.GetAmountByID(covId) - _rcvReplServ.GetAmountByID(covId);

                // ACV room is the base less ACV coinsurance, ACV deductible and ACV over-limit
                // amounts; salvage is taken whole if it fits, otherwise the room floored at 0.
                var forShrinkingACV = SysMath.Round(forShrinking - _coinsACVAdj.GetAmountByID(covId) - _deductAdjACV.GetAmountByID(covId) - _amtOverLimitsACVAdj.GetAmountByID(covId), 2);
                var forCompare = _salvageInsured.GetAmountByID(covId);
                _srAdjACV.Set(covId, SysMath.CompareDoubles(forShrinkingACV, forCompare) < 0 ? SysMath.AtLeastZero(forShrinkingACV) : forCompare);

                // RC room subtracts no coinsurance adjustment, unlike the ACV line above.
                var forShrinkingRC = SysMath.Round(forShrinking - _deductAdjRC.GetAmountByID(covId) - _amtOverLimitsRCAdj.GetAmountByID(covId), 2);
                _srAdjRC.Set(covId, SysMath.CompareDoubles(forShrinkingRC, forCompare) < 0 ? SysMath.AtLeastZero(forShrinkingRC) : forCompare);

                // Salvage not absorbed on RC; it is not floored, so it can be negative if the RC
                // value exceeds salvage.
                var fullResidual = SysMath.Round(forCompare - _srAdjRC.GetAmountByID(covId), 2);
                _srFullResidual.Set(covId, fullResidual);

                // Residual room is recoverable depreciation less RC coinsurance, the deductible
                // residual and residual over-limit amounts; the smaller of that and the full
                // residual is kept.
                var forShrinkingRes = SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covId) - _coinsRCAdj.GetAmountByID(covId) - _deductResidual.GetAmountByID(covId) - _amtOverLimitsResAdj.GetAmountByID(covId), 2);
                var resIfBldgIfOnTop = SysMath.CompareDoubles(fullResidual, forShrinkingRes) > 0 ? forShrinkingRes : fullResidual;
                _srResidual.Set(covId, resIfBldgIfOnTop);

                //PWI
                var salvFFACVPWIClamped = SysMath.AtLeastZero(SysMath.Round(forCompare - _srAdjACV.GetAmountByID(covId), 2));
                _srResidualACVPWI.Set(covId, salvFFACVPWIClamped);
                // ACV PWI room also subtracts the deductible's capped ACV PWI residual, so salvage
                // only uses PWI left after the deductible.
                var newForShrinking = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covId) - _coinsACVAdjPWI.GetAmountByID(covId) - _deductResidualACVPWIAdj.GetAmountByID(covId) - _amtOverLimitsResACVPWIAdj.GetAmountByID(covId), 2));
                _srResidualACVPWIAdj.Set(covId, SysMath.CompareDoubles(salvFFACVPWIClamped, newForShrinking) > 0 ? newForShrinking : salvFFACVPWIClamped);

                var salvFFRCPWI = SysMath.Round(fullResidual - resIfBldgIfOnTop, 2);
                var salvFFRCPWIClamped = SysMath.AtLeastZero(salvFFRCPWI);
                _srResidualRCPWI.Set(covId, salvFFRCPWIClamped);
                newForShrinking = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covId) - _coinsRCAdjPWI.GetAmountByID(covId) - _deductResidualRCPWIAdj.GetAmountByID(covId) - _amtOverLimitsResRCPWIAdj.GetAmountByID(covId), 2));
                _srResidualRCPWIAdj.Set(covId, SysMath.CompareDoubles(salvFFRCPWIClamped, newForShrinking) > 0 ? newForShrinking : salvFFRCPWIClamped);
            }
        }

        /// <summary>
        /// Finds how much direct replacement a coverage cannot absorb once coinsurance, deductible,
        /// over-limit and salvage amounts are taken out; reads CalculateAdjustedSalvRetention's
        /// output, so it runs after it.
        /// </summary>
        private void CalculateDirectReplacementOwedByInsured()
        {
            for (int i = 0, loopTo = _covs.Count; i < loopTo; i++)
            {
                var covId = _covs.Keys[i];

                var forShrinking = SysMath.Round(SysMath.AtLeastZero(_factoredTotal.GetAmountByID(covId) - _coinsACVAdj.GetAmountByID(covId) - _deductAdjACV.GetAmountByID(covId) - _amtOverLimitsACVAdj.GetAmountByID(covId) - _srAdjACV.GetAmountByID(covId)), 2);
                // Only the residual is used: replacement 400 with 250 room leaves 150 owed by the
                // insured, and 0 when it fits.
                GetAdjustedAmount(_rcvReplServ.GetAmountByID(covId), forShrinking, out var residualOwedByInsured);
                _rcvReplServOwedByInsured.Set(covId, SysMath.Round(residualOwedByInsured, 2));
            }
        }

        #endregion
    }
}
