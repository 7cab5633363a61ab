/*
 * Snapshots the estimate-level RCV, grand total adjustment and net claim total when constructed.
 * It derives RCV minus the adjustment, and whether an adjustment exists, from those stored values.
 */
using Core.Sys.Functional;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators
{
    public class EstimateGrandTotalAdjustmentCalculator
    {
        public double RCVMinusGrandTotalAdjustment
        {
            // Example: RCV 5000 with an adjustment of 300 gives 4700.
            get { return RCV - GrandTotalAdjustment; }
        }
        public double RCV { get; }

        public bool HaveGrandTotalAdjustment
        {
            get { return !(GrandTotalAdjustment == 0); }
        }
        
        public double GrandTotalAdjustment { get; }
        public double GrandTotal { get;}

        public EstimateGrandTotalAdjustmentCalculator(ReportTotals reportTotals, Option<IPermitFeeDoc> grandTotalAdjustmentDoc)
        {
            RCV = reportTotals.RCVWithPFAndAddonsTotal;
            // A missing adjustment document falls back to a default PermitFeeDoc's Amount.
            GrandTotalAdjustment = grandTotalAdjustmentDoc.IfNone(() => new PermitFeeDoc()).Amount;
            GrandTotal = reportTotals.NetClaimTotal;
        }
    }
}
