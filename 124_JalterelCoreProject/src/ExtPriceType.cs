/*
 * Lists price components, from labor, material and equipment through overhead, profit, margin,
 * markup, addons, taxes and totals; None is the zero default.
 */
namespace Jalterel.Core.Project
{
    public enum ExtPriceType
    {
        None,
        Subtotal,
        Labor,
        LabBase,
        LabMarkup,
        LabBurden,
        LabNoBurden,
        LabNoOverhead,
        LabWithSoftCosts,
        Material,
        MatContSupply,
        MatNonContSupply,
        Equipment,
        SoftCosts,
        MarketConditions,
        HomeownerAdjustments,
        HardCosts,
        /// <summary>
        /// Overhead, Profit, Margin and Markup each follow their Base variant.
        /// </summary>
        OverheadBase,
        Overhead,
        ProfitBase,
        Profit,
        MarginBase,
        Margin,
        MarkupBase,
        Markup,
        Addons,
        SubTotalWithAddons,
        Taxes,
        TaxTotal,
        Total,
        MaterialWithTax,
        SubtotalWithAddonsOnTaxTypeTax,
        /// <summary>
        /// Factored variants exist for subtotal, overhead, profit and total.
        /// </summary>
        FactoredSubtotal,
        FactoredOverhead,
        FactoredProfit,
        FactoredTotal,
        SubtotalWithTax
    }
}
