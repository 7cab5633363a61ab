/*
 * Computes final report amounts for an estimate. Accumulate optionally recalculates project
 * amounts and updates the loss recap. For FEMA flood estimates it then rebuilds the removal
 * amounts, and it finally works out how far the first structural, other structures and contents
 * coverages exceed their limits. The order matters: AdjustedAcv reads the loss recap and the
 * removal amounts, so both must be written before the excess is computed. The results are exposed
 * through three properties that are reset on each run.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
    public class FinalReportAmounts
    {
        private readonly EstDataBase _estData;
        private readonly IGeneralDataProvider _generalDataProvider;

        /// <summary>
        /// These three are set only by AccumulateExcess and stay 0 when coverages do not apply
        /// limits.
        /// </summary>
        public double StructExcess { get; private set; }    // Structures
        public double OtherStructExcess {get; private set; } // Other Structures
        public double ContentsExcess { get; private set; }   // Contents Coverage

        public FinalReportAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider)
        {
            _estData = estData;
            _generalDataProvider = generalDataProvider;
        }

        /// <summary>
        /// With updateLossRecap false, the loss recap data already stored on the coverages is used
        /// unchanged.
        /// </summary>
        public void Accumulate(bool updateLossRecap, CompanyTypeEnum companyType)
        {
            ProjAmounts projAmts;
            if (updateLossRecap)
            {
                ProjAccumUtils.CalculateProjAmounts(_estData, _generalDataProvider, companyType,
                    ProjAmountsIgnore.IgnoreCatTimeAndMaterial, out projAmts);
                projAmts.UpdateLossRecap(true);
            }
            if (ProjInfoDocExtensions.IsFemaFlood(_estData.Estimate.Info))
            {
                AccumulateRemovalProtection();
            }
            AccumulateExcess();
        }

        private void AccumulateRemovalProtection()
        {
            if (ProjInfoDocExtensions.IsFemaFlood(_estData.Estimate.Info))
            {
                // Removal is reset before summing so repeated calls do not add up. BldgUnit is
                // reset but never added to here, and CntsUnit is not touched.
                _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Removal = 0;
                _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.Removal = 0;
                _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Removal = 0;
                foreach (ICoverageDoc cov in _estData.Estimate.Adm.CoverageLossInfo.Coverages.Items)
                {
                    if (cov.IsRemovalProtection)
                    {
                        if (cov.Type == CovBaseType.Structural)
                        {
                            // Example: rounded ACV loss 5,000 with rounded over limits 1,200 adds
                            // 3,800 to building removal.
                            _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Removal +=
                                cov.LossRecapData.GetRounded_ACVLoss() - cov.LossRecapData.GetRounded_OverLimits();
                        }
                        else if (cov.Type == CovBaseType.Contents)
                        {
                            _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Removal +=
                                cov.LossRecapData.GetRounded_ACVLoss() - cov.LossRecapData.GetRounded_OverLimits();
                        }
                    }
                }
            }
        }

        private void AccumulateExcess()
        {
            // Reset before the ApplyLimits check, so with limits off all three excess values end
            // at 0.
            StructExcess = 0;   // Structures
            OtherStructExcess = 0;  // Other Structures
            ContentsExcess = 0;   // Contents Coverage

            ICoveragesDoc coverages = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
            if (!coverages.ApplyLimits)
            {
                return;
            }

            // Only the first coverage of each kind is considered.
            ICoverageDoc firstStruct = coverages.GetFirstStructural();
            ICoverageDoc firstOtherStruct = coverages.GetFirstOtherStructures();
            ICoverageDoc firstContents = coverages.GetFirstContents();

            double adjustedAcv;
            // The flood branch measures each coverage against its own limit and returns without
            // shared-limit handling. It runs unless the Defect2608 flag is on while the
            // Defect12187 flag is off; in that case control falls through to the shared-limit
            // logic.
            if (ProjInfoDocExtensions.IsFemaFlood(_estData.Estimate.Info))
            {
                if (!_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect2608) || _estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect12187))
                {
                    if (firstStruct != null)
                    {
                        StructExcess += GetExcess(firstStruct, FinalRptCovType.BuildingMain, _estData.Estimate.GetPolicyLimit(firstStruct), out adjustedAcv);
                    }
                    if (firstOtherStruct != null)
                    {
                        double otherStructAmt = _estData.Estimate.GetPolicyLimit(firstOtherStruct);

                        // Example: structural limit 100,000, structural adjusted ACV 90,000 and
                        // excess 0 leave 10,000; with an other-structures amount of 20,000, the
                        // smaller 10,000 becomes the limit.
                        if (_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect12187))
                        {
                            otherStructAmt = _estData.Estimate.GetPolicyLimitAmount(firstOtherStruct);
                            double remainingOSAmount = otherStructAmt;

                            if (firstStruct != null)
                            {
                                double excessLeftForStructures = SysMath.AtLeastZero(AdjustedAcv(firstStruct, FinalRptCovType.BuildingMain) - StructExcess);
                                remainingOSAmount = _estData.Estimate.GetPolicyLimit(firstStruct) - excessLeftForStructures;
                            }

                            otherStructAmt = SysMath.CompareDoubles(remainingOSAmount, otherStructAmt) < 0 ? remainingOSAmount : otherStructAmt;
                        }

                        OtherStructExcess += GetExcess(firstOtherStruct, FinalRptCovType.BuildingUnit, otherStructAmt, out adjustedAcv);
                    }
                    if (firstContents != null)
                    {
                        ContentsExcess += GetExcess(firstContents, FinalRptCovType.ContentsMain, _estData.Estimate.GetPolicyLimit(firstContents), out adjustedAcv);
                    }

                    return;
                }
            }

            // Check if StructExcess has shared limit with coverages
            bool otherStructExcessApplied = false;
            // These flags record whether other structures or contents already drew from the
            // structural pool, so the later blocks do not recompute them against their own limits.
            bool contentsExcessApplied = false;
            if (firstStruct != null)
            {
                double remainingPolicyLimit = _estData.Estimate.GetPolicyLimit(firstStruct);
                // A zero structural limit skips the structural block, leaving StructExcess 0;
                // other structures and contents are then handled by their own blocks.
                if (!SysMath.IsZero(remainingPolicyLimit))
                {
                    double structAdjustedAcv;
                    StructExcess = GetExcess(firstStruct, FinalRptCovType.BuildingMain, remainingPolicyLimit, out structAdjustedAcv);
                    // Example: limit 100,000 and structural adjusted ACV 70,000 leave 30,000. If
                    // other structures' adjusted ACV is 40,000, its excess is 10,000 and nothing
                    // is left, so all of contents' adjusted ACV becomes excess.
                    remainingPolicyLimit = SysMath.AtLeastZero(remainingPolicyLimit - structAdjustedAcv);

                    // Structures share same limits with Other Structures and Content coverages
                    SharedPolicyLimitCovList covs;
                    // structAdjustedAcv is reused as the out value for each later coverage in the
                    // pool.
                    if (GetCovsSharingPolicyLimit(firstStruct, out covs) && covs != null)
                    {
                        if (firstOtherStruct != null && covs.Contains(firstOtherStruct.ID))
                        {
                            OtherStructExcess = GetExcess(firstOtherStruct, FinalRptCovType.BuildingUnit, 
                                remainingPolicyLimit, out structAdjustedAcv);
                            otherStructExcessApplied = true;

                            remainingPolicyLimit = SysMath.AtLeastZero(remainingPolicyLimit - structAdjustedAcv);
                        }

                        if (firstContents != null && covs.Contains(firstContents.ID))
                        {
                            ContentsExcess = GetExcess(firstContents, FinalRptCovType.ContentsMain,
                                remainingPolicyLimit, out structAdjustedAcv);
                            contentsExcessApplied = true;
                        }
                    }
                }
            }

            // Other structures outside the structural pool use their own limit and may pass what
            // remains on to contents when those two share a limit.
            if (!otherStructExcessApplied && firstOtherStruct != null)
            {
                double remainingPolicyLimit = _estData.Estimate.GetPolicyLimit(firstOtherStruct);
                if (!SysMath.IsZero(remainingPolicyLimit))
                {
                    double otherStructAdjustedAcv;
                    OtherStructExcess = GetExcess(firstOtherStruct, FinalRptCovType.BuildingUnit, remainingPolicyLimit,
                        out otherStructAdjustedAcv);
                    remainingPolicyLimit = SysMath.AtLeastZero(remainingPolicyLimit - otherStructAdjustedAcv);

                    // OtherStructures share same limits with Content coverages
                    SharedPolicyLimitCovList covs;
                    if (GetCovsSharingPolicyLimit(firstOtherStruct, out covs) && covs != null && firstContents != null && covs.Contains(firstContents.ID))
                    {
                        ContentsExcess = GetExcess(firstContents, FinalRptCovType.ContentsMain,
                            remainingPolicyLimit, out otherStructAdjustedAcv);
                        contentsExcessApplied = true;
                    }
                }
            }

            // Contents outside any pool use their own limit; a zero limit leaves ContentsExcess at
            // 0.
            if (!contentsExcessApplied && firstContents != null)
            {
                if (!SysMath.IsZero(_estData.Estimate.GetPolicyLimit(firstContents)))
                {
                    ContentsExcess = GetExcess(firstContents, FinalRptCovType.ContentsMain,
                        _estData.Estimate.GetPolicyLimit(firstContents), out adjustedAcv);
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-null, non-empty list; a null coverage gives false.
        /// </summary>
        private bool GetCovsSharingPolicyLimit(ICoverageDoc cov, out SharedPolicyLimitCovList sharedPolicyLimitCovList)
        {
            sharedPolicyLimitCovList = cov != null
                ? _estData.Estimate.GetCovsSharingPolicyLimitWith(cov)
                : null;
            return sharedPolicyLimitCovList != null && sharedPolicyLimitCovList.Count > 0;
        }

        /// <summary>
        /// A null coverage yields 0 excess and 0 adjusted ACV. Otherwise, example: adjusted ACV
        /// 120,000 against a limit of 100,000 gives 20,000, and anything under the limit gives 0.
        /// adjustedAcv is still set when the SpecialLimitsExcessDefect12947 flag returns OverLimits
        /// instead.
        /// </summary>
        private double GetExcess(ICoverageDoc coverage, FinalRptCovType covType, double policyLimit,
            out double adjustedAcv)
        {
            adjustedAcv = 0;
            if (coverage == null)
            {
                return 0;
            }
            adjustedAcv = AdjustedAcv(coverage, covType);

            if (_estData.Estimate.UseFixedCodeForDefect(DefectFlags.SpecialLimitsExcessDefect12947))
            {
                return coverage.LossRecapData.OverLimits;
            }

            return SysMath.AtLeastZero(adjustedAcv - policyLimit);
        }

        /// <summary>
        /// Example: rounded ACV loss 50,000 plus removal 2,000, minus salvage 1,000 and deductible
        /// 1,250, gives 49,750.
        /// </summary>
        private double AdjustedAcv(ICoverageDoc coverage, FinalRptCovType covType)
        {
            ILossDataDoc trl = coverage.LossRecapData;
            return trl.GetRounded_ACVLoss() + GetRemoval(covType) - trl.GetRounded_Salvage() -
                   trl.GetRounded_DeductApplied();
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
                // Any other coverage type contributes no removal.
                default:
                    return 0;
            }
        }
    }
}
