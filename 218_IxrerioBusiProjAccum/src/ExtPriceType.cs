namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Used to identify what type of op needs to be done with a value
    /// </summary>
    public enum ExtPriceType
    {
        /// <summary>
        /// The numeric values follow declaration order, so inserting or reordering members changes
        /// the value of every member after that point. Append new members at the end instead.
        /// </summary>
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
        /// <summary>
        /// Material Price After Taxes
        /// </summary>
        MaterialWithTax,
        SubtotalWithAddonsOnTaxTypeTax,
    }
}
