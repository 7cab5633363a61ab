/*
 * Works out per-coverage billing amounts for FemaFlood projects. Accumulate builds one
 * BillingSheetAmountsForCoverage for each of six coverages, taking RCV from the report totals and
 * the policy limit from the project. It then derives overages and available limits in a fixed
 * order, because several limits subtract the billable amount of another coverage. The total
 * properties sum whatever entries CovsAmounts holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Amounts for one coverage; BillableAmount is RCV less Overage, so it changes whenever Overage
    /// is set.
    /// </summary>
    public class BillingSheetAmountsForCoverage
    {
        public CoverageDoc CovDoc { get; set; }
        public double RCV { get; set; }
        public double PolicyLimit { get; set; }
        public double AvailableLimit { get; set; }
        public double Overage { get; set; }
        public double BillableAmount { get { return RCV - Overage; } }
    }

    public class BillingSheetAmounts
    {
        public BillingSheetAmounts([NotNull] EstData estData, [NotNull] ProjAmounts projAmounts)
        {
            EstData = estData;
            this.ProjAmounts = projAmounts;
        }

        private EstData EstData { get; set; }

        private ProjAmounts ProjAmounts { get; set; }

        private Dictionary<int, BillingSheetAmountsForCoverage> _covAmounts;

        [NotNull]
        public Dictionary<int, BillingSheetAmountsForCoverage> CovsAmounts
        {
            get
            {
                // Created on first read so the property never returns null.
                if (_covAmounts == null)
                {
                    _covAmounts = new Dictionary<int, BillingSheetAmountsForCoverage>();
                }
                return _covAmounts;
            }
        }

        public void Accumulate()
        {
            // Any other project type leaves CovsAmounts untouched, still holding what an earlier
            // call produced.
            if (((ProjectDoc)EstData).Info.ProjType != ProjectType.FemaFlood)
                return;

            CovsAmounts.Clear();
            var psData = ((ProjectDoc)EstData).Adm.CoverageLossInfo.Coverages;
            var covStr = AddCoverage(psData.GetFirstStructural());
            var covBR = AddCoverage(psData.GetBuildingRemoval());
            var covBP = AddCoverage(psData.GetBuildingProtection());
            var covOS = AddCoverage(psData.GetFirstOtherStructures());
            var covCon = AddCoverage(psData.GetFirstContents());
            var covPPR = AddCoverage(psData.GetPersonalPropertyRemoval());

            // Each AddCoverage call stores its entry before this check, so when one coverage is
            // missing the method stops with the found ones left at zero overage and available
            // limit.
            if (covStr == null || covBR == null || covBP == null || covOS == null || covCon == null || covPPR == null)
            {
                return;
            }

            // Take applicable coverages, determine overage and adjust policy limits
            covBP.Overage = GetOverage_NoDepreciation(covBP.CovDoc);

            // With an overage from the limit info, the available limit is the billable amount;
            // otherwise it is the smaller of its own limit and the structural limit.
            if (SysMath.DoubleGT(covBP.Overage, 0d))
                covBP.AvailableLimit = covBP.BillableAmount;
            else
                covBP.AvailableLimit = Math.Min(covBP.PolicyLimit, covStr.PolicyLimit);

            // Both overages are set before either available limit, since building removal
            // subtracts the personal property removal billable amount and the reverse.
            covBR.Overage = GetOverage_NoDepreciation(covBR.CovDoc);
            covPPR.Overage = GetOverage_NoDepreciation(covPPR.CovDoc);

            if (SysMath.DoubleGT(covBR.Overage, 0d))
                covBR.AvailableLimit = covBR.BillableAmount;
            else
                covBR.AvailableLimit = Math.Min(covBR.PolicyLimit - covPPR.BillableAmount, covStr.PolicyLimit);

            if (SysMath.DoubleGT(covPPR.Overage, 0d))
                covPPR.AvailableLimit = covPPR.BillableAmount;
            else
                covPPR.AvailableLimit = Math.Min(covPPR.PolicyLimit - covBR.BillableAmount, covCon.PolicyLimit);

            covCon.AvailableLimit = covCon.PolicyLimit - covPPR.BillableAmount;
            covOS.AvailableLimit = Math.Min(covOS.PolicyLimit, covStr.PolicyLimit - covBR.BillableAmount - covBP.BillableAmount);

            // Contents and other structures take their overage from their available limit, not
            // from the limit info, and it cannot go below zero.
            covCon.Overage = Math.Max(0, covCon.RCV - covCon.AvailableLimit);
            covOS.Overage = Math.Max(0, covOS.RCV - covOS.AvailableLimit);
            // Structural comes last because it subtracts the other structures billable amount,
            // which needs that overage set above: a 250000 limit less 1000, 500 and 20000 leaves
            // 228500, and an RCV of 240000 gives an overage of 11500.
            covStr.AvailableLimit = covStr.PolicyLimit - covBR.BillableAmount - covBP.BillableAmount - covOS.BillableAmount;
            covStr.Overage = Math.Max(0, covStr.RCV - covStr.AvailableLimit);
        }

        private BillingSheetAmountsForCoverage AddCoverage(CoverageDoc cov)
        {
            // A missing coverage returns null without adding an entry.
            if (cov == null)
                return null;

            int covID = cov.ID;
            var covBSAmts = new BillingSheetAmountsForCoverage
            {
                CovDoc = cov,
                RCV = ProjAmounts.ReportTots.GetRCVWithPFAndAddonsNoPwiByCov(covID),
                PolicyLimit = ((ProjectDoc)EstData).GetPolicyLimitAmount(cov)
            };

            CombinedCoverageDoc csCov;
            // A non-zero combined coverage reference replaces the policy limit with the combined
            // coverage's limit, or with 0 when that coverage is not found.
            if (cov.CombinedCoverageRefID != 0)
            {
                if (((ProjectDoc)EstData).Get(cov.CombinedCoverageRefID, out csCov))
                {
                    covBSAmts.PolicyLimit = csCov.PolicyLimit;
                }
                else
                {
                    covBSAmts.PolicyLimit = 0.0;
                }
            }

            CovsAmounts[cov.ID] = covBSAmts;
            return covBSAmts;
        }

        // Overages without regard to depreciation
        private double GetOverage_NoDepreciation(CoverageDoc cov)
        {
            double overage = 0.0;
            LimitInfo limInfo;
            // No limit info for the coverage leaves the overage at 0.
            if (ProjAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(cov.ID, out limInfo))
            {
                if (limInfo != null)
                {
                    bool indemnify = false;
                    // Indemnify is set only when the coverage applies to RCV.
                    if (ProjAmounts.ReportTots.GetCoverageApplyTo(cov.ID) == CovApplyTo.RCV)
                        indemnify = true;
                    overage = limInfo.GetOverageAmount(indemnify, true, null);
                }
            }
            return overage;
        }

        /// <summary>
        /// Sums over all stored entries, which stay empty until Accumulate runs for a FemaFlood
        /// project.
        /// </summary>
        public double TotalRCV
        {
            get
            {
                return CovsAmounts.Values.Sum(covAmts => covAmts.RCV);
            }
        }

        public double TotalOverage
        {
            get
            {
                return CovsAmounts.Values.Sum(covAmts => covAmts.Overage);
            }
        }

        public double TotalBillableAmount
        {
            get
            {
                return CovsAmounts.Values.Sum(covAmts => covAmts.BillableAmount);
            }
        }
    }

}
