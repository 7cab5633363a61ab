/*
 * Hosts the login window, which swaps between sub-views as the presenter reports LoginViewState
 * changes and caches each built view in _subViews, so going back to a state reuses it. Initialize
 * binds the presenter, routes its callbacks into this window, places the window and shows the
 * current state. Presenter callbacks for completion, close and restart end in CloseDialog, which
 * sets the presenter's result and the WPF DialogResult on the UI thread. On close, the window
 * position is saved in statics, callbacks and the proxy handler are detached, and the static
 * window reference is cleared. Proxy credential requests from any thread are answered by a modal
 * dialog owned by the current login window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString.Login;
using Core.Data;
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.WPF;
using Core.Win32;
using MessageBox = System.Windows.MessageBox;
using RS = Ixrerio.Data.Res.RS;
using Jalterel.Core.Calculations;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Login
{
    /// <summary>
    /// Interaction logic for LoginView.xaml
    /// </summary>
    public partial class LoginView : UIWindowBase
    {
        /// <summary>
        /// Registered with WPF's property system; LoginViewStateChanged assigns it each time the
        /// displayed sub-view changes.
        /// </summary>
        private static readonly DependencyProperty SelectedControlProperty =
            DependencyProperty.Register("SelectedControl", typeof(ControlBase), typeof(LoginView));

        /// <summary>
        /// Copied from the static LoginPresenter.Xm8State in Initialize.
        /// </summary>
        private IXm8State _xm8State;

        private LoginPresenter _presenter;

        /// <summary>
        /// Set in the constructor and cleared in OnClosed; LoginSessionActive reads it, and
        /// SetUiResult uses it as the owner of the proxy dialog.
        /// </summary>
        private static LoginView _loginViewRef;

        /// <summary>
        /// Built early by PreLoadEmbeddedBrowser so its browser is already initializing when the
        /// SingleSignOn state is first shown.
        /// </summary>
        private LoginSSOView _ssoView;

        /// <summary>
        /// Set in OnClosed; completion callbacks that arrive after closing check it and return
        /// without acting.
        /// </summary>
        private bool _closed;

        /// <summary>
        /// The last closed window's position is kept in statics so the next LoginView in the same
        /// process can reopen there; both values at zero mean no position has been saved.
        /// </summary>
        private static double _xLocation;

        private static double _yLocation;

        /// <summary>
        /// Holds one view per state, filled on the first visit to each state; a None visit stores
        /// null.
        /// </summary>
        private readonly Dictionary<LoginViewState, ControlBase> _subViews;
        /// <summary>
        /// Kept in a field as well as in the cache so OnClosed can call CleanUpControl on it.
        /// </summary>
        private SyncProgress _syncProgress;

        public ControlBase SelectedControl
        {
            get
            {
                return (ControlBase)GetValue(SelectedControlProperty);
            }
            set
            {
                SetValue(SelectedControlProperty, value);
            }
        }

        /// <summary>
        /// Subscribes to the static proxy authentication event here and unsubscribes in OnClosed.
        /// The browser preload is queued with BeginInvoke, so it runs after the constructor returns
        /// rather than inside it.
        /// </summary>
        public LoginView()
        {
            this.InitializeComponent();
            this._subViews = new Dictionary<LoginViewState, ControlBase>();
            LoginView._loginViewRef = this;
            WebProxyExt.AuthenticateProxy += new ProxyServerCredentialsHandler(HttpUtils_AuthenticateProxy);
            base.Dispatcher.BeginInvoke(new Action(PreLoadEmbeddedBrowser), new object[0]);
        }

        /// <summary>
        /// Call before the window is shown. DataContext and _presenter are set before
        /// LoginViewStateChanged runs, because that method reads the presenter's sub-presenters.
        /// </summary>
        public void Initialize(LoginPresenter presenter)
        {
            LoginPresenter loginPresenter = presenter;
            this.DataContext = loginPresenter;
            this._presenter = loginPresenter;
            this._xm8State = LoginPresenter.Xm8State;
            this.InitializeAllActionsAndEvents(presenter);
            if (LoginPresenter.IsDataMigMode)
            {
                this._layoutRoot.Background = LoginView.GetTricklerBrush();
            }
            base.Title = this._presenter.Text;
            if (!LoginPresenter.IsReauthMode)
            {
                // A saved position is used if either coordinate is nonzero. For example, a window
                // that closed at Left 0, Top 120 makes the next one open at (0, 120), because Top
                // is not zero. In reauth mode the window always centers on its owner instead.
                if (SysMath.CompareDoubles(LoginView._xLocation, 0) != 0 || SysMath.CompareDoubles(LoginView._yLocation, 0) != 0)
                {
                    base.Left = LoginView._xLocation;
                    base.Top = LoginView._yLocation;
                }
                else
                {
                    base.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }
            else
            {
                base.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            this.LoginViewStateChanged(this._presenter.LoginViewState);
        }

        /// <summary>
        /// Runs a layout pass on the SSO view before it is shown, so its embedded browser starts
        /// initializing early. The arrange size is this window's ActualWidth and ActualHeight at
        /// that moment.
        /// </summary>
        private void PreLoadEmbeddedBrowser()
        {
            _ssoView = new LoginSSOView();
            _ssoView._browser.IsBrowserInitializedChanged += BrowserInitializedChanged;
            _ssoView.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            _ssoView.Arrange(new Rect(new Size(ActualWidth, ActualHeight)));
            _ssoView.UpdateLayout();
        }

        private void BrowserInitializedChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // it is apparently possible for the browser initialization
            // event to fire before the first page is actually loaded - so we
            // need to manually load it to initialize the renderer as well
            if (args.NewValue is bool b && b)
            {
                _ssoView._browser.Load("about:blank");
                // The handler removes itself, so the blank page loads only on the first true
                // initialization.
                _ssoView._browser.IsBrowserInitializedChanged -= BrowserInitializedChanged;
            }
        }

        private void InitializeAllActionsAndEvents(LoginPresenter presenter)
        {
            // Activation goes through Dispatcher.Invoke, so this callback can be raised from any
            // thread.
            LoginPresenter.OnSingleSignOnComplete = (() => { this.Dispatcher.Invoke(this.Activate); });
            // Used to invoke actions from a background thread
            LoginPresenter.Dispatcher = Application.Current?.Dispatcher;

            // Every callback wired here has a matching removal in DetachAllActionsAndEvents. New
            // wiring needs a removal there too, or the presenter keeps calling into a closed
            // window.
            presenter.StateChanged = new Action<LoginViewState>(this.LoginViewStateChanged);
            presenter.OnInstanceSyncComplete = new Action<bool>(this.InstanceCompleted);
            presenter.OnUninstallSyncComplete = new Action<LoginResult>(this.UninstallSyncCompleted);
            presenter.OnShowSkipSyncMessage = new Func<Task<bool>>(ShowSkipUninstallBackupMessage);
            presenter.ShowMessage += new ShowMessageDelegate(this.ShowMessage);
            presenter.LoginControlPresenter.CloseLogin = new Action<LoginResult>(this.CloseClick);
            presenter.LoginControlPresenter.ShowMessage += new ShowMessageDelegate(this.ShowMessage);
            presenter.ChooseInstancePresenter.ShowMessage += new ShowMessageDelegate(this.ShowMessage);
        }

        /// <summary>
        /// Wraps a sub-view in a LoginHeader that has a fresh LoginHeaderPresenter for the state.
        /// The header receives the close and drag actions and a query that reports whether an async
        /// login is in progress.
        /// </summary>
        private LoginHeader GetHeader(IHeaderedView selectedControl, LoginViewState state)
        {
            LoginHeader control = new LoginHeader()
            {
                SelectedControl = selectedControl
            };

            var headerPresenter = new LoginHeaderPresenter(state);

            UpdateJalterelLogo(headerPresenter);

            // RestartLogin is hooked only when languages are shown; raising it closes the window
            // with LoginResult.Restart.
            if (headerPresenter.ShowLanguages)
            {
                headerPresenter.RestartLogin += RestartLogin;
            }

            // Only the Login header connects the easter-egg toggle. It also refreshes the logo
            // when the selected region environment changes; that lambda captures this header's
            // presenter.
            if (state == LoginViewState.Login)
            {
                headerPresenter.EasterEggChanged = val => { _presenter.LoginControlPresenter.ShowEasterEgg = val; };
                _presenter.LoginControlPresenter.SelectedRegionEnvironmentChanged = () => { UpdateJalterelLogo(headerPresenter); };
            }

            control.Initialize(headerPresenter,
                this.CloseClick,
                this.DragMove,
                () => _presenter.LoginControlPresenter.IsLoggingInAsync);

            return control;
        }

        /// <summary>
        /// Converts Item2.Code of the selected region environment to an ApplicationEnvironment and
        /// passes it to the header. Before Initialize sets _presenter, this does nothing.
        /// </summary>
        private void UpdateJalterelLogo(LoginHeaderPresenter headerPresenter)
        {
            if (_presenter != null)
            {
                headerPresenter.UpdateJalterelLogo(ApplicationEnvironment.
                    StringToApplicationEnvironment(_presenter.LoginControlPresenter.SelectedRegionEnvironment.Item2.Code));
            }
        }

        private void InstanceCompleted(bool result)
        {
            if (_closed)
            {
                return;
            }
            // true closes with OK and false closes with Back; the presenter gets the result before
            // CloseDialog sets it again.
            LoginResult dialogResult = (!result ? LoginResult.Back : LoginResult.OK);
            this._presenter.DialogResult = dialogResult;
            this.CloseDialog(dialogResult);
        }

        private void UninstallSyncCompleted(LoginResult result)
        {
            if (_closed)
            {
                return;
            }
            CloseDialog(result);
        }

        /// <summary>
        /// Queues the prompt on the UI thread and awaits that operation, so shouldSkip is read only
        /// after the queued action has finished. It stays false unless the Skip callback set it
        /// during that action.
        /// </summary>
        private async Task<bool> ShowSkipUninstallBackupMessage()
        {
            var shouldSkip = false;
            await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var messageInfo = new MessageBoxInfo
                {
                    Owner = this,
                    Title = RS.SKIP_DATA_UPLOAD,
                    CustomButtons = new List<MessageButtonInfo>
                    {
                        new MessageButtonInfo(RS.CANCEL, () =>
                        {
                            shouldSkip = false;
                        }, autoId: "_cancelBtn", isCancel: true),
                        new MessageButtonInfo(RS.SKIP, () =>
                        {
                            shouldSkip = true;
                        }, autoId: "_skipBtn", isCancel: true)
                    }
                };

                // The skip event is logged before the message box opens, whichever button the user
                // then picks.
                LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.LoggingIn, LoginDescription.SyncToCloudBeforeUninstallSkipped);
                MessageBoxNew.Show(
                    MessageType.Custom,
                    RS.DATA_NOT_SYNCED_SYNCED_LOCALLY("C:/ProgramData/Fendanex/Jalterel-Desktop-Backup"),
                    messageInfo, MessageBoxAutoId.OK_btn);
            }));
            return shouldSkip;
        }

        /// <summary>
        /// Reuses a cached view if there is one. Otherwise it builds the view, initializes it with
        /// its sub-presenter, caches it and selects it. Most views are wrapped in a header;
        /// SingleSignOn, SyncProgress and MultiUserSyncUninstall are shown bare. Homeowner leaves
        /// the current view in place, and an unlisted state throws.
        /// </summary>
        private void LoginViewStateChanged(LoginViewState state)
        {
            if (_subViews.ContainsKey(state))
            {
                SelectedControl = _subViews[state];
                return;
            }

            ControlBase header = null;
            switch (state)
            {
                case LoginViewState.Login:
                    {
                        var loginControl = new LoginControl();
                        loginControl.Initialize(_presenter.LoginControlPresenter);

                        // isWindows8OrNewer is false on any Windows Server. So under terminal
                        // services, FocusUserId(false) is called on servers and on systems older
                        // than Windows 8.
                        var isWindows8OrNewer = WindowsOSUtilities.IsWindows8OrNewer() && !Kernel32.IsWindowsServer();
                        if (ApplicationData.IsTerminalServices)
                        {
                            if (!isWindows8OrNewer)
                            {
                                loginControl.FocusUserId(false);
                            }
                        }
                        header = GetHeader(loginControl, state);
                        break;
                    }
                case LoginViewState.SingleSignOn:
                    {
                        // Uses the view preloaded in the constructor instead of a new one, so its
                        // browser is already initialized.
                        _ssoView.Initialize(_presenter.LoginSSOPresenter);
                        header = _ssoView;
                        break;
                    }
                case LoginViewState.DontSeeInstance:
                    {
                        var control = new DontSeeInstance();
                        control.Initialize(_presenter.DontSeeInstancePresenter);
                        header = GetHeader(control, state);
                        break;
                    }
                case LoginViewState.CreateInstance:
                    {
                        var control = new CreateInstance();
                        control.Initialize(_presenter.CreateInstancePresenter);
                        header = GetHeader(control, state);
                        break;
                    }
                case LoginViewState.CompanyInstances:
                    {
                        var control = new CompanyInstances();
                        control.Initialize(_presenter.CompanyInstancesPresenter);
                        header = GetHeader(control, state);
                        break;
                    }
                case LoginViewState.DontSeeProfile:
                    {
                        var control = new DontSeeProfile();
                        control.Initialize(_presenter.DontSeeProfilePresenter);
                        header = GetHeader(control, state);
                        break;
                    }

                case LoginViewState.ChooseInstance:
                    {
                        var control = new ChooseInstance();
                        control.Initialize(_presenter.ChooseInstancePresenter);
                        header = GetHeader(control, state);
                        break;
                    }

                case LoginViewState.ChooseProfile:
                    {
                        var control = new ChooseProfile();
                        control.Initialize(_presenter.ChooseProfilePresenter);
                        header = GetHeader(control, state);
                        break;
                    }
                case LoginViewState.SyncProgress:
                    {
                        _syncProgress = new SyncProgress();
                        _syncProgress.Initialize(_presenter.SyncProgressPresenter);
                        header = _syncProgress;
                        break;
                    }
                case LoginViewState.ForcedUpdate:
                    {
                        var control = new ForcedUpdate();
                        control.Initialize(_presenter.ForcedUpdatePresenter, CloseClick);
                        header = GetHeader(control, state);
                        break;
                    }
                case LoginViewState.None:
                    {
                        // The header stays null, so null is cached for None and SelectedControl is
                        // cleared.
                        break;
                    }
                case LoginViewState.MigrationNotice:
                    {
                        var control = new MigrationNotice();
                        control.Initialize(_presenter.MigrationNoticePresenter);
                        header = GetHeader(control, state);
                        break;
                    }
                case LoginViewState.Homeowner:
                    {
                        // Returns before caching, so nothing is stored and every later Homeowner
                        // change runs this switch again.
                        return;
                    }
                case LoginViewState.MultiUserSyncUninstall:
                    {
                        var control = new MultiUserSyncUninstallView();
                        control.Initialize(_presenter.MultiUserSyncUninstallPresenter, CloseClick);
                        header = control;
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException(nameof(state), state, null);
                    }
            }

            // Add cannot hit a duplicate key here, because a cached state returned early above.
            _subViews.Add(state, header);
            SelectedControl = header;
        }

        private void RestartLogin()
        {
            CloseDialog(LoginResult.Restart);
        }

        /// <summary>
        /// Returns a new brush on each call; Initialize uses it as the data-migration background.
        /// </summary>
        public static SolidColorBrush GetTricklerBrush()
        {
            Color color = (Color)ColorConverter.ConvertFromString("#414F55");
            return new SolidColorBrush(color);
        }

        /// <summary>
        /// True from construction until OnClosed clears the static reference.
        /// </summary>
        public static bool LoginSessionActive => _loginViewRef != null;

        private void CloseClick(LoginResult result)
        {
            CloseDialog(result);
        }

        /// <summary>
        /// Runs on the UI thread through Dispatcher.Invoke, so callers on other threads can close
        /// the window. The presenter keeps the full LoginResult, but the WPF DialogResult is true
        /// only for OK, so Back and Restart both read as false to the caller of ShowDialog.
        /// </summary>
        private void CloseDialog(LoginResult result)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                this._presenter.DialogResult = result;
                this.DialogResult = (result == LoginResult.OK);
                this.Close();
            });
        }

        /// <summary>
        /// The credentials must be in args before this handler returns. Off the UI thread it queues
        /// SetUiResult and polls every 100 ms until the dispatcher operation completes, blocking
        /// the calling thread for as long as the dialog is open.
        /// </summary>
        private static void HttpUtils_AuthenticateProxy(ProxyServerEventArgs args)
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                // We are already on the UI thread
                SetUiResult(args);
            }
            else
            {
                var isComplete = false;
                var op = Application.Current.Dispatcher.BeginInvoke((Action)(() => SetUiResult(args)));
                op.Completed += (s, e) => { isComplete = true; };
                while (!isComplete)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Fills in a missing info object and owner, so each message routed here is parented to
        /// this window.
        /// </summary>
        private void ShowMessage(MessageType type, string message, MessageBoxInfo info, MessageBoxAutoId autoId)
        {
            if (info == null)
            {
                info = new MessageBoxInfo();
            }
            if (info.Owner == null)
            {
                info.Owner = this;
            }
            MessageBoxNew.Show(type, message, info, autoId);
        }

        /// <summary>
        /// The position is saved before teardown so the next instance reopens here. Detaching and
        /// unsubscribing stop the presenter and the proxy event from reaching this closed window.
        /// </summary>
        private void LoginView_OnClosed(object sender, EventArgs e)
        {
            _syncProgress?.CleanUpControl();
            _closed = true;
            _xLocation = Left;
            _yLocation = Top;
            DetachAllActionsAndEvents();
            WebProxyExt.AuthenticateProxy -= HttpUtils_AuthenticateProxy;
            _loginViewRef = null;
        }

        private void DetachAllActionsAndEvents()
        {
            // Guards against a window that is closed before Initialize set the presenter.
            if (_presenter == null) return;
            _presenter.StateChanged = null;
            _presenter.OnInstanceSyncComplete = null;
            _presenter.LoginControlPresenter.CloseLogin = null;
            _presenter.Close();
            _presenter.LoginControlPresenter.OnLoginComplete = null;
            if (_presenter.MultiUserSyncUninstallPresenter != null)
            {
                _presenter.MultiUserSyncUninstallPresenter.SyncCompleted = null;
            }
            _presenter.OnInstanceSyncComplete = null;
            _presenter.OnUninstallSyncComplete = null;
            _presenter.OnShowSkipSyncMessage = null;
            _presenter.LoginControlPresenter.CloseLogin = null;
            _presenter.ShowMessage -= ShowMessage;
            _presenter.LoginControlPresenter.ShowMessage -= ShowMessage;
            _presenter.ChooseInstancePresenter.ShowMessage -= ShowMessage;
            LoginPresenter.OnSingleSignOnComplete = null;
        }

        /// <summary>
        /// Closing is cancelled while the presenter reports a sync in progress, after a message
        /// asks the user to wait.
        /// </summary>
        private void LoginView_OnClosing(object sender, CancelEventArgs e)
        {
            if (this._presenter.IsSyncing)
            {
                MessageBoxNew.Show(MessageType.OK, RS.PLEASE_ALLOW_JALTEREL_TO_FINISH);
                e.Cancel = true;
            }
        }

        private void LoginView_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // The Topmost set in OnLoginLoad is cleared once the window receives focus.
            Topmost = false;
        }

        private void OnLoginLoad(object sender, EventArgs e)
        {
            // A minimized owner is restored first. Topmost is skipped when ForceNoTopmost is set.
            if (Owner != null && Owner.WindowState == WindowState.Minimized)
            {
                Owner.WindowState = WindowState.Normal;
            }
            if (!LoginPresenter.ForceNoTopmost)
            {
                Topmost = true;
            }

            LoginAnalyticsLogger.Instance.LogLoginLoaded(LoginPresenter.IsReauthMode);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System with SystemKey F4. In reauth mode it is marked handled,
            // so the window cannot be closed from the keyboard.
            if (e.Key == Key.System && e.Handled == false && Key.F4 == e.SystemKey)
            {
                if (LoginPresenter.IsReauthMode)
                {
                    e.Handled = true;
                }
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The HwndSource exists only once the window handle is created, which is why the hook
            // is added here.
            HwndSource hWndSourceHook = HwndSource.FromVisual(this) as HwndSource;
            hWndSourceHook?.AddHook(WndProcHook);

            base.OnSourceInitialized(e);
        }

        internal static void ScrollViewerPreviewMouseWheel(ScrollViewer scv, MouseWheelEventArgs e)
        {
            // Scrolls by the raw wheel delta; a forward notch of 120 lowers the vertical offset by
            // 120. Marking the event handled stops the default scrolling.
            double delta = e.Delta;
            scv.ScrollToVerticalOffset(scv.VerticalOffset - delta);
            e.Handled = true;
        }

        /// <summary>
        /// Shows the proxy dialog modally, owned by the current login window. An OK result copies
        /// the username and password into args; any other result sets Cancel.
        /// </summary>
        private static void SetUiResult(ProxyServerEventArgs args)
        {
            var model = new ProxyAuthenticationModel(args.Uri);
            var proxyPresenter = new ProxyAuthenticationPresenter(model);
            var view = new ProxyAuthenticationView();
            view.SetOwnerControl(_loginViewRef);
            view.ShowDialog(proxyPresenter);
            LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.EnterProxyCredentials);
            if (model.DialogResult == Result.OK)
            {
                args.UserName = model.Username;
                args.Password = model.Password;
            }
            else
            {
                args.Cancel = true;
            }
        }

        private void WindowMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging is allowed only after Initialize, outside reauth mode, and while no async
            // login is running.
            if (e.ChangedButton == MouseButton.Left && _presenter != null &&
                LoginPresenter.IsReauthMode == false &&
                !_presenter.LoginControlPresenter.IsLoggingInAsync)
            {
                DragMove();
            }
        }

        /// <summary>
        /// This is used to release the left mouse button capture after dragging the window.
        /// When the RegionControls are displayed we will release the capture so that the popup 
        /// is receiving the mouse events. If WPF has the capture, then the WPF windows are not
        /// receiving the mouse events. Which means the KeyUp module does not work.
        /// </summary>
        private static IntPtr WndProcHook(IntPtr hwnd,
            int msg, IntPtr wParam, IntPtr lParam,
            ref bool handeled)
        {
            // StopDraggingWindow is a one-shot flag: the next message through this hook releases
            // mouse capture and clears the flag. The message is marked handled, and IntPtr.Zero is
            // returned.
            if (LoginPresenter.StopDraggingWindow)
            {
                User32.ReleaseCapture();
                LoginPresenter.StopDraggingWindow = false;
                handeled = true;
            }
            return IntPtr.Zero;
        }
    }
}
