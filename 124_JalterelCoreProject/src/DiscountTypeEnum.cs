namespace Jalterel.Core.Project
{
    /// <summary>
    /// What a discounted item's rate applies to: the whole item (All) or one division of it.
    /// </summary>
    public enum DiscountTypeEnum
    {
        All,
        Labor,
        Equipment,
        Material,
    }
}
