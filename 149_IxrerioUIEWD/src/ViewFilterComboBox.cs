/*
 * Extends the combo box so that items can be toggled and chosen from the keyboard. While the list
 * is open, Space flips IsSelected on the highlighted MultiSelectObject and Tab makes the
 * highlighted item the selection and closes the list. While it is closed, Space, Up and Down open
 * it. HighlightedItemChanged keeps the highlighted item for Space to use and moves focus to it.
 */
using System.Windows.Input;
using Ixrerio.MP.EWD.ViewModel;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD
{
    public class ViewFilterComboBox : XactContents.UsableRadComboBox
    {
        MultiSelectObject _currentItem;
        XactContents.UsableRadComboBoxItem _item;

        protected override bool HandleKeyDown(Key systemKey, int platformKeyCode)
        {
            bool handled = false;
            if (this.IsDropDownOpen && HighlightedUIElement != null)
            {
                switch (systemKey)
                {
                    case Key.Space:
                        if (_currentItem != null)
                        {
                            _currentItem.IsSelected = !_currentItem.IsSelected;
                            handled = true;
                        }
                        break;
                    case Key.Tab:
                        this.SelectedItem = HighlightedUIElement.Content;
                        IsDropDownOpen = false;
                        handled = true;
                        break;
                }
            }
            else
            {
                if (this.IsDropDownOpen == false)
                {
                    switch (systemKey)
                    {
                        case Key.Space:
                        case Key.Down:
                        case Key.Up:
                            this.IsDropDownOpen = true;
                            handled = true;
                            break;
                    }
                }
            }
            // The base handling runs only for keys this override did not handle.
            return handled || base.HandleKeyDown(systemKey, platformKeyCode);
        }

        protected override void HighlightedItemChanged(XactContents.UsableRadComboBoxItem item, bool status)
        {
            // Stays null when the item's content is not a MultiSelectObject, and Space then does
            // nothing.
            _currentItem = item.Content as MultiSelectObject;
            _item = item;
            if (_item != null)
                _item.Focus();
            base.HighlightedItemChanged(item, status);
        }
    }
}
