/*
 * Code-behind for the line-items grid, which turns row clicks, row activation and the row context
 * menu into presenter calls and switches between three display modes. A plain click on a row
 * highlights that one item in the sketch and returns focus to the workspace, while activation
 * sends the whole current selection. The context menu is enabled only for items found in the price
 * list, and its item opens a modal line pad dialog for that row. Initialize must come before these
 * events, since several handlers use the presenter without checking it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Core.UI;
using Core.Sys.Windows;
using Sketch.Interface;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Binding = System.Windows.Data.Binding;

namespace Ixrerio.UI.EWD
{
    public partial class ValbenixItemsView : ControlBase, IViewControl<SketchValbenixItemsPresenter, SketchValbenixItemsModel>
    {
        private SketchValbenixItemsPresenter _presenter;

        #region Constructors

        public ValbenixItemsView()
            : base()
        {
            InitializeComponent();
        }

        //---------------------------------------------------------------
        public void Initialize(SketchValbenixItemsPresenter presenter)
        {
            _presenter = presenter;

            DataContext = _presenter;
        }

        //---------------------------------------------------------------
        public override void CleanUpControl()
        {
            base.CleanUpControl();
        }
        #endregion

        #region LineItemsView events
        private void LineItemsView_OnRowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.Row as GridViewRow;
            // The handler is attached to each row as it loads, with handledEventsToo set so the
            // click still arrives after the grid has handled it.
            row?.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(GridViewRow_MouseLeftButtonUp),
                true);
        }

        private void GridViewRow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var row = sender as GridViewRow;
            object item = row?.Item;
            if (item == null)
            {
                return;
            }

            var items = new List<object> { item };
            _presenter.NotifySketchOfHighlightChange(items);
            _presenter.SetFocusToWorkspace();
        }

        private void LineItemsView_OnRowActivated(object sender, RowEventArgs e)
        {
            var grid = sender as RadGridView;
            if (grid == null)
            {
                return;
            }

            // The selection is copied into a new list, so the presenter gets a snapshot that later
            // selection changes do not alter.
            List<object> selectedItems =
                new List<object>(new ObservableCollection<object>(grid.SelectedItems));
            try
            {
                _presenter.NotifySketchOfSelectionChange(selectedItems);
            }
            catch (Exception ex)
            {
                MessageBoxNew.Show(MessageType.Error, ex.Message);
            }
        }
        #endregion LineItemsView events

        #region Context Menu

        private void GridContextMenu_OnOpening(object sender, RadRoutedEventArgs e)
        {
            var rcm = sender as RadContextMenu;
            var row = rcm?.GetClickedElement<GridViewRow>();
            var valbenixItem = (IValbenixItemsLineItem) row?.Item;
            if (valbenixItem != null)
            {
                // Each menu entry is cast to RadMenuItem and enabled from the price-list flag.
                // When no row was clicked, the entries keep their previous state.
                foreach (var item in rcm.Items)
                {
                    var elem = (RadMenuItem) item;
                    elem.IsEnabled = valbenixItem.ItemWasFoundInPriceList;
                }
            }
        }

        private void GridContextMenuItem_OnClick(object sender, RadRoutedEventArgs e)
        {
            var mi = sender as RadMenuItem;
            var rcm = mi?.Menu as RadContextMenu;
            var row = rcm?.GetClickedElement<GridViewRow>();
            var valbenixItem = (IValbenixItemsLineItem) row?.Item;
            // Items not found in the price list open nothing, matching the disabled menu.
            if (valbenixItem == null || !valbenixItem.ItemWasFoundInPriceList)
            {
                return;
            }

            var wnd = new LinPadDlgView();
            var linPad = _presenter.GetLinePadDlgPresenter(valbenixItem);
            wnd.Initialize(linPad);
            wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            wnd.SetOwnerControl(this);
            // ShowDialog keeps this handler waiting until the modal line pad dialog is closed.
            wnd.ShowDialog();
        }

        #endregion

        private void DisplayModeAllItems_OnSelected(object sender, RoutedEventArgs e)
        {
            // Clearing the group descriptors first removes the grouping that the grouped mode
            // adds.
            lineItemsView.GroupDescriptors.Clear();
            _presenter?.DisplayModeAllItemsSelected();
        }

        private void DisplayModeAllItemsGrouped_OnSelected(object sender, RoutedEventArgs e)
        {
            _presenter?.DisplayModeAllItemsGroupedSelected();


            // Grouping is added after the presenter call and uses each item's GroupName property.
            GroupDescriptor groupDescriptor = new GroupDescriptor();
            groupDescriptor.Member = "GroupName";
            lineItemsView.GroupDescriptors.Add(groupDescriptor);
        }

        private void DisplayModeItemsFromSel_OnSelected(object sender, RoutedEventArgs e)
        {
            lineItemsView.GroupDescriptors.Clear();
            _presenter?.DisplayModeItemsFromSelectionSelected();
        }
    }
}
