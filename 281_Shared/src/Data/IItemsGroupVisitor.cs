namespace Shared.Data
{
    /// <summary>
    /// Visits an items group and returns the resulting group.
    /// </summary>
    public interface IItemsGroupVisitor
    {
        /// <summary>
        /// A visitor may return a different group than the one passed in, so callers should use the
        /// returned value.
        /// </summary>
        ItemsGroup Visit(ItemsGroup itemsGroup);
    }
}
