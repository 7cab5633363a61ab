/*
 * Walks the whole tree in pre-order. A group at depth 0 or 1 is yielded only when it holds items
 * itself, but its children are always visited. A deeper group is yielded, and its subtree walked,
 * only if it or some descendant has items.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Project.ItemEntry
{
    public class OverviewGroupFlattener : IItemsGroupFlattener
    {
        public IEnumerable<Data.ItemsGroup> Flatten(Data.ItemsGroup group)
        {
            if (group.Depth > 1)
            {
                if (IsGroupItemless(group))
                    yield break;
                yield return group;
            }
            else if (group.ItemsList.Any())
                yield return group;

            foreach (Data.ItemsGroup child in group.SubGroups)
            {
                IEnumerable<Data.ItemsGroup> subgroups = Flatten(child);
                foreach (Data.ItemsGroup subChild in subgroups)
                    yield return subChild;
            }
        }

        /// <summary>
        /// Groups at depth 3 and deeper count as leaves.
        /// </summary>
        public bool IsGroupLeaf(Data.ItemsGroup group)
        {
            return group.Depth > 2;
        }

        private bool IsGroupItemless(Data.ItemsGroup group)
        {
            if (group.ItemsList.Any())
                return false;
            foreach (Data.ItemsGroup subGroup in group.SubGroups)
                if (!IsGroupItemless(subGroup))
                    return false;
            return true;
        }
    }
}
