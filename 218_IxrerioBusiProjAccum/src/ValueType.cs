/*
 * Enumerates value kinds as plain integers: None is 0, the next sixteen members take the implicit
 * numbers 1 through 16, and the rest carry explicit numbers 17 through 37.
 */
namespace Ixrerio.Busi.ProjAccum
{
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
        /// <summary>
        /// UnitsAllowed is implicitly 16, which is why the explicit numbers below start at 17; a
        /// member added above this line would shift it onto 17, and two names would share one
        /// value.
        /// </summary>
        UnitsAllowed,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        ActBDCalcSumValuesCompSubTotal = 17,
        ActBDCalcSumValuesCompSubTotalPwi = 18,
        AdmMarkupTotals = 19,
        AllCols = 20,
        Amount = 21,
        Billed = 22,
        CalcValues = 23,
        CappingRestrictionsNotApplied = 24,
        Code = 25,
        CovFactoredTotals = 26,
        GeneralConditionsTotal = 27,
        LaborHoursTotals = 28,
        OAndPTotal = 29,
        /// <summary>
        /// RecoverableDepreciation (30) and RecoverableDeprec (6) are different values, so a
        /// comparison or switch on one never matches the other.
        /// </summary>
        RecoverableDepreciation = 30,
        ReplServTotals = 31,
        ReplacementServiceGeneralConditionsTotal = 32,
        ReplacementServiceTaxableTotals = 33,
        ReplacementServicesTotal = 34,
        RetailTotals = 35,
        TaxableTotals = 36,
        UnitsTotals = 37,
    }
}
