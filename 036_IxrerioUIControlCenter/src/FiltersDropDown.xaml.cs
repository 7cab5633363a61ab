/*
 * Keyboard navigation and presenter wiring for a filter drop-down that shows three item lists
 * (pre-built filters, custom filters, actions) plus a new-filter button. A single focus counter,
 * _focusedFilterIndex, walks all lists as one sequence. FiltersKeyDown changes it on Up/Down, and
 * ConvertFocusIndexToIndex turns it back into a list and a position in that list.
 * GetSelectionHandler then searches that item's visual tree for the panel tagged
 * "HandlesSelection" so it can take focus. OnFiltersOpened resets the counter to the first item.
 * Snackbar events are subscribed on the current DataContext presenter and unsubscribed when it
 * changes or the control is cleaned up.
 */
using Core.MP;
using Core.Sys.Windows;
using Core.UI;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.ControlCenter
{
    public partial class FiltersDropDown : ControlBase
    {
        public FiltersDropDown()
        {
            InitializeComponent();
            // Moves the snackbar subscriptions whenever the DataContext changes. CleanUpControl
            // removes this handler again.
            DataContextChanged += NewPresenter;
        }

        private void NewPresenter(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaches from the previous presenter first, so a replaced presenter no longer drives
            // this control's snackbars.
            CleanUpPresenter(e.OldValue as FiltersDropdownPresenter);

            var newPresenter = e.NewValue as FiltersDropdownPresenter;
            if (newPresenter != null)
            {
                newPresenter.ShowSnackbarEvent += ShowSnackbar;
                newPresenter.ShowSnackbarWithActionEvent += ShowSnackbarWithAction;
            }
        }

        /// <summary>
        /// Returns one placement at the given offset, with the horizontal axis as primary. The
        /// popup and target sizes are ignored.
        /// </summary>
        static CustomPopupPlacement[] GetFiltersPopupPlacement(Size popupSize, Size targetSize, Point offset)
        {
            return new CustomPopupPlacement[]
            {
                new CustomPopupPlacement(offset, PopupPrimaryAxis.Horizontal)
            };
        }

        /// <summary>
        /// Null when the DataContext is not a FiltersDropdownPresenter.
        /// </summary>
        FiltersDropdownPresenter Presenter => DataContext as FiltersDropdownPresenter;

        #region Dependency Porperties
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Registered with null metadata, so the default is false.
        /// </summary>
        static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(FiltersDropDown), null);
        #endregion

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            CleanUpPresenter(DataContext as FiltersDropdownPresenter);
            // Ends the DataContextChanged subscription so later DataContext changes no longer
            // subscribe to a presenter.
            DataContextChanged -= NewPresenter;
        }

        private void CleanUpPresenter(FiltersDropdownPresenter presenter)
        {
            if (presenter != null)
            {
                presenter.ShowSnackbarEvent -= ShowSnackbar;
                presenter.ShowSnackbarWithActionEvent -= ShowSnackbarWithAction;
            }
        }

        public static CustomPopupPlacementCallback FiltersPopupPlacementMethod => new CustomPopupPlacementCallback(GetFiltersPopupPlacement);

        const int firstItemIndex = 0;
        /// <summary>
        /// Position in the combined sequence: pre-built items, then custom items, then action
        /// items, then the new-filter button as the last slot. A value of -1 means nothing is
        /// focused yet.
        /// </summary>
        int _focusedFilterIndex = -1;

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void FiltersKeyDown(object sender, KeyEventArgs e)
        {
            bool set = false;

            var filterListLength = _preBuiltFilterList.Items.Count;
            var customFilterListLength = _customFilterList.Items.Count;
            var actionListLength = _actionList.Items.Count;
            // The +1 is the new-filter button slot. Example: 3 pre-built, 2 custom and 1 action
            // gives 7 slots (0..6), and slot 6 is the button.
            var totalItems = filterListLength + customFilterListLength + actionListLength + 1;

            if (e.Key == Key.Up)
            {
                _focusedFilterIndex--;

                // Wraps from the top to the last slot. From 0 (or the initial -1) Up goes to
                // totalItems - 1, which is the new-filter button.
                if (_focusedFilterIndex < 0)
                {
                    _focusedFilterIndex = totalItems - 1;
                }

                set = true;
            }
            else if (e.Key == Key.Down)
            {
                _focusedFilterIndex++;

                // Wraps past the end. With 7 slots, Down from 6 gives 7 % 7 = 0. From the initial
                // -1 it gives 0.
                _focusedFilterIndex %= totalItems;
                set = true;
            }
            else if (e.Key == Key.Space || e.Key == Key.Return)
            {
                // Activates the focused entry. A filter chip is passed to the presenter, and a
                // null control means the new-filter button slot.
                ConvertFocusIndexToIndex(out ItemsControl control, out int index);
                if (control != null)
                {
                    var depObj = GetSelectionHandler(control, index);

                    if (depObj != null)
                    {
                        if (depObj.DataContext is FilterChipItem item)
                        {
                            Presenter.SelectFilterChip(item);
                        }
                    }
                }
                else
                {
                    Presenter.NewFilterClickHandler();
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape closes the drop-down through the presenter, not by setting this control's
                // IsOpen.
                Presenter.IsOpen = false;
            }

            if (set)
            {
                // Only Up/Down mark the key as handled. Space, Return and Escape are acted on but
                // still routed on.
                e.Handled = true;

                ConvertFocusIndexToIndex(out ItemsControl control, out int index);
                if (control != null)
                {
                    SetFocusToSelectionItem(control, index);
                }
                else
                {
                    _newFilterButton.Focus();
                }
            }
        }

        /// <summary>
        /// Maps the combined index to a list and a local index, subtracting the lengths of earlier
        /// lists. Example with 3/2/1 items: 4 gives custom list, index 1; 5 gives action list,
        /// index 0; 6 gives 6 - 5 = 1, which is not below 1, so control is null and the caller
        /// treats it as the new-filter button.
        /// </summary>
        void ConvertFocusIndexToIndex(out ItemsControl control, out int index)
        {
            var filterListLength = _preBuiltFilterList.Items.Count;
            var customFilterListLength = _customFilterList.Items.Count;
            var actionListLength = _actionList.Items.Count;

            var localFocus = _focusedFilterIndex;
            if (localFocus < filterListLength)
            {
                control = _preBuiltFilterList;
            }
            else if (localFocus < filterListLength + customFilterListLength)
            {
                localFocus -= filterListLength;
                control = localFocus < customFilterListLength ? _customFilterList : null;
            }
            else
            {
                localFocus -= filterListLength + customFilterListLength;
                control = localFocus < actionListLength ? _actionList : null;
            }

            index = localFocus;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        void SetFocusToSelectionItem(ItemsControl control, int index)
        {
            // No focus change happens when the item has no container or no tagged panel.
            var actionItem = GetSelectionHandler(control, index);
            if (actionItem != null)
            {
                actionItem.Focus();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        static Panel GetSelectionHandler(ItemsControl control, int index)
        {
            // ContainerFromIndex returns null when no container has been generated for that index,
            // and then null is returned.
            if (control.ItemContainerGenerator.ContainerFromIndex(index) is ContentPresenter presenter)
            {
                return GetSelectionHandler(presenter);
            }

            return null;
        }

        /// <summary>
        /// Depth-first search: each child is checked and fully searched before its next sibling.
        /// The first Panel whose Tag equals "HandlesSelection" is returned, otherwise null.
        /// </summary>
        static Panel GetSelectionHandler(DependencyObject depObj)
        {
            if (depObj != null)
            {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    Panel panel;

                    if (child is Panel child2 && child2.Tag != null && child2.Tag.Equals("HandlesSelection"))
                    {
                        panel = child as Panel;
                    }
                    else
                    {
                        panel = GetSelectionHandler(child);
                    }

                    if (panel != null)
                    {
                        return panel;
                    }
                }
            }

            return null;
        }

        private void OnFiltersOpened(object sender, EventArgs e)
        {
            // Gives the pre-built list keyboard focus first, then moves focus to its first item's
            // selection panel and syncs the counter to that slot.
            _preBuiltFilterList.Focus();

            _focusedFilterIndex = firstItemIndex;
            SetFocusToSelectionItem(_preBuiltFilterList, _focusedFilterIndex);
        }
    }
}
