/*
 * Menu item with settable text and two comparisons: same item, and same contents.
 */
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public interface ISketchDropDownMenuData
    {
        string Text { get; set; }
        bool AreSameItem(ISketchDropDownMenuData data);
        bool AreContentsTheSame(ISketchDropDownMenuData data);
    }
}
