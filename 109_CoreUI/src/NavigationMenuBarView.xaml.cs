/*
 * View for a navigation menu bar. The presenter given to Initialize becomes the DataContext and is
 * told it is initialised. A click on any RadMenuItem inside _menu reaches a single handler, which
 * forwards the clicked item's data context to the presenter when that context is an
 * INavigationMenuBarItem.
 */
using System.Windows;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Telerik.Windows;

namespace Core.UI 
{
// ReSharper disable RedundantExtendsListEntry
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true)]
    public partial class NavigationMenuBarView : ControlBase, IViewControl<NavigationMenuBarPresenter, NavigationMenuBarModel>
// ReSharper restore RedundantExtendsListEntry
    {
        NavigationMenuBarPresenter _presenter;

        public NavigationMenuBarView() 
        {
            InitializeComponent();
            // Attaching to the menu catches Click events that bubble up from nested items, so no
            // per-item handlers are needed.
            _menu.AddHandler(Telerik.Windows.Controls.RadMenuItem.ClickEvent, new RoutedEventHandler(_menu_Click));
        }

        /// <summary>
        /// A null presenter clears the DataContext, and menu clicks are then ignored.
        /// </summary>
        public void Initialize(NavigationMenuBarPresenter presenter) 
        {
            _presenter = presenter;
            DataContext = presenter;
            if (presenter != null) {
                presenter.Initialized();
            }
        }

        void _menu_Click(object sender, RoutedEventArgs e)
        {
            if (_presenter != null) {
                RadRoutedEventArgs rea = e as RadRoutedEventArgs;
                if (rea != null) {
                    // OriginalSource is the item that was actually clicked, not _menu. Clicks
                    // before Initialize, or on items whose DataContext is not an
                    // INavigationMenuBarItem, do nothing.
                    Telerik.Windows.Controls.RadMenuItem item = rea.OriginalSource as Telerik.Windows.Controls.RadMenuItem;
                    if (item != null) {
                        INavigationMenuBarItem menuItem = item.DataContext as INavigationMenuBarItem;
                        if (menuItem != null) {
                            _presenter.OnItemClicked(menuItem);
                        }
                    }
                }
            }
        }
    }
}
