/*
 * Workers' comp is given as a Percent (value 0) or an Amount (value 1).
 */
namespace Jalterel.Core.Pricelist
{
    public enum WorkersCompType
    {
        Percent, Amount
    }
}
