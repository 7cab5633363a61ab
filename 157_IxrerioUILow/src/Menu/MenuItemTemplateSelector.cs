/*
 * Picks a data template by entry type: splitters, menu items and information items each get the
 * template set on the matching property, and null or any other type gets null. The checks run in
 * order, so an object matching more than one type gets the first matching template.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Low.Menu;
using MenuItem = Ixrerio.MP.Low.Menu.MenuItem;

namespace Ixrerio.UI.Low.Menu
{
    public class MenuItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }

            if (item is SplitterItem)
            {
                return SplitterTemplate;
            }

            if (item is MenuItem)
            {
                return MainSideBarItemTemplate;
            }
            if (item is InformationItem)
            {
                return MainInformationalTemplate;
            }

            return null;
        }

        public DataTemplate MainSideBarItemTemplate { get; set; }
        public DataTemplate MainInformationalTemplate { get; set; }
        public DataTemplate SplitterTemplate { get; set; }
    }
}
