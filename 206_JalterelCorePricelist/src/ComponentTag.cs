/*
 * Component tags whose implicit values run from 0 to 4 in the order declared.
 */
namespace Jalterel.Core.Pricelist
{
    public enum ComponentTag
    {
        ECMP_DMOFEE,
        LCMP_ELE,
        LCMP_HVC,
        LCMP_PLM,
        CMP_INDEP_PRICE
    }
}
