/*
 * Holds one group's subtotal as its group ID, name and total price, used as InventorySection's
 * optional subtotal row.
 */
namespace EldeRex.Items.Inventory
{
	public class InventorySubtotal
    {
        public int GroupId { get; private set; }
        public string GroupName { get; private set; }
        public double TotalPrice { get; private set; }

        public InventorySubtotal(int groupId, string groupName, double totalPrice)
        {
            GroupId = groupId;
            GroupName = groupName;
            TotalPrice = totalPrice;
        }
    }
}
