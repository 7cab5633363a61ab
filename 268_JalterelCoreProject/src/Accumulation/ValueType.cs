/*
 * Lists the kinds of accumulated amount, from replacement and actual cash values through
 * depreciation splits, salvage, labor and factoring.
 */
namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Inside this namespace the simple name ValueType binds to this enum, not to System.ValueType,
    /// so code here needs the full name for the latter.
    /// </summary>
    public enum ValueType
    {
        None,
        RCV,
        ACV,
        ACVOnlySubtractRecoverable,
        ACVOnlySubtractNonRecoverable,
        Deprec,
        RecoverableDeprec,
        NonRecoverableDeprec,
        Qty,
        SalvageInsured,
        SalvageSalvor,
        Salvage,
        CovPercent,
        NumLabComp,
        LabComponent,
        Hours,
        UnitsAllowed,
        FactoredRecoverableDeprec,
        FactoredNonRecoverableDeprec,
        Factored,
        FactorDeduction
    };
}
