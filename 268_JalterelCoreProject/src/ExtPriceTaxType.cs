/*
 * Price and tax breakdown kinds, mostly in value and Base pairs, with contractor and
 * non-contractor supply variants. No values are explicit, so each member's number follows
 * declaration order from None at zero.
 */
namespace Jalterel.Core.Project
{
    //=====================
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
        FactoredTotal,

    };
}
