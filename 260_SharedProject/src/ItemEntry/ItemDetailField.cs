/*
 * Lists item detail fields, from CatSel through prices, coverage, tax and depreciation to notes
 * and Attribute. With no explicit values they count from zero in declared order, so inserting a
 * member shifts every later number.
 */
namespace Shared.Project.ItemEntry
{
    public enum ItemDetailField
    {
        CatSel,
        Calc,
        Act,
        ReplacePrice,
        RemovePrice,
        Quantity,
        Unit,
        Price,
        ReplacementCostValue,
        ActualCashValue,
        LaborMinimum,
        Coverage,
        SubLimitCoverage,
        ApplyFactorToggle,
        ApplyFactorField,
        AdvancedPreferences,
        ApplyOP,
        Taxable,
        TaxJobType,
        ContractorPrice,
        CreditItem,
        DepreciateBy,
        DepreciationPercentage,
        DepreciationAmount,
        DepreciationAge,
        Condition,
        Depreciation,
        TextNote,
        VoiceNote,
        Attribute
    }
}
