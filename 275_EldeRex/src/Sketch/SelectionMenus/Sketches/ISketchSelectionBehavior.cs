/*
 * Builds sketch menu items with an optional divider on the last one, handles item clicks, and
 * handles an overflow option chosen for a MenuItemData.
 */
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Sketches
{
    public interface ISketchSelectionBehavior
    {
        List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem);

        void OnItemClicked(ISketchDropDownMenuData menuData);

        void OverflowItemSelected(string option, MenuItemData menuData);
    }
}
