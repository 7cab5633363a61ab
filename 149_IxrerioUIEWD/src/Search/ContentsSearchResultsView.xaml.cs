namespace Ixrerio.UI.EWD.Search
{
    using Core.Data;
    using Core.Data.Res;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WPF;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.EWD.Model.Messages;
    using Ixrerio.MP.EWD.Model.Search;
    using Ixrerio.MP.EWD.ViewModel.Search;
    using Ixrerio.MP.EWD.ViewModel.XactContents;
    using Ixrerio.MP.Proj.Model;
    using Ixrerio.MP.Proj.Presenter;
    using Ixrerio.UI.Proj;

    /// <summary>
    /// Interaction logic for ContentsSearchResultsView.xaml
    /// </summary>
    public partial class ContentsSearchResultsView : ControlBase
    {
        #region Fields

        /// <summary>
        /// Set only by Initialize. Every handler below reads it without a null check, so none may
        /// run before Initialize or after CleanUpControl.
        /// </summary>
        private ContentsSearchResultsViewModel _viewModel;

        /// <summary>
        /// Owns the grid, find control and menu behavior wiring. CleanUpControl also uses it as the
        /// flag for whether the messenger registration still has to be undone.
        /// </summary>
        private SearchResultViewHelper<ContentsSearchResultRow> _viewHelper;

        #endregion Fields

        #region Constructors

        #region ContentsSearchResultsView()

        /// <summary>
        /// The view is unusable until Initialize is called with a view model. The DataTemplate does
        /// this after construction.
        /// </summary>
        public ContentsSearchResultsView()
        {
            InitializeComponent();
        }

        #endregion ContentsSearchResultsView()

        #endregion Constructors

        #region Properties

        #endregion Properties

        #region Methods

        #region Initialize(ContentsSearchResultsViewModel viewModel)
        /// <summary>
        /// Used by the DataTemplate to initialize the view model.
        /// </summary>
        /// <param name="viewModel">The view model value.</param>
        public void Initialize(ContentsSearchResultsViewModel viewModel)
        {
            // Fails fast here, because every callback and handler in this view dereferences the
            // view model.
            if (viewModel == null)
            {
                throw new System.ArgumentNullException("viewModel");
            }

            // Created before the view model is stored and before data loads, so the grid, find
            // control and menu behavior are wired when rows arrive.
            _viewHelper = new SearchResultViewHelper<ContentsSearchResultRow>(this, viewModel, _grid, _findControl, _menuBehavior);

            _viewModel = viewModel;

            // The view model raises these delegates and this view supplies them. CleanUpControl
            // must null the same four so the view model keeps no reference to this view.
            _viewModel.ShowWebBrowser = OnShowWebBrowser;

            _viewModel.ShowMatchingVendorItems = OnShowMatchingVendorItems;

            _viewModel.DisplayItemInformation = OnDisplayItemInformation;

            _viewModel.ModeSet = new Action(OnModeSet);

            this.DataContext = _viewModel;

            // Applies the current mode to the Source and best price columns once now. The view
            // model calls back through ModeSet on later mode changes.
            this.OnModeSet();

            // Loaded after DataContext is set, so the grid bindings see the loaded rows.
            _viewModel.LoadData();

            // Ctrl+F is bound on the grid itself, matching the shortcut text shown on the Find
            // context menu item.
            KeyboardCommandProvider keyboardCommandProvider;

            keyboardCommandProvider = new KeyboardCommandProvider(_grid);

            keyboardCommandProvider.AddKeyCommand(ModifierKeys.Control, Key.F, _viewModel.FindCommand);

            _grid.KeyboardCommandProvider = keyboardCommandProvider;

            // register to handle the ClearSortDescriptorsMessage
            EstimateMessenger.GetMessenger(_viewModel.EDPL.ED).Register<ClearSortDescriptorsMessage>(this, ClearSortDescriptorsMessageHandler);
        }
        #endregion Initialize(ContentsSearchResultsViewModel viewModel)

        #region ScrollToTop()

        /// <summary>
        /// Scrolls to the top of the grid.
        /// </summary>
        public void ScrollToTop()
        {
            // May be called before the named grid element exists, so it is checked first.
            if (_grid != null)
            {
                // Index 0 is the first row. With no rows there is nothing to scroll.
                _grid.ScrollIndexIntoView(0);
            }
        }

        #endregion ScrollToTop()
        #region OnShowWebBrowser(string url)
        /// <summary>
        /// Displays the url in the web browser
        /// </summary>
        /// <param name="url">The url.</param>
        public static void OnShowWebBrowser([NotNull] string url)
        {
            // Passed by ref. It only holds text if ShowWebBrowser reports failure, and then it is
            // shown as a warning with no owner window.
            string errorMsg = string.Empty;

            // Static, so it uses no view state and needs no owner window.
            if (!Core.UI.WebBrowser.ShowWebBrowser(url, true, true, new System.Drawing.Rectangle(), ref errorMsg))
                MessageBoxOld.WarningNoParent(errorMsg);
        }
        #endregion OnShowWebBrowser(string url)
        #region void OnDisplayItemInformation(ItemDefGraphicFormPresenter presenter)
        /// <summary>
        /// Displays the item found in the search with the number of items found in the search
        /// </summary>
        /// <param name="presenter">ItemDefGraphicFormPresenter</param>
        public void OnDisplayItemInformation(ItemDefGraphicFormPresenter presenter)
        {
            // Modal and owned by this control's window. The caller is blocked until the dialog
            // closes.
            ItemDefGraphicFormView graphicForm;

            graphicForm = new ItemDefGraphicFormView();
            graphicForm.Initialize(presenter);
            graphicForm.SetOwner(this);

            graphicForm.ShowDialog();
        }
        #endregion OnDisplayItemInformation(ItemDefGraphicFormPresenter presenter)
        #region void OnShowMatchingVendorItems(VendorItemSelectionViewModel presenter)
        /// <summary>
        /// Displays the models and matching vendor item information in a modal window
        /// </summary>
        /// <param name="presenter">VendorItemSelectionViewModel</param>
        public void OnShowMatchingVendorItems(VendorItemSelectionViewModel presenter)
        {
            // Modal and owned by this control's window, like the item information dialog.
            var window = new VendorItemSelectionView();

            window.Initialize(presenter);
            window.SetOwner(this);

            window.ShowDialog();
        }
        #endregion OnShowMatchingVendorItems(VendorItemSelectionViewModel presenter)

        #region OnModeSet()
        /// <summary>
        /// Callback from view model
        /// </summary>
        public void OnModeSet()
        {
            // Runs from Initialize, from the view model callback and after a layout reset. Any of
            // these can happen before the grid columns exist, and a missing column is skipped
            // rather than treated as an error.
            if (_grid != null)
            {
                Telerik.Windows.Controls.GridViewColumn column;

                // Looked up by UniqueName. Renaming the column in XAML silently stops the mode
                // from hiding or showing it.
                column = _grid.Columns["Source"];

                if (column != null)
                {
                    column.IsVisible = _viewModel.IsSourceColumnVisible;
                }

                column = _grid.Columns["IsBestPriceFormatted"];

                if (column != null)
                {
                    column.IsVisible = _viewModel.IsBestPriceColumnVisible;
                }
            }
        }
        #endregion OnModeSet()

        #region GenerateBinding(RefineSearchViewModel source, string path)

        /// <summary>
        /// Builds a one-way binding to a refine-search view model property. Nothing in this view
        /// calls it.
        /// </summary>
        public Binding GenerateBinding(RefineSearchViewModel source, string path)
        {
            return new Binding
            {
                Path = new System.Windows.PropertyPath(path),
                Mode = BindingMode.OneWay,
                Source = source
            };
        }

        #endregion GenerateBinding(RefineSearchViewModel source, string path)

        #region CleanUpControl()

        /// <summary>
        /// Called when the control should clean up for garbage collection.
        /// </summary>
        public override void CleanUpControl()
        {
            // Unregisters only if Initialize ran, because it relies on the same messenger that
            // Initialize registered with.
            if (_viewHelper != null)
            {
                EstimateMessenger.GetMessenger(_viewModel.EDPL.ED).Unregister<ClearSortDescriptorsMessage>(this, ClearSortDescriptorsMessageHandler);

                _viewHelper.CleanUp();
                _viewHelper = null;
            }

            // Assumes Initialize ran. A control cleaned up without one would throw on these lines.
            _viewModel.ModeSet = null;
            _viewModel.ShowWebBrowser = null;
            _viewModel.ShowMatchingVendorItems = null;
            _viewModel.DisplayItemInformation = null;

            _viewModel = null;

            // Base cleanup runs last, after the view model references are released.
            base.CleanUpControl();
        }

        #endregion CleanUpControl()

        #region events...

        #region SelectionChanged(object sender, SelectionChangeEventArgs args)

        // fires when selection has changed in the grid
        private void SelectionChanged([NotNull] object sender, [NotNull] SelectionChangeEventArgs args)
        {
            // Copies the grid's added and removed rows into the view model's SelectedRows. The
            // context menu logic reads that list.
            _viewHelper.UpdateSelectedRows(args);
        }

        #endregion SelectionChanged(object sender, SelectionChangeEventArgs args)

        #region _grid_RowLoaded(object sender, RowLoadedEventArgs e)

        private void _grid_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            // Every loaded row gets a tooltip showing its full-size image, using the RowToolTip
            // template.
            var row = e.Row as GridViewRow;

            if (row != null)
            {
                // look up the tool tip for this row to be used when one of the cells
                // cannot be displayed due to lack of space.
                var toolTip = new ToolTip
                {
                    Content = row.DataContext,
                    ContentTemplate = (DataTemplate)this.Resources["RowToolTip"]
                };

                // Containers are reused when rows are virtualized, so the tooltip is reset here
                // each time a row loads.
                ToolTipService.SetToolTip(row, toolTip);
            }
        }

        #endregion _grid_RowLoaded(object sender, RowLoadedEventArgs e)

        #region _menuBehavior_AfterResetLayout(object sender, EventArgs e)

        /// <summary>
        /// A layout reset restores the columns' default visibility. Reapplying the mode hides the
        /// columns again as needed.
        /// </summary>
        private void _menuBehavior_AfterResetLayout(object sender, EventArgs e)
        {
            // Hide/Show the columns after a reset layout is performed
            OnModeSet();
        }

        #endregion _menuBehavior_AfterResetLayout(object sender, EventArgs e)

        #region Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)

        /// <summary>
        /// Used by both the thumbnail cell and the row tooltip image. Either failure switches both
        /// URLs on the row to the packaged placeholder.
        /// </summary>
        private void Image_ImageFailed(object sender, [NotNull] ExceptionRoutedEventArgs e)
        {
            var image = sender as Image;

            if (image != null)
            {
                // Get the search result associated
                // with the current cell
                var searchResultRow = image.GetBindingExpression(Image.SourceProperty).DataItem as ContentsSearchResultRow;

                // Display the default 'no image available picture'
                if (searchResultRow != null)
                {
                    // The placeholder is a pack URI inside this assembly. If it also failed to
                    // load, this handler would run again and set the same value.
                    searchResultRow.ImageUrl = "/Ixrerio.UI.EWD;component/Resources/NoImageAvailable.png";
                    searchResultRow.ImageThumbnailUrl = "/Ixrerio.UI.EWD;component/Resources/NoImageAvailable.png";
                }
            }
        }

        #endregion Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)

        #region GridViewMenuBehavior_MenuItemsCreated(object sender, GridViewMenuEventArgs e)

        /// <summary>
        /// Rebuilt every time the row context menu opens, so enabling follows the current
        /// selection. Header menus are left unchanged.
        /// </summary>
        private void GridViewMenuBehavior_MenuItemsCreated([NotNull] object sender, [NotNull] GridViewMenuEventArgs gvMenuEventArgs)
        {
            if (gvMenuEventArgs.HeaderMenu == false)
            {
                // The behavior passes its own collection. The fallback only covers a null list,
                // and the result is assigned back at the end.
                var menuItems = gvMenuEventArgs.MenuItems ?? new List<RadMenuItem>();    // not null - rgv invokes the method directly with this collection
                // The selection is read from the view model, not from the grid, so it depends on
                // SelectionChanged having already updated SelectedRows.
                var selectedMILRows = _viewModel.SelectedRows.Cast<SmartListRow>().ToList();

                #region configure menu params
                // enable the add to estimate/replace w/selection menu options
                // when there are one or more rows selected in the grid
                // We have to build the enumerable list of MIL arrays that are selected
                // from the grid. This will not always equal the number of rows selected.
                bool isMILItem;
                // With no rows selected, both flags stay true, so the MIL and price-list options
                // still appear.
                bool isPriceListItem;

                SetMenuEnablingParams(out isMILItem, out isPriceListItem);

                // Replace, verify price, item information and show matching all need exactly one
                // row. Zero rows disables them the same as two or more.
                var singleItemSelected = selectedMILRows.Count == 1; // Replace w/selection option cannot be performed because two items were selected
                #endregion configure menu params

                // add to menu list (always first option)
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.FIND, _viewModel.FindCommand, shortcut: "Ctrl+F"));

                // add the existing search option menus
                if (_viewModel.ShowFullContextMenu)
                {
                    // add a menu separator between custom options and the original options
                    menuItems.Add(new RadMenuItem { IsSeparator = true });

                    // add the add option to the menu
                    var addMenuItem = GridViewMenuBehavior.CreateMenuItem(Ixrerio.Data.Res.RS.ADD_TO_ESTIMATE, _viewModel.AddItemCommand, enabled: IsAddEnabled(selectedMILRows));

                    // add the replace option to the menu
                    var replaceMenuItem = GridViewMenuBehavior.CreateMenuItem(Ixrerio.Data.Res.RS.REPLACE_SELECTED_ITEM_IN_ESTIMATE, _viewModel.ReplaceItemCommand, enabled: IsReplaceEnabled(singleItemSelected, selectedMILRows));

                    // perform the requested order of the menu options
                    if (_viewModel.AddIsDefault)
                    {
                        // The first item is the one the view model treats as the default action.
                        // AddIsDefault decides whether Add or Replace comes first.
                        menuItems.Add(addMenuItem);
                        menuItems.Add(replaceMenuItem);
                    }
                    else
                    {
                        menuItems.Add(replaceMenuItem);
                        menuItems.Add(addMenuItem);
                    }

                    // add the verify price option to the menu
                    menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Ixrerio.Data.Res.RS.VERIFY_PRICE, _viewModel.VerifyPriceCommand, enabled: IsVerifyPriceEnabled(singleItemSelected, selectedMILRows)));

                    // add the show all matching vendor items option to the menu
                    if (singleItemSelected && isMILItem)
                    {
                        // Only added when the single selected row is a MIL item, not merely
                        // disabled.
                        menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Ixrerio.Data.Res.RS.SHOW_ALL_MATCHING_VENDOR_ITEMS, _viewModel.ShowMatchingCommand, enabled: IsShowAllMatchingEnabled(selectedMILRows)));
                    }

                    // add the compare features  option to the menu
                    if (isMILItem)
                    {
                        menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Ixrerio.Data.Res.RS.VIEW_FEATURES_FOR_SELECTED_ITEM, _viewModel.CompareFeaturesCommand, enabled: IsCompareFeaturesEnabled(selectedMILRows)));
                    }

                    // add the item information option to the menu
                    if (isPriceListItem)
                    {
                        menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Ixrerio.Data.Res.RS.ITEM_INFORMATION, _viewModel.ItemInfoCommand, enabled: singleItemSelected));
                    }
                }

                // add other options to the menu
                if (isMILItem)
                {
                    // The other options and send-to submenus are offered only when every selected
                    // row is a MIL item, or when nothing is selected.
                    menuItems.Add(new RadMenuItem { IsSeparator = true });

                    var otherOptionsMenuItem = GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.OTHER_OPTIONS_MENU);
                    otherOptionsMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.SELECT_ALL_MENU, _viewModel.SelectAllCommand, shortcut: "Ctrl+A"));
                    otherOptionsMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.COUNT_MENU, _viewModel.ItemCountCommand));
                    otherOptionsMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.RESET_COLUMNS_GENERIC, _viewModel.ResetCommand));
                    menuItems.Add(otherOptionsMenuItem);

                    var sendToMenuItem = GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.SEND_TO_MENU);
                    sendToMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.PRINT_SL_MENU, _viewModel.SendToPrinterCommand));
                    sendToMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.PRINT_PREVIEW_MENU, _viewModel.SendToPreviewCommand));
                    sendToMenuItem.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.EXCEL_MENU, _viewModel.SendToExcelCommand));
                    menuItems.Add(sendToMenuItem);
                }

                // Now set the new menu items.
                gvMenuEventArgs.MenuItems = menuItems;
            }
        }

        #endregion GridViewMenuBehavior_MenuItemsCreated(object sender, GridViewMenuEventArgs e)
        #region SetMenuEnablingParams(out bool isMILItem, out bool isPriceListItem)
        /// <summary>
        /// Sets some logic values for the grid context menu
        /// </summary>
        /// <param name="isMILItem">bool</param>
        /// <param name="isPriceListItem">bool</param>
        private void SetMenuEnablingParams(out bool isMILItem, out bool isPriceListItem)
        {
            // Flags start true and are ANDed across the selection. For example, rows that are MIL,
            // MIL, then not MIL give false. An empty selection leaves both flags true.
            isMILItem = true;

            isPriceListItem = true;

            BatchObservableCollection<ContentsSearchResultRow> selectedRows = _viewModel.SelectedRows;

            // Validate that all selected rows have MILItemInfo associated
            // with them. If only a single item was selected and all are
            // not selected, then mark that false here.
            foreach (ContentsSearchResultRow contentsSearchResultRow in selectedRows)
            {
                // Once a flag is false, later rows no longer change it. A row with no
                // SearchResultItem counts as neither kind.
                if (isMILItem)
                    isMILItem = contentsSearchResultRow.SearchResultItem != null ? contentsSearchResultRow.SearchResultItem.IsMILItemInfo : false;

                if (isPriceListItem)
                    isPriceListItem = contentsSearchResultRow.SearchResultItem != null ? contentsSearchResultRow.SearchResultItem.IsPLItem : false;
            }
        }
        #endregion SetMenuEnablingParams(out bool isMILItem, out bool isPriceListItem)

        #region IsAddEnabled(List<SmartListRow> rows)
        /// <summary>
        /// Determines if the add to estimate option should be enabled on the context menu
        /// </summary>
        /// <param name="rows">List<SmartListRow></param>
        /// <returns>bool</returns>
        private bool IsAddEnabled(List<SmartListRow> rows)
        {
            // With no view model predicate, Add is enabled for any selection, including an empty
            // one.
            Func<List<SmartListRow>, bool> addMenuOptionEnabled = _viewModel.ShouldAddMenuOptionBeEnabled;

            return addMenuOptionEnabled == null || addMenuOptionEnabled.RunFunc(rows);
        }

        #endregion IsAddEnabled(List<SmartListRow> rows)

        #region IsReplaceEnabled(bool singleItemSelected, List<SmartListRow> rows)
        /// <summary>
        /// Determines if the replace item option should be enabled on the context menu
        /// </summary>
        /// <param name="singleItemSelected">bool</param>
        /// <param name="rows">List<SmartListRow></param>
        /// <returns>bool</returns>
        private bool IsReplaceEnabled(bool singleItemSelected, List<SmartListRow> rows)
        {
            Func<List<SmartListRow>, bool> replaceMenuOptionEnabled = _viewModel.ShouldReplaceMenuOptionBeEnabled;

            // Single selection is always required. The predicate can only narrow it further.
            return replaceMenuOptionEnabled != null ? singleItemSelected && replaceMenuOptionEnabled.RunFunc(rows) : singleItemSelected;
        }
        #endregion IsReplaceEnabled(bool singleItemSelected, List<SmartListRow> rows)
        #region IsVerifyPriceEnabled(bool singleItemSelected, List<SmartListRow> rows)
        /// <summary>
        /// Determines if the verify price item option should be enabled on the context menu
        /// </summary>
        /// <param name="singleItemSelected">bool</param>
        /// <param name="rows">List<SmartListRow></param>
        /// <returns>bool</returns>
        private bool IsVerifyPriceEnabled(bool singleItemSelected, List<SmartListRow> rows)
        {
            Func<List<SmartListRow>, bool> verifyPriceMenuOptionEnabled = _viewModel.ShouldVerifyPriceMenuOptionBeEnabled;

            // Treats null rows like a missing predicate and falls back to the single-selection
            // rule.
            return verifyPriceMenuOptionEnabled != null && rows != null ? singleItemSelected && verifyPriceMenuOptionEnabled.RunFunc(rows) : singleItemSelected;
        }
        #endregion IsVerifyPriceEnabled(bool singleItemSelected, List<SmartListRow> rows)
        #region IsCompareFeaturesEnabled(List<SmartListRow> rows)
        /// <summary>
        /// Determines if the compare features option should be enabled on the context menu
        /// </summary>
        /// <param name="rows">List<SmartListRow></param>
        /// <returns>bool</returns>
        private bool IsCompareFeaturesEnabled(List<SmartListRow> rows)
        {
            Func<List<SmartListRow>, bool> compareFeaturesMenuOptionEnabled = _viewModel.ShouldCompareFeaturesMenuOptionBeEnabled;

            // A missing predicate or missing rows means enabled.
            return compareFeaturesMenuOptionEnabled == null || rows == null || compareFeaturesMenuOptionEnabled.RunFunc(rows);
        }
        #endregion IsCompareFeaturesEnabled(List<SmartListRow> rows)
        #region IsShowAllMatchingEnabled(List<SmartListRow> rows)
        /// <summary>
        /// Determines if the show all matching vendor items option should be enabled on the context menu
        /// </summary>
        /// <param name="rows">List<SmartListRow></param>
        /// <returns>bool</returns>
        private bool IsShowAllMatchingEnabled(List<SmartListRow> rows)
        {
            Func<List<SmartListRow>, bool> showAllMatchingMenuOptionEnabled = _viewModel.ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled;

            // Reached only when exactly one MIL row is selected, so the predicate sees a one-item
            // list.
            return showAllMatchingMenuOptionEnabled == null || rows == null || showAllMatchingMenuOptionEnabled.RunFunc(rows);
        }
        #endregion IsShowAllMatchingEnabled(List<SmartListRow> rows)
        #region ClearSortDescriptorsMessageHandler(ClearSortDescriptorsMessage msg)
        /// <summary>
        /// Performs required steps to clear the sort descriptors
        /// of the grid
        /// </summary>
        /// <param name="msg">msg not null</param>
        private void ClearSortDescriptorsMessageHandler(ClearSortDescriptorsMessage msg)
        {
            // Sent through the estimate messenger, so the current sort order is dropped from
            // outside this view.
            _grid.SortDescriptors.Clear();
        }


        #endregion ClearSortDescriptorsMessageHandler(ClearSortDescriptorsMessage msg)

        #endregion events...

        #endregion Methods
    }
}
