/*
 * Answers per-coverage summary questions for a report. It forwards a coverage id to ReportTotals
 * lookups, reached through the ProjAmounts it holds, and combines a few of them. The yes/no checks
 * build on those amounts: a coverage has something to recover when total depreciation or available
 * PWI is above zero. Fee and sales-tax calculators are built per coverage on request, and the
 * grand total adjustment comes from a supplied lookup function. FirstHandlebarsContextCalculator
 * simply pairs an estimate-level calculator with this coverage-level one.
 */
using System;
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees;
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators
{
    public class CoverageSummariesCalculator
    {
        private readonly ProjAmounts _projAmounts;

        public double ACVForCoverage(int coverageId)
        {
            return ReportTotals.GetACVWithPFAndAddonsNoPwiByCov(coverageId);
        }

        public bool AnythingToRecoverForCoverage(int coverageId)
        {
            // Short-circuits, so the PWI lookup runs only when total depreciation is zero or less.
            // For example, depreciation 0 and PWI 12.5 gives true, while both 0 gives false.
            return AnyDepreciationForCoverage(coverageId) || AnyPWIForCoverage(coverageId);
        }

        private bool AnyDepreciationForCoverage(int coverageId)
        {
            return ReportTotals.GetTotalDeprecWithAddonsByCov(coverageId) > 0;
        }

        private bool AnyPWIForCoverage(int coverageId)
        {
            return PWIForCoverage(coverageId) > 0;
        }

        public bool AnyFactoringForCoverage(int coverageId)
        {
            // True only for a strictly positive factor deduction; a zero or negative deduction
            // counts as no factoring.
            return FactorDeductionForCoverage(coverageId) > 0;
        }

        public double BaseServiceChargeForCoverage(int coverageId)
        {
            return ReportTotals.GetBSCByCov(coverageId);
        }

        /// <summary>
        /// Both deduction calculators are stored as passed in and exposed unchanged, so callers
        /// reach coverage deductions through this object.
        /// </summary>
        public CoverageDeductionsCalculator DeductionsCalculator { get; }
        public DepreciationDeductionsCalculator DepreciationDeductionsCalculator { get; }

        public double DepreciationForCoverage(int coverageId)
        {
            return ReportTotals.GetRecoverableDeprecWithAddonsByCov(coverageId);
        }

        public double DepreciationYouCanRecoverForCoverage(int coverageId)
        {
            return ReportTotals.GetActualRecDeprecWithAddonsByCov(coverageId);
        }

        public double DepreciationTotalForCoverage(int coverageId)
        {
            return ReportTotals.GetTotalDeprecWithAddonsByCov(coverageId);
        }

        /// <summary>
        /// Each call makes a new calculator bound to the shared ProjAmounts and this coverage id.
        /// Fees read ProjAmounts directly, while the tax calculator below reads ReportTotals.
        /// </summary>
        public IFeeCalculator FeeCalculatorForCoverage(int coverageId)
        {
            return new CoverageFeeCalculator(_projAmounts, coverageId);
        }

        public ISalesTaxCalculator SalesTaxCalculatorForCoverage(int coverageId)
        {
            return new CoverageSalesTaxCalculator(ReportTotals, coverageId);
        }

        public double FactoredACVForCoverage(int coverageId)
        {
            return ReportTotals.GetFactoredACVWithPFAndAddonsNoPwiByCov(coverageId);
        }

        public double FactorDeductionForCoverage(int coverageId)
        {
            return ReportTotals.GetFactorDeductionByCov(coverageId);
        }

        public double ReplacementCostBeforeAddonsForCoverage(int coverageId)
        {
            return ReportTotals.GetRCVWithPermitAndFeesNoPwiByCov(coverageId);
        }

        public double LineItemTotalForCoverage(int coverageId)
        {
            return ReportTotals.GetItemTotalNoPWIByCov(coverageId);
        }

        public double NetClaimForCoverage(int coverageId)
        {
            return ReportTotals.GetNetClaimByCov(coverageId);
        }

        public double NetClaimWithRecoveryForCoverage(int coverageId)
        {
            return ReportTotals.GetNetClaimWithRecoverableByCov(coverageId);
        }

        public double NonRecoverableDepreciationForCoverage(int coverageId)
        {
            return ReportTotals.GetNonRecoverableDeprecWithAddonsByCov(coverageId);
        }
        
        public double PWIForCoverage(int coverageId)
        {
            return ReportTotals.GetActualPWIAvailableByCov(coverageId);
        }

        public double GrandTotalAdjustmentForCoverage(int coverageId)
        {
            // With no adjustment document for the coverage, a default-constructed PermitFeeDoc
            // stands in and its Amount is returned.
            return GetGTADoc(coverageId).IfNone(() => new PermitFeeDoc()).Amount;
        }

        public bool HaveGrandTotalAdjustmentForCoverage(int coverageId)
        {
            // Any nonzero adjustment counts, including a negative one.
            return GrandTotalAdjustmentForCoverage(coverageId) != 0;
        }
        
        public double OverheadForCoverage(int coverageId)
        {
            return ReportTotals.GetAddons1WithPermitAndFeesNoPwiAmountByCov(coverageId);
        }

        public double ProfitForCoverage(int coverageId)
        {
            return ReportTotals.GetAddons2WithPermitAndFeesNoPwiAmountByCov(coverageId);
        }

        public double RCVForCoverage(int coverageId)
        {
            return ReportTotals.GetRCVWithPFAndAddonsNoPwiByCov(coverageId);
        }

        public double RCVMinusGTAForCoverage(int coverageId)
        {
            // Both terms come from separate lookups at call time. For example, RCV 10000 with an
            // adjustment of 250 gives 9750, and an adjustment of -250 gives 10250.
            return RCVForCoverage(coverageId) - GrandTotalAdjustmentForCoverage(coverageId);
        }

        public CoverageSummariesCalculator(
            Func<int, Core.Sys.Functional.Option<IPermitFeeDoc>> getGTADoc,
            ProjAmounts projAmounts,
            CoverageDeductionsCalculator deductionsCalculator,
            DepreciationDeductionsCalculator depreciationDeductionsCalculator)
        {
            _projAmounts = projAmounts;
            GetGTADoc = getGTADoc;
            DeductionsCalculator = deductionsCalculator;
            DepreciationDeductionsCalculator = depreciationDeductionsCalculator;
        }

        /// <summary>
        /// Not cached: each access goes through _projAmounts.ReportTots, unlike
        /// DepreciationDeductionsCalculator, which holds its ReportTotals directly.
        /// </summary>
        private ReportTotals ReportTotals { get { return _projAmounts.ReportTots; } }
        /// <summary>
        /// Maps a coverage id to its optional grand total adjustment document; it is invoked once
        /// per GrandTotalAdjustmentForCoverage call.
        /// </summary>
        private Func<int, Core.Sys.Functional.Option<IPermitFeeDoc>> GetGTADoc { get; }
    }

    public class FirstHandlebarsContextCalculator
    {
        /// <summary>
        /// Both properties are settable and stay null until assigned.
        /// </summary>
        public EstimateSummaryCalculator EstimateSummaryCalculator { get; set; } 
        public CoverageSummariesCalculator CoverageSummariesCalculator { get; set; } 
    }
}
