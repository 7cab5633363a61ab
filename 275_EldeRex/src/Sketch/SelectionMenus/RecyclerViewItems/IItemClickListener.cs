/*
 * Callback that receives the clicked ISketchDropDownMenuData item.
 */
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems
{
    public interface IItemClickListener
    {
        void OnItemClicked(ISketchDropDownMenuData data);
    }
}
