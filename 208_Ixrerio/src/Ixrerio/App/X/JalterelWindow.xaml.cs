/*
 * Sets up and runs the main window. OnInitialize connects the hosted control and runs the
 * automatic processing. If the presenter's SOResults then report a shutdown, it stops there.
 * Otherwise it adds key bindings, sizes the window, starts a periodic memory-reclaim timer and
 * arranges for the new-features dialog. The GC path runs in this order: a 10-second tick arms a
 * one-shot DispatcherInactive hook, and the hook starts a background collection. The static
 * _collecting flag and ApplicationData.Collect gate each step. While the new-features dialog is
 * open, IsActiveWin dims the window with a faded black border and an adorner.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Ixrerio.App.FieldApp;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.App.Helper;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Core.Sys;
using Core.Data;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.X
{
    /// <summary>
    /// Interaction logic for JalterelWindow.xaml
    /// </summary>
    public partial class JalterelWindow : JalterelWindowWrapper
    {
        /// <summary>
        /// Static version string, read from BuildNo.EXE_VERSION, that is passed both to the
        /// presenter's should-show check and to the new-features model.
        /// </summary>
        private static string _whatsNewVersion = BuildNo.EXE_VERSION;
        public JalterelWindow()
        {
            // The theme is set before InitializeComponent builds the XAML controls.
            StyleManager.ApplicationTheme = Core.UI.DefaultStyle.APP_THEME;

            InitializeComponent();
        }
        protected override void OnInitialize(JalterelWindowPresenter presenter)
        {
            base.OnInitialize(presenter);
            ShowInTaskbar = true;
            SizeToContent = SizeToContent.Manual;
            _jalterelControl.Initialize(presenter.JalterelControlPresenter);
            _jalterelControl.PriceListsDeleted += OnPriceListsDeleted;
            // The automatic processing runs first; if it leaves SOResults.ShuttingDown set, none
            // of the later setup happens, so there are no key bindings, saved size, GC timer,
            // Loaded handler or new-features dialog.
            ProceeSmartObjectAutomatically(_presenter.AppDatabase, _presenter.XfrDelegates);
            if (_presenter.XfrDelegates.SOResults.ShuttingDown)
                return;

            InitKeyBindings(presenter);
            // Gives the presenter a delegate it can call to have the window copy its current
            // geometry into presenter.WindowInfo.
            presenter.SaveWindowInfo =new System.Action(SaveWindowInfo);
            
             SetWindowSizeAndPosition();
            InitGCTimer();
            this.Loaded += JalterelWindow_Loaded;
            presenter.JalterelControlPresenter.ShowNewFeatures += ShowNewFeaturesWindow;
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The busy cursor stays until OnContentRendered puts back the arrow after the first
            // render.
            Mouse.SetCursor(Cursors.AppStarting);
            Activate();
        }
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            
            Mouse.SetCursor(Cursors.Arrow);
        }
        protected override void OnClosedCleanUp()
        {
            if (_jalterelControl != null)
            {
                _jalterelControl.PriceListsDeleted -= OnPriceListsDeleted;
            }
            // Removes a hook a tick may have armed if the dispatcher never went idle before the
            // window closed; removing a handler that is not subscribed has no effect.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Hooks.DispatcherInactive -= HooksOnDispatcherInactive;
            if (_gcTimer != null)
            {
                _gcTimer.Tick -= GCTimerOnTick;
            }
            base.OnClosedCleanUp();
        }
        #region Events

        public event EventHandler<PriceListsDeletedEventArgs> PriceListsDeleted;

        private void OnPriceListsDeleted(object sender, PriceListsDeletedEventArgs e)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot cause a null call; the event is re-raised with this
            // window as sender.
            EventHandler<PriceListsDeletedEventArgs> handler = PriceListsDeleted;
            if (handler != null) handler(this, e);
        }
        #endregion
        #region Size/Position

        private void SetWindowSizeAndPosition()
        {
            
            // If the old windowinfo is available, then
            // set the window according to that.
            bool hasValidWindowInfo = false;
            if (_presenter != null && _presenter.WindowInfo != null)
            {
                WindowInfo.WindowInfoRectangle rect = _presenter.WindowInfo.Rectangle;
                // A saved rectangle is accepted if either side meets the minimum, e.g. 800x600 is
                // rejected but 1280x700 is accepted.
                if (rect.Height >= 768 || rect.Width >= 1024)
                {
                    hasValidWindowInfo = true;
                }
            }

            if (hasValidWindowInfo)
            {
                base.SetWindowInfo(_presenter.WindowInfo, true);
            }
            else
            {
                // Fallback is 75% of the work area, raised to at least 1024x768: a 1920x1040 area
                // gives 1440x780, and a 1280x720 area gives 960x540, which is raised to 1024x768.
                System.Windows.Rect area = SystemParameters.WorkArea;
                double width = area.Width * 0.75;
                double height = area.Height * 0.75;
                
                if (width < 1024d)
                {
                    width = 1024d;
                }
                if (height < 768d)
                {
                    height = 768d;
                }
                Width = width;
                Height = height;
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
        #endregion
        #region KeyBindings

        private void InitKeyBindings(JalterelWindowPresenter presenter)
        {
            // Register the New Project Shortcut [Ctrl + N]
            KeyBinding kb = new KeyBinding(presenter.JalterelControlPresenter.NewProjectCommand,
                Key.N, ModifierKeys.Control);

            // Window-level bindings fire wherever focus is inside the window.
            InputBindings.Add(kb);

            // Register the Available flags binding
            InputBindings.Add(new KeyBinding(presenter.JalterelControlPresenter.AvailableFlagsCommand,
                Key.F12, ModifierKeys.Control));
        }

        #endregion
        #region Memory Management

        private DispatcherTimer _gcTimer;
        /// <summary>
        /// Static and shared between threads: set on the UI thread and cleared by Collect on the
        /// background thread, so a new collection cannot start while one is running.
        /// </summary>
        private static bool _collecting;

        private void InitGCTimer()
        {
            // Enabled at creation; a tick does not collect, it only waits for the dispatcher to go
            // idle.
            _gcTimer = new DispatcherTimer
                           {
                               Interval = new TimeSpan(0, 0, 10),
                               IsEnabled = true
                           };
            _gcTimer.Tick += GCTimerOnTick;
        }

        private void GCTimerOnTick(object sender, EventArgs eventArgs)
        {
            if (_collecting || !ApplicationData.Collect)
            {
                return;
            }
            // Deferring to DispatcherInactive means the collection starts only once the UI thread
            // has emptied its queue.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Hooks.DispatcherInactive += HooksOnDispatcherInactive;
        }

        private void HooksOnDispatcherInactive(object sender, EventArgs eventArgs)
        {
            // Unhooked first so the handler runs once per arming; the flags are checked again
            // because they may have changed since the tick.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Hooks.DispatcherInactive -= HooksOnDispatcherInactive;
            if (_collecting || !ApplicationData.Collect)
            {
                return;
            }
            _collecting = true;
            // Clearing Collect means later ticks do nothing until something sets
            // ApplicationData.Collect again.
            ApplicationData.Collect = false;
            ReclaimMemory();
        }

        private static void ReclaimMemory()
        {
            // A lowest-priority background thread keeps the UI thread free and does not keep the
            // process alive on exit.
            Thread thread = CoreThread.Create("Fendanex Reclaim Memory", Collect);
            thread.Priority = ThreadPriority.Lowest;
            thread.IsBackground = true;
            thread.Start();
        }

        private static void Collect()
        {
            GC.Collect();
            // The second Collect reclaims objects whose finalizers have just run, which the first
            // pass could not free.
            GC.WaitForPendingFinalizers();
            GC.Collect();
            // Cleared only after both passes, so the next armed idle can start another collection.
            _collecting = false;
        }

        #endregion
        #region New Features

        private void JalterelWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Detached at once, so the automatic check happens only on the first load.
            this.Loaded -= JalterelWindow_Loaded;
            ShowNewFeaturesWindow(true);
        }

        private void ShowNewFeaturesWindow(bool autoLoadWindow)
        {
            // The presenter decides from the version and from whether this is the automatic start;
            // a new adorner over _borderwin is created each time the check passes.
            if (_presenter.ShouldNewFeaturesShow(_whatsNewVersion, autoLoadWindow))
            {
                _adorner = new SmokeAdorner(_borderwin);
                if (autoLoadWindow)
                {
                    // Start up the Timer to Auto Show the New Features
                    // This Timer is just a delay to load the New Features
                    // Window.
                    DispatcherTimer timer = new DispatcherTimer
                    {
                        Interval = new TimeSpan(0, 0, 1),
                        IsEnabled = true
                    };
                    timer.Tick += newFeaturesTimer_Tick;
                    return;
                }
                LaunchNewFeaturesWindow(autoLoadWindow);
            }
        }

        private void newFeaturesTimer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            if (timer != null)
            {
                // Stopped and unhooked so the delay fires once.
                timer.Stop();
                timer.Tick -= newFeaturesTimer_Tick;
            }
            LaunchNewFeaturesWindow(true);
        }

        private void LaunchNewFeaturesWindow(bool autoLoadWindow)
        {
            // Setting false attaches the adorner and fades in the dim border before the dialog
            // opens; NewFeaturesClosing sets it back to true.
            IsActiveWin = false;

            // Create the model for the New Features.
            var model = new NewFeaturesModel(_presenter.Xm8State, _whatsNewVersion, autoLoadWindow);

            // Create a new instance of the Presenter.

            var presenter = new NewFeaturesPresenter(model);
            // Create a new instance of the New Features Window.
            var window = new NewFeaturesWindow() { Owner = this };
            window.Closing += NewFeaturesClosing;
            // Show the dialog to the user.
            window.ShowDialog(presenter);
        }

        private void NewFeaturesClosing(object sender, CancelEventArgs e)
        {
            NewFeaturesWindow win=sender as NewFeaturesWindow;
            if (win != null)
                win.Closing -= NewFeaturesClosing;
            IsActiveWin = true;
        }

        #endregion
        #region Adorner Code 

        private SmokeAdorner _adorner;

        private bool isActiveWin = true;

        private enum FadeDirection
        {
            FadeIn,
            FadeOut
        }
        
        public bool IsActiveWin
        {
            get
            {
                return isActiveWin;
            }
            set
            {
                // Acts only on an actual change, so setting the same value twice cannot add the
                // adorner twice; true detaches, false attaches.
                if (isActiveWin != value)
                {
                    isActiveWin = value;
                    if (isActiveWin)
                        DettachWindowAdorner();
                    else
                        AttachWindowAdorner();
                }
            }
        }

        private void AttachWindowAdorner()
        {
            _borderwin.Visibility = Visibility.Visible;
            // Requires _adorner to have been created by ShowNewFeaturesWindow before IsActiveWin
            // is set to false.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(_borderwin);
            layer.Add(_adorner);
            FadeAnimation(_borderwin, FadeDirection.FadeIn);
        }

        private void DettachWindowAdorner()
        {
            FadeAnimation(_borderwin, FadeDirection.FadeOut);

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(_borderwin);
            layer.Remove(_adorner);
            _borderwin.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each call builds a new black brush whose opacity animates between 0 and 0.4 over 0.3 s,
        /// and puts it in place of the border's background.
        /// </summary>
        private void FadeAnimation(Border border, FadeDirection fadeDirection)
        {
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            if (fadeDirection == FadeDirection.FadeIn)
            {
                doubleAnimation.From = 0.0;
                doubleAnimation.To = 0.4;
            }
            else
            {
                doubleAnimation.From = 0.4;
                doubleAnimation.To = 0.0;
            }
            doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.3));

            SolidColorBrush brush = new SolidColorBrush();
            brush.Color = Colors.Black;

            brush.BeginAnimation(Brush.OpacityProperty, doubleAnimation);
            border.Background = brush;
        }

        #endregion

        void SaveWindowInfo()
        {
            if (_presenter != null)
            {
                // Writes the same WindowInfo that SetWindowSizeAndPosition reads when it checks
                // for saved geometry.
                _presenter.WindowInfo = GetWindowInfo();
            }
        }

        static void ProceeSmartObjectAutomatically(IAppDatabase appDatabase, XfrDelegates xfrDelegates)
        {
            var importCount = 0;
            bool shuttingDown = false;
            // The local flag and count are passed on but ignored afterwards; the caller reads
            // shutdown state from xfrDelegates.SOResults.
            LaunchSpecial.DoAutomatic((AppDatabase)appDatabase, xfrDelegates,
                out shuttingDown, ref importCount);
        }
    }
}
