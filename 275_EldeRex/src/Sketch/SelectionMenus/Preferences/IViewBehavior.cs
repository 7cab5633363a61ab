/*
 * Builds view menu items, with a divider flag for the last one, and handles clicks on
 * ViewItemData.
 */
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public interface IViewBehavior
    {
        List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem);
        void OnItemClicked(ViewItemData viewItem);
    }

    /// <summary>
    /// Six perspectives: 2D, 3D, carpet, home symbols, road symbols and annotations.
    /// </summary>
    public enum Perspective
    {
        Perspective2d,
        Perspective3d,
        PerspectiveCarpet,
        PerspectiveHomeSymbols,
        PerspectiveRoadSymbols,
        PerspectiveAnnotations,
    }
}
