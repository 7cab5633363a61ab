/*
 * Builds a menu tree node whose children are created lazily: the first read of MenuItems calls the
 * subclass's InitializeMenu, pushes sidebar exclusion and bottom-submenu layout down to the new
 * children, and picks a default selection. Changing SelectedMenu runs leave handlers on the old
 * selection and on that selection's own selected child, then raises SelectedMenuChanged and change
 * notifications. The item-selection predicate, AllowInSidebar set to false and UseBottomSubmenu
 * all cascade to descendant MenuItems. Search-doc assignment, refreshes and listener refreshes
 * also walk the tree, building any children not yet built.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Menu
{
    public abstract class MenuItem : MenuItemBase
    {
        public delegate INotifyControl UpdateControlDelegate(MenuItemBase menuItem, bool changeControl = true);

        private bool _allowInSidebar = true;
        /// <summary>
        /// Stays null until MenuItems is first read, and null is what marks the children as not
        /// built yet.
        /// </summary>
        private List<MenuItemBase> _menuItems;

        private MenuItemBase _selectedMenu;
        private MenuItemData _data;
        private bool _isExpanded;
        /// <summary>
        /// This node's own layout flag, which UseBottomSubmenu returns only when the selected child
        /// is not a MenuItem.
        /// </summary>
        private bool _useBottomSubmenu;


        public abstract void InitializeMenu();

        public Action SelectedMenuChanged { get; set; }

        /// <summary>
        /// Reading FilteredMenuItems builds the children of each node it reaches, so this call
        /// builds the whole subtree. Leaf children get the predicate through UiThread.Invoke, while
        /// nested MenuItems recurse.
        /// </summary>
        public void SetIsThisItemSelectedForItemTree(Func<MenuItemBase, bool?> value)
        {
            IsThisItemSelected = value;

            FilteredMenuItems?.ForEach(item =>
            {
                if (item is MenuItem menuItem)
                {
                    menuItem.SetIsThisItemSelectedForItemTree(value);
                }
                else
                {
                    UiThread.Invoke<Func<MenuItemBase, bool?>>(() => item.IsThisItemSelected = value);
                }
            });
        }

        public EstimateUIDoc UiDoc { get => _data.UiDoc; }

        /// <summary>
        /// Setting false excludes every descendant MenuItem as well. Setting true changes only this
        /// node, and children that were excluded stay excluded.
        /// </summary>
        public bool AllowInSidebar
        {
            get => _allowInSidebar;
            set
            {
                _allowInSidebar = value;
                if (!value)
                {
                    FilteredMenuItems?.ForEach(item =>
                    {
                        if (item is MenuItem menuItem)
                        {
                            menuItem.AllowInSidebar = false;
                        }
                    });
                }
            }
        }

        public UpdateControlDelegate UpdateControl { get; set; }

        /// <summary>
        /// Returns null when id is out of range or when the item at that position carries a
        /// different PathId. For example, if slot 2 holds an item whose PathId is 5, this[2]
        /// returns null.
        /// </summary>
        public MenuItemBase this[int id]
        {
            get
            {
                if (id < 0 || id >= MenuItems.Count)
                {
                    return null;
                }

                var item = MenuItems[id];

                if (item == null || item.PathId == id)
                {
                    return item;
                }

                return null;
            }
        }

        /// <summary>
        /// Counts only non-null children, and reading it builds the children if they have not been
        /// built yet.
        /// </summary>
        public bool HasSubMenu => FilteredMenuItems.Count > 0;

        public bool HasSideBarSubMenu => SideBarMenuItems.Count > 0;

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnChange(() => IsExpanded);
            }
        }

        /// <summary>
        /// True when this node is selected or when any non-null child reports the same about
        /// itself, which makes the check recursive through the subtree.
        /// </summary>
        public override bool IsAncestorOfSelectedControl
        {
            get
            {
                if (IsSelected) { return true; }

                return MenuItems.Any(item => item != null && item.IsAncestorOfSelectedControl);
            }
        }

        public MenuItemBase SelectedMenu
        {
            get
            {
                // While nothing is selected and the children are unbuilt, reading MenuItems builds
                // them, and that build sets the default selection. Once the children exist, a null
                // selection is returned as it is.
                if (_selectedMenu == null && _menuItems == null)
                {
                    var _ = MenuItems;
                }
                return _selectedMenu;
            }
            set
            {
                // Re-selecting the same reference returns early, so leave handlers and
                // notifications do not fire twice.
                if (value == _selectedMenu) { return; }

                if (_selectedMenu != null)
                {
                    // Leave runs only when the old selection is a MenuItem. It is raised on that
                    // item and on its selected child, with the old item as the sender in both
                    // calls. Reading that child's SelectedMenu may build its children.
                    var menu = _selectedMenu as MenuItem;
                    menu?.ExecuteLeave(menu, EventArgs.Empty);
                    menu?.SelectedMenu?.ExecuteLeave(menu, EventArgs.Empty);
                }

                _selectedMenu = value;

                SelectedMenuChanged?.Invoke();

                // Notifies both this node and the newly selected item, because ControlMargin and
                // UseBottomSubmenu here depend on the selection.
                OnChange(string.Empty);
                _selectedMenu?.OnChange(string.Empty);
            }
        }

        public List<MenuItemBase> MenuItems
        {
            get
            {
                if (_menuItems == null)
                {
                    // The empty list is assigned before InitializeMenu runs. Any read of MenuItems
                    // inside InitializeMenu therefore gets this same list instead of starting the
                    // build again.
                    _menuItems = new List<MenuItemBase>();

                    InitializeMenu();

                    // If this node or any one child is excluded from the sidebar, every MenuItem
                    // child is excluded. For example, with three children where only the second is
                    // excluded, all three end up excluded. Null or non-MenuItem children count as
                    // allowed.
                    if (!AllowInSidebar || _menuItems.Any(item =>
                    {
                        return !((item as MenuItem)?.AllowInSidebar ?? true);
                    }))
                    {
                        _menuItems.ForEach(item =>
                        {
                            if (item is MenuItem m)
                            {
                                m.AllowInSidebar = false;
                            }
                        });
                    }

                    // No default has been selected yet, so unless InitializeMenu already selected
                    // a child, this reads this node's own _useBottomSubmenu flag.
                    if (UseBottomSubmenu)
                    {
                        _menuItems.ForEach(item =>
                        {
                            if (item is MenuItem m)
                            {
                                m.UseBottomSubmenu = UseBottomSubmenu;
                            }
                        });
                    }

                    // The selection goes through the setter, so leave handlers and change
                    // notifications fire during the first build.
                    SelectedMenu = GetDefaultMenuItem();
                }

                return _menuItems;
            }
            // Replacing the list does not run InitializeMenu or choose a default selection.
            // Assigning null makes the next read rebuild the children.
            set
            {
                _menuItems = value;
                OnChange(() => FilteredMenuItems);
            }
        }

        /// <summary>
        /// Keeps null and non-MenuItem children, and removes only MenuItems whose AllowInSidebar is
        /// false.
        /// </summary>
        public List<MenuItemBase> SideBarMenuItems =>
            MenuItems.Where(item => (item as MenuItem)?.AllowInSidebar ?? true).ToList();

        /// <summary>
        /// Drops null placeholders, so positions in this list can differ from the indexes used by
        /// the indexer and by MenuItems.
        /// </summary>
        public List<MenuItemBase> FilteredMenuItems =>
            MenuItems.Where(item => item != null).ToList();

        public bool UseTopSubmenu => !UseBottomSubmenu;

        public bool UseBottomSubmenu
        {
            // Defers to the selected child, recursively while each selection is a MenuItem. The
            // setter cascades the flag to child MenuItems and notifies both names because
            // UseTopSubmenu is derived from it.
            get => (SelectedMenu as MenuItem)?.UseBottomSubmenu ?? _useBottomSubmenu;
            set
            {
                _useBottomSubmenu = value;

                FilteredMenuItems?.ForEach(item =>
                {
                    if (item is MenuItem menuItem)
                    {
                        menuItem.UseBottomSubmenu = value;
                    }
                });

                OnChange("UseBottomSubmenu");
                OnChange("UseTopSubmenu");
            }
        }

        public override Thickness ControlMargin
        {
            // The selected child's margin wins, recursively down the selection. The setter writes
            // only the base value, which the getter ignores while a child is selected.
            get => SelectedMenu?.ControlMargin ?? base.ControlMargin;
            set => base.ControlMargin = value;
        }

        protected MenuItem(MenuItemData data) : base (data)
        {
            _data = data;
        }

        /// <summary>
        /// Convenience constructor that wraps its arguments in a MenuItemData of type Unknown.
        /// </summary>
        protected MenuItem([NotNull] MenuItemBase parent, int id, [NotNull] string automationId,
            string resourceKey, [NotNull] Ixrerio.Interface.ITables.IXm8State xm8State,
            MenuItemInitType initType = MenuItemInitType.None,
            string imageSource = null, bool useRes = true
            ) : this(
                new MenuItemData(parent, xm8State, id, automationId, resourceKey,
                MenuItemType.Unknown, initType, imageSource, useRes
                )
            )
        {
        }

        public override void RefreshSelectionListeners()
        {
            // Children refresh before this node does.
            FilteredMenuItems?.ForEach(item =>
            {
                if (item != null)
                {
                    item.RefreshSelectionListeners();
                }
            });

            base.RefreshSelectionListeners();
        }

        /// <summary>
        /// Chooses the first child whose subtree contains the type stored in UiDoc.LastActiveWin,
        /// using 0 when there is no UiDoc. For example, if that type sits under the second child,
        /// the second child is returned. Failing that, it returns the first child only when it is a
        /// MenuItem excluded from the sidebar; otherwise it returns null.
        /// </summary>
        public virtual MenuItemBase GetDefaultMenuItem()
        {
            var menuItem = (MenuItemType)(UiDoc?.LastActiveWin ?? 0);

            MenuItemBase menu = null;

            foreach (var item in MenuItems)
            {
                if ((item as MenuItem)?.IsAncestorOfType(menuItem) ?? false)
                {
                    menu = item;
                    break;
                }
            }

            if (menu == null)
            {
                var menuItemNoSidebar = MenuItems.FirstOrDefault() as MenuItem;
                if (menuItemNoSidebar?.AllowInSidebar == false)
                {
                    menu = menuItemNoSidebar;
                }
            }

            return menu;
        }

        public void SetSearchPathDoc([NotNull] SearchPathsDoc parent)
        {
            // Goes depth-first, setting children's search documents before this node's own.
            foreach (var item in MenuItems)
            {
                if (item != null)
                {
                    if (item is MenuItem mData)
                    {
                        mData.SetSearchPathDoc(parent);
                    }
                    else
                    {
                        item.SetSearchDoc(parent);
                    }
                }
            }

            SetSearchDoc(parent);
        }

        public override void Refresh()
        {
            // Only the selected child is refreshed after this node; unselected children are not.
            base.Refresh();
            SelectedMenu?.Refresh();
        }

        /// <summary>
        /// Matches this node's own type too. When no match is found it walks, and lazily builds,
        /// the entire subtree.
        /// </summary>
        public bool IsAncestorOfType(MenuItemType type)
        {
            if (MenuItemType == type)
            {
                return true;
            }

            var found = false;

            foreach (var mnu in MenuItems)
            {
                if ((mnu as MenuItem)?.IsAncestorOfType(type) ?? false)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        public override void Dispose()
        {
            // The list is cleared but not set back to null, so MenuItems does not rebuild the
            // children after disposal. The children themselves are not disposed here.
            _menuItems?.Clear();
            _selectedMenu = null;
            _data = null;

            base.Dispose();
        }
    }
}
