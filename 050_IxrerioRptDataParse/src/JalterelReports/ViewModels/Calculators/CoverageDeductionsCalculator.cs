/*
 * Gives per-coverage deduction figures for a report: each method passes the coverage id straight
 * to the matching ReportTotals lookup and returns the value unchanged.
 */
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators
{
    public class CoverageDeductionsCalculator
    {
        /// <summary>
        /// Every method reads through this reference at call time, so results follow the totals'
        /// current state rather than a copy taken at construction.
        /// </summary>
        private readonly ReportTotals _reportTotals;

        public double DeductibleAdjustedForCoverage(int coverageId)
        {
            return _reportTotals.GetDeductACVAdjustedByCov(coverageId);
        }

        public double OverLimitsAdjustedForCoverage(int coverageId)
        {
            return _reportTotals.GetAmountOverLimitsAdjByCov(coverageId);
        }

        public double SalvageRetentionAdjustedForCoverage(int coverageId)
        {
            return _reportTotals.GetSalvRetAdjustedByCov(coverageId);
        }

        public double ReplacementServiceTotalForCoverage(int coverageId)
        {
            return _reportTotals.GetRCVReplServByCov(coverageId);
        }

        public double ReplacementServiceTotalOwedByInsuredForCoverage(int coverageId)
        {
            return _reportTotals.GetRCVReplServOwedByInsuredByCov(coverageId);
        }

        public double PriorPaymentsAdjustedForCoverage(int coverageId)
        {
            return _reportTotals.GetAdvancePaymentsAdjustedByCov(coverageId);
        }

        public CoverageDeductionsCalculator(ReportTotals reportTotals)
        {
            _reportTotals = reportTotals;
        }
    }
}
