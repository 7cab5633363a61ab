/*
 * Code-behind for a WPF dialog that creates a new project, with a presenter that holds the data,
 * commands and result. OnInitialize makes the presenter the DataContext and hooks its snackbar and
 * formatted-text events. The key handlers move focus by hand among the project text box, profile
 * combo box, participants grid and the OK and Cancel buttons. The Excel import and multi-ECS grid
 * handlers pass work to the presenter. Closing the window cancels when no result was set, detaches
 * handlers and starts the presenter's cleanup.
 */
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Sys.Windows;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.Proj
{
    public class AddNewProjectViewWrapper : WindowBase<NewProjectPresenter, NewProjectModel> { }
    public partial class AddNewProjectView : AddNewProjectViewWrapper
    {
        public AddNewProjectView()
        {
            InitializeComponent();
            // On load the project text box takes focus, and each later focus puts the caret after
            // the masked text.
            _projectTextBox.Loaded += ProjectTextLoaded;
            _projectTextBox.GotFocus += ProjectTextGotFocus;
            // Page navigation is logged once per window, when it is built.
            ProjectCreationAnalyticsLogger.Instance.LogPageNavigation();
        }

        protected override void OnInitialize(NewProjectPresenter presenter)
        {
            base.OnInitialize(presenter);
            // Bindings in the XAML resolve against the presenter itself, not a separate view
            // model.
            DataContext = presenter;
            _presenter.ResetTypeText();
            _presenter.ShowSnackbarEvent += ShowSnackbar;
            // The presenter calls back through this delegate when it needs the text box's
            // MaskedText.
            _presenter.GetFormattedText += GetFormattedProjectText;
        }

        private string GetFormattedProjectText()
        {
            return _projectTextBox.MaskedText;
        }

        private void ProjectTextLoaded(object sender, RoutedEventArgs e)
        {
            _projectTextBox.Focus();
        }

        private void ProjectTextGotFocus(object sender, RoutedEventArgs e)
        {
            _projectTextBox.SelectionStart = _projectTextBox.MaskedText.Length;
            _projectTextBox.SelectionLength = _projectTextBox.MaskedText.Length;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (_presenter.DialogResult == null)
            {
                // Close without OK or cancel clicked
                _presenter.Cancel();
            }
            // These detach the handlers attached in the constructor and OnInitialize.
            _presenter.GetFormattedText -= GetFormattedProjectText;
            _projectTextBox.Loaded -= ProjectTextLoaded;
            _projectTextBox.GotFocus -= ProjectTextGotFocus;
            // Cleanup is started without awaiting, and ShowSnackbar is passed as the callback.
            _presenter.CleanUpAsync(ShowSnackbar);
        }

        private void SetProjectTextBoxFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            // Focus moves only when the profile combo box raised the event while its drop-down is
            // open.
            if (sender.Equals(_profileComboBox) && _profileComboBox.IsDropDownOpen)
            {
                //Set project textbox focus when the op code changes (for keyboard accessibility)
                _projectTextBox.Focus();
            }
        }

        private void OnComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is ComboBox comboBox))
                return;

            if (e.Key == Key.Space)
            {
                // Space opens the drop-down so the list can be browsed from the keyboard.
                comboBox.IsDropDownOpen = true;
            }

            if (e.Key == Key.Tab)
            {
                //Get currently focused item from combobox
                var comboBoxItem = FocusManager.GetFocusedElement(this) as ComboBoxItem;
                if (comboBoxItem != null)
                {
                    // Tab commits the item under keyboard focus as the selection, then moves focus
                    // to the next control by hand because the event is marked handled.
                    comboBox.SelectedItem = comboBoxItem.DataContext;
                    e.Handled = true;
                    comboBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }

        private void ParticipantsGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                e.Handled = true;
                // Enter in the grid runs the presenter's enter command instead of the grid's own
                // row movement.
                _presenter.CommandEnter.Execute(null);
            }
            else if (e.Key == Key.Down)
            {
                // Down moves one row but stops at the last row: with 3 items, index 2 stays 2.
                // With no selection (-1) it goes to row 0.
                _participantsGrid.SelectedIndex = _participantsGrid.SelectedIndex < _participantsGrid.Items.Count - 1
                    ? _participantsGrid.SelectedIndex + 1 
                    : _participantsGrid.SelectedIndex;
                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                // Up stops at the first row, and a missing selection (-1) also becomes 0.
                _participantsGrid.SelectedIndex = _participantsGrid.SelectedIndex > 0
                    ? _participantsGrid.SelectedIndex - 1
                    : 0;
                e.Handled = true;
            }

        }

        private void OkButtonDirectionKeys(object sender, KeyEventArgs e)
        {
            // When the participants grid is hidden, default keyboard handling applies.
            if (!_participantsGrid.IsVisible)
                return;

            // Shift+Tab from OK jumps back to the participants grid.
            if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                _participantsGrid.Focus();
                e.Handled = true;
                return;
            }

            ButtonIgnoreArrowUpDown(sender, e);
        }

        private void CancelButtonDirectionKeys(object sender, KeyEventArgs e)
        {
            if (!_participantsGrid.IsVisible)
                return;

            if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.None)
            {
                // Tab from Cancel wraps round to the participants grid, and Shift+Tab goes back to
                // the create button.
                _participantsGrid.Focus();
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                _createButton.Focus();
                e.Handled = true;
                return;
            }

            ButtonIgnoreArrowUpDown(sender, e);
        }

        private void ButtonIgnoreArrowUpDown(object sender, KeyEventArgs e)
        {
            // Up and Down are swallowed so arrow keys do not move focus off the buttons.
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                e.Handled = true;
                return;
            }

            // Right moves from the button tagged "OK" to Cancel.
            if (sender is Button button && e.Key == Key.Right && (string)button.Tag == "OK")
            {
                _cancelBtn.Focus();
                e.Handled = true;
            }
        }

        private void multiECSButtonClick(object sender, RoutedEventArgs e)
        {
            ImportECS();
        }

        private void ok_click(object sender, RoutedEventArgs e)
        {
            _presenter.CommandOk?.Execute(null);
        }

        private void ImportECS()
        {
            var dlg = new OpenFileDialog { Filter = "Excel Files | *.xls; *.xlsx" };
            if (dlg.ShowDialog(this) == true)
            {
                if (!dlg.FileName.IsNullOrEmpty())
                {
                    // The import runs only when the dialog was confirmed and returned a file name.
                    _presenter.ImportMultiECS(dlg.FileName);
                }
            }
        }

        private void ParticipantGridGotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is DataGrid control && control.HasItems)
            {
                // if the no row is selected or we are out of bounds, the just set the first row selected
                if (control.SelectedIndex < 0 || control.SelectedIndex >= control.Items.Count)
                {
                    control.SelectedIndex = 0;
                }
            }
        }

        private void OnNotesKeyDown(object sender, KeyEventArgs e)
        {
            // If the TAB key is pressed move the focus manually, as by default, when AcceptsTab=true,
            // the tab is always inserted in the text box before the movement of the focus can be prevented.
            if (!Keyboard.IsKeyDown(Key.Tab)) return;

            e.Handled = true;
            // Shift reverses the direction, so Shift+Tab leaves the notes box backwards.
            var direction = PlatformHelpers.IsShiftPressed()
                ? FocusNavigationDirection.Previous
                : FocusNavigationDirection.Next;

            (sender as TextBox)?.MoveFocus(new TraversalRequest(direction));
        }

         private void MultiECSGridOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Unsubscribe from selectionChanged event
            _multiECSGrid.SelectionChanged -= MultiECSGridOnSelectionChanged;
            // The grid is used as a toggle list. The new state is the inverse of the last added
            // item's IsSelected and is applied to every added item. For example, clicking an item
            // with IsSelected false sets it true.
            if (e.AddedItems.Count > 0)
            {
                var curSelectStatus = !((ECSItem)e.AddedItems[e.AddedItems.Count - 1]).IsSelected;
                foreach (ECSItem item in e.AddedItems)
                {
                    item.IsSelected = curSelectStatus;
                }
            }
            // Clearing the row selection lets the same row be clicked again to toggle it back. The
            // handler is detached around this so the reset does not re-enter it.
            _multiECSGrid.SelectedIndex = -1;
            _multiECSGrid.SelectionChanged += MultiECSGridOnSelectionChanged;
        }

        private void _downloadButton_click(object sender, RoutedEventArgs e)
        {
            _presenter.DownloadMultipleECSItems();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            try
            {
                // DragMove lets the window be dragged by its body, and any exception it throws is
                // ignored so a failed drag has no effect.
                DragMove();
            }
            catch (Exception)
            {
            }
        }
    }
}
