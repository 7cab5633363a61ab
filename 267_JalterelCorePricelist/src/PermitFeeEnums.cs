/*
 * Declares permit-fee and price-list-fee calculation types, the division a fee is taxed as, and
 * label filter flags.
 */
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Pricelist
{
    #region PermitFee enumerations

    public enum PermitFeeCalcType
    {
        Flat,
        PercentOfCoverage,
        PercentOfItems,
        PerPersonDay,
        LaborHours
    }
    #endregion

    #region PLFee enumerations
    public enum PLFeeCalcType
    {
        PercentOfItems,
        QtyOfItems,
        PercentOfCmps,
        QtyOfCmps,
        QtyOfItemsFactor,
        QtyOfCmpsFactor,
        ConsumptionCmps,
        ConsumptionItems,

    }
    #endregion

    public enum PermitFeeTaxAsType
    {
        None = 0,
        Labor = 1,
        Material = 2,
        Equipment = 3
    }

    /// <summary>
    /// Powers of two that combine bitwise: All is 15, the sum 1+2+4+8 of Labor, Materials,
    /// Equipment and Others, and leaves out Sublimit and Contents.
    /// </summary>
    public enum LabelFilters
    {
        None =0,
        Labor =1,
        Materials =2,
        Equipment =4,
        Others =8,
        All = 15,
        Sublimit =16,
        Contents =32
    }

}
