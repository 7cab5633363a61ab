/*
 * Holds a group's name, id, depth and price, which are set once by the constructor and cannot be
 * changed from outside the class afterwards.
 */
namespace EldeRex.Items
{
	public class InventorySubFolderItem
	{
		public string GroupName { get; private set; }
		public int GroupId { get; private set; }
		public int GroupDepth { get; private set; }
		public double Price { get; private set; }

		public InventorySubFolderItem(string groupName, int groupId, int groupDepth, double price)
		{
			GroupName = groupName;
			GroupId = groupId;
			GroupDepth = groupDepth;
			Price = price;
		}
	}
}
