/*
 * Names four price-list creation modes, New through SaveAs, numbered 0 to 3.
 */
namespace Jalterel.Core.Pricelist
{
    public enum PLCreationType
    {
        New,
        Duplicate,
        CompareMerge,
        SaveAs
    }
}
