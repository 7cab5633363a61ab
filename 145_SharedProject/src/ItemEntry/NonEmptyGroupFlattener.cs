/*
 * Walks the tree in pre-order, stopping at depth _depthToFlatten, and yields groups that have
 * items plus every group one level above that limit.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Project.ItemEntry
{
    public class NonEmptyGroupFlattener : IItemsGroupFlattener
    {
        int _depthToFlatten;

        public NonEmptyGroupFlattener(int depthToFlatten)
        {
            _depthToFlatten = depthToFlatten;
        }

        public IEnumerable<Data.ItemsGroup> Flatten(Data.ItemsGroup group)
        {
            // With a limit of 3, a depth-2 group is yielded even when empty, depth-3 groups only
            // when they have items, and nothing deeper is visited; a start group deeper than the
            // limit yields nothing.
            if (_depthToFlatten >= group.Depth)
            {
                if (group.ItemsList.Any() || IsGroupParentOfLeaf(group))
                    yield return group;

                if (group.Depth < _depthToFlatten)
                    foreach (Data.ItemsGroup child in group.SubGroups)
                    {
                        IEnumerable<Data.ItemsGroup> subgroups = Flatten(child);
                        foreach (Data.ItemsGroup subChild in subgroups)
                            yield return subChild;
                    }
            }
        }

        public bool IsGroupLeaf(Data.ItemsGroup group)
        {
            return group.Depth == _depthToFlatten;
        }

        private bool IsGroupParentOfLeaf(Data.ItemsGroup group)
        {
            return group.Depth == _depthToFlatten - 1;
        }
    }
}
