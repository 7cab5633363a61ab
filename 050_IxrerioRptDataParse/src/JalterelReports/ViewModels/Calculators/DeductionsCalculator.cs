/*
 * Exposes estimate-wide deduction totals as read-only properties; each getter reads the matching
 * ReportTotals total on access, so nothing is cached here.
 */
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators
{
    public class DeductionsCalculator
    {
        private readonly ReportTotals _reportTotals;

        public double DeductibleAdjusted { get { return _reportTotals.DeductACVAdjustedTotal; } }
        public double OverLimitsAdjusted { get { return _reportTotals.AmountOverLimitsAdjTotal; } }
        public double SalvageRetentionAdjusted { get { return _reportTotals.SalvRetACVAdjustedTotal; } }
        public double ReplacementServiceTotal { get { return _reportTotals.RCVReplServTotal; } }

        public double ReplacementServiceTotalOwedByInsured
        {
            get { return _reportTotals.RCVReplServOwedByInsuredTotal; }
        }

        public double PriorPaymentsAdjusted { get { return _reportTotals.AdvancePaymentsAdjustedTotal; } }

        /// <summary>
        /// A null ReportTotals is accepted here, and the failure surfaces only when a property is
        /// read.
        /// </summary>
        public DeductionsCalculator(ReportTotals reportTotals)
        {
            _reportTotals = reportTotals;
        }

    }
}
