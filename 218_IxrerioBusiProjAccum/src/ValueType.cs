namespace Ixrerio.Busi.ProjAccum
{
    public enum ValueType
    {
        /// <summary>
        /// None is 0 and is the default value of an unset field. Other values follow declaration
        /// order, so append new members.
        /// </summary>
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
    }
}
