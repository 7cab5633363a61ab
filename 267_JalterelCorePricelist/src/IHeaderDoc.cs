namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a header (pseudo-item) in a price list.
    /// </summary>
    public interface IHeaderDoc : IItemDocBase
    {
        /// <summary>
        /// Gets the name/header of the header.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the collection of item under the header.
        /// </summary>
        IItemsDoc Items { get; }
    }
}
