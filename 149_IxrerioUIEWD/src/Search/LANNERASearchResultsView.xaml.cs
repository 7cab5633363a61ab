/*
 * WPF grid view for LANNERA search results. Initialize builds a SearchResultViewHelper over the
 * grid, find control and menu behavior, sets the view model as DataContext, refreshes the data and
 * scrolls to the first row. Grid selection changes then pass through the helper, and the row
 * context menu is built from the view model's commands. CleanUpControl drops the helper and view
 * model, so Initialize must run before, and cleanup after, any grid event that uses them.
 */
namespace Ixrerio.UI.EWD.Search
{
    using System;
    using Core.Data.Res;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WPF;
    using System.Collections.Generic;
    using System.Windows;
    using Telerik.Windows.Controls;
    using Ixrerio.MP.EWD.Model.Search;
    using Ixrerio.MP.EWD.ViewModel.Search;

    /// <summary>
    /// Interaction logic for LANNERASearchResultsView.xaml
    /// </summary>
    public partial class LANNERASearchResultsView : ControlBase
    {
        #region Fields

        /// <summary>
        /// Set by Initialize and cleared by CleanUpControl; the context-menu handler reads its
        /// commands, so it must be set while menus can open.
        /// </summary>
        private LANNERASearchResultsViewModel _viewModel;

        /// <summary>
        /// Owned by this view; created in Initialize and released through CleanUp in
        /// CleanUpControl.
        /// </summary>
        private SearchResultViewHelper<LANNERASearchResultRow> _searchViewHelper;

        #endregion Fields

        #region Constructors

        #region LANNERASearchResultsView()

        public LANNERASearchResultsView()
        {
            InitializeComponent();
        }

        #endregion LANNERASearchResultsView()

        #endregion Constructors

        #region Properties

        #endregion Properties

        #region Methods

        #region Initialize(LANNERASearchResultsViewModel viewModel)
        /// <summary>
        /// The Lannera Search Results View View/ViewName.
        /// </summary>
        /// <param name="viewModel">The context.</param>
        public void Initialize(LANNERASearchResultsViewModel viewModel)
        {
            // Checked before any field is assigned, so a null argument leaves the control exactly
            // as it was.
            if (viewModel == null)
            {
                throw new System.ArgumentNullException("viewModel");
            }

            // The helper gets the argument directly, so it is built before _viewModel is assigned.
            _searchViewHelper = new SearchResultViewHelper<LANNERASearchResultRow>(this, viewModel, _grid, _findControl, _menuBehavior);

            _viewModel = viewModel;

            // DataContext is set before RefreshData, so the grid's bindings already point at this
            // view model when the data is reloaded.
            DataContext = _viewModel;

            _viewModel.RefreshData();

            // Runs after the refresh so the grid opens on its first row; ScrollToTop does nothing
            // while _grid is null.
            ScrollToTop();
        }

        #endregion Initialize(LANNERASearchResultsViewModel viewModel)

        #region ScrollToTop()

        /// <summary>
        /// Scrolls to the top of the grid.
        /// </summary>
        public void ScrollToTop()
        {
            if (_grid != null)
            {
                _grid.ScrollIndexIntoView(0);
            }
        }

        #endregion ScrollToTop()
        #region CleanUpControl()

        /// <summary>
        /// Called when the control should clean up for garbage collection.
        /// </summary>
        public override void CleanUpControl()
        {
            // The null check lets CleanUpControl run again without calling CleanUp a second time
            // on the helper.
            if (_searchViewHelper != null)
            {
                _searchViewHelper.CleanUp();
                _searchViewHelper = null;
            }

            _viewModel = null;

            base.CleanUpControl();
        }
        #endregion CleanUpControl()

        #region events ...

        #region SelectionChanged(object sender, SelectionChangeEventArgs args)

        // fires when selection has changed in the grid
        private void SelectionChanged([NotNull] object sender, [NotNull] SelectionChangeEventArgs args)
        {
            // Selection bookkeeping goes to the helper created in Initialize, so this handler
            // depends on Initialize having run.
            _searchViewHelper.UpdateSelectedRows(args);
        }

        #endregion SelectionChanged(object sender, SelectionChangeEventArgs args)

        #region GridViewMenuBehavior_MenuItemsCreated(object sender, GridViewMenuEventArgs e)

        private void GridViewMenuBehavior_MenuItemsCreated([NotNull] object sender, [NotNull] GridViewMenuEventArgs gvMenuEventArgs)
        {
            // Header menus are left as they are; only row menus get the search options.
            if (gvMenuEventArgs.HeaderMenu == false)
            {
                // add to menu list (always first option)
                var menuItems = gvMenuEventArgs.MenuItems ?? new List<RadMenuItem>();    // not null - rgv invokes the method directly with this collection

                // Find is added before everything else, so it sits at the top whether or not
                // MenuItems already held entries.
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.FIND, _viewModel.FindCommand, shortcut: "Ctrl+F"));

                menuItems.Add(new RadMenuItem() { IsSeparator = true });

                // add other options to the menu
                var otherOptionsMenuItem = GridViewMenuBehavior.CreateMenuItem(RS.OTHER_OPTIONS_MENU);
                // Select all, count and column reset are grouped under one submenu, each bound to
                // its view-model command.
                otherOptionsMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(RS.SELECT_ALL_MENU, _viewModel.SelectAllCommand, shortcut: "Ctrl+A"));
                otherOptionsMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(RS.COUNT_MENU, _viewModel.ItemCountCommand));
                otherOptionsMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(RS.RESET_COLUMNS_GENERIC, _viewModel.ResetCommand));
                menuItems.Add(otherOptionsMenuItem);

                // Printer, print preview and Excel output are grouped under a second submenu,
                // added last.
                var sendToMenuItem = GridViewMenuBehavior.CreateMenuItem(RS.SEND_TO_MENU);
                sendToMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(RS.PRINT_SL_MENU, _viewModel.SendToPrinterCommand));
                sendToMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(RS.PRINT_PREVIEW_MENU, _viewModel.SendToPreviewCommand));
                sendToMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(RS.EXCEL_MENU, _viewModel.SendToExcelCommand));
                menuItems.Add(sendToMenuItem);

                // Now set the new menu items.
                gvMenuEventArgs.MenuItems = menuItems;
            }
        }

        #endregion GridViewMenuBehavior_MenuItemsCreated(object sender, GridViewMenuEventArgs e)

        #endregion events ...

        #endregion Methods
    }
}
