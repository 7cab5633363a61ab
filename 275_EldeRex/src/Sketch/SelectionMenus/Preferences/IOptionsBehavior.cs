/*
 * Builds option menu items, with a flag for a divider on the last one. OnItemClicked is overloaded
 * for plain and dual-message option items, and spinner options are updated separately.
 */
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public interface IOptionsBehavior
    {
        List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem);

        void OnItemClicked(OptionItemData viewItem);

        void OnItemClicked(DualMessageOptionItemData viewItem);

        void UpdateSpinnerOption(SpinnerItemData spinnerOption);
    }
}
