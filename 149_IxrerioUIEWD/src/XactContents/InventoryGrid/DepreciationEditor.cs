/*
 * Shows a row's depreciation in a drop-down button and hosts a DepreciationEditView inside it. The
 * first template application with an InventoryGridRow DataContext creates the presenter and view
 * and binds the button's IsOpen two-way to this control's IsOpen. IsOpen changes attach or detach
 * the presenter's SaveEdits handler, which closes the drop-down on an accepted save and refreshes
 * the row. On opening, focus moves into the view, the mouse is captured, and a timer later clears
 * the popup's StaysOpen. Tab is kept inside the open view, and Down, F4 or Space open it.
 */
using System.Windows;
using System.Windows.Controls;
using System.CodeDom.Compiler;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    public class DepreciationEditor : Control
    {
        /// <summary>
        /// Defaults to true, so the SetSaveEditsEvent call in OnApplyTemplate registers the handler
        /// without any change callback being needed.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = 
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(DepreciationEditor), new PropertyMetadata(true, IsOpenChanged));

        private DepreciationEditPresenter _presenter;

        private static void IsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var depreciationEditor = (DepreciationEditor)d;
            if(depreciationEditor == null) { return; }
            var oldValue = (bool)e.OldValue;
            var newValue = (bool)e.NewValue;
            // Closing detaches the SaveEdits handler and returns focus to the editor; reopening
            // attaches it again. Assigning the value it already holds raises no callback.
            if (!newValue && oldValue)
            {
                depreciationEditor.SetSaveEditsEvent(false);
                depreciationEditor.Focus();
            } 
            else if(newValue && !oldValue)
            {
                depreciationEditor.SetSaveEditsEvent();
            }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public DepreciationEditor()
        {
            DefaultStyleKey = typeof(DepreciationEditor);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Setup runs once: after a presenter exists, later template applications keep it. If
            // DataContext is not an InventoryGridRow or the part is missing, a later application
            // tries again.
            if(_presenter != null) { return; }

            FocusVisualStyle = null;
            var transferItem = DataContext as InventoryGridRow;
            var dropDownButton = DropDownButton;
            if (transferItem != null && dropDownButton != null)
            {
                _presenter = new DepreciationEditPresenter(new DepreciationEditModel(transferItem.TransferItem, transferItem));
                SetSaveEditsEvent();
                var view = new DepreciationEditView { DataContext = _presenter };
                var textBlock = new TextBlock();
                // No source is given, so "Depreciation" resolves against the DataContext the text
                // block inherits once it becomes the button's content.
                textBlock.SetBinding(TextBlock.TextProperty, new Binding("Depreciation"));
                dropDownButton.SetBinding(RadDropDownButton.IsOpenProperty, new Binding("IsOpen") { Source = this, Mode = BindingMode.TwoWay });
                dropDownButton.Content = textBlock;
                dropDownButton.DropDownContent = view;
                // Removing before adding keeps a single subscription.
                dropDownButton.DropDownOpened -= DropDownButtonOnDropDownOpened;
                dropDownButton.DropDownOpened += DropDownButtonOnDropDownOpened;
            }
        }

        private void DropDownButtonOnDropDownOpened(object sender, RoutedEventArgs routedEventArgs)
        {
            FocusContent();
        }

        /// <summary>
        /// Always removes first, so repeated calls leave at most one handler, and with
        /// registerForEvent false the handler ends up detached. Nothing happens before the
        /// presenter exists.
        /// </summary>
        private void SetSaveEditsEvent(bool registerForEvent = true)
        {
            if (_presenter != null)
            {
                _presenter.SaveEdits -= _presenter_DepreciationEditFinished;
                if (registerForEvent)
                {
                    _presenter.SaveEdits += _presenter_DepreciationEditFinished;
                }
            }
        }

        //Recursive focusing of content doesn't work because of focus scope.
        //Theoretically you could make a focus scope for the item itself, does not fix the issue in question
        //http://social.msdn.microsoft.com/Forums/vstudio/en-US/3b647e4c-ef8c-4eae-bc32-b1bedb915a83/focus-not-on-textbox-when-it-is-part-of-grid-cell?forum=wpf
        //http://stackoverflow.com/a/5414874/128382
        private void FocusContent()
        {
            var dropDownButton = DropDownButton;
            if (dropDownButton != null)
            {
                var contentControl = dropDownButton.DropDownContent as DepreciationEditView;
                if (contentControl != null)
                {
                    contentControl.FocusFirstControl();
                    Mouse.Capture(contentControl);
                    // A new timer is created on each opening; its tick handler stops it after the
                    // first interval.
                    var timer = new System.Windows.Threading.DispatcherTimer();
                    timer.Tick += timer_Tick;
                    timer.Interval = new System.TimeSpan(0, 0, 0, 0, 100); // Timer is a hack for for focus not being used to lose focus
                    timer.Start();
                }
            }
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            var timer = sender as System.Windows.Threading.DispatcherTimer;
            var dropDownButton = DropDownButton;
            if(timer != null && dropDownButton != null)
            {
                // The timer unsubscribes and stops on its first tick, then clears StaysOpen so the
                // popup can close on clicks outside it.
                timer.Tick -= timer_Tick; //probably overkill, but don't care.
                timer.Stop();
                DropDownButton.SetStaysOpenToFalse();
            }
        }

        /// <summary>
        /// Looked up on each access. It returns null when the template has no such part, and the
        /// cast throws if the part is of another type.
        /// </summary>
        private XCDropDownButton DropDownButton
        {
            get {return (XCDropDownButton)GetTemplateChild("PART_Dropdown");}
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            var dropDownButton = DropDownButton;
            FrameworkElement dropDownContent = null;
            var isDropDownOpen = false;
            if (dropDownButton != null)
            {
                //get the content that we pass the view model to so we know where the focus should move to (not the editor button content)
                dropDownContent = dropDownButton.DropDownContent as FrameworkElement;
                isDropDownOpen = dropDownButton.IsOpen;
            }

            // Tab is trapped only while the drop-down is open, and passes on untouched when it is
            // closed. Tab is never an opening key, so it cannot fall into the next branch.
            if(e.Key == Key.Tab && dropDownContent != null)
            {
                if (isDropDownOpen)
                {
                    KeepFocusInDropDown(e, dropDownContent);
                }
            }
            else if(IsOpenDropDownKey(e.Key) && !isDropDownOpen)
            {
                // Opening goes through IsOpen, which the two-way binding carries to the button and
                // which IsOpenChanged uses to attach the SaveEdits handler.
                IsOpen = true;
                e.Handled = true;
            }
        }

        private bool IsOpenDropDownKey(Key key)
        {
            switch(key)
            {
                case Key.Down:
                case Key.F4:
                case Key.Space:
                    return true;
            }
            return false;
        }

        private static void KeepFocusInDropDown(KeyEventArgs e, [NotNull]FrameworkElement dropDownContent)
        {
            var direction = FocusNavigationDirection.Down;
            // Only Shift alone moves backwards. With Ctrl+Shift+Tab the modifiers do not equal
            // Shift, so the direction stays Down.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                direction = FocusNavigationDirection.Up;
            }
            var focusedElement = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(dropDownContent)) as UIElement;
            if (focusedElement != null)
            {
                // PredictFocus finds the next element in that direction; Handled then reflects
                // whether MoveFocus succeeded.
                var nextFocus = focusedElement.PredictFocus(direction);
                if (nextFocus != null)
                {
                    e.Handled = focusedElement.MoveFocus(new TraversalRequest(direction));
                }
                else
                {
                    /* don't give focus to another scope because we want this focus scope 
					 * to stay open on the first element when tab is clicked on last element
					 * or when shift-tab is clicked on first element.
					 * This applies to the top and for this dropdown.
					 * You can trap keyboard navigation to always go inside the scope, 
					 * you just change the scope when you exit the grid.
					 */
                    e.Handled = true;
                }
            }
        }

        private void _presenter_DepreciationEditFinished(bool accepted)
        {
            // Only an accepted edit closes the drop-down, which through IsOpenChanged detaches
            // this handler; the row is refreshed either way.
            if(accepted)
            {
                IsOpen = false;
            }
            var inventoryGridRow = DataContext as InventoryGridRow;
            if(inventoryGridRow != null)
            {
                inventoryGridRow.Refresh();
            }
        }
    }
}
