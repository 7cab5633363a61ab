/*
 * Returns one sales tax's estimate-wide total from ReportTotals, looked up by tax id alone with no
 * coverage involved.
 */
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes
{
    public class EstimateSalesTaxCalculator : ISalesTaxCalculator
    {
        private readonly ReportTotals _reportTotals;

        public EstimateSalesTaxCalculator(ReportTotals reportTotals)
        {
            _reportTotals = reportTotals;
        }

        public double CalculateTaxTotal(int taxId)
        {
            return _reportTotals.GetSalesTaxAmountTotalByTax(taxId);
        }
    }
}
