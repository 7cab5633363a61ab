/*
 * Callback with the selected overflow option string and its MenuItemData.
 */
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems
{
    public interface IOverflowItemClickListener
    {
        void OverflowItemClicked(string selectedOption, MenuItemData data);
    }
}
