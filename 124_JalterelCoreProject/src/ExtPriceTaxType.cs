/*
 * Enumerates price categories for this tax type. Most come as a plain and a Base pair, such as
 * Subtotal and SubtotalBase, and None is the zero default.
 */
namespace Jalterel.Core.Project
{
    public enum ExtPriceTaxType
    {
        None,
        SubtotalBase,
        Subtotal,
        AddonsBase,
        Addons,
        OverheadBase,
        Overhead,
        ProfitBase,
        Profit,
        MarginBase,
        Margin,
        MarkupBase,
        Markup,
        TotalBase,
        Total,
        ContSupply,
        NonContSupply,
        ContSupplyBase,
        NonContSupplyBase,
        ContSupplyAddons,
        NonContSupplyAddons,
        ContSupplyAddonsBase,
        NonContSupplyAddonsBase,
        Material,
        FactoredTotal
    }
}
