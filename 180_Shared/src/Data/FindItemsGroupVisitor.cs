/*
 * Searches a group tree depth-first, checking each group before its subgroups, and returns the
 * first group whose GroupId equals the id given at construction, or null if none does.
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
			return FindSubtree(itemsGroup);
		}

		private ItemsGroup FindSubtree(ItemsGroup itemsGroup)
		{
			if (itemsGroup.GroupId == _groupId)
			{
				return itemsGroup;
			}

			for (int i = 0; i < itemsGroup.NumberOfSubGroups; i++)
			{
				var subGroup = itemsGroup.GetSubGroupAt(i);
				var theGroup = FindSubtree(subGroup);
				if(theGroup != null)
				{
					return theGroup;
				}
			}

			return null;
		}
	}
}
