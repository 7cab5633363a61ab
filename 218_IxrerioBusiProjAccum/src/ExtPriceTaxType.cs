namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// The Base members hold the amount a charge is computed on, and their partners hold the
    /// resulting charge. The member order sets the underlying int values, so add new members at the
    /// end.
    /// </summary>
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
    }
}
