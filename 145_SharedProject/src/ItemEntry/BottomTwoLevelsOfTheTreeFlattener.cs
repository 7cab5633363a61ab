/*
 * Walks an ItemsGroup tree depth-first and yields, in pre-order, the groups from the starting
 * group down to a configured depth. Shallower groups are yielded only when they hold items or sit
 * one level above that depth. Flatten recurses through SubGroups until it reaches the depth limit,
 * and ShouldIncludeGroup, which subclasses may override, decides which visited groups are yielded.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Data;
using Jalterel.Core.Project.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public class BottomTwoLevelsOfTheTreeFlattener : IItemsGroupFlattener
    {
        public const int MaximumFolderDepth = 5;
        public const int DefaultFolderDepth = 3;

        /// <summary>
        /// Deepest group depth that is visited; groups below it are never reached.
        /// </summary>
        private int _depthToFlatten;

        public BottomTwoLevelsOfTheTreeFlattener(int depthToFlatten = DefaultFolderDepth)
        {
            _depthToFlatten = depthToFlatten;
        }

        public IEnumerable<ItemsGroup> Flatten(ItemsGroup group)
        {
            // Bail out if the group doesn't exist in the range needed
            if (_depthToFlatten < group.Depth)
            {
                yield break;
            }

            // Grab the relevant group
            if (ShouldIncludeGroup(group))
            {
                yield return group;
            }

            // If we haven't reached our floor, recurse down the tree until we have
            if (_depthToFlatten > group.Depth)
            {
                foreach (var subGroup in group.SubGroups)
                {
                    var groups = Flatten(subGroup);
                    foreach (var returnedGroup in groups)
                    {
                        yield return returnedGroup;
                    }
                }
            }
        }

        public bool IsGroupLeaf(ItemsGroup group)
        {
            return group.Depth == _depthToFlatten;
        }

        private bool IsGroupParentOfLeaf(ItemsGroup group)
        {
            return group.Depth == (_depthToFlatten - 1);
        }

        protected virtual bool ShouldIncludeGroup(ItemsGroup group)
        {
            // With the default depth 3, an empty group at depth 1 is skipped, while groups at
            // depth 2 and 3 are yielded even when empty.
            return group.ItemsList.Any() || IsGroupParentOfLeaf(group) || IsGroupLeaf(group);
        }
    }
}
