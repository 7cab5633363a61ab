/*
 * Hosts the main control-center window: it maps the presenter's menu items to views, sizes the
 * window, and runs background services tied to the window's lifetime. OnInitialize runs first and
 * hooks up the menu, the sync handler, the GC timer, display-change handling and connection
 * messages. The one-shot Loaded handler then sizes the window, installs the deauthentication
 * manager and may show the new-features dialog. While that dialog is open, IsActiveWin is false
 * and a smoke adorner fades in over the _borderwin border. OnClosedCleanUp undoes the
 * subscriptions and the timer, and puts a plain handler back into the shared network
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.UI;
using Core.UI.Converters;
using Jalterel.Core.Project;
using Ixrerio.App.Helper;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Queue;
using Ixrerio.UI.ControlCenter;
using Ixrerio.UI.ControlCenter.MenuViews;
using Ixrerio.UI.ControlCenter.MenuViews.Preferences;
using Ixrerio.UI.ControlCenter.MenuViews.Preferences.Sketch;
using Ixrerio.UI.Debugging;
using Ixrerio.UI.Low;
using Ixrerio.UI.Low.Menu;
using X;
using DialogResult = System.Windows.Forms.DialogResult;
using Shared.IoC;
using Shared.Networking.Bridge;
using Shared.Networking.Message;
using TinyMessenger;

namespace Ixrerio.App.X
{
    /// <summary>
    /// Interaction logic for MainJalterelWindow.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class MainJalterelWindow : MainJalterelWindowWrapper
    {
        /// <summary>
        /// One-shot timer; GarbageCollect restarts it, so each wait counts from the end of the
        /// previous run.
        /// </summary>
        private Timer _gcTimer;
        /// <summary>
        /// Kept from the constructor until Loaded, when it is handed to the
        /// DeauthenticationManager.
        /// </summary>
        private readonly Func<bool, bool, bool> _closeProjects;
        /// <summary>
        /// Subscription for ConnectionMessage; disposing it in CleanUpMessageActions ends delivery
        /// to this window.
        /// </summary>
        private TinyMessageSubscriptionToken _connectionToken;
        /// <summary>
        /// Created only when the new-features window is about to show, before IsActiveWin is set to
        /// false.
        /// </summary>
        private SmokeAdorner _adorner;

        /// <summary>
        /// Starts true, so no adorner is attached until the first change to false.
        /// </summary>
        private bool _isActiveWin = true;

        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private static readonly string _whatsNewVersion = BuildNo.EXE_VERSION;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active win.
        /// </summary>
        /// <value><c>true</c> if this instance is active win; otherwise, <c>false</c>.</value>
        public bool IsActiveWin
        {
            get { return _isActiveWin; }
            set
            {
                // Only a real change acts, so setting the same value twice never adds or removes
                // the adorner twice.
                if (_isActiveWin != value)
                {
                    _isActiveWin = value;
                    if (_isActiveWin)
                    {
                        // Becoming active fades the dim layer out and removes the adorner;
                        // becoming inactive does the reverse.
                        DettachWindowAdorner();
                    }
                    else
                    {
                        AttachWindowAdorner();
                    }
                }
            }
        }

        public MainJalterelWindow(Func<bool, bool, bool> closeProjects)
        {
            InitializeComponent();
            // Stored rather than used here; the deauthentication manager is built later, in the
            // Loaded handler.
            _closeProjects = closeProjects;
            // Runs once per window, at construction.
            ImageProxyWorkaround();
        }

        /// <summary>
        /// Sets the handler used when the server deauthenticates the user
        /// </summary>
        private void SetupDeauthenticationProcedures(Func<bool,bool,bool> closeProjects)
        {
            var networkFactory = IoCContainer.Instance.Resolve<INetworkFactory>();
            // Replaces the plain handler installed in OnInitialize. The manager gets this window,
            // the project-closing callback, a way to dim the window around an action, and a way to
            // restart the cloud queues.
            networkFactory.Configuration.ServerDeauthenticationHandler = new DeauthenticationManager(this,
                closeProjects,
                    TurnOffMainWindowOpacity,
                    RestartCloudServices);
        }

        protected override void OnInitialize(MainJalterelWindowPresenter presenter)
        {
            base.OnInitialize(presenter);

            var networkFactory = IoCContainer.Instance.Resolve<INetworkFactory>();
            // A plain handler is in place until Loaded swaps in the DeauthenticationManager.
            networkFactory.Configuration.ServerDeauthenticationHandler = new ServerDeauthenticationHandler();

            // The default menu item's data context may be some other type or missing; then
            // projects is null, and the sync and notification wiring below is skipped.
            var projects = presenter.ControlCenterMenu.GetDefaultMenuItem()?.GetDataContext()
                as LocalProjectsPresenter;

            var dashboardPresenter = projects?.DashboardPresenter;

            if (dashboardPresenter != null)
            {
                // Sync requests queued by DesktopCrudSyncQueue are routed to the dashboard's
                // no-button sync.
                DesktopCrudSyncQueue.SyncHandler = dashboardPresenter.HandleSyncAsyncNoButton;
            }

            if (projects != null)
            {
                var notificationsPresenter = projects.NotificationsPresenter;

                // Started without awaiting, so initialization goes on while notifications load.
                notificationsPresenter.GetNotificationsAsync();
            }

            ShowInTaskbar = true;
            // Assigned before the menu is initialized and the default item selected, so GetControl
            // is in place from the first item on.
            _menu.GetControlFunc = GetControl;
            _menu.InitializeMenu(presenter.ControlCenterMenu);
            presenter.ControlCenterMenu.SelectDefaultItemAsync();
            presenter.SaveWindowInfo = SaveWindowInfo;
            InitGcTimer();
            // The Loaded handler removes itself, so this setup runs once.
            Loaded += JalterelWindow_Loaded;
            // SystemEvents events are static; OnClosedCleanUp removes this handler so the event
            // does not keep holding the window.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEventsOnDisplaySettingsChanged;

            if (presenter.PerformBackgroundSync)
            {
                // The false argument is passed on to the dashboard's sync.
                dashboardPresenter?.HandleSyncAsync(false);
            }

            HookUpMessageActions();
        }


        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Shows the busy-start cursor as the window handle is created, then brings the window
            // to the front.
            Mouse.SetCursor(Cursors.AppStarting);

            Activate();
        }

        protected override void OnClosedCleanUp()
        {
            // Undoes the static display-change subscription from OnInitialize.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEventsOnDisplaySettingsChanged;
            if (_gcTimer != null)
            {
                // Stopped and unhooked before disposal so the timer is not left running a
                // collection after the window closes.
                _gcTimer.Stop();
                _gcTimer.Elapsed -= GarbageCollect;
                _gcTimer.Dispose();
            }
            if (_menu != null)
            {
                // Clears the view factory so the menu no longer holds a delegate into this window.
                this._menu.GetControlFunc = null;

            }

            CleanupDeauthManager();
            CleanUpMessageActions();
            base.OnClosedCleanUp();
        }

        private void CleanupDeauthManager()
        {
            var networkFactory = IoCContainer.Instance.Resolve<INetworkFactory>();
            // Only a DeauthenticationManager is disposed; if the plain handler is still installed,
            // the cast gives null and nothing is disposed.
            var handler = networkFactory.Configuration.ServerDeauthenticationHandler as DeauthenticationManager;
            handler?.Dispose();
            // The plain handler goes back into the shared configuration, so it no longer refers to
            // this closed window.
            networkFactory.Configuration.ServerDeauthenticationHandler = new ServerDeauthenticationHandler();
        }

        private void TurnOffMainWindowOpacity(Action action)
        {
            // Passed to the deauthentication manager, so the window is dimmed while the action
            // runs and restored afterward.
            UIWindowBase.ApplyAndRemoveOpacity(this, action);
        }

        private void RestartCloudServices()
        {
            // Restarts the estimate and global sync queues as needed, then refreshes the cloud
            // project list if that menu exists.
            EstimateQueue.Instance.StartQueueIfNeeded();
            GlobalSyncQueue.Instance.StartQueueIfNeeded();

            _presenter.ControlCenterMenu?.CloudProjectsMenu?.RefreshAsync();

        }

        private void ImageProxyWorkaround()
        {
            // Builds a BitmapImage from a fixed remote URI with OnLoad caching and ignored color
            // profile; the image is discarded once the method returns.
            var dummy = new BitmapImage();
            dummy.BeginInit();
            dummy.UriSource = new Uri("https://images.contents.example/");
            dummy.CacheOption = BitmapCacheOption.OnLoad;
            dummy.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
            dummy.EndInit();
        }

        

        private NotifyControl GetControl(MenuItemBase menuItem)
        {
            // Matching uses the runtime type's short name, not the full name; a null item yields a
            // null name and falls to the default case.
            var menuName = menuItem?.GetType().Name;

            switch (menuName)
            {
                // Both project views get their IsEnabled bound to the presenter, unlike the other
                // views.
                case "LocalProjectsMenu":
                    var localView = new LocalProjectsView();
                    SetBindingsOnProjectsView(localView);
                    return localView;

                case "CloudProjectsSubMenuItem":
                    var cloudView = new CloudProjectsView();
                    SetBindingsOnProjectsView(cloudView);
                    return cloudView;

                case "GeneralPreferencesMenu":
                    // Preference-style pages are wrapped in a DashboardNavHeader that reports
                    // selection changes back to the menu.
                    var generalPrefsLayout =
                        new DashboardNavHeader(new DashboardHeader())
                        {
                            SelectedControl = new GeneralPreferencesView(),
                            OnSelectionChanged = this._menu.OnSelectionChanged
                        };
                    return generalPrefsLayout;

                case "ProjectMenu":
                    var projPrefsLayout =
                        new DashboardNavHeader(new DashboardHeader())
                        {
                            SelectedControl = new ProjectPreferencesView(),
                            OnSelectionChanged = this._menu.OnSelectionChanged
                        };
                    return projPrefsLayout;

                case "PricingMenu":
                    var pricingPrefsLayout =
                        new DashboardNavHeader(new DashboardHeader())
                        {
                            SelectedControl = new PricingPreferencesView(),
                            OnSelectionChanged = this._menu.OnSelectionChanged
                        };
                    return pricingPrefsLayout;

                case "ThirdPartyMenu":
                    var tpPrefsLayout =
                        new DashboardNavHeader(new DashboardHeader())
                        {
                            SelectedControl = new ThirdPartyPreferencesView(),
                            OnSelectionChanged = this._menu.OnSelectionChanged
                        };
                    return tpPrefsLayout;

                case "SketchMenu":
                    // SketchMenu gets the header and callback but no SelectedControl.
                    var sketchLayout =
                        new DashboardNavHeader(new DashboardHeader())
                        {
                            OnSelectionChanged = this._menu.OnSelectionChanged
                        };
                    return sketchLayout;

                case "ViewEditMenu":
                    return new ViewEditView();

                case "PlacementMenu":
                    return new PlacementView();

                case "CalculationsMenu":
                    return new CalculationsView();

                case "ToolsMenu":
                    var toolsLayout =
                        new DashboardNavHeader(new DashboardHeader())
                        {
                            SelectedControl = new ToolsView(),
                            OnSelectionChanged = this._menu.OnSelectionChanged
                        };
                    return toolsLayout;
                
                case "HelpMenu":
                    return new HelpLandingPageView();

                default:
                    // Unknown menu types get no view.
                    return null;
            }
        }

        private void SetBindingsOnProjectsView(NotifyControl view)
        {
            // IsEnabled is the inverse of KeepFocusOnOverlayedView, so the project views are
            // disabled while the presenter keeps focus on an overlaid view.
            view.SetBinding(IsEnabledProperty, new Binding("KeepFocusOnOverlayedView")
            {
                Converter = new InvertedBoolConverter(),
                Source = _presenter
            });
        }
        
        private void SystemEventsOnDisplaySettingsChanged(object sender, EventArgs eventArgs)
        {
            // A display change re-runs the same sizing as at load, so a saved layout or the
            // default size is applied again.
            SetWindowSizeAndPosition();
        }

        private void SetWindowSizeAndPosition()
        {
            var loadSavedWindowInfo = false;
            // The saved rectangle is used only when saved info exists and is at least 700 high or
            // at least 1024 wide; one dimension meeting its minimum is enough.
            if (this._presenter.UiDoc.WinInfo != null)
            {
                var rect = this._presenter.WindowInfo.Rectangle;
                if (rect.Height >= 700 || rect.Width >= 1024)
                {
                    loadSavedWindowInfo = true;
                }
            }

            if (loadSavedWindowInfo)
            {
                this.SetWindowInfo(this._presenter.WindowInfo, true);
            }
            else
            {
                var rect = SystemParameters.WorkArea;
                // Otherwise the size is 75% of the work area, raised to at least 1024 by 700.
                // Example: a 1280 by 720 work area gives 960 by 540, which is raised to 1024 by
                // 700.
                var w = rect.Width*.75;
                var h = rect.Height*.75;
                if (w < 1024)
                    w = 1024;
                if (h < 700)
                    h = 700;

                this.Width = w;
                this.Height = h;

                // The default size is centered on screen; the saved-info branch leaves placement
                // to SetWindowInfo.
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        private void ShowSetAvailFlags()
        {
            // The window is dimmed while the modal debugging form is open; choosing OK restarts
            // with the flags the form set on Xm8State.
            UIWindowBase.ApplyAndRemoveOpacity(this, () =>
            {
                using (var win = new Xm8DebuggingForm())
                {
                    win.Initialize(this._presenter.Xm8State);
                    if (win.ShowDialog() == DialogResult.OK)
                    {
                        this._presenter.RestartJalterel(true, false);
                    }
                }
            });
        }

        private void InitGcTimer()
        {
            // 1200000 ms is 20 minutes; AutoReset false means the timer fires once until it is
            // restarted.
            _gcTimer = new Timer { Interval = 1200000, AutoReset = false }; //20 Minutes
            _gcTimer.Elapsed += GarbageCollect;
            _gcTimer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread, because this System.Timers.Timer has no synchronizing
        /// object.
        /// </summary>
        private void GarbageCollect(object sender, ElapsedEventArgs e)
        {
            // Collects only when ApplicationData.Collect is set, and clears the flag first so each
            // request leads to one collection.
            if (ApplicationData.Collect)
            {
                ApplicationData.Collect = false;
                // A full collection, then waiting for finalizers, lets objects freed by finalizers
                // be reclaimed by the second collection. CompactOnce makes that second blocking
                // collection also compact the large object heap, then resets itself.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                GC.Collect();
            }
            // Restarted on every tick, whether or not a collection ran, so checks keep happening
            // every 20 minutes.
            _gcTimer?.Start();
        }

        private void AttachWindowAdorner()
        {
            // The border is made visible before the adorner is added to its layer and the fade
            // starts.
            this._borderwin.Visibility = Visibility.Visible;
            AdornerLayer.GetAdornerLayer(this._borderwin).Add(_adorner);
            FadeAnimation(_borderwin, FadeDirection.FadeIn);
        }

        private void DettachWindowAdorner()
        {
            // The fade-out starts, then the adorner is removed and the border collapsed in the
            // same call.
            FadeAnimation(_borderwin, FadeDirection.FadeOut);
            AdornerLayer.GetAdornerLayer(this._borderwin).Remove(_adorner);
            this._borderwin.Visibility = Visibility.Collapsed;
        }

        private void JalterelWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once, so the setup below runs only on the first Loaded.
            Loaded -= JalterelWindow_Loaded;
            
            SetWindowSizeAndPosition();
            // Installs the DeauthenticationManager in place of the plain handler set in
            // OnInitialize.
            SetupDeauthenticationProcedures(_closeProjects);   
            // The true argument means the check runs as the automatic start-up showing.
            ShowNewFeaturesWindow(true);
        }

        private void ShowNewFeaturesWindow(bool autoLoadWindow)
        {
            // The presenter decides from the build version and the auto-load flag whether the
            // dialog is due.
            if (this._presenter.ShouldNewFeaturesShow(_whatsNewVersion, autoLoadWindow))
            {
                _adorner = new SmokeAdorner(this._borderwin);
                // auto load launches window after a delay
                if (autoLoadWindow)
                {
                    // Setting IsEnabled true starts the timer; the tick fires after one second.
                    var timer = new DispatcherTimer
                    {
                        Interval = new TimeSpan(0, 0, 1),
                        IsEnabled = true
                    };
                    timer.Tick += NewFeaturesTimer_Tick;
                }
                else
                {
                    // A manual request opens the dialog at once, without the delay.
                    LaunchNewFeaturesWindow(false);
                }
            }
        }

        private void NewFeaturesTimer_Tick(object sender, EventArgs e)
        {
            if (sender is DispatcherTimer timer)
            {
                // Stopping and unhooking makes the one-second timer fire only once.
                timer.Stop();
                timer.Tick -= NewFeaturesTimer_Tick;
            }

            LaunchNewFeaturesWindow(true);
        }

        /// <summary>
        /// Lauches the new features window.
        /// </summary>
        /// <param name="autoLoadWindow">if set to <c>true</c> [automatic load window].</param>
        private void LaunchNewFeaturesWindow(bool autoLoadWindow)
        {
            // Dims the main window before the modal dialog opens; NewFeaturesClosing undoes this.
            IsActiveWin = false;
            var presenter = new NewFeaturesPresenter(new NewFeaturesModel(_presenter.Xm8State, _whatsNewVersion, autoLoadWindow));
            var newFeaturesWindow = new NewFeaturesWindow { Owner = this };
            newFeaturesWindow.Closing += NewFeaturesClosing;
            // Blocks until the dialog closes, because it is shown modally with this window as its
            // owner.
            newFeaturesWindow.ShowDialog(presenter);
        }
        
        private void NewFeaturesClosing(object sender, CancelEventArgs e)
        {
            if (sender is NewFeaturesWindow win)
                win.Closing -= NewFeaturesClosing;
            IsActiveWin = true;
        }

        private void FadeAnimation(Border border, FadeDirection fadeDirection)
        {
            DoubleAnimation anim = new DoubleAnimation();
            // Fade in goes from 0 to 0.4 opacity, and fade out the reverse, over 0.3 seconds.
            if (fadeDirection == FadeDirection.FadeIn)
            {
                anim.From = 0;
                anim.To = .4;
            }
            else
            {
                anim.From = .4;
                anim.To = 0;
            }
            anim.Duration = new Duration(TimeSpan.FromSeconds(.3));
            SolidColorBrush brush = new SolidColorBrush();
            brush.Color = Colors.Black;
            // The animation is on a new black brush, not on the border itself, and the brush is
            // then set as the border's background.
            brush.BeginAnimation(RadialGradientBrush.OpacityProperty, anim);
            border.Background = brush;
        }

        private void CleanUpMessageActions()
        {
            _connectionToken?.Dispose();
        }
        private void HookUpMessageActions()
        {
            var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            // Delivery continues until _connectionToken is disposed on close.
            _connectionToken = hub.Subscribe<ConnectionMessage>(HandleConnectionMessage);
        }

        private static void HandleConnectionMessage(ConnectionMessage message)
        {
            // Copies the message content into the global connection state; it uses no window
            // state, so it is static.
            InternetConnection.Current.HasPreferredConnection = message.Content;
        }

        private void SaveWindowInfo()
        {
            try
            {
                // Assigned to the presenter's SaveWindowInfo callback; if reading the window info
                // throws, the error is swallowed and the previous WinInfo is kept.
                this._presenter.UiDoc.WinInfo = GetWindowInfo();
            }
            catch
            {
                //ignore
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Ctrl+F12 opens the debugging flags form only when DebugMode.SetAvail is true, and
            // the key is then marked handled.
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                && (e.Key == Key.F12) && DebugMode.SetAvail)
            {
                ShowSetAvailFlags();
                e.Handled = true;
                return;
            }

            // Otherwise the menu gets the key first; the base handler runs only if the menu did
            // not handle it.
            var handled = _menu.ProcessKeyDown(e);
            e.Handled = handled;
            if (!handled)
            {
                base.OnPreviewKeyDown(e);
            }
        }
    }
}
