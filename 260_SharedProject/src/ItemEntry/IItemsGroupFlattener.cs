/*
 * Flattens an items group into a sequence and tests whether a group is a leaf.
 */
using System.Collections.Generic;
using Shared.Data;

namespace Shared.Project.ItemEntry
{
    public interface IItemsGroupFlattener
    {
        IEnumerable<ItemsGroup> Flatten(ItemsGroup group);

        bool IsGroupLeaf(ItemsGroup group);
    }
}
