/*
 * One repriced line: its references, codes, unit and quantity, with unit prices before and after,
 * and read-only extended prices.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IRepriceItemDoc
    {
        int SumRef { get; set; }
        string CatCode { get; set; }
        string SelCode { get; set; }
        string ActCode { get; set; }
        string Unit { get; set; }
        double Qty { get; set; }
        double UnitPriceBefore { get; set; }
        double UnitPriceAfter { get; set; }
        /// <summary>
        /// No setter: callers cannot assign the extended prices, and the interface does not state
        /// how they are produced.
        /// </summary>
        double ExtendedPriceBefore { get; }
        double ExtendedPriceAfter { get; }
    }
}
