/*
 * Turns one grouping's calculator totals into display strings for the report template. The
 * constructor reads the grouping's name and ID, then asks the calculator for that ID's labor,
 * material, equipment, market and line item totals. Each total is formatted with the given
 * culture.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System.Globalization;
    using Core.Sys;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators;

    public class EstimateGrouping
    {
        public EstimateGrouping(
            CultureInfo cultureInfo,
            GroupingTotalCalculator calculator,
            GroupingData groupingId)
        {
            GroupingName = groupingId.GroupingName;

            int id = groupingId.GroupingId;

            // N2 gives two decimals and the culture's group separator, so 1234.5 shows as 1,234.50
            // under en-US.
            string ToCurrencyString(double value) => value.ToString("N2", cultureInfo);

            this.LaborTotal = calculator.LaborTotalForGrouping(id).Map(ToCurrencyString);
            this.MaterialTotal = calculator.MaterialTotalForGrouping(id).Map(ToCurrencyString);
            this.EquipmentTotal = calculator.EquipmentTotalForGrouping(id).Map(ToCurrencyString);
            this.MarketTotal = calculator.MarketTotalForGrouping(id).Map(ToCurrencyString);
            this.GroupingTotal = calculator.LineItemTotalForGrouping(id).Map(ToCurrencyString);
        }

        public string GroupingName { get; }

        public string LaborTotal { get; }

        public string MaterialTotal { get; }

        public string EquipmentTotal { get; }

        public string MarketTotal { get; }

        public string GroupingTotal { get; }
    }
}
