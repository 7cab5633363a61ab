/*
 * Builds the root view model handed to the report template. The constructor builds each section
 * from one culture, resource factory, calculator set and estimate bundle: company header, coverage
 * summaries, estimate summary, sketch and images. The sections that produce images share the
 * resource factory, which turns images into files. The grand total is read through from the
 * estimate summary rather than stored.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System.Globalization;
    using System.Linq;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Sketch;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources;

    public class FirstHandlebarsContext
    {
        /// <summary>
        /// Grouping ID of the estimate's root. Groupings asks for tree totals from this ID, and
        /// TransformsGroupingDocs names this grouping after the project code using its own constant
        /// of the same value.
        /// </summary>
        public const int ROOT_GROUPING_ID = 1;

        public FirstHandlebarsContext(CultureInfo cultureInfo, IWebResourceFactory resourceFactory, FirstHandlebarsContextCalculator calculator, EstimateBaggage estimateBaggage)
        {
            this.CompanyHeader = new CompanyHeader(resourceFactory, estimateBaggage?.EstData?.EstimateDoc?.Prm?.CompanyHeader);
            this.CoverageSummaries = new CoverageSummaries(cultureInfo, calculator.CoverageSummariesCalculator, estimateBaggage.EstData);
            this.CurrencySymbol = cultureInfo.NumberFormat.CurrencySymbol;
            this.EstimateSummary = new EstimateSummary(cultureInfo, calculator.EstimateSummaryCalculator, estimateBaggage);
            this.ResourcesRoot = resourceFactory.ResourcesRoot;
            this.Sketch = new SketchData(resourceFactory, estimateBaggage?.EstData?.SketchDocument);
            this.EstimateImages = EstimateImage.GetEstimateImages(resourceFactory, estimateBaggage.EstData).ToArray();
        }

        public CompanyHeader CompanyHeader { get; }

        public CoverageSummaries CoverageSummaries { get; }

        public string CurrencySymbol { get; }

        public string GrandTotal => this.EstimateSummary.GrandTotal;

        public EstimateSummary EstimateSummary { get; }

        public Core.Sys.Functional.Option<string> ResourcesRoot { get; }

        public SketchData Sketch { get; }

        public EstimateImage[] EstimateImages { get; }
    }
}
