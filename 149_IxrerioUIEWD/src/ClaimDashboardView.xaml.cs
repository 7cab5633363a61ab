/*
 * Code-behind for a dashboard window over a DistributeClaimViewModel. Two list boxes push chosen
 * entries into the view model's chart grid, and item-grid selection and the clear link are passed
 * on to the same view model. OnInitialize empties the grid and maximizes the window. Closing
 * releases the view model's memory before the base cleanup.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD
{
    public class ClaimDashboardWrapper : WindowBaseVM<ViewModelBaseEventArgs, DistributeClaimViewModel> {}

    public partial class ClaimDashboardView 
    {
        public ClaimDashboardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The clear-link handler is reused with null arguments because it reads neither of them,
        /// so the window starts with an empty grid and a hidden caption and link.
        /// </summary>
        public override void OnInitialize(DistributeClaimViewModel vm)
        {
            _clearGrid_LinkClicked(null, null);
            MaximizeWindow();
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            _menuReclaim.Header = RS.EWD2_RECLAIM_ITEMS;
            base.OnInitialized(e);
        }

        protected override void OnClosedCleanUp()
        {
            if(_viewModel != null)
                _viewModel.CleanUpMemory();

            base.OnClosedCleanUp();
        }
        private void _ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Ownership_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetGridItems(sender, e, true);
        }

        private void PricedBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetGridItems(sender, e, false);
        }

        /// <summary>
        /// Sends newly chosen entries to the view model, with ownership choosing the grouping, then
        /// resets the list box so the same entry can be picked again. The reset raises
        /// SelectionChanged again, but that pass has no AddedItems and SelectedIndex is already -1,
        /// so it does nothing.
        /// </summary>
        private void SetGridItems(object sender, SelectionChangedEventArgs e, bool ownership)
        {
            if (e.AddedItems.Count > 0)
            {
                _viewModel.SetChartGrid(e.AddedItems, ownership);
            }

            var listBox = sender as ListBox;
            if (listBox != null && listBox.SelectedIndex != -1)
            {
                listBox.SelectedIndex = -1;
                SetTextVisibility();
            }
        }

        /// <summary>
        /// With 0 grid items both the caption and the link collapse, and with any items both show.
        /// </summary>
        private void SetTextVisibility()
        {
            var isVisible = _itemGrid.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            _pricedByTxt.Visibility = isVisible;
            _clearGridLnk.Visibility = isVisible;
        }

        private void _itemGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            _viewModel.SelectedItemsChanged(e.AddedItems, e.RemovedItems);
        }

        private void _clearGrid_LinkClicked(object sender, RoutedEventArgs e)
        {
            _viewModel.ClearItems();
            SetTextVisibility();
        }

        /// <summary>
        /// A right-click on an unselected row replaces the whole selection with that row, so the
        /// menu acts on it. A click on an already selected row keeps a multi-row selection.
        /// </summary>
        private void _contextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var menu = sender as RadContextMenu;
            if (menu != null)
            {
                var cell = menu.GetClickedElement<GridViewCell>();
                if (cell != null)
                {
                    var row = cell.ParentRow;
                    if (!row.IsSelected)
                    {
                        _itemGrid.SelectedItems.Clear();
                        row.IsSelected = true;
                    }
                }
            }
        }
    }
}
