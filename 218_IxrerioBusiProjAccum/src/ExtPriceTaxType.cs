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
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        GrandTotalTax = 24,
        LaborAdditionalTax = 25,
        LaborAllowanceTax = 26,
        LaborMinimumNonTax = 27,
        LaborTax = 28,
        MaterialAllowanceNonTax = 29,
        MaterialTax = 30,
        MinimumClaceNonTask = 31,
        NumMinimumClaceNonTask = 32,
        OtherCatAllowanceNonTax = 33,
        OtherCatTax = 34,
        OverheadNonTax = 35,
        ProfitNonTax = 36,
        RoofsNonTax = 37,
        RoofsTax = 38,
        // Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
        SalesTaxIfTaxableTotal = 39,
    }
}
