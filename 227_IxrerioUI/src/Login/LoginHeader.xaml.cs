/*
 * Provides the login window's header: the close button reports Quit through a callback, and a
 * mouse press on the header area drags the window. Every fifth press toggles the presenter's
 * ShowEasterEgg flag. The language chooser opens on arrow keys or Space, and Space commits the
 * selection while the list is open. Initialize supplies the callbacks that these handlers use and
 * resets the press counter.
 */
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using static Ixrerio.MP.Proj.Presenter.Login.LoginPresenter;

namespace Ixrerio.UI.Login
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for LoginHeader.xaml
    /// </summary>
    public partial class LoginHeader
    {
        /// <summary>
        /// A dependency property lets SelectedControl be set through bindings or styles.
        /// </summary>
        private static readonly DependencyProperty SelectedControlProperty
            = DependencyProperty.Register(nameof(SelectedControl), typeof(IHeaderedView), typeof(LoginHeader));
        public IHeaderedView SelectedControl
        {
            get { return (IHeaderedView)GetValue(SelectedControlProperty); }
            set { SetValue(SelectedControlProperty, value); }
        }

        private int _easterEggClicks;
        private Action<LoginResult> _onCloseClick;
        private Action _dragMove;
        private Func<bool> _isLoggingIn;

        public LoginHeader()
        {
            InitializeComponent();
        }

        public void Initialize(LoginHeaderPresenter presenter, Action<LoginResult> closeClick, Action dragMove, Func<bool> isLoggingIn)
        {
            base.Initialize(presenter);
            
            //NOTE: This is not a constant resource as the data is used during refresh
            if (LoginPresenter.IsDataMigMode)
            {
                _layoutRoot.Background = LoginSubView<LoginHeaderPresenter>.GetTricklerBrush();
            }
            
            // The press count restarts each time Initialize runs.
            _easterEggClicks = 0;
            _onCloseClick = closeClick;
            _dragMove = dragMove;
            _isLoggingIn = isLoggingIn;
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            SysAction.RunAction(_onCloseClick, LoginResult.Quit);
        }

        private void EasterEggMouseDown(object sender, MouseButtonEventArgs e)
        {
            // These early returns also skip the drag below, so the header neither counts presses
            // nor drags in reauth mode or while a login is running.
            if (LoginPresenter.IsReauthMode)
                return;
            if (SysFunc.RunFunc(_isLoggingIn, false))
                return;

            _easterEggClicks++;
            // The counter must exceed 4, so presses 5, 10, 15 and so on toggle the flag; for
            // example, the fifth press makes the count 5, toggles ShowEasterEgg and resets the
            // count to 0.
            if (_easterEggClicks > 4)
            {
                Presenter.ShowEasterEgg = !Presenter.ShowEasterEgg;
                _easterEggClicks = 0;
            }
            SysAction.RunAction(_dragMove);
            e.Handled = true;
        }

        private void _languageChooser_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_languageChooser.IsDropDownOpen == false)
            {
                // With the list closed, Up, Down and Space open it, and other keys fall through to
                // the base handler.
                if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Space)
                {
                    _languageChooser.IsDropDownOpen = true;
                }
            }
            else
            {
                // Final Selection Key
                if (e.Key == Key.Space)
                {
                    // Map the Space key to the Enter key for Selection
                    var newEvent = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter)
                    {
                        RoutedEvent = Keyboard.KeyDownEvent
                    };
                    // A synthetic Enter key-down event is pushed through the input manager so the
                    // open list commits its highlighted item, and the original Space is marked
                    // handled.
                    InputManager.Current.ProcessInput(newEvent);
                    e.Handled = true;
                    return;
                }
            }
            // This calls the base class's virtual method directly rather than raising the event
            // again.
            base.OnPreviewKeyDown(e);
        }
    }

    public class LoginHeaderWrapper : LoginSubView<LoginHeaderPresenter> {}
}
