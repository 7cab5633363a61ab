/*
 * Handles the keyboard, message wiring and registration dialog for a user button whose DataContext
 * is a UserButtonPresenter. The presenter is captured when the data context changes, and its
 * message events are detached in CleanUpControl.
 */
using System.Windows;
using System.Windows.Input;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.ControlCenter.Presenter;
using Shared.Data;

namespace Ixrerio.UI.ControlCenter
{
    /// <summary>
    /// UserButton.xaml - Interaction logic for UserButton.xaml
    /// </summary>
    public partial class UserButton : ControlBase
    {
        private UserButtonPresenter _userButtonPresenter;

        public UserButton()
        {
            InitializeComponent();
        }

        private void UserButton_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                _userButtonPresenter.IsOpen = false;
                return;
            }
            // Up and Down both toggle focus between the two entries, so either key moves to the
            // other one. Marking the event handled stops the default arrow navigation.
            if(e.Key == Key.Down || e.Key == Key.Up)
            {
                if (_manageFendanexId.IsFocused)
                {
                    _logoutButton.Focus();
                }
                else
                {
                    _manageFendanexId.Focus();
                }
                e.Handled = true;
            }
        }

        private void UserButton_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _userButtonPresenter = e.NewValue as UserButtonPresenter;

            // The static flag lets only one UserButton at a time subscribe to ShowMessage, and the
            // snackbar handler is subscribed only in that same case. CleanUpControl clears the
            // flag so that another instance can attach.
            if(_userButtonPresenter != null && !UserButtonPresenter.IsShowMessageBoxAlreadyAttached)
            {
                _userButtonPresenter.ShowMessage += ShowMessage;
                UserButtonPresenter.IsShowMessageBoxAlreadyAttached = true;

                _userButtonPresenter.ShowSnackbarEvent += ShowSnackbar;
            }
        }

        private void RegisterInstanceClick(object sender, RoutedEventArgs e)
        {
            // The registration view is built over the shared Xm8State and is owned by this
            // control's window. Its ShowDialog is passed to ApplyAndRemoveOpacity together with
            // the top parent.
            var registrationView = new XactNetRegistrationView(new XactNetRegistrationPresenter(GlobalXm8StateWrapper.Xm8State));
            registrationView.SetOwner(ParentWindow);
            UIWindowBase.ApplyAndRemoveOpacity(UIWindowBase.GetTopParent(Parent), registrationView.ShowDialog);
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            if (_userButtonPresenter != null)
            {
                UserButtonPresenter.IsShowMessageBoxAlreadyAttached = false;
                _userButtonPresenter.ShowMessage -= ShowMessage;
                _userButtonPresenter.ShowSnackbarEvent -= ShowSnackbar;
            }
        }
    }
}
