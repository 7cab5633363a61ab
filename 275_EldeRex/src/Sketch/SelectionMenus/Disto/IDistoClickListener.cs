/*
 * Click and cancel callbacks for a Disto menu item; only the click carries a position.
 */
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Disto
{
    public interface IDistoClickListener
    {
        void OnDistoClicked(ISketchDropDownMenuData data, int pos);
        void OnDistoCancelClicked(ISketchDropDownMenuData data);
    }
}
