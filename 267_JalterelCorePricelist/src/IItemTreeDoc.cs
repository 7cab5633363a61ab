namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines the tree of items/headers of a price list.
    /// </summary>
    public interface IItemTreeDoc
    {
        /// <summary>
        /// Gets the items and headers at the root of the tree.
        /// </summary>
        IItemsDoc Items { get; }
    }
}
