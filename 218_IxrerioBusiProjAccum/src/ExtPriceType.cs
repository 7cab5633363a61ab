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
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Active = 32,
        Actual = 33,
        AddonsOnTaxType = 34,
        AmountWithMarksAndProjSize = 35,
        BudgetForBidCompGraph = 36,
        BudgetPrice = 37,
        CleaningOnly = 38,
        DepRestoreRdcAge = 39,
        DepRestoreRdcLife = 40,
        DepRestoreRdcUse = 41,
        EquipmentOnly = 42,
        EquipmentRenter = 43,
        GeneralConditions = 44,
        LaborAllowance = 45,
        LaborMinimum = 46,
        LaborMinimumBelow = 47,
        LaborOnly = 48,
        MaterialAllowance = 49,
        MaterialJalterel = 50,
        Net = 51,
        NonRecoverableDeprec = 52,
        NonRecoverableDeprecTax = 53,
        OtherCat = 54,
        OtherCatAllowance = 55,
        OtherCharge = 56,
        PermitsFees = 57,
        PriceList = 58,
        Quote = 59,
        RecoverableDeprec = 60,
        RecoverableDeprecTax = 61,
        Retainage = 62,
        SubContractor = 63,
        Tax = 64,
        TodaysPriceList = 65,
        // Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
        UndiscountedRepair = 66,
        SalesTaxIfTaxable = 67,
        UndiscountedRepairTotal = 68,
    }
}
