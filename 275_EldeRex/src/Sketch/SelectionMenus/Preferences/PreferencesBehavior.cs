/*
 * Joins the view and options sub-menus into one preferences list, with view rows first and option
 * rows after them. It passes each click to the sub-behavior that owns that kind of row. Spinner
 * rows go to UpdateSpinnerOption rather than a click handler.
 */
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public class PreferencesBehavior : IPreferencesBehavior
    {
        IViewBehavior _viewBehavior;
        IOptionsBehavior _optionsBehavior;

        public PreferencesBehavior(IViewBehavior viewBehavior, IOptionsBehavior optionsBehavior)
        {
            _viewBehavior = viewBehavior;
            _optionsBehavior = optionsBehavior;
        }

        public List<ISketchDropDownMenuData> GetSelectionItems()
        {
            List<ISketchDropDownMenuData> selectionItems = new List<ISketchDropDownMenuData>();
            selectionItems.AddRange(_viewBehavior.GetSelectionItems(true));
            selectionItems.AddRange(_optionsBehavior.GetSelectionItems(false));
            return selectionItems;
        }

        public void OnItemClicked(ISketchDropDownMenuData menuData)
        {
            // Cases are tested top to bottom and the first type that matches wins. Rows of any
            // unlisted type, such as headers, are ignored.
            switch (menuData)
            {
                case ViewItemData viewItemData:
                    _viewBehavior.OnItemClicked(viewItemData);
                    break;
                case DualMessageOptionItemData dualOptionItemData:
                    _optionsBehavior.OnItemClicked(dualOptionItemData);
                    break;
                case OptionItemData optionItemData:
                    _optionsBehavior.OnItemClicked(optionItemData);
                    break;
                case SpinnerItemData spinnerItemData:
                    _optionsBehavior.UpdateSpinnerOption(spinnerItemData);
                    break;
                default:
                    break;
            }
        }
    }
}
