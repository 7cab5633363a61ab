/*
 * Assembles the report's root view model from an estimate. MakeHandlebarsContext first sets up a
 * resource folder, then computes the project amounts once. Those amounts are shared by the
 * calculator tree and the estimate bundle, so every section reads the same totals. Both of those
 * need projAmounts, which is why MakeProjAmounts must run first.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System.Globalization;
    using Acc = Jalterel.Core.Project.Accumulation;
    using Calc = Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators;
    using FeeCalc = Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees;
    using TaxCalc = Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes;
    using Core.Sys.Functional;
    using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources;
    using Ixrerio.Busi.EstimateData;
    using Jalterel.Core.Project.Extensions.ProjDoc;

    public class HandlebarsContextFactory
    {
        public FirstHandlebarsContext MakeHandlebarsContext(CultureInfo cultureInfo, PdfRequest pdfRequest, EstData estData)
        {
            // The resource folder is named from the project code and the report name. Create falls
            // back to a factory that returns only the failed image when either name is null or the
            // folder can't be made, so the report still builds, just without real images.
            var resourceFactory = FileSystemResourceFactory.Create(estData.EstimateDoc.Info.ProjCode, pdfRequest.ReportName);

            var projAmounts = MakeProjAmounts(estData);

            var calculator = MakeCalculator(projAmounts, estData);

            // The labor minimum helper comes from the same amounts and lets grouping lists add the
            // labor minimum grouping when one exists.
            var estimateBaggage = new EstimateBaggage(projAmounts.LaborMinimumVirtualizor, estData);

            return new FirstHandlebarsContext(cultureInfo, resourceFactory, calculator, estimateBaggage);
        }

        private Acc.ProjAmounts MakeProjAmounts(EstData estData)
        {
            // ProjAmountsIgnore.IgnoreNone keeps every amount category in the computed totals.
            Acc.ProjAccumUtils.CalculateProjAmounts(
                estData,
                estData.GetGeneralDataProvider(),
                estData.GetGeneralDataProvider().GetCompanyType(),
                Jalterel.Core.Project.ProjAmountsIgnore.IgnoreNone,
                out Acc.ProjAmounts projAmounts);
            return projAmounts;
        }

        private Calc.FirstHandlebarsContextCalculator MakeCalculator(Acc.ProjAmounts projAmounts, EstData estData)
        {
            // ReportTots is shared by the sales tax, grand total adjustment and deduction
            // calculators, so all of them work from one set of report totals.
            var rptTotalHelp = projAmounts.ReportTots;

            Calc.FirstHandlebarsContextCalculator calculator = new Calc.FirstHandlebarsContextCalculator
            {
                EstimateSummaryCalculator = new Calc.EstimateSummaryCalculator
                {
                    GroupingTotalCalculator = new Calc.GroupingTotalCalculator(projAmounts),
                    FeeCalculator = new FeeCalc.EstimateFeeCalculator(projAmounts),
                    SalesTaxCalculator = new TaxCalc.EstimateSalesTaxCalculator(rptTotalHelp),
                    GTACalculator = new Calc.EstimateGrandTotalAdjustmentCalculator(
                        rptTotalHelp,
                        estData.Estimate.Prm.PermitsAndFees.GetAdjustmentDoc().ToOption()),
                    DeductionsCalculator = new Calc.DeductionsCalculator(rptTotalHelp)
                },
                CoverageSummariesCalculator = new Calc.CoverageSummariesCalculator(
                    coverageId => {
                        // The adjustment document is read again on every call and matched to the
                        // requested coverage by KnownCoverageID. Any other coverage, or a missing
                        // document, yields None.
                        var adjDoc = estData.Estimate.Prm.PermitsAndFees.GetAdjustmentDoc();
                        if (adjDoc != null && adjDoc.KnownCoverageID == coverageId) {
                            return Core.Sys.Functional.Option<Jalterel.Core.Project.ProjDoc.IPermitFeeDoc>.Some(adjDoc);
                        }
                        return Core.Sys.Functional.Option<Jalterel.Core.Project.ProjDoc.IPermitFeeDoc>.None();
                    },
                        projAmounts,
                        new Calc.CoverageDeductionsCalculator(rptTotalHelp),
                    new Calc.DepreciationDeductionsCalculator(rptTotalHelp))
            };
            return calculator;
        }
    }
}
