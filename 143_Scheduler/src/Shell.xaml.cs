/*
 * Runs the scheduler as a tray application. The constructor sets application info and language,
 * builds the tray icon, its menu and a one-minute timer, then creates the presenter over a new
 * model and adds the connection and backup tabs. Window_Loaded removes the tabs of unavailable
 * features, picks the starting tab and hooks WndProc, so window messages can reload and restore
 * the window or close it. Closing only hides the window unless _reallyClose was set first, so the
 * icon and timer keep running. Timer ticks and the connect and backup menu items pause the timer
 * while the presenter works, and show any returned error by restoring the window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.UI;
using Scheduler.View;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.UI.DataTransfer;

namespace Scheduler
{
    /// <summary>
    /// Closes the generic window base over the schedule presenter and model, giving a non-generic
    /// type to derive from.
    /// </summary>
    public class ShellWrapper : WindowBase<Presenter.SchedulePresenter, Model.ScheduleModel> {}

    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell
    {
        /// <summary>
        /// Win32 restore command, compared against the wParam of the system-command message in
        /// WndProc.
        /// </summary>
        private const int SC_RESTORE = 0xF120;
        private const int X_BUTTON_MESSAGE_NUMBER = 0x10;
        /// <summary>
        /// Gates Window_Closing: while it is false, a close is cancelled and the window is hidden.
        /// CloseSchedule, the Exit menu item and message 11026 set it before calling Close, so that
        /// close goes through.
        /// </summary>
        private bool _reallyClose;
        private NotifyIcon _notifyIcon;
        private ContextMenu _contextMenuNotifyIcon;
        private MenuItem _menuItemEServiceCenter;
        private MenuItem _menuItemExit;
        private MenuItem _menuItemOpen;
        private MenuItem _menuItemSep1;
        private MenuItem _menuItemSep2;
        private MenuItem _menuItemXactNetConnect;
        private MenuItem _menuItemBackup;
        private MenuItem _menuItemFendanexDocCom;
        /// <summary>
        /// WinForms timer that raises its ticks on the UI thread and drives ProcessTimer. The
        /// handlers that run longer work disable it while they run.
        /// </summary>
        private System.Windows.Forms.Timer _timer;
        /// <summary>
        /// Each view is set to null in Window_Loaded when its feature is unavailable, so every
        /// later use checks for null first.
        /// </summary>
        private ConnectControlView _cView;
        private BackupControlView _bView;
        /// <summary>
        /// Captured in Window_Loaded and wrapped in WindowWrapper to own dialogs; it stays
        /// IntPtr.Zero until then.
        /// </summary>
        private IntPtr _windowHandle;

        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true)]
        private static extern IntPtr GetAncestor(IntPtr hwnd, int flags);

        public Shell()
        {
            string errMsg;

            // we cannot do any updates until this call has been made
            ApplicationData.SetApplicationInfo(
                               ApplicationEnum.Timer,
                               SystemInformation.ComputerName,
                               out errMsg);

            // The language is restored before InitializeComponent builds the controls and before
            // LanguageReplacer rewrites their text.
            Core.Data.Language.RestoreLanguage();

            InitializeComponent();

            LanguageReplacer.Replace(this);

            // The title is set here and set again at the end of Init, after base.Initialize, so
            // the notify-icon text ends up as the final title.
            Title = Core.Data.Res.RS.XC_TIMERFORM_NOTIFY_ICON_TEXT;

            Init();
        }

        #region MenuItems
        /// <summary>
        /// Builds the tray icon and its eight-entry context menu: two link items, a separator,
        /// connect, backup, open, a separator and exit. It then starts the timer. The Index values
        /// match each item's position in the AddRange array.
        /// </summary>
        private void IconMenuInit()
        {
            _menuItemFendanexDocCom = new MenuItem { Index = 0, Text = RS.MENU_ITEM_FENDANEX };
            _menuItemFendanexDocCom.Click += OnFendanexDotCom;
            _menuItemEServiceCenter = new MenuItem { Index = 1, Text = RS.MENU_ITEM_E_SERVICE };
            _menuItemEServiceCenter.Click += OnEServiceCenter;
            // A WinForms MenuItem whose text is a single hyphen is drawn as a separator line.
            _menuItemSep1 = new MenuItem { Index = 2, Text = @"-" };
            _menuItemXactNetConnect = new MenuItem { Index = 3, Text = RS.MENU_ITEM_CONNECT_TO_XA };
            _menuItemXactNetConnect.Click += OnXactNetConnect;
            _menuItemBackup = new MenuItem { Index = 4, Text = RS.BACKUP_DATA };
            _menuItemBackup.Click += OnBackup;

            _menuItemOpen = new MenuItem { Index = 5, Text = RS.MENU_ITEM_OPEN_SCHEDULER };
            _menuItemOpen.Click += OnOpen;
            _menuItemSep2 = new MenuItem { Index = 6, Text = @"-" };
            _menuItemExit = new MenuItem {Index = 7, Text = RS.MENU_ITEM_CC_EXIT};
            _menuItemExit.Click += _menuItemExit_Click;

            _notifyIcon = new NotifyIcon { Text = Core.Data.Res.RS.XC_TIMERFORM_NOTIFY_ICON_TEXT };

            var iconStream = System.Windows.Application.GetResourceStream(new Uri(@"pack://application:,,/xc.ico")).Stream;
            _notifyIcon.Icon = new System.Drawing.Icon(iconStream);
            _contextMenuNotifyIcon = new ContextMenu();
            _notifyIcon.ContextMenu = _contextMenuNotifyIcon;
            // The icon becomes visible here and stays in the tray until RemoveNotifyIcon hides and
            // disposes it.
            _notifyIcon.Visible = true;
            _notifyIcon.DoubleClick += _notifyIcon_DoubleClick;

            _contextMenuNotifyIcon.MenuItems.AddRange(new[] {
                _menuItemFendanexDocCom,
                _menuItemEServiceCenter, 
                _menuItemSep1, 
                _menuItemXactNetConnect, 
                _menuItemBackup, 
                _menuItemOpen, 
                _menuItemSep2, 
                _menuItemExit 
            });

            // The interval is in milliseconds, so 60000 gives one tick per minute. Enabled = true
            // starts the timer immediately.
            _timer = new System.Windows.Forms.Timer { Enabled = true, Interval = 60000 };
            _timer.Tick += _timer_Tick;
        }

        private void _notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the icon shows and activates the window without forcing it above
            // other windows.
            RestoreMe(false);
        }
        #endregion

        #region Win Form Handlers

        /// <summary>
        /// Builds the tray menu first, then creates the presenter over a new ScheduleModel and
        /// passes it to base.Initialize.
        /// </summary>
        private void Init()
        {
            IconMenuInit();

            _presenter = new Presenter.SchedulePresenter(new Model.ScheduleModel());

            ShowInTaskbar = true;
            base.Initialize(_presenter);

            // Replace the title here, overriding what is loaded from resources
            Title = Core.Data.Res.RS.XC_TIMERFORM_NOTIFY_ICON_TEXT;
        }

        /// <summary>
        /// Wires the presenter events, adds both tabs and then runs InitialSetup. If setup fails,
        /// it unlocks the table, removes the tray icon and shuts down, returning before LoadData
        /// and the base OnInitialize.
        /// </summary>
        protected override void OnInitialize(Presenter.SchedulePresenter presenter)
        {
            _presenter.WriteLog += WriteLog;
            _presenter.DisplayMessage += DisplayMessage;
            _presenter.CloseSchedule += CloseSchedule;

            _cView = new ConnectControlView();
            // The numbers 1 and 2 only set TabIndex; the order of the tabs in the control follows
            // the order of the Add calls.
            AddTab(_cView, _presenter, RS.XA_CONNECTION, 1);
            _bView = new BackupControlView();
            AddTab(_bView, _presenter, RS.DATA_XFER_BACKUP, 2);

            string errMsg = string.Empty;
            if (!_presenter.InitialSetup(ref errMsg))
            {
                _presenter.UnlockTable();

                // The icon is removed before Shutdown so the tray icon does not linger after the
                // process ends.
                RemoveNotifyIcon();
                System.Windows.Application.Current.Shutdown();

                return;
            }

            LoadData();

            base.OnInitialize(presenter);
        }

        private void DocToControls()
        {
            // Pushes document values into whichever views still exist; a view removed in
            // Window_Loaded is null and is skipped.
            if (_cView != null) _cView.DocToControls();
            if (_bView != null) _bView.DocToControls();
        }

        private void LoadData()
        {
            // Used at startup and again by Cancel, where reloading from the documents discards
            // edits that were not saved.
            DocToControls();
            PrepStartUp();
        }

        private void PrepStartUp()
        {
            var canUpdate = false;
            // IsAppRegisteredForStartup reports through canUpdate whether the startup setting can
            // be changed. When it cannot, the checkbox is hidden, and _btnOK_Click then skips the
            // registry update because IsVisible is false.
            var run = _presenter.IsAppRegisteredForStartup(ref canUpdate);

            if (canUpdate)
                _checkBoxStartup.IsChecked = run;
            else
                _checkBoxStartup.Visibility = System.Windows.Visibility.Hidden;
        }

        private static void DisplayMessage(Presenter.MessageType type,
                                                         string reason)
        {
            // Both MessageType values are covered; any other value shows nothing.
            switch (type)
            {
                case Presenter.MessageType.InfoNoParent:
                    MessageBoxOld.InfoNoParent(reason);
                    break;
                case Presenter.MessageType.SeriousErrorNoParent:
                    MessageBoxOld.SeriousErrorNoParent(reason);
                    break;
            }
        }

        private static void WriteLog(string reason)
        {
            // Every presenter log line is written at Warning level, whatever its content.
            Log.WriteLog(LogLevel.Warning, reason);
        }

        private void CloseSchedule()
        {
            // Stops the timer before closing so no tick runs during the close. It then sets
            // _reallyClose so Window_Closing lets the close proceed instead of hiding.
            _timer.Enabled = false;
            _reallyClose = true;
            this.Close();
        }

        private void RestoreMe(bool topMost)
        {
            Show();
            // Raises the window to topmost when asked, activates it, then clears Topmost. The
            // window comes to the front without staying above other windows.
            Topmost = topMost;
            Activate();
            Topmost = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_reallyClose)
            {
                // Cancelling and hiding keeps the process, tray icon and timer alive. The Close in
                // _btnOK_Click also ends up here, so OK only hides the window.
                e.Cancel = true;
                Hide();
            }
            else
            {
                // On a real close, the tray icon is removed, the WndProc hook is detached if the
                // handle still exists, and the presenter's table lock is released.
                RemoveNotifyIcon();
                var myHandle = new WindowInteropHelper(this).Handle;
                if (!myHandle.Equals(IntPtr.Zero))
                {
                    var src = HwndSource.FromHwnd(myHandle);
                    if (src != null)
                        src.RemoveHook(WndProc);
                }

                _presenter.UnlockTable();
            }
        }

        private void RemoveNotifyIcon()
        {
            if (_notifyIcon != null)
            {
                _notifyIcon.Visible = false;
                _notifyIcon.Dispose();
                _notifyIcon = null;
            }
        }

        /// <summary>
        /// This hook never sets handled, so every message, including those it acts on, still
        /// reaches normal window processing. It always returns zero.
        /// </summary>
        private IntPtr WndProc(IntPtr hWnd,
                               int msg,
                               IntPtr wParam,
                               IntPtr lParam,
                               ref bool handled)
        {
            switch (msg)
            {
                // 0x112 is the Win32 system-command message; its wParam carries the command and is
                // compared only with SC_RESTORE.
                case 0x112:
                    // Execute the appropriate code for this message.
                    int sW = wParam.ToInt32();
                    if (sW == SC_RESTORE)
                    {
                        // Before restoring, the document is reloaded from the core tables and
                        // pushed to the views, so the window shows the current settings rather
                        // than earlier control values.
                        _presenter.LoadDoc(_presenter.Xm8Tbls.CoreTables);
                        DocToControls();
                        RestoreMe(true);
                    }

                    break;
                // This message is handled like a restore: reload the document, refresh the views
                // and bring the window forward on top.
                case 11025:
                    lParam.ToInt32();

                    _presenter.LoadDoc(_presenter.Xm8Tbls.CoreTables);
                    DocToControls();
                    RestoreMe(true);
                    break;
                case 11026:
                    // Sets _reallyClose before Close, so the window really closes rather than
                    // hiding.
                    _reallyClose = true;
                    Close();
                    break;
                case X_BUTTON_MESSAGE_NUMBER:
                    break;
            }
            return IntPtr.Zero;
        }

        private void AddTab([Core.Sys.NotNull] System.Windows.Controls.UserControl view,
                            Presenter.SchedulePresenter presenter,
                            [Core.Sys.NotNull] string header,
                            int tabIndex)
        {
            // A header that is already present makes the call a no-op, so each header appears at
            // most once. Later lookups rely on headers being unique.
            if (FindTabByHeader(header) != null) return;

            var items = _tabs.Items;

            var tab = new Telerik.Windows.Controls.RadTabItem
                          {
                              DataContext = presenter,
                              Content = view,
                              Header = header,
                              TabIndex = tabIndex
                          };

            items.Add(tab);
        }

        /// <summary>
        /// Linear search that compares each tab header's string form with header and returns the
        /// first match. It returns null when nothing matches, including when header is null.
        /// </summary>
        private Telerik.Windows.Controls.RadTabItem FindTabByHeader([Core.Sys.CanBeNull] string header)
        {
            foreach (Telerik.Windows.Controls.RadTabItem item in _tabs.Items)
                if (item.Header != null && item.Header.ToString() == header) return item;

            return null;
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var xm8State = _presenter.Xm8State;
            Telerik.Windows.Controls.RadTabItem current = null;

            #region Xnet tab
            // is XactNet available?
            var xNetTab = FindTabByHeader(RS.XA_CONNECTION);
            // If the connection feature is unavailable, its tab, view and menu item are removed.
            // If the feature is available and registered, its tab becomes the candidate selection.
            // Otherwise the view stays but is disabled, and selection falls back to the first tab.
            if (!xm8State.IsAvailable(AvailableEnum.XactNet))
            {
                if (xNetTab != null)
                    _tabs.Items.Remove(xNetTab);
                _cView = null;
                _menuItemXactNetConnect.Visible = false;
            }
            else if (XactNetUtils.IsRegistered(xm8State))
            {
                current = xNetTab;
            }
            else
            {
                _cView.IsEnabled = false;
            }
            #endregion

            #region Backup tab
            var bkTab = FindTabByHeader(RS.DATA_XFER_BACKUP);
            if (!xm8State.IsAvailable(AvailableEnum.DataTransferBackupRestore))
            {
                if (bkTab != null)
                    _tabs.Items.Remove(bkTab);
                _bView = null;
                _menuItemBackup.Visible = false;
            }
            else
            {
                // GetCommandLineArgs puts the program path at index 0, so index 2 is the second
                // argument. For args {exe, x, backup} the backup tab is chosen, overriding any
                // connection tab chosen above.
                var commandLineArgs = Environment.GetCommandLineArgs();
                if (commandLineArgs.Length > 2 &&
                    commandLineArgs[2] == "backup")
                {
                    current = bkTab;
                }
            }
            #endregion

            // With no candidate, the first remaining tab is selected. When both tabs were removed
            // there is none, so the IXRERIO_INSUF_PRIV text is shown and the startup checkbox is
            // collapsed.
            if (current == null && _tabs.Items.Count != 0)
            {
// ReSharper disable RedundantCast
                current = _tabs.Items[0] as Telerik.Windows.Controls.RadTabItem;
// ReSharper restore RedundantCast
            }

            if (current != null)
                _tabs.SelectedItem = current;
            else
            {
                errorText.Text = RS.IXRERIO_INSUF_PRIV;
                _checkBoxStartup.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The handle is saved for WindowWrapper so that dialogs from validation, the timer and
            // the menu items are owned by this window.
            _windowHandle = new WindowInteropHelper(this).Handle;
            var src = HwndSource.FromHwnd(_windowHandle);
            if (src != null)
                src.AddHook(WndProc);

            // Started with /hidden (the Run key, SmallUpdate's restart): only the tray icon shows.
            if (_presenter.StartInTray)
                Hide();
        }

        /// <summary>
        /// Validates both remaining views without stopping at the first failure, so each tab is
        /// painted red on failure and light steel blue otherwise. If any view fails, the user is
        /// asked whether to continue. Example: connection valid, backup invalid paints the backup
        /// tab red, and a Yes answer still returns true.
        /// </summary>
        private bool ValidateFields()
        {
            var xNetIsValid = true;
            var bkIsValid = true;

            // xnet
            var xNetTab = FindTabByHeader(RS.XA_CONNECTION);
            if (_cView != null &&
                !_cView.ValidateFields())
            {
                xNetIsValid = false;
                xNetTab.Background = Brushes.Red;
            }
            else if (xNetTab != null)
                xNetTab.Background = Brushes.LightSteelBlue;

            // backup
            var bkTab = FindTabByHeader(RS.DATA_XFER_BACKUP);
            if (_bView != null &&
                !_bView.ValidateFields())
            {
                bkIsValid = false;
                bkTab.Background = Brushes.Red;
            }
            else if (bkTab != null)
                bkTab.Background = Brushes.LightSteelBlue;

            if (xNetIsValid && bkIsValid) return true;

            // One of them isn't valid
            var res = MessageBoxOld.YesNoQuestion(
                new WindowWrapper(_windowHandle), RS.SCHEDULE_DATA_INVALID);

            return res == System.Windows.Forms.DialogResult.Yes;
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Disabled while ProcessTimer runs, so a slow run, or a dialog that pumps messages,
            // cannot be re-entered by the next tick. An error is shown in errorText and restores
            // the window without forcing it on top.
            _timer.Enabled = false;
            System.Windows.Forms.IWin32Window window = new WindowWrapper(_windowHandle);
            string errMsg;
            _presenter.ProcessTimer(window, out errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                errorText.Text = errMsg;
                RestoreMe(false);
            }

            _timer.Enabled = true;
        }

        private void _btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The steps run in order: validation may abort, the views copy their controls into the
            // documents, the presenter saves, and the startup registry is updated only if the
            // checkbox is visible. Close then only hides the window, because _reallyClose is still
            // false.
            if (!ValidateFields())
                return;

            System.Windows.Forms.IWin32Window window = new WindowWrapper(_windowHandle);

            if (_cView != null)
                _cView.ControlsToDoc(window);

            if (_bView != null)
                _bView.ControlsToDoc(window);

            _presenter.SaveDoc();

            if (_checkBoxStartup.IsVisible)
                _presenter.UpdateSchedulerRegistry(_checkBoxStartup.IsChecked == true);

            errorText.Text = string.Empty;

            Close();
        }

        private void _btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Hides the window first, then reloads the controls from the documents, so the next
            // show starts from the saved values.
            Hide();

            LoadData();
        }

        private static void OnFendanexDotCom(object sender, EventArgs e)
        {
            // Hands the URL returned by Urls to Process.Start, which opens it with the system's
            // default handler.
            System.Diagnostics.Process.Start(Urls.GetURL(UrlEnum.Fendanex));
        }

        private static void OnEServiceCenter(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(Urls.GetURL(UrlEnum.Support));
        }

        private void OnXactNetConnect(object sender, EventArgs e)
        {
            // Follows the same pattern as the timer tick: pause the timer, start the client owned
            // by this window, show any error, then resume.
            _timer.Enabled = false;

            System.Windows.Forms.IWin32Window window = new WindowWrapper(_windowHandle);
            string errMsg;
            _presenter.StartConnectClient(window, false, out errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                errorText.Text = errMsg;
                RestoreMe(false);
            }

            _timer.Enabled = true;
        }

        private void OnBackup(object sender, EventArgs e)
        {
            // Pauses the timer around the backup client the same way, so a tick cannot start
            // presenter work while the backup runs.
            _timer.Enabled = false;

            System.Windows.Forms.IWin32Window window = new WindowWrapper(_windowHandle);
            string errMsg;
            _presenter.StartBackupClient(window, false, out errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                errorText.Text = errMsg;
                RestoreMe(false);
            }

            _timer.Enabled = true;
        }

        private void OnOpen(object sender, EventArgs e)
        {
            RestoreMe(true);
        }

        private void _menuItemExit_Click(object sender, EventArgs e)
        {
            // Sets _reallyClose so Close takes the real-close branch in Window_Closing instead of
            // hiding.
            _reallyClose = true;
            Close();
        }
        #endregion
    }

    /// <summary>
    /// Adapts a raw window handle to IWin32Window so WinForms dialogs and presenter calls can take
    /// this WPF window as their owner.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
