/*
 * Holds the menu bar's items in an observable collection created once and never replaced, plus a
 * SelectedItem reference that is not checked against Items.
 */
using System.Collections.ObjectModel;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>Navigation menubar model</summary>
    public class NavigationMenuBarModel : IModel
    {
        public ObservableCollection<INavigationMenuBarItem> Items { get; private set; }
        public INavigationMenuBarItem SelectedItem { get; set; }

        /// <summary>CTOR</summary>
        public NavigationMenuBarModel()
        {
            Items = new ObservableCollection<INavigationMenuBarItem>();
        }
    }
}
