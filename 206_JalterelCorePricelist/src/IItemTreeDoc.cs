/*
 * Root of the item tree, holding default activity, tax and coverage settings and the top-level
 * items.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IItemTreeDoc
    {
        string DefaultActivity { get; set; }
        bool Taxable { get; set; }
        bool OPable { get; set; }
        CovBaseType Coverage { get; set; }
        bool DontApplyBSC { get; set; }
        IItemsDoc Items { get; }
    }
}
