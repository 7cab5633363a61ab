/*
 * Builds the groupings section of the report. It takes the grouping list from
 * TransformsGroupingDocs and keeps only groupings with items, each as an EstimateGrouping row. It
 * then adds formatted totals for the whole grouping tree, starting from the root grouping.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System.Globalization;
    using System.Linq;
    using Core.Sys;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators;

    public class Groupings
    {
        private readonly CultureInfo _cultureInfo;

        public Groupings(CultureInfo cultureInfo, GroupingTotalCalculator calculator, EstimateBaggage estimateBaggage)
        {
            // Must be set before the totals below, because ToCurrencyString reads it.
            this._cultureInfo = cultureInfo;

            var groupingIds = TransformsGroupingDocs.GetGroupingData(estimateBaggage);
            // The filter runs before EstimateGrouping is built, so the calculator is asked only
            // about groupings that have items; WithItems keeps the list's order.
            this.WithItems = groupingIds
                .Where(ids => ids.GroupingHasItems)
                .Select(ids => new EstimateGrouping(cultureInfo, calculator, ids))
                .ToArray();

            // Tree totals start at the root ID, unlike the per-row totals, which use each
            // grouping's own ID.
            this.LaborTotal = calculator.LaborTotalForGroupingTree(FirstHandlebarsContext.ROOT_GROUPING_ID).Map(this.ToCurrencyString);
            this.MaterialTotal = calculator.MaterialTotalForGroupingTree(FirstHandlebarsContext.ROOT_GROUPING_ID).Map(this.ToCurrencyString);
            this.EquipmentTotal = calculator.EquipmentTotalForGroupingTree(FirstHandlebarsContext.ROOT_GROUPING_ID).Map(this.ToCurrencyString);
            this.MarketTotal = calculator.MarketTotalForGroupingTree(FirstHandlebarsContext.ROOT_GROUPING_ID).Map(this.ToCurrencyString);
            this.GroupingsTotal = calculator.LineItemTotalForGroupingTree(FirstHandlebarsContext.ROOT_GROUPING_ID).Map(this.ToCurrencyString);
        }

        private string ToCurrencyString(double value)
        {
            return value.ToString("N2", this._cultureInfo);
        }

        public EstimateGrouping[] WithItems { get; set; }

        public string LaborTotal { get; set; }

        public string MaterialTotal { get; set; }

        public string EquipmentTotal { get; set; }

        public string MarketTotal { get; set; }

        public string GroupingsTotal { get; set; }
    }
}
