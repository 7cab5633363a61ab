/*
 * Fills a totals document from an estimate's computed project amounts and saves it to a file. Run
 * first calculates the amounts with ProjAccumUtils.CalculateProjAmounts. It then copies figures
 * from the trade summary's OP and NonOP sections, along with report-wide charges, into the
 * document's Totals object. The figures include subtotals, summed taxes and the two addon rows.
 * The return value is whatever Save returns.
 */
namespace Ixrerio.Rpt.DataReports
{
    using System;

    using Core.Interface.ITables;
    using Core.Sys;

    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjAccum;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;

    public class UploadRCATXml
    {
        public static bool Run(EstData estData, String fileName)
        {
            // rcatTots is the Totals object of rcatTotal, so every assignment below fills the
            // document that is saved at the end.
            RCATEstTotalDoc rcatTotal = new RCATEstTotalDoc();
            RCATTotalsDoc rcatTots = rcatTotal.Totals;

            ProjAmounts amounts;
            ProjAccumUtils.CalculateProjAmounts(estData, ProjAmountsIgnore.CalculationVersion, out amounts);
            ReportTotals reportTotals = amounts.ReportTots;

            rcatTots.OverHeadAndProfitItemsSubtotalACV = reportTotals.TradeSummary.OP.CatSubtotal.ACV;
            rcatTots.OverHeadAndProfitItemsSubtotalRCV = reportTotals.TradeSummary.OP.CatSubtotal.RCV;
            rcatTots.OverHeadAndProfitItemsSubtotalDEP = reportTotals.TradeSummary.OP.CatSubtotal.Deprec;

            rcatTots.BaseServiceCharges = reportTotals.BSCTotal;
            rcatTots.Permit = reportTotals.PermitAndFeesTotal;

            {
                // Adds up every tax row of the OP section into ACV, RCV and depreciation totals.
                // If the section has no tax rows, all three stay at zero.
                Double taxRCV = 0;
                Double taxACV = 0;
                Double taxDEP = 0;

                foreach (TradeSummaryRowWithCovInfo sumInfo in reportTotals.TradeSummary.OP.Taxes.Values)
                {
                    TradeSummaryRowInfo rowInfo = sumInfo.RowInfo;
                    taxRCV += rowInfo.RCV;
                    taxACV += rowInfo.ACV;
                    taxDEP += rowInfo.Deprec;
                }

                rcatTots.OverHeadAndProfitItemsSalesTaxACV = taxACV;
                rcatTots.OverHeadAndProfitItemsSalesTaxRCV = taxRCV;
                rcatTots.OverHeadAndProfitItemsSalesTaxDEP = taxDEP;
            }

            // The overhead percent comes from the estimate parameters, while the overhead amounts
            // come from Addon1. The profit fields below pair the profit percent with Addon2 in the
            // same way.
            rcatTots.OverHeadPercent = estData.Prm.Overhead;
            rcatTots.OverHeadACV = reportTotals.TradeSummary.OP.Addon1.ACV;
            rcatTots.OverHeadDEP = reportTotals.TradeSummary.OP.Addon1.Deprec;
            rcatTots.OverHeadRCV = reportTotals.TradeSummary.OP.Addon1.RCV;

            rcatTots.ProfitPercent = estData.Prm.Profit;
            rcatTots.ProfitACV = reportTotals.TradeSummary.OP.Addon2.ACV;
            rcatTots.ProfitDEP = reportTotals.TradeSummary.OP.Addon2.Deprec;
            rcatTots.ProfitRCV = reportTotals.TradeSummary.OP.Addon2.RCV;

            rcatTots.OtherItemsSubtotalACV = reportTotals.TradeSummary.NonOP.CatSubtotal.ACV;
            rcatTots.OtherItemsSubtotalDEP = reportTotals.TradeSummary.NonOP.CatSubtotal.Deprec;
            rcatTots.OtherItemsSubtotalRCV = reportTotals.TradeSummary.NonOP.CatSubtotal.RCV;

            {
                // Repeats the tax summation for the NonOP section, starting again from zero in a
                // separate scope. For example, tax rows with RCV 10.00 and 5.50 give
                // OtherItemsSalesTaxRCV 15.50.
                Double taxRCV = 0;
                Double taxACV = 0;
                Double taxDEP = 0;

                foreach (TradeSummaryRowWithCovInfo sumInfo in reportTotals.TradeSummary.NonOP.Taxes.Values)
                {
                    TradeSummaryRowInfo rowInfo = sumInfo.RowInfo;
                    taxRCV += rowInfo.RCV;
                    taxACV += rowInfo.ACV;
                    taxDEP += rowInfo.Deprec;
                }

                rcatTots.OtherItemsSalesTaxACV = taxACV;
                rcatTots.OtherItemsSalesTaxDEP = taxDEP;
                rcatTots.OtherItemsSalesTaxRCV = taxRCV;
            }

            rcatTots.Deductible = reportTotals.DeductTotal;
            rcatTots.SalvageRetention = reportTotals.SalvageInsuredTotal;

            return rcatTotal.Save(fileName, false);
        }
    }
}
