/*
 * Routes menu navigation from clicks (MenuCommand), path data and default selection into the
 * selection state of this root menu and its items, and gets the control to show from the
 * UpdateControl delegate. Path requests are resolved by TryGetMenu into main, parent and target
 * items. The three-item routing then compares these with the deepest selected path, so levels that
 * are already selected are not selected again, and lets a returned INavigationHeader pick inner
 * items. Top-level items and children of the selected item go through two handlers that keep
 * SelectedMenu, IsExpanded, CurrentSubMenu and IsCollapsed consistent before they move on to a
 * remembered or default child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu.Performance;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Core.Sys.NoRes;

namespace Ixrerio.MP.Low.Menu
{
	public abstract class MainMenu : MenuItem
	{


		#region Fields
		/// <summary>
		/// Raw collapse flag; IsCollapsed reports it only while CanCollapse is true, and the setter
		/// leaves it untouched otherwise.
		/// </summary>
		private bool _isCollapsed;
		private MenuItem _currentSubMenu;
		private bool _currentMenuCollapsed = true;
		#endregion Fields

		#region Properties
		public ICommand CollapseCommand { get; set; }
		public ICommand MenuCommand { get; }

		public bool CanCollapse { get; set; }

		/// <summary>
		/// True only once SaveExitCommand has been assigned.
		/// </summary>
		public bool ShowExit => SaveExitCommand != null;
		#endregion Properties

		#region Constructor
		/// <summary>
		/// Collapsing is allowed unless the caller passes false; both commands are bound here to
		/// the private handlers, and MenuCommand has no setter, so it cannot be replaced
		/// afterwards.
		/// </summary>
		protected MainMenu(MenuItemData data, bool canCollapse = true)
			: base(data)
		{
			MenuCommand = new Core.Sys.Windows.RelayCommand<MenuItem>(MenuCommandHandler);
			CollapseCommand = new Core.Sys.Windows.RelayCommand(CollapseCommandHandler);

			CanCollapse = canCollapse;
		}
		#endregion

		public ICommand SaveExitCommand { get; set; }
        
		#region Menu navigation
		/// <summary>
		/// A click on an item that has OverrideClickEventAction runs that action with the item's
		/// OverrideClickParameter instead of changing the selection; otherwise the item is selected
		/// through the MenuItem overload with collapseIfReselecting true.
		/// </summary>
		private void MenuCommandHandler(MenuItem item)
		{
			if (item.OverrideClickEventAction == null)
			{
				ChangeSelectionAsync(item);
			}
			else
			{
				item.OverrideClickEventAction(item.OverrideClickParameter);
			}
		}

		public MenuItem CurrentSubMenu
		{
			get
			{
				return _currentSubMenu;
			}
			set
			{
				_currentSubMenu = value;

				OnChange(() => CurrentSubMenu);
			}
		}


		/// <summary>
		/// Handles the collapse button click event.
		/// </summary>
		private void CollapseCommandHandler()
		{
			IsCollapsed = !IsCollapsed;
		}

		/// <summary>
		/// Compares the item with the current sub menu, or with the selected menu when there is no current sub menu.
		/// </summary>
		protected bool? IsItemSelected(MenuItemBase item)
		{
			if (CurrentSubMenu != null)
			{
				return CurrentSubMenu.Equals(item);
			}

			// Yields null rather than false when nothing is selected at all.
			return SelectedMenu?.Equals(item);
		}

		public bool IsCollapsed
		{
			get
			{
				// Always false while CanCollapse is false, whatever the stored flag holds.
				return CanCollapse && _isCollapsed;
			}
			set
			{
				if (!CanCollapse)
				{
					return;
				}
				// Setting the same value returns early, so neither a change notification nor an
				// expansion change happens.
				if (_isCollapsed == value)
				{
					return;
				}
				_isCollapsed = value;
				OnChange(() => IsCollapsed);

				// Keeps the selected top item expanded exactly when the menu is not collapsed; for
				// example, collapsing sets its IsExpanded to false.
				if (SelectedMenu is MenuItem item)
				{
					item.IsExpanded = !_isCollapsed;
				}
			}
		}

		public bool CurrentMenuCollapsed
		{
			get
			{
				return _currentMenuCollapsed;
			}
			set
			{
				_currentMenuCollapsed = value;

				OnChange(() => CurrentMenuCollapsed);
			}
		}

		/// <summary>
		/// Succeeds when a control was selected and either no path is left in data or that control
		/// navigates the remaining path itself, with notify and focus passed through.
		/// </summary>
		public bool NavigateToPathAsync(NotifyControlData data, bool notify = true, bool focus = true)
		{
			INotifyControl result = ChangeSelectionAsync(data);
			return result != null && (!data.HasMorePathToUse || result.NavigateTo(data, notify, focus));
		}

		/// <summary>
		/// Collects the search paths of the sub menus so that search can reach the main menu's children.
		/// </summary>
		public SearchPathsDoc GetSearchPathsDoc()
		{
			SearchPathsDoc spd = new SearchPathsDoc();
			// Only MenuItem children contribute, and each writes its paths into the same shared
			// document.
			foreach (MenuItem menuItem in MenuItems.OfType<MenuItem>())
			{
				menuItem.SetSearchPathDoc(spd);
			}
			return spd;
		}

		public override void SetSearchDoc([NotNull]SearchPathsDoc searchPathsDoc)
		{
		}

		#endregion

		/// <summary>
		/// Routing driven by the target: mainMenu is the top-level item, secondaryMenu is the
		/// parent of subMenu, and each level is selected only if the current selection is not
		/// already on it.
		/// </summary>
		private INotifyControl ChangeSelectionAsync(MenuItem mainMenu, MenuItemBase secondaryMenu, MenuItemBase subMenu)
		{
			// Selecting the current sub menu again does nothing and returns null; this also holds
			// when both are null.
			if (CurrentSubMenu == subMenu)
			{
				return null;
			}

			// Full path of the deepest selected item, used below as a prefix test: an item is
			// already on the route when this path starts with the item's path.
			string currentMenuPath = GetCurrentlySelectedPath(SelectedMenu);
			INotifyControl navResult = TryChangeMainMenu(currentMenuPath, mainMenu);
			INavigationHeader navMenu = navResult as INavigationHeader;

			// The parent is selected only when the current route does not already pass through it.
			if (secondaryMenu != null && !currentMenuPath.StartsWith(secondaryMenu.Path))
			{
				// navMenu is non-null only when mainMenu is, so HasSideBarSubMenu is never read on
				// null; a header control selects the inner item unless mainMenu has
				// HasSideBarSubMenu set.
				if (navMenu != null && !mainMenu.HasSideBarSubMenu)
				{
					navResult = navMenu.ChangeSelection(secondaryMenu);
				}
				else
				{
					navResult = ChangeSelectionAsync(secondaryMenu as MenuItem, true);
				}
			}

			if (subMenu != null)
			{
				if (navMenu != null && !mainMenu.HasSideBarSubMenu)
				{
					// If the header's menu already has mainMenu selected, the routing stops
					// without a result.
					if (navMenu.MenuItem.SelectedMenu == mainMenu)
					{
						return null;
					}
					navResult = navMenu.ChangeSelection(subMenu);
				}
				else
				{
					navResult = ChangeSelectionAsync(subMenu as MenuItem,true);

					// When the menu selection yields no control, the control is requested for
					// subMenu directly.
					if (navResult == null)
					{
						UpdateControl(subMenu, subMenu.ShouldNavigateTo);
					}
				}
			}

			return navResult;
		}

		/// <summary>
		/// Returns null for a null item; it reselects the item only when the current route lies
		/// outside it, and otherwise only refreshes the item's control without navigating.
		/// </summary>
		private INotifyControl TryChangeMainMenu(string currentPath, MenuItem item)
		{
			if (item == null)
			{
				return null;
			}

			if (!currentPath.StartsWith(item.Path))
			{
				return ChangeSelectionAsync(item);
			}

			return UpdateControl(item, false);
		}

		/// <summary>
		/// Follows the SelectedMenu chain down to the deepest MenuItem with no selection, or to the
		/// first item that is not a MenuItem, and returns its path; for example, a SelectedMenu A
		/// whose SelectedMenu B has none gives B.Path.
		/// </summary>
		private static string GetCurrentlySelectedPath(MenuItemBase selectedMenu)
		{
			if (!(selectedMenu is MenuItem item) || item.SelectedMenu == null)
			{
				return selectedMenu.Path;
			}
			return GetCurrentlySelectedPath(item.SelectedMenu);
		}

		/// <summary>
		/// Changes the current menu to the one at the given path.
		/// </summary>
		/// <param name="data">Path to the desired menu to select.</param>
		/// <returns>The resulting control, or null if the menu could not be selected.</returns>
		public INotifyControl ChangeSelectionAsync([NotNull]NotifyControlData data)
		{
			MenuItemBase mainSelectionItem;
			MenuItem innerItem;
			MenuItem menuItem;
			// The parent item found is passed as the secondary menu, and the item found as the sub
			// menu.
			if (TryGetMenu(data, out mainSelectionItem, out innerItem, out menuItem) != false)
			{
				return ChangeSelectionAsync(mainSelectionItem as MenuItem, innerItem, menuItem);
			}
			return null;
		}

		/// <summary>
		/// Handles a click on a direct child of this menu: it resets the sub menu, moves expansion
		/// and selection to the item, then moves on to the item's remembered or default child.
		/// </summary>
		private INotifyControl MainMenuItemSelected([NotNull]MenuItem menuItem, bool collapseIfReselecting)
		{
			MenuItem previousSelectedMenuItem = SelectedMenu as MenuItem;
			INotifyControl result = null;

			// The timing started here is stopped at the end of the public MenuItem overload of
			// ChangeSelectionAsync.
			Performance.NavTiming.StartNavTimer(menuItem.MenuItemType);

			CurrentSubMenu = null;
			// Only a different previously selected item is folded; a reselected item keeps its
			// state for the toggle below.
			if (previousSelectedMenuItem != null && previousSelectedMenuItem != menuItem)
			{
				previousSelectedMenuItem.IsExpanded = false;
			}

			// Items that do not navigate leave the previous selection in place.
			SelectedMenu = menuItem.ShouldNavigateTo ? menuItem : previousSelectedMenuItem;

			if (!IsCollapsed)
			{
				// While the menu is expanded the click toggles IsExpanded; reselecting the same
				// item toggles only when collapseIfReselecting is true, so a repeat click with it
				// false keeps the item open.
				if (collapseIfReselecting || menuItem != previousSelectedMenuItem)
				{
					menuItem.IsExpanded = !menuItem.IsExpanded;
				}
			}
			// An item with a sub menu forces the menu open, and the IsCollapsed setter then
			// expands SelectedMenu; an item without one keeps the current collapse state.
			IsCollapsed = !menuItem.HasSubMenu && IsCollapsed;
			result = UpdateControl?.Invoke(menuItem, menuItem.ShouldNavigateTo);

			// Moves on to the child the item remembers, or to its default child, if that child
			// navigates: a header control selects the child itself, otherwise the child's control
			// replaces the result.
			if ((menuItem.SelectedMenu ?? menuItem.GetDefaultMenuItem()) is MenuItem defaultMenuItem)
			{
				if (defaultMenuItem.ShouldNavigateTo)
				{
					if (result is INavigationHeader navResult)
					{
						Performance.NavTiming.StartNavTimer(defaultMenuItem.MenuItemType);
						navResult.ChangeSelection(defaultMenuItem);
					}
					else
					{
						result = UpdateControl(defaultMenuItem, defaultMenuItem.ShouldNavigateTo);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Handles a click on a child of the selected top item; returns null when the child has no
		/// sub menu or its default child does not navigate, which leaves the caller to update the
		/// control for the child itself.
		/// </summary>
		private INotifyControl SubMenuOfSelectedMenuItemWasSelected([NotNull]MenuItem menuItem)
		{
			INotifyControl result = null;
			MenuItem previousSelectedMenuItem = SelectedMenu as MenuItem;

			if (menuItem.HasSubMenu)
			{
				// For a child with its own sub menu, the remembered or default grandchild is
				// selected too, and an aerial sketch default is replaced by the child's
				// SketchTools item when one exists.
				if ((menuItem.SelectedMenu ?? menuItem.GetDefaultMenuItem()) is MenuItem defaultMenuItem)
				{
					if (defaultMenuItem.ShouldNavigateTo)
					{
						// Might have to jump more levels... ugh... 
						if (defaultMenuItem.MenuItemType == MenuItemType.AerialSketch)
						{
							// Skip past the sketch menu to get to the sketch tools.
							MenuItem sketchTools = GetMenuItemOfType(menuItem, MenuItemType.SketchTools);
							if (sketchTools != null)
							{
								defaultMenuItem = sketchTools;
							}
						}
						(SelectedMenu as MenuItem)?.SelectedMenu?.SaveBeforeRefreshAction?.Invoke();
						// The pending save of the old child runs before the new child is recorded
						// and its control is requested.
						previousSelectedMenuItem.SelectedMenu = menuItem;
						result = UpdateControl(menuItem, menuItem.ShouldNavigateTo);
						if (result is INavigationHeader navResult)
						{
							navResult.ChangeSelection(defaultMenuItem);
						}
						else
						{
							result = UpdateControl(defaultMenuItem, defaultMenuItem.ShouldNavigateTo);
						}
					}
				}
			}
			else
			{
				// For a child without a sub menu, the remembered child of every top item is
				// cleared, the new child is recorded on the selected item, and that item is
				// reselected with collapseIfReselecting false, so its expansion is not toggled;
				// the resulting control is discarded.
				MenuItems.Where(i => i is MenuItem).ForEach(i => ((MenuItem)i).SelectedMenu = null);
				previousSelectedMenuItem.SelectedMenu = menuItem;
				ChangeSelectionAsync(previousSelectedMenuItem, false);
			}
			return result;
		}

		/// <summary>
		/// Searches only the direct children of menuItem and returns the first one with the given
		/// type, or null.
		/// </summary>
		public MenuItem GetMenuItemOfType(MenuItem menuItem, MenuItemType menuItemType)
		{
			for (int i = 0; i < menuItem.MenuItems.Count; i++)
			{
				if (menuItem.MenuItems[i].MenuItemType == menuItemType)
				{
					return (MenuItem)menuItem.MenuItems[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Changes the selection of the main menu item.
		/// </summary>
		/// <param name="menuItem">The menu item that should be selected.</param>
		/// <param name="collapseIfReselecting">Whether to close the menu if the user selects the same menu as is selected.</param>
		/// <returns>The resulting control, or null if this menu selection cannot be handled.</returns>
		public INotifyControl ChangeSelectionAsync([NotNull]MenuItem menuItem, bool collapseIfReselecting = true)
		{
			INotifyControl result = null;
			// Without an UpdateControl delegate no control can be produced, so nothing is
			// selected.
			if (menuItem == null || UpdateControl == null)
			{
				return null;
			}

			MenuItem previousSelectedMenuItem = SelectedMenu as MenuItem;

			// Only direct children of this menu and children of the selected top item get
			// selection handling; any other item, or a handler that returned null, falls through
			// to a plain save and control update below.
			if (MenuItems.Contains(menuItem))
			{
				result = MainMenuItemSelected(menuItem, collapseIfReselecting);
			}
			else if (previousSelectedMenuItem != null && previousSelectedMenuItem.MenuItems.Contains(menuItem))
			{
				result = SubMenuOfSelectedMenuItemWasSelected(menuItem);
			}

			if (result == null)
			{
				(SelectedMenu as MenuItem)?.SelectedMenu?.SaveBeforeRefreshAction?.Invoke();
				result = UpdateControl(menuItem, menuItem.ShouldNavigateTo);
			}

			// A current sub menu keeps a reference to the control just produced.
			if (CurrentSubMenu != null)
			{
				CurrentSubMenu.NotifyControl = result;
			}

			Performance.NavTiming.StopNavTimer(menuItem.MenuItemType, System.Windows.Threading.Dispatcher.CurrentDispatcher);
			return result;
		}

		/// <summary>
		/// Selects the default menu item, and for the estimate also its default item. 
		/// </summary>
		/// <returns>TRUE if the selection succeeded.</returns>
		public bool SelectDefaultItemAsync()
		{
			// Success requires a non-null control from each selection; a failed estimate selection
			// stops before its child is tried.
			MenuItem menuItem = GetDefaultMenuItem() as MenuItem;
			bool succeeded = menuItem != null && ChangeSelectionAsync(menuItem) != null;

			if (menuItem?.MenuItemType == MenuItemType.Estimate && succeeded)
			{
				menuItem = menuItem.GetDefaultMenuItem() as MenuItem;
				succeeded = menuItem != null && ChangeSelectionAsync(menuItem) != null;
			}
			return succeeded;
		}

		public string TryGetPath(Type menuItemType)
		{
			return TryGetPath(MenuItems, menuItemType);
		}

		/// <summary>
		/// Depth-first in list order: returns the path of the first item whose runtime type equals
		/// menuItemType exactly, so subclasses do not match; entries that are not MenuItem are
		/// skipped along with their children, and a null or empty list gives null.
		/// </summary>
		private string TryGetPath(List<MenuItemBase> searchItems, Type menuItemType)
		{
			if (!(searchItems?.Count > 0))
			{
				return null;
			}

			return searchItems.Select(item => TryGetPath(item as MenuItem, menuItemType)).FirstOrDefault(path => path != null);
		}
		private string TryGetPath(MenuItem searchItem, Type menuItemType)
		{
			if (searchItem == null)
			{
				return null;
			}
			if (searchItem.GetType() != menuItemType)
			{
				return TryGetPath(searchItem.MenuItems, menuItemType);
			}

			return searchItem.Path;
		}

		/// <summary>
		/// Finds a menu and submenu that can activate with the given path.
		/// </summary>
		/// <param name="data">Path to search for.</param>
		/// <param name="mainSelectionItem">The main selected menu item</param>
		/// <param name="parentItem">Reference to the parent menu of this item</param>
		/// <param name="menuItem">The sub item to be selected.</param>
		/// <returns>TRUE if the menu and sub menu are valid.</returns>
		public bool? TryGetMenu(NotifyControlData data, out MenuItemBase mainSelectionItem, out MenuItem parentItem, out MenuItem menuItem)
		{
			// Walks the integer path: the first id must equal this menu's PathId, each later id
			// indexes into the item found so far, and the walk ends at the end of the path or at a
			// negative id. For ids [PathId, 2, 0], mainSelectionItem is this[2], parentItem is
			// this[2] and menuItem is this[2][0]. Returns false when there is no path, when the
			// first id does not match, or when an index yields no MenuItem.
			parentItem = null;
			menuItem = null;
			mainSelectionItem = null;
			if (!data.HasPath)
			{
				return false;
			}

			while (data.TryGetNextIntInPath(out int nextId) && nextId >= 0)
			{
				parentItem = menuItem;

				if (parentItem == null)
				{
					if (nextId != PathId)
					{
						return false;
					}
					menuItem = this;
				}
				else
				{
					// Only the first id below this menu sets the main selection; later ids keep
					// it.
					mainSelectionItem = mainSelectionItem ?? this[nextId];
					menuItem = parentItem[nextId] as MenuItem;
					if (menuItem == null)
					{
						return false;
					}
				}
			}
			return menuItem != null;
		}
	}
}
