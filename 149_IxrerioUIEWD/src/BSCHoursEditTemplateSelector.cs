/*
 * Picks the cell template for a row of the BSC grid: NormalEditStyle only when the item is an
 * EstimateBSCListItem whose BscHoursReadOnly is false, and ReadOnlyStyle for anything else,
 * including null or another item type.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
    public class BSCHoursEditTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var menuItem = item as EstimateBSCListItem;
            if (menuItem != null && !menuItem.BscHoursReadOnly)
            {
                return this.NormalEditStyle;
            }

            return this.ReadOnlyStyle;
        }

        public DataTemplate NormalEditStyle { get; set; }
        public DataTemplate ReadOnlyStyle { get; set; }
    }
}
