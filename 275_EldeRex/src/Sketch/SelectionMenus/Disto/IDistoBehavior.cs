/*
 * Supplies Disto menu items, handles item clicks by position and cancel clicks, and connects to or
 * disconnects from an event bus.
 */
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Disto
{
    public interface IDistoBehavior
    {
        List<ISketchDropDownMenuData> GetSelectionItems();
        void OnItemClicked(ISketchDropDownMenuData menuData, int pos);
        void OnItemCancelClicked(ISketchDropDownMenuData menuData);
        void ConnectToEventBus();
        void DisconnectToEventBus();
    }
}
