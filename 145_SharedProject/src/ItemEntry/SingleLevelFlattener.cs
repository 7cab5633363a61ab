/*
 * Returns the group's direct subgroups as they are, with no recursion and no filtering by depth or
 * items, and reports every group as a leaf.
 */
using System.Collections.Generic;

namespace Shared.Project.ItemEntry
{
    public class SingleLevelFlattener : IItemsGroupFlattener
    {
        public IEnumerable<Data.ItemsGroup> Flatten(Data.ItemsGroup group)
        {
            return group.SubGroups;
        }

        public bool IsGroupLeaf(Data.ItemsGroup group)
        {
            return true;
        }
    }
}
