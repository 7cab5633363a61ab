// MultiTemplateListBox: the image list box of the image viewer, the claim's property insight and the sketch photos
// (their XAML names it; no part holds it). Written from its callers: each item's container is an ExtendedListBoxItem
// that knows its list, so a plain click keeps a multi-selection for dragging.
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.Proj
{
    public class MultiTemplateListBox : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ExtendedListBoxItem { ParentListBox = this };
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ExtendedListBoxItem;
        }
    }
}
