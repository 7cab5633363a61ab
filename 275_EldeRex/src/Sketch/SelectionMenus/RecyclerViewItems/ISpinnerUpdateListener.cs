/*
 * Callback that receives the SpinnerItemData whose option was selected.
 */
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems
{
    public interface ISpinnerUpdateListener
    {
        void SpinnerOptionSelected(SpinnerItemData itemData);
    }
}
