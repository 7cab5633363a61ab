/*
 * Fee calculation bases: a percent or quantity of items or components, plus factor variants.
 */
namespace Jalterel.Core.Pricelist
{
    public enum PLFeeCalcType
    {
        PercentOfItems,
        QtyOfItems,
        PercentOfCmps,
        QtyOfCmps,
        QtyOfItemsFactor,
        QtyOfCmpsFactor
    }
}
