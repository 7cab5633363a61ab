/*
 * Base for headers that show a menu item's children and switch between them. InitializeMenu stores
 * the menu, adopts its data context when that is a MenuPresenterBase, and hands the menu the
 * UpdateControlAsync delegate, which CleanUpControl clears again. MenuCommand and ChangeSelection
 * select a child, and a child that has its own submenu is handled by the header its control
 * produces.
 */
using System.Windows.Input;
using Core.Sys.Windows;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.Performance;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.UI.Low.Menu
{
    public abstract class NavigationHeader : NavigationControl, INavigationHeader
    {
        public MenuItem MenuItem { get; set; }
        public ICommand MenuCommand { get; set; }

        protected NavigationHeader()
        {
            // The command parameter must be a MenuItemBase; selection goes through
            // ChangeSelection.
            MenuCommand = new RelayCommand<MenuItemBase>(menu =>
            {
                ChangeSelection(menu);
            });
        }

        public void InitializeMenu(MenuItem menu)
        {
            MenuItem = menu;
            var dataContext = menu?.GetDataContext();

            if (dataContext is MenuPresenterBase)
            {
                DataContext = dataContext;
            }

            if (menu != null)
            {
                menu.UpdateControl = UpdateControlAsync;
            }
        }

        public void CloseOpenTab()
        {
            MenuItem?.SelectedMenu?.ExecuteLeave(this, null);
        }

        /// <summary>
        /// Path navigation is not handled by headers; this always reports failure.
        /// </summary>
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
		{
		    return false;
		}
		
		public INotifyControl ChangeSelection(MenuItemBase menuItem)
		{
		    // A null MenuItem or MenuItems makes the test true, so a selection outside this
		    // header's own items returns null and leaves SelectedMenu unchanged.
		    if (!MenuItem?.MenuItems?.Contains(menuItem) ?? true)
		    {
		        return null;
		    }

		    MenuItem.SelectedMenu = menuItem;

		    if (menuItem is MenuItem menu)
		    {
		        // Parent items update their own control first, then the header that control shows
		        // selects the stored or default child, recursing until a leaf is reached.
		        if (menu.HasSubMenu)
		        {
		            var header = UpdateControlAsync(menuItem, menuItem.ShouldNavigateTo) as NavigationHeader;
		            // If the shown control is not a NavigationHeader, header is null and the
		            // result is null.
		            return header?.ChangeSelection(menu.SelectedMenu ?? menu.GetDefaultMenuItem());
		        }
		        // Only leaf menu items start the navigation timer, before their control is updated
		        // below.
		        NavTiming.StartNavTimer(menu.MenuItemType);
		    }

            return UpdateControlAsync(menuItem, menuItem.ShouldNavigateTo);
        }

        public override void CleanUpControl()
        {
            if (MenuItem != null)
            {
                MenuItem.UpdateControl = null;
            }

            base.CleanUpControl();
        }
    }
}
