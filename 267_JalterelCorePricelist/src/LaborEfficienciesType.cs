/*
 * Three labor efficiency modes, valued 0 to 2 in declaration order.
 */
namespace Jalterel.Core.Pricelist
{
    public enum LaborEfficienciesType
    {
        RSRWithFactor,
        RSRWithBreakout,
        NewConstruction
    }
}
