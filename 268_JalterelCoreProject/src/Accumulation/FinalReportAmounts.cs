/*
 * Works out, for the final report, how far the first structure, other-structures and contents
 * coverages exceed their policy limits, and publishes the results as StructExcess,
 * OtherStructExcess and ContentsExcess. Accumulate is the entry point: it may compute and cache
 * project amounts, then for flood estimates rebuilds the removal amounts in the claim's final
 * report, then computes excess. That order matters because AdjustedAcv reads those removal amounts
 * back through GetRemoval. Defect flags on the estimate choose between per-coverage limits, a
 * cascade through shared limits, and excess taken from project amounts or from stored over-limit
 * figures.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class FinalReportAmounts
    {
        private readonly EstDataBase _estData;
        private readonly IGeneralDataProvider _generalDataProvider;
        /// <summary>
        /// This value is cached across calls and stays null until Accumulate computes it.
        /// </summary>
        private ProjAmounts _projAmounts;

        public double StructExcess { get; private set; }
        public double OtherStructExcess { get; private set; }
        public double ContentsExcess { get; private set; }

        public FinalReportAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider)
        {
            _estData = estData;
            _generalDataProvider = generalDataProvider;
        }


        public void Accumulate(bool updateLossRecap, CompanyTypeEnum companyType)
        {
            // Project amounts are recomputed on every call with updateLossRecap set. Otherwise
            // they are computed only once, and only when FinalReportOverageDefect is flagged.
            if (updateLossRecap || (_projAmounts == null && _estData.Estimate.UseFixedCodeForDefect(DefectFlags.FinalReportOverageDefect)))
            {
                ProjAccumUtils.CalculateProjAmounts(_estData, _generalDataProvider, companyType, ProjAmountsIgnore.IgnoreCatTimeAndMaterial, out _projAmounts);
            }
            if (_projAmounts != null && updateLossRecap)
            {
                _projAmounts.UpdateLossRecap(true);
            }
            if (_estData.Estimate.Info.IsFemaFlood())
            {
                AccumulateRemovalProtection();
            }
            AccumulateExcess();
        }

        private void AccumulateRemovalProtection()
        {
            if (_estData.Estimate.Info.IsFemaFlood())
            {
                // Zeroing first keeps repeated calls from adding onto earlier totals. BldgUnit is
                // reset but never added to, and CntsUnit is left as it is.
                _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Removal = 0;
                _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.Removal = 0;
                _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Removal = 0;
                foreach (var cov in _estData.Estimate.Adm.CoverageLossInfo.Coverages.Items)
                {
                    if (cov.IsRemovalProtection)
                    {
                        if (cov.Type == CovBaseType.Structure)
                        {
                            // Each removal-protection structure coverage adds its rounded ACV loss
                            // less its rounded over-limits: 1200 less 200, plus 500 less 0, gives
                            // 1500.
                            _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Removal += cov.LossRecapData.GetRounded_ACVLoss() - cov.LossRecapData.GetRounded_OverLimits();
                        }
                        else if (cov.Type == CovBaseType.Contents)
                        {
                            _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Removal += cov.LossRecapData.GetRounded_ACVLoss() - cov.LossRecapData.GetRounded_OverLimits();
                        }
                    }
                }
            }
        }

        private void AccumulateExcess()
        {
            // The reset means every early return below leaves all three at zero, including when
            // limits are not applied.
            StructExcess = 0;
            OtherStructExcess = 0;
            ContentsExcess = 0;

            var coverages = _estData.Estimate.Adm.CoverageLossInfo.Coverages;

            if (!coverages.ApplyLimits)
                return;

            var structCov = coverages.GetFirstStructural();
            var otherStructCov = coverages.GetFirstOtherStructures();
            var contentsCov = coverages.GetFirstContents();

            double adjACV;
            // In the flood branch, each coverage is measured against its own limit, with no
            // cascade through shared limits.
            if (_estData.Estimate.Info.IsFemaFlood() && (!_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect2608) || _estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect12187) || _estData.Estimate.UseFixedCodeForDefect(DefectFlags.FinalReportOverageDefect)))
            {
                if (structCov != null)
                {
                    StructExcess += GetExcess(structCov, FinalRptCovType.BuildingMain, _estData.Estimate.GetPolicyLimit(structCov), out adjACV);
                }
                if (otherStructCov != null)
                {
                    var policyLimit = _estData.Estimate.GetPolicyLimit(otherStructCov);

                    // Under Defect12187 the other-structures limit is capped by what the structure
                    // limit has left. A limit of 250000, a structure adjusted ACV of 200000 and no
                    // excess leave 50000, so an other-structures limit of 60000 becomes 50000.
                    if (_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect12187))
                    {
                        policyLimit = _estData.Estimate.GetPolicyLimitAmount(otherStructCov);

                        var remainLimit = policyLimit;
                        if (structCov != null)
                        {
                            // The structure's net ACV is its adjusted ACV less the excess just
                            // computed, floored at zero.
                            var structACV = SysMath.AtLeastZero(AdjustedAcv(structCov, FinalRptCovType.BuildingMain) - StructExcess);
                            remainLimit = _estData.Estimate.GetPolicyLimit(structCov) - structACV;
                        }

                        // Takes the smaller of the two values, compared with SysMath tolerance.
                        policyLimit = SysMath.CompareDoubles(remainLimit, policyLimit) < 0 ? remainLimit : policyLimit;
                    }
                    OtherStructExcess += GetExcess(otherStructCov, FinalRptCovType.BuildingUnit, policyLimit, out adjACV);
                }
                if (contentsCov != null)
                {
                    ContentsExcess += GetExcess(contentsCov, FinalRptCovType.ContentsMain, _estData.Estimate.GetPolicyLimit(contentsCov), out adjACV);
                }
                return;
            }

            // These flags stop the later blocks from recomputing an excess that a shared limit has
            // already produced against a smaller remaining limit.
            bool haveOtherStructExcess = false;
            bool haveContentsExcess = false;
            if (structCov != null)
            {
                var policyLimit = _estData.Estimate.GetPolicyLimit(structCov);
                // A zero limit skips the coverage, which leaves its excess at zero and leaves any
                // coverages sharing its limit to their own blocks below.
                if (!SysMath.IsZero(policyLimit))
                {
                    double adjAcv;

                    StructExcess = GetExcess(structCov, FinalRptCovType.BuildingMain, policyLimit, out adjAcv);
                    // Whatever is left of the limit after this coverage's adjusted ACV, floored at
                    // zero, passes down the cascade. For a shared limit of 300000, a structure at
                    // 280000 leaves 20000. Other structures at 30000 then get an excess of 10000
                    // and leave 0, and contents at 5000 get an excess of 5000.
                    policyLimit = SysMath.AtLeastZero(policyLimit - adjAcv);
                    SharedPolicyLimitCovList covsSharing;
                    if (GetCovsSharingPolicyLimit(structCov, out covsSharing))
                    {
                        if (otherStructCov != null && covsSharing.Contains(otherStructCov.ID))
                        {
                            OtherStructExcess = GetExcess(otherStructCov, FinalRptCovType.BuildingUnit, policyLimit, out adjAcv);
                            haveOtherStructExcess = true;
                            policyLimit = SysMath.AtLeastZero(policyLimit - adjAcv);
                        }
                        if (contentsCov != null && covsSharing.Contains(contentsCov.ID))
                        {
                            ContentsExcess = GetExcess(contentsCov, FinalRptCovType.ContentsMain, policyLimit, out adjAcv);
                            haveContentsExcess = true;
                        }
                    }
                }
            }

            // Other structures not reached through the structure's shared limit are measured
            // against their own limit and may pass the remainder on to contents.
            if (!haveOtherStructExcess && otherStructCov != null)
            {
                var policyLimit = _estData.Estimate.GetPolicyLimit(otherStructCov);
                if (!SysMath.IsZero(policyLimit))
                {
                    double adjAcv;

                    OtherStructExcess = GetExcess(otherStructCov, FinalRptCovType.BuildingUnit, policyLimit, out adjAcv);
                    policyLimit = SysMath.AtLeastZero(policyLimit - adjAcv);
                    SharedPolicyLimitCovList covsSharing;
                    if (GetCovsSharingPolicyLimit(otherStructCov, out covsSharing) && contentsCov != null && covsSharing.Contains(contentsCov.ID))
                    {
                        ContentsExcess = GetExcess(contentsCov, FinalRptCovType.ContentsMain, policyLimit, out adjAcv);
                        haveContentsExcess = true;
                    }
                }
            }

            // Contents fall back to their own limit when no shared limit covered them.
            if (!haveContentsExcess && contentsCov != null)
            {
                var policyLimit = _estData.Estimate.GetPolicyLimit(contentsCov);
                if (!SysMath.IsZero(policyLimit))
                {
                    double adjAcv;

                    ContentsExcess = GetExcess(contentsCov, FinalRptCovType.ContentsMain, policyLimit, out adjAcv);
                }
            }
        }

        private bool GetCovsSharingPolicyLimit(ICoverageDoc cov, out SharedPolicyLimitCovList sharedPolicyLimitCovList)
        {
            // A null coverage gives no list, and the result is true only for a non-empty list.
            sharedPolicyLimitCovList = (cov != null) ? _estData.Estimate.GetCovsSharingPolicyLimitWith(cov) : null;

            return (sharedPolicyLimitCovList != null && sharedPolicyLimitCovList.Count > 0);
        }

        private double GetExcess(ICoverageDoc coverage, FinalRptCovType covType, double policyLimit, out double adjustedAcv)
        {
            // For a non-null coverage, adjustedAcv is always filled, even when the excess comes
            // from elsewhere, because callers subtract it from a shared limit.
            adjustedAcv = 0;
            if (coverage == null)
            {
                return 0;
            }

            adjustedAcv = AdjustedAcv(coverage, covType);

            // The excess comes from one of three sources, checked in order. First, the project
            // amounts' adjusted over-limits by coverage ID, when flagged and available. Next, the
            // stored OverLimits under SpecialLimitsExcessDefect12947. Otherwise, the adjusted ACV
            // over the limit, floored at zero; for example, 120000 against 100000 gives 20000.
            if (_projAmounts != null && _estData.Estimate.UseFixedCodeForDefect(DefectFlags.FinalReportOverageDefect))
            {
                return _projAmounts.ReportTots.GetAmountOverLimitsAdjByCov(coverage.ID);
            }

            return _estData.Estimate.UseFixedCodeForDefect(DefectFlags.SpecialLimitsExcessDefect12947) ?
                coverage.LossRecapData.OverLimits : SysMath.AtLeastZero(adjustedAcv - policyLimit);
        }

        private double AdjustedAcv(ICoverageDoc coverage, FinalRptCovType covType)
        {
            var lossData = coverage.LossRecapData;
            // Adds rounded ACV loss and removal, then subtracts rounded salvage and applied
            // deductible: 10000 + 500 - 200 - 1000 gives 9300.
            return lossData.GetRounded_ACVLoss() + GetRemoval(covType) - lossData.GetRounded_Salvage() - lossData.GetRounded_DeductApplied();
        }

        private double GetRemoval(FinalRptCovType covType)
        {
            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Removal;

                case FinalRptCovType.BuildingUnit:
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.Removal;

                case FinalRptCovType.ContentsMain:
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Removal;

                case FinalRptCovType.ContentsUnit:
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.Removal;
            }
            return 0;
        }
    }
}
