/*
 * Gathers the estimate-level calculators a report template uses and forwards figures to them. Five
 * properties read the grand total adjustment calculator, and LineItemTotal reads the grouping
 * calculator.
 */
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees;
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators
{
    public class EstimateSummaryCalculator
    {
        public double RCVMinusGrandTotalAdjustment
        {
            get { return GTACalculator.RCVMinusGrandTotalAdjustment; }
        }

        public double GrandTotalAdjustment
        {
            get { return GTACalculator.GrandTotalAdjustment; }
        }

        public double RCV
        {
            get { return GTACalculator.RCV; }
        }

        public bool HaveGrandTotalAdjustment
        {
            get { return GTACalculator.HaveGrandTotalAdjustment; }
        }

        public double GrandTotal
        {
            get { return GTACalculator.GrandTotal; }
        }

        public double LineItemTotal
        {
            get { return GroupingTotalCalculator.LineItemTotal; }
        }

        /// <summary>
        /// All collaborators are settable and null until assigned, so reading a forwarding property
        /// before its calculator is set throws NullReferenceException.
        /// </summary>
        public GroupingTotalCalculator GroupingTotalCalculator { get; set; }
        public IFeeCalculator FeeCalculator { get; set; }
        public ISalesTaxCalculator SalesTaxCalculator { get; set; }
        public EstimateGrandTotalAdjustmentCalculator GTACalculator { get; set; }
        public DeductionsCalculator DeductionsCalculator { get; set; }
    }
}
