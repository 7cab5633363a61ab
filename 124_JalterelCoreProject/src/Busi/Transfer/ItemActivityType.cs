namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// Activity codes of an item: "&amp;" is remove and replace combined, "M" is material only.
    /// </summary>
    public static class ItemActivityType
    {
        public const string Combined = "&";
        public const string Material = "M";
    }
}
