/*
 * Names the cost class used when taxing a permit fee, with None at zero.
 */
namespace Jalterel.Core.Pricelist
{
    public enum PermitFeeTaxAsType
    {
        None,
        Labor,
        Material,
        Equipment
    }
}
