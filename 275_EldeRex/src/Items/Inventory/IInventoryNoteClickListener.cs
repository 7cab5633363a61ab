/*
 * Separate callbacks for a note row click and for its icon click, each with the holder and the
 * position.
 */
namespace EldeRex.Items.Inventory
{
    public interface IInventoryNoteClickListener
	{
		void OnInventoryNoteClick(InventoryNoteViewHolder holder, int position);
		void OnInventoryNoteIconClick(InventoryNoteViewHolder holder, int position);
	}
}
