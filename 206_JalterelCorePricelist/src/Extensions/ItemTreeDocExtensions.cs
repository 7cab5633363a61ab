/*
 * Copies a tree's five default fields. It then copies its Items collection through the items
 * CopyTo, which rebuilds both items and headers.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ItemTreeDocExtensions
    {
        public static void CopyTo(this IItemTreeDoc source, IItemTreeDoc dest)
        {
            dest.DefaultActivity = source.DefaultActivity;
            dest.Taxable = source.Taxable;
            dest.OPable = source.OPable;
            dest.Coverage = source.Coverage;
            dest.DontApplyBSC = source.DontApplyBSC;

            source.Items.CopyTo(dest.Items);
        }
    }
}
