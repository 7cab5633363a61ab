/*
 * Extended price components of a line item: labor and material splits, overhead, profit, margin,
 * markup, addons, taxes, totals and factored variants. Values follow declaration order from None
 * at zero, so inserting a member mid-list shifts every later number.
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
        FactoredSubtotal,
        FactoredOverhead,
        FactoredProfit,
        FactoredTotal,
        SubtotalWithTax,
    };
}
