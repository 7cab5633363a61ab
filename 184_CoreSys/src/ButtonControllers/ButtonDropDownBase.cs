/*
 * A button with a tree of context-menu items that closes its drop-down after a leaf item's command
 * runs. The constructor walks the tree and hooks each leaf's MenuRelayCommand or
 * MenuRelayCommand<object> Executed event so that it sets DropDownVisible to false. It also
 * subscribes to CollectionChanged so that items added later get hooked too. CleanUp walks the same
 * tree to unsubscribe and clean up the leaf controllers before the base drops the button command.
 */
namespace Core.Sys.ButtonControllers
{
    using JetBrains.Annotations;
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    
    public abstract class ButtonDropDownBase : ButtonController
    {
        #region Member Declarations: (alphabetical order)

        private ObservableCollection<ContextMenuController> _menuItems;
        private bool _dropDownVisible;
        private bool _isDropDownIndicatorVisible = true;

        #endregion

        /// <summary>
        /// Subscribes before assigning MenuItems; foreach in SetMenuEvent needs a non-null
        /// menuItems collection.
        /// </summary>
        protected ButtonDropDownBase(bool isVisible, [NotNull] string name, [CanBeNull] Action buttonCommand, [NotNull] ObservableCollection<ContextMenuController> menuItems, string automationID = "_btnDrpDwn_") : base(isVisible, name, buttonCommand, automationID)
        {
            SetMenuEvent(menuItems);
            MenuItems = menuItems;
        }

        #region IDisposeable Interface Implementation: (alphabetical order)
        
        public override void CleanUp()
        {
            ClearMenuEvents(MenuItems);

            base.CleanUp();
        }

        /// <summary>
        /// Recurses into items that have children, and only leaf items (with a null or empty
        /// submenu) get CleanUp. A leaf also loses the handler on its empty submenu. Parent
        /// controllers with children are not cleaned up themselves. The handler is removed from the
        /// passed collection last.
        /// </summary>
        private void ClearMenuEvents([NotNull] ObservableCollection<ContextMenuController> menuItems)
        {
            if(menuItems.Count > 0)
            {
                // iterate and unsubscribe
                foreach (var controller in menuItems)
                {
                    var submenuItems = controller.MenuItems;
                    if (submenuItems != null && submenuItems.Count > 0)
                    {
                        ClearMenuEvents(submenuItems);
                    }
                    else if (submenuItems == null || submenuItems.Count == 0)
                    {
                        controller.CleanUp();

                        if (submenuItems != null)
                        {
                            submenuItems.CollectionChanged -= MenuItemsCollectionChanged;
                        }
                    }
                }
            }

            menuItems.CollectionChanged -= MenuItemsCollectionChanged;
        }  

        #endregion

        #region Private Methods: (alphabetical order)

        /// <summary>
        /// Mirrors ClearMenuEvents. A controller with children is descended into, not hooked
        /// itself. A leaf gets the close-on-execute handler. A leaf's empty, non-null submenu also
        /// gets CollectionChanged, so adding its first child is seen.
        /// </summary>
        private void SetMenuEvent([NotNull] ObservableCollection<ContextMenuController> menuItems)
        {
            // iterate and subscribe
            foreach (var controller in menuItems)
            {
                var submenuItems = controller.MenuItems;
                if (submenuItems != null && submenuItems.Count > 0)
                {
                    SetMenuEvent(submenuItems);
                }

                else if (submenuItems == null || submenuItems.Count == 0)
                {
                    {
                        var command = controller.MenuCommand as MenuRelayCommand;
                        if (command != null)
                        {
                            
                            // Hides the drop-down once this leaf's menu command has executed.
                            command.Executed += delegate { DropDownVisible = false; };
                        }
                        else
                        {
                            // The typed command is a separate class, so each kind is tried in
                            // turn; any other command type gets no close handler.
                            var commandTyped = controller.MenuCommand as MenuRelayCommand<object>;
                            if (commandTyped != null)
                            {
                                
                                commandTyped.Executed += delegate { DropDownVisible = false; };
                            }
                        }
                    }
                    if (submenuItems != null)
                    {
                        submenuItems.CollectionChanged += MenuItemsCollectionChanged;
                    }
                }
            }

            // Add subscription to parent
            menuItems.CollectionChanged += MenuItemsCollectionChanged;
        }

        /// <summary>
        /// Only Add is handled. The new items are copied into a temporary collection and passed to
        /// SetMenuEvent, which hooks them and any children they carry. Remove, Replace and Reset
        /// are ignored, so removed items keep their handlers.
        /// </summary>
        private void MenuItemsCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                var items = new ObservableCollection<ContextMenuController>();
                foreach (ContextMenuController newItem in e.NewItems)
                {
                    items.Add(newItem);
                }
                SetMenuEvent(items);
            }
        }
        #endregion

        #region Public Properties: (alphabetical order)

        [NotNull]
        public ObservableCollection<ContextMenuController> MenuItems { get => _menuItems;

            private set => _menuItems = value;
        }

        /// <summary>
        /// Leaf menu commands set this to false after executing, and bindings are notified on every
        /// set, even when the value is unchanged.
        /// </summary>
        public bool DropDownVisible
        {
            get => _dropDownVisible;

            set
            {
            	_dropDownVisible = value;
            	OnChange("DropDownVisible");
            }
        }

        public bool IsDropDownIndicatorVisible
        {
            get => _isDropDownIndicatorVisible;

            set
            {
            	_isDropDownIndicatorVisible = value;
            	OnChange("IsDropDownIndicatorVisible");
            }
        }

        #endregion
    }
}
