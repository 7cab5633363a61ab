/*
 * Hosts the top-level MainMenu in the main side bar. InitializeMenu makes the menu the
 * DataContext, wires selection refresh and an item-selected test for the whole item tree, gives
 * the menu UpdateControlAsync, may add an exit item, and hooks the optional message controller,
 * whose messages appear as information boxes. Key presses go, with the current modifier state, to
 * the selected control, and a path tester navigates to a typed path and value and shows Success or
 * Failed. CleanUpControl clears the menu's delegate and unhooks the controller.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Core.Data;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Model;
using MenuItem = Ixrerio.MP.Low.Menu.MenuItem;

namespace Ixrerio.UI.Low.Menu
{
    /// <summary>
    /// Attaches message actions to a side bar: the hookup gets the side bar and a callback that
    /// shows a text, and the cleanup call detaches them.
    /// </summary>
    public interface IMessageController
    {
        void CleanUpMessageActions();

        void HookupMessageActions(SideBarControl sideBar, Action<string> showSnackbar);
    }

    public partial class SideBarControl : NavigationControl
    {


        private static readonly Type ControlType = typeof(SideBarControl);
        /// <summary>
        /// Registered under the name MessageController; the MessageController property reads and
        /// writes it through this field.
        /// </summary>
        private static readonly DependencyProperty ControlerProperty = DependencyProperty.Register("MessageController", typeof(IMessageController), ControlType);
        /// <summary>
        /// Shows the window controls unless set to false.
        /// </summary>
        private static readonly DependencyProperty ShowWindowControlProperty = DependencyProperty.Register("ShowWindowControl", typeof(bool), ControlType, new PropertyMetadata(true));
        private static readonly DependencyProperty HeaderControlProperty = DependencyProperty.Register("HeaderControl", typeof(UserControl), ControlType);

        public MainMenu Menu { get; protected set; }

        public bool ShowWindowControl
        {
            get { return (bool)GetValue(ShowWindowControlProperty); }
            set { SetValue(ShowWindowControlProperty, value); }
        }

        public UserControl HeaderControl
        {
            get { return (UserControl)GetValue(HeaderControlProperty); }
            set { SetValue(HeaderControlProperty, value); }
        }

        public IMessageController MessageController
        {
            get { return (IMessageController)GetValue(ControlerProperty); }
            set { SetValue(ControlerProperty, value); }
        }


        /// <summary>
        /// Used without a message controller, so the hookup and cleanup calls on it do nothing.
        /// </summary>
        public SideBarControl() : this(null) { }

        public SideBarControl(IMessageController messageController)
        {
            InitializeComponent();
            MessageController = messageController;
            // The debug flag is read once, when the control is built.
            _pathTester.Visibility = DebugMode.ShowControlCenterPathNavigation ?
                Visibility.Visible : Visibility.Collapsed;
        }

        public void InitializeMenu(MainMenu menu)
        {
            // DataContext and Menu refer to the same menu object.
            DataContext = Menu = menu;

            OnSelectionChanged = () =>
            {
                Menu.RefreshAllSelectionListeners();
            };
            // The test is applied to the menu's whole item tree, so each item asks this control
            // whether it is selected.
            Menu.SetIsThisItemSelectedForItemTree(
                (menuItem) =>
                {
                    return DetermineIfItemIsSelected(menuItem);
                });

            Menu.UpdateControl = UpdateControlAsync;

            if (menu.ShowExit)
            {

                // The exit item's click runs the menu's save-exit command.
                _bottomMenu.Items.Add(new ExitItem(
                    new MenuItemData(null, menu.Xm8State, 0))
                    {
                        OverrideClickEventAction = menu.SaveExitCommand.Execute
                    });
            }

            // Hooked only after the menu is fully wired, so the controller sees the finished side
            // bar.
            HookupMessageActions();
        }

        public override void CleanUpControl()
        {
            if (Menu != null)
            {
                Menu.UpdateControl = null;
            }

            // The scroll viewer is disposed and GetControlFunc cleared before the message actions
            // are unhooked and the base cleanup runs.
            _scrollViewer?.Dispose();
            GetControlFunc = null;
            CleanUpMessageActions();
            base.CleanUpControl();
        }

        protected void CleanUpMessageActions()
        {
            MessageController?.CleanUpMessageActions();
        }

        public void CloseOpenTab()
        {
            // Leaves the top-level selection first, then its selected child when that selection is
            // a MenuItem that has one.
            Menu?.SelectedMenu?.ExecuteLeave(this, EventArgs.Empty);

            (Menu?.SelectedMenu as MenuItem)?.SelectedMenu?.ExecuteLeave(this, EventArgs.Empty);
        }

        protected void HookupMessageActions()
        {
            MessageController?.HookupMessageActions(this, ShowSnackbar);
        }

        /// <summary>
        /// Shows a message the controller's actions send; the side bar has no snackbar area, so it is
        /// an information box that closes with the user's OK.
        /// </summary>
        private void ShowSnackbar(string message)
        {
            Core.UI.MessageBoxNew.Info(this, message, null);
        }

        protected void SetPathTesterVisibility(Visibility value)
        {
            _pathTester.Visibility = value;
        }
        protected void SetResultText(string value)
        {
            _result.Text = value;
        }

        #region Key Processing
        
        public bool ProcessKeyDown(KeyEventArgs e)
        {
            // Left or right modifier keys both count, read from the keyboard state at the moment
            // of handling.
            bool control = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl),
                shift = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift),
                alt = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);

            // Without a selected control, e.Handled keeps the value it arrived with.
            if (SelectedControl != null)
            {
                e.Handled = SelectedControl.ProcessKey(new KeyPressedData(e, control, shift, alt));
            }

            return e.Handled;
        }

        #endregion

        #region Path Navigation
        
        protected void OnGoToSearchPathClicked(object sender, RoutedEventArgs e)
        {
            Navigate();
        }
        protected void _searchPath_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Navigate();
                // Marked handled so the Return key goes no further once navigation has run.
                e.Handled = true;
            }
        }
        
        protected void Navigate()
        {
            // The path comes from the search box and the value from the value box.
            var data = new NotifyControlData(_searchPath.Text, _value.Text);

            // The call returns a bool, used directly to set the result text.
            var result = Menu.NavigateToPathAsync(data);
            _result.Text = result ? "Success" : "Failed";
        }

        #endregion

        /// <summary>
        /// Filter handler for a collection view: it accepts only when the DataContext is a MenuItem
        /// and none of its filtered items is a MenuItem with AllowInSidebar false; entries that are
        /// not MenuItems count as allowed. The verdict ignores e.Item, so every entry in the view
        /// is accepted or rejected alike.
        /// </summary>
        private void CheckForAllowInSidebar(object sender, FilterEventArgs e)
        {
            var item = DataContext as MenuItem;

            e.Accepted = item != null && item.FilteredMenuItems.All(i => (i as MenuItem)?.AllowInSidebar ?? true);
        }
        
    }
}
