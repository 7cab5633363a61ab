/*
 * Drives a maximized window over a claim distribution view model. It extends shift-click selection
 * in a Telerik grid, reports each selection change to the view model, and refilters items when the
 * hide-amount box is edited. Selection works in two steps: SelectionChanging gathers the skipped
 * rows into _selections, then SelectionChanged adds them to the grid and passes them on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.UI;
using Core.Data.Res;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using System;
using System.Windows.Threading;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for DistributeClaimView.xaml
    /// </summary>
    public partial class DistributeClaimView
    {
        /// <summary>
        /// Set while SelectionChanged adds rows itself, so the nested change events those adds
        /// raise are ignored instead of being reported a second time.
        /// </summary>
        bool _supressSelectionChangedEvent;
        private readonly List<object> _selections = new List<object>();
        private DispatcherTimer _timer = new DispatcherTimer();

        #region Constructor

        public DistributeClaimView()
        {
            InitializeComponent();
            // This is a 500 ms debounce: each keystroke restarts the timer and the tick stops it,
            // so filtering runs once after typing pauses.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Tick += _timer_Tick;
        }

        #endregion

        #region OnInit / OnClose

        public override void OnInitialize(DistributeClaimViewModel vm)
        {
            MaximizeWindow();
            _busy.BusyContent = RS.PLEASE_WAIT;
            //Hook up Smart button
            vm.OnOpenUsersSmartList = OnOpenUsersSmartList;
        }

        protected override void OnClosedCleanUp()
        {
            if (_viewModel != null)
            {
                _viewModel.CleanUpMemory();
            }

            _timer.Tick -= _timer_Tick;
            _timer = null;
            base.OnClosedCleanUp();
        }
        #endregion

        #region Events

        private void LinkLabelView_LinkClicked(object sender, RoutedEventArgs e)
        {
            // The dialog shares this window's view model, so choices made there act on the same
            // claim data.
            var window = new DivideClaimView();
            window.Initialize(_viewModel);
            window.ShowDialog();
        }

        private void _close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        
        private void OnOpenUsersSmartList(UserResourceViewModel viewModel)
        {
        }

        #endregion

        #region Support grid selection event when shift is hold
        //Until user let go of shift, his selction is tracked.
        private void _itemGrid_OnSelectionChanging(object sender, Telerik.Windows.Controls.SelectionChangingEventArgs e)
        {
            _selections.Clear();
            // Only a shift-click that adds a row extends the range. _selections was cleared just
            // before, so rows from an earlier shift-click never carry over.
            if (Keyboard.Modifiers != ModifierKeys.Shift || !e.AddedItems.Any()) return;
            var newIndex = _itemGrid.Items.IndexOf(e.AddedItems[0]);

            if (!_itemGrid.SelectedItems.Any()) return;
            var smallestSelectedIndex = -1;

            // smallestSelectedIndex ends up as the highest selected index below the new row, which
            // is the nearest anchor above it. With rows 2 and 7 selected and row 5 shift-clicked,
            // it becomes 2, and rows 3 and 4 are queued.
            foreach (var item in _itemGrid.SelectedItems)
            {
                var itemIndex = _itemGrid.Items.IndexOf(item);
                if (itemIndex > smallestSelectedIndex && itemIndex < newIndex)
                {
                    smallestSelectedIndex = itemIndex;
                }
            }
            // No selected row lies above the new one, for example when row 1 is shift-clicked
            // while only row 4 is selected, so nothing is queued.
            if (smallestSelectedIndex == -1) return;
            for (int index = smallestSelectedIndex + 1; index < newIndex; ++index)
            {
                var item = _itemGrid.Items[index];
                if (!_itemGrid.SelectedItems.Contains(item))
                {
                    _selections.Add(item);
                }
            }
        }

        private void _itemGrid_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            if (_supressSelectionChangedEvent)
            {
                return;
            }

            _supressSelectionChangedEvent = true;

            // Iterating a copy keeps the loop stable if _selections changes while rows are added.
            // The copy then becomes the full added list handed to the view model.
            var addedItems = _selections.ToList();
            foreach (var item in addedItems)
            {
                _itemGrid.SelectedItems.Add(item);
            }
            addedItems.AddRange(e.AddedItems);
            _viewModel.SelectedItemsChanged(addedItems, e.RemovedItems);
            _supressSelectionChangedEvent = false;
        }
        #endregion

        #region Events
        private void _hideAmount_KeyUp(object sender, KeyEventArgs e)
        {
            _timer.Stop();
            // Return filters at once, and only when hiding is switched on; any other key restarts
            // the debounce.
            if (e.Key == Key.Return)
            {
                if (_hideUnderCheckbox.IsChecked.Value) _viewModel.FilterItems();
            }
            else _timer.Start();
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            if (_hideUnderCheckbox.IsChecked.Value) _viewModel.FilterItems();
        }
        #endregion
    }
}
