using System.Collections.Generic;
using Shared.Data;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Breaks a nested ItemsGroup down into the leaf groups that hold the items.
    /// </summary>
    public interface IItemsGroupFlattener
    {
        /// <summary>
        /// Flattens an ancestor <see cref="ItemsGroup"/> into
        /// constituent (leaf) <see cref="ItemsGroup"/>s.
        /// </summary>
        /// <param name="group">
        /// The ancestor group to be flattened.
        /// </param>
        IEnumerable<ItemsGroup> Flatten(ItemsGroup group);

        /// <summary>
        /// Determines if a group is a leaf, or an ancestor
        /// of another <see cref="ItemsGroup"/>.
        /// </summary>
        /// <param name="group">
        /// The group to examine.
        /// </param>
        bool IsGroupLeaf(ItemsGroup group);
    }
}
