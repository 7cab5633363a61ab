/*
 * Searches a tree of ItemsGroup objects for the group whose GroupId equals the id given to the
 * constructor, and returns it or null. Each node is checked before its subgroups, and subgroups in
 * index order.
 */
namespace Shared.Data
{
    public class FindItemsGroupVisitor : IItemsGroupVisitor
    {
        private int _groupId;

        public FindItemsGroupVisitor(int groupId)
        {
            _groupId = groupId;
        }

        public ItemsGroup Visit(ItemsGroup itemsGroup)
        {
            var itemsGroupMatch = FindSubtree(itemsGroup);
            return itemsGroupMatch;
        }

        private ItemsGroup FindSubtree(ItemsGroup itemsGroup)
        {
            var groupId = itemsGroup.GroupId;

            if (groupId == _groupId)
            {
                return itemsGroup;
            }

            // The first match found in this order wins, so with repeated ids a deeper match in an
            // earlier subgroup beats a shallower one in a later subgroup.
            for (int i = 0; i < itemsGroup.NumberOfSubGroups; ++i)
            {
                var parentItemsGroup = itemsGroup.GetSubGroupAt(i);
                var subtreeItemsGroup = FindSubtree(parentItemsGroup);
                if (subtreeItemsGroup != null)
                {
                    return subtreeItemsGroup;
                }
            }
            return null;
        }
    }
}
