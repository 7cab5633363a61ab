/*
 * Five permit fee calculation methods, from Flat at zero through LaborHours at four.
 */
namespace Jalterel.Core.Pricelist
{
    public enum PermitFeeCalcType
    {
        Flat,
        PercentOfCoverage,
        PercentOfItems,
        PerPersonDay,
        LaborHours
    }
}
