/*
 * Provides per-coverage figures that reduce depreciation, mostly residual amounts. Each method
 * hands the coverage id to one ReportTotals lookup and returns the result untouched.
 */
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators
{
    public class DepreciationDeductionsCalculator
    {
        public double NonRecoverableDepreciationForCoverage(int coverageId)
        {
            // Same lookup as CoverageSummariesCalculator.NonRecoverableDepreciationForCoverage, so
            // both give equal values for one coverage and one set of totals.
            return ReportTotals.GetNonRecoverableDeprecWithAddonsByCov(coverageId);
        }

        public double CoinsuranceAdjustedForCoverage(int coverageId)
        {
            return ReportTotals.GetCoinsuranceAdjustedByCov(coverageId);
        }

        public double ResidualDeductibleAdjustedForCoverage(int coverageId)
        {
            return ReportTotals.GetDeductResidualByCov(coverageId);
        }

        public double ResidualOverLimitsAdjustedForCoverage(int coverageId)
        {
            return ReportTotals.GetAmountOverLimitsResidualAdjByCov(coverageId);
        }

        public double ResidualSalvageAdjustedForCoverage(int coverageId)
        {
            return ReportTotals.GetSRResidualByCov(coverageId);
        }

        public double ResidualPriorPaymentsAdjustedForCoverage(int coverageId)
        {
            return ReportTotals.GetAdvancePaymentsResidualAdjustedByCov(coverageId);
        }

        public DepreciationDeductionsCalculator(ReportTotals reportTotals)
        {
            ReportTotals = reportTotals;
        }

        /// <summary>
        /// Fixed at construction; unlike CoverageSummariesCalculator, this class involves no
        /// ProjAmounts.
        /// </summary>
        private ReportTotals ReportTotals { get; }
    }
}
