/*
 * Button bound to a FilterChipItem that selects the item while the mouse moves over it and, when
 * DeselectOnLeave is set, clears that selection on mouse leave. Keyboard focus shapes both paths:
 * if the nearest ItemsControl ancestor holds keyboard focus within, moving over the chip pulls
 * focus onto the chip, and leaving it may keep the selection. AllowEnter can swallow the Return
 * key before the button reacts to it. Every setting is a dependency property, so styles and
 * bindings can set it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.ControlCenter
{
    public partial class FilterChip : Button, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Owner type shared by every registration below.
        /// </summary>
        private static readonly Type ControlType = typeof(FilterChip);

        #region Dependency Properties

        /// <summary>
        /// Defaults are DismissCommand null, AllowEnter true and DeselectOnLeave false, so Return
        /// works and leaving the chip keeps it selected.
        /// </summary>
        private static readonly DependencyProperty DismissCommandProperty = DependencyProperty.Register("DismissCommand", typeof(ICommand), ControlType, new UIPropertyMetadata(null));
        private static readonly DependencyProperty AllowEnterProperty = DependencyProperty.Register("AllowEnter", typeof(bool), ControlType, new UIPropertyMetadata(true));
        private static readonly DependencyProperty DeselectOnLeaveProperty = DependencyProperty.Register("DeselectOnLeave", typeof(bool), ControlType, new UIPropertyMetadata(false));
        private static readonly DependencyProperty DeselectOnLeaveWhenParentItemsControlHasKeyboardFocusProperty = DependencyProperty.Register("DeselectOnLeaveWhenParentItemsControlHasKeyboardFocus", typeof(bool), ControlType, new UIPropertyMetadata(false));
        /// <summary>
        /// Defaults to true, so hovering a chip inside a focused list moves keyboard focus onto the
        /// chip.
        /// </summary>
        private static readonly DependencyProperty FocusItemWhenParentItemsControlHasKeyboardFocusProperty = DependencyProperty.Register("FocusItemWhenParentItemsControlHasKeyboardFocus", typeof(bool), ControlType, new UIPropertyMetadata(true));


        #endregion

        #region Properties

        public ICommand DismissCommand
        {
            get { return (ICommand) GetValue(DismissCommandProperty);}
            set { SetValue(DismissCommandProperty, value);}
        }

        public bool AllowEnter
        {
            get { return (bool)GetValue(AllowEnterProperty); }
            set { SetValue(AllowEnterProperty, value); }
        }


        public bool DeselectOnLeave
        {
            get { return (bool)GetValue(DeselectOnLeaveProperty); }
            set { SetValue(DeselectOnLeaveProperty, value); }
        }

        public bool FocusItemWhenParentItemsControlHasKeyboardFocus
        {
            get { return (bool)GetValue(FocusItemWhenParentItemsControlHasKeyboardFocusProperty); }
            set { SetValue(FocusItemWhenParentItemsControlHasKeyboardFocusProperty, value); }
        }

        public bool DeselectOnLeaveWhenParentItemsControlHasKeyboardFocus
        {
            get { return (bool)GetValue(DeselectOnLeaveWhenParentItemsControlHasKeyboardFocusProperty); }
            set { SetValue(DeselectOnLeaveWhenParentItemsControlHasKeyboardFocusProperty, value); }
        }
        #endregion

        #region Constructors
        public FilterChip()
        {
            InitializeComponent();
        }
        #endregion

        #region Event handler
        private void FilterChip_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling Return in the tunnelling preview phase makes the paired bubbling KeyDown
            // arrive already handled, which suppresses the button's Enter activation; other keys
            // pass through untouched.
            if (!AllowEnter && e.Key == Key.Return)
            {
                e.Handled = true;
            }
        }

        private void OnMoveElementArea(object sender, MouseEventArgs e)
        {
            // Does nothing unless the DataContext is a FilterChipItem; selection is set again on
            // every mouse move, not just on entry.
            var chipItem = DataContext as FilterChipItem;
            if (chipItem != null)
            {
                chipItem.IsSelected = true;
                if (FocusItemWhenParentItemsControlHasKeyboardFocus)
                {
                    // Prevents the popup, on which the item is located,
                    // to have the problem of sharing keyboard between 
                    // two popups
                    ItemsControl itemsControl = this.ParentOfType<ItemsControl>();
                    if (itemsControl != null && itemsControl.IsKeyboardFocusWithin)
                    {
                        Focus();
                    }
                }
            }
        }

        private void OnMouseLeaveElementArea(object sender, MouseEventArgs e)
        {
            if (!DeselectOnLeave) return;

            var chipItem = DataContext as FilterChipItem;
            var itemsControl = this.ParentOfType<ItemsControl>();
            // Computed before the item check; with no ItemsControl ancestor this is false, and the
            // item is simply deselected.
            bool itemsControlHasKeyboardFocus = itemsControl != null && itemsControl.IsKeyboardFocusWithin;
            if (chipItem != null)
            {
                if (itemsControlHasKeyboardFocus)
                {
                    // Keep selected if keep selected is wanted within ItemsControl
                    chipItem.IsSelected = !DeselectOnLeaveWhenParentItemsControlHasKeyboardFocus && chipItem.IsSelected;
                    return;
                }

                chipItem.IsSelected = false;
            }
        }
        #endregion
    }
}
