/*
 * Returns one sales tax's amount for the coverage fixed at construction, excluding PWI, by
 * querying ReportTotals with the stored coverage id and the given tax id.
 */
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes
{
    public class CoverageSalesTaxCalculator : ISalesTaxCalculator
    {
        private readonly ReportTotals _reportTotals;
        private readonly int _coverageId;

        public CoverageSalesTaxCalculator(ReportTotals reportTotals, int coverageId)
        {
            _reportTotals = reportTotals;
            _coverageId = coverageId;
        }

        public double CalculateTaxTotal(int taxId)
        {
            return _reportTotals.GetSalesTaxNoPwiAmountByCovByTax(_coverageId, taxId);
        }
    }
}
