/*
 * Adds a drop-down menu tree to a button and closes the drop-down whenever a leaf menu command
 * runs. The constructor walks the tree with SetMenuEvent, hooking each leaf's command and each
 * visited collection's CollectionChanged, so items added later are hooked as they arrive. CleanUp
 * walks the tree again with ClearMenuEvents before the base class clears the command. Both walks
 * recurse only into non-empty submenus and treat every other item as a leaf.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Core.Sys.NoRes;

// ReSharper disable once CheckNamespace
namespace Core.Sys.Windows.ButtonControllers
{
    public abstract class ButtonDropDownBase : ButtonController
    {
        #region Constructors

        protected ButtonDropDownBase(bool isVisible, [NotNull]string name, [CanBeNull]Action buttonCommand, [NotNull]ObservableCollection<ContextMenuController> menuItems, string automationID = "_btnDrpDwn_")
            : base(isVisible, name, buttonCommand, automationID)
        {
            // The handlers are attached before MenuItems is stored, because the walk enumerates
            // the collection it is given directly.
            SetMenuEvent(menuItems);
            MenuItems = menuItems;
        }

        #endregion

        #region Overridable methods

        public override void CleanUp()
        {
            ClearMenuEvents(MenuItems);
            base.CleanUp();
        }

        /// <summary>
        /// Mirrors SetMenuEvent: leaves get their own CleanUp called, an empty submenu collection
        /// loses its CollectionChanged handler, and every collection walked is unsubscribed last.
        /// </summary>
        private void ClearMenuEvents([NotNull]ObservableCollection<ContextMenuController> menuItems)
        {
            if (menuItems.Count > 0)
            {
                foreach (var menuItem in menuItems)
                {
                    var subMenu = menuItem.MenuItems;
                    if (subMenu != null && subMenu.Count > 0)
                    {
                        //Go through context menu collection
                        ClearMenuEvents(subMenu);
                    }
                    else if (subMenu == null || subMenu.Count == 0)
                    {
                        //clear out their events here
                        menuItem.CleanUp();
                        if (subMenu != null) subMenu.CollectionChanged -= MenuItemsCollectionChanged;
                    }
                }
            }
            menuItems.CollectionChanged -= MenuItemsCollectionChanged;
        }

        private void SetMenuEvent([NotNull]ObservableCollection<ContextMenuController> menuItems)
        {
            foreach (var menuItem in menuItems)
            {
                var subMenu = menuItem.MenuItems;
                if (subMenu != null && subMenu.Count > 0)
                {
                    //Go through context menu collection
                    SetMenuEvent(subMenu);
                }
                else if (subMenu == null || subMenu.Count == 0)
                {
                    //setup their events here
                    var command = menuItem.MenuCommand as Core.Sys.MenuRelayCommand;
                    // Only MenuRelayCommand and MenuRelayCommand<object> are recognised; a leaf
                    // with any other command type, or none, leaves the drop-down open after it
                    // runs.
                    if (command != null) command.Executed += delegate { DropDownVisible = false; };
                    else
                    {
                        //MenuRelayCommand<object>
                        var command2 = menuItem.MenuCommand as Core.Sys.MenuRelayCommand<object>;
                        if (command2 != null) command2.Executed += delegate { DropDownVisible = false; };
                    }
                    // An empty submenu is watched so that children added to it later get hooked
                    // too.
                    if (subMenu != null) subMenu.CollectionChanged += MenuItemsCollectionChanged;
                }
            }
            menuItems.CollectionChanged += MenuItemsCollectionChanged;
        }
       
        private void MenuItemsCollectionChanged([NotNull]object sender, [NotNull]NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled; removed, replaced or reset items keep whatever handlers they
            // had. The new items are copied into a temporary collection so SetMenuEvent can walk
            // them like any branch, which also subscribes that temporary collection, though
            // nothing else ever changes it.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                var newMenus = new ObservableCollection<ContextMenuController>();
                foreach (ContextMenuController menuitem in e.NewItems) newMenus.Add(menuitem);
                SetMenuEvent(newMenus);
            }
        }

        #endregion

        #region Exposed properties

        private ObservableCollection<ContextMenuController> _menuItems;
        [NotNull]
        public ObservableCollection<ContextMenuController> MenuItems
        {
            [NotNull]
            get
            {
                return _menuItems;
            }
            [NotNull]
            private set
            {
                _menuItems = value;
            }
        }

        private bool _dropDownVisible;

        /// <summary>
        /// Set to false by every hooked leaf command when it executes; setting it always raises a
        /// change, even to the same value.
        /// </summary>
        public bool DropDownVisible
        {
            get
            {
                return _dropDownVisible;
            }
            set
            {
                _dropDownVisible = value;
                OnChange("DropDownVisible");
            }
        }

        /// <summary>
        /// The indicator starts out shown.
        /// </summary>
        private bool _isDropDownIndicatorVisible = true;
        public bool IsDropDownIndicatorVisible
        {
            get
            {
                return _isDropDownIndicatorVisible;
            }
            set
            {
                _isDropDownIndicatorVisible = value;
                OnChange("IsDropDownIndicatorVisible");
            }
        }

        #endregion
    }
}
