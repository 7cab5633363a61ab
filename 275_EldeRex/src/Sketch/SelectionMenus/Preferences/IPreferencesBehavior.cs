/*
 * Builds preference menu items, without the divider flag the other behaviors take, and handles
 * clicks on them.
 */
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public interface IPreferencesBehavior
    {
        List<ISketchDropDownMenuData> GetSelectionItems();
        void OnItemClicked(ISketchDropDownMenuData menuData);
    }
}
