/*
 * Backs a tray-style controller for the XCDownload Windows service, and only one instance of the
 * applet should stay alive. Initialize runs first: it sets up the service helper that every start,
 * stop and state query uses, then decides from the service mode, the command-line switches and any
 * other applet windows whether to start or stop the service, close other instances, and return
 * true or false. Later calls reach the service through one lazily built XCServiceCommand channel.
 * Download and import requests store the caller's callbacks, and the channel's completion
 * callbacks later use them. A pause starts a pool thread that polls until the pause ends. Static
 * helpers decide whether a path points at another machine, rewriting a share on this machine to
 * its local folder.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using Core.Busi;
using Core.Data;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Process = System.Diagnostics.Process;

namespace XCDownloadApplet
{
    /// <summary>
    /// Holds the open IPC channel, the database connection and the callbacks registered by the last
    /// download, import and pause requests; Dispose closes the IPC channel.
    /// </summary>
    public class AppletModel : IDisposable
    {
        /// <summary>
        /// Milliseconds PauseMonitorThread sleeps between checks of whether the service is still
        /// paused.
        /// </summary>
        private const int PAUSE_MONITOR_TIMEOUT = 3000;
        /// <summary>
        /// Long and short names of the two Boolean switches parsed in Initialize; the long names
        /// are the keys looked up in the parsed options.
        /// </summary>
        private const string CMD_OPT_DEVMODE_LONG = "devmode";
        private const string CMD_OPT_DEVMODE_SHORT = "d";
        private const string CMD_OPT_SERVICE_LONG = "service";
        private const string CMD_OPT_SERVICE_SHORT = "s";

        /// <summary>
        /// Window title every applet instance carries; FindOtherInstances recognises other
        /// instances by an exact match on it.
        /// </summary>
        [NotNull]
        public static string MainWindowTitle => RS.XCD_XACTCONTENTS_PREFERENCES;

        /// <summary>
        /// Callback through which every user-facing message is sent; StatusStub is the do-nothing
        /// default when a caller passes null.
        /// </summary>
        public delegate void StatusReport([NotNull]string message, MessageType msgType);
        public enum MessageType
        {
            Error,
            Warning,
            Info,
            None
        }

        /// <summary>
        /// EnumWindows keeps calling this for each top-level window while it returns true.
        /// </summary>
        public delegate bool EnumWindowsCallback(int hwnd, int lParam);
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "EnumWindows")]
        public static extern int EnumWindows(EnumWindowsCallback x, int y);

        /// <summary>
        /// Copies at most nMaxCount characters of the window's title into the builder.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowText")]
        public static extern void GetWindowText(int h, StringBuilder s, int nMaxCount);

        /// <summary>
        /// Queues the message to the window's thread and returns without waiting for it to be
        /// handled.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern IntPtr PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// What the service switch on the command line asks for: absent gives DoNothing, true gives
        /// EnableAndStart, false gives StopAndDisable.
        /// </summary>
        private enum ServiceOperation
        {
            DoNothing,
            EnableAndStart,
            StopAndDisable
        }

        /// <summary>
        /// Simplified state reported by GetServiceState, combining the service control mode with
        /// the operational state read over IPC.
        /// </summary>
        public enum ServiceState
        {
            NotInstalled,
            Disabled,
            Running,
            Downloading,
            Importing,
            UpdatePaused
        }

        /// <summary>
        /// Returns true only in the cases below where the service is running or is started and no
        /// other instance is left to close; false covers every other outcome, including a failed
        /// parse, an uninstalled service or a held mutex.
        /// </summary>
        public bool Initialize([NotNull]string name, [NotNull]string[] args)
        {
            // The named mutex is system-wide, so two applets launched together cannot both run
            // this decision logic; the one that cannot get it within 1 ms returns false.
            using (Mutex appletMutex = new Mutex(false, "XCDownloadAppletMutex"))
            {
                // The same mutex name is used by every applet instance.
                if (appletMutex.WaitOne(1))
                {
                    // _svcHelper is set only here, so every other member that touches the service
                    // must be called after Initialize.
                    _svcHelper = new ServiceHelper("XCDownload");
                    ServiceHelper.ServiceRunMode curSvcMode = _svcHelper.GetServiceRunMode();
                    // With no service installed, any running applet windows are closed and this
                    // instance also declines to run.
                    if (curSvcMode == ServiceHelper.ServiceRunMode.NotInstalled)
                    {
                        FindAndKillOtherInstances();
                        return false;
                    }

                    string reason;
                    // The failure reason is not checked; execution continues either way.
                    ApplicationData.SetApplicationInfo(ApplicationEnum.CustomXact, System.Environment.MachineName, out reason);

                    CommandLine cmdLine = new CommandLine(name);
                    cmdLine.AddOption(OptionType.Bool, CMD_OPT_DEVMODE_LONG, CMD_OPT_DEVMODE_SHORT,
                        CMD_OPT_DEVMODE_SHORT);
                    cmdLine.AddOption(OptionType.Bool, CMD_OPT_SERVICE_LONG, CMD_OPT_SERVICE_SHORT,
                        CMD_OPT_SERVICE_SHORT);

                    // On a parse error the usage text is shown and the applet does not start.
                    Dictionary<string, object> options = cmdLine.Parse(args);
                    if (!string.IsNullOrEmpty(cmdLine.ErrorMessage))
                    {
                        cmdLine.Usage();
                        return false;
                    }
                    // Devmode is on whenever the switch was given, regardless of its value.
                    DevMode = options.ContainsKey(CMD_OPT_DEVMODE_LONG);

                    // Service mode is read again after setup and is tested below as flags, so a
                    // value can satisfy several of the following checks.
                    ServiceHelper.ServiceRunMode svcMode = _svcHelper.GetServiceRunMode();
                    List<int> otherInstances = FindOtherInstances();
                    ServiceOperation svcOp = ServiceOperation.DoNothing;
                    if (options.ContainsKey(CMD_OPT_SERVICE_LONG))
                    {
                        // The option value is cast to bool, so the service switch must have been
                        // registered as Boolean, as above.
                        bool startSvc = (bool)options[CMD_OPT_SERVICE_LONG];
                        svcOp = startSvc ? ServiceOperation.EnableAndStart : ServiceOperation.StopAndDisable;
                    }

                    // See if someone is opening a second instance of the applet - leave them alone
                    if (svcOp == ServiceOperation.DoNothing ||
                        svcOp == ServiceOperation.EnableAndStart)
                    {
                        // Example: service running with start mode disabled and exactly one other
                        // applet window open, no service switch: returns false and the other
                        // window stays open.
                        if ((svcMode & ServiceHelper.ServiceRunMode.RunningWithStartModeDisabled) > 0 &&
                            otherInstances.Count == 1)
                            return false;
                    }

                    // Mode is either enabled or will be set to enabled below
                    // If the mode is enabled and the serivce is either starting or
                    // running just bring our UI up - don't kill anyone
                    if (svcOp == ServiceOperation.DoNothing ||
                        svcOp == ServiceOperation.EnableAndStart)
                    {
                        // Running service and no other instance: this one becomes the applet. With
                        // other instances present, control falls through to the later checks.
                        if ((svcMode & ServiceHelper.ServiceRunMode.RunningWithStartModeDisabled) > 0 ||
                            (svcMode & ServiceHelper.ServiceRunMode.RunningWithStartModeEnabled) > 0)
                        {
                            // True here means this instance shows its UI.
                            if (otherInstances.Count == 0)
                                return true;
                        }
                    }

                    // Service will be set to Automatic and are we need to start the service
                    if (svcOp == ServiceOperation.EnableAndStart &&
                        (svcMode & ServiceHelper.ServiceRunMode.StoppedWithStartModeEnabled) > 0 &&
                        otherInstances.Count == 0)
                    {
                        // StartXCService enables and starts the service; a null callback means
                        // results are not reported.
                        StartXCService(null);
                        return true;
                    }

                    // Service will be set to Automatic and service is stopped but
                    // there are other instances of this applet we must kill
                    if (svcOp == ServiceOperation.EnableAndStart &&
                        (svcMode & ServiceHelper.ServiceRunMode.StoppedWithStartModeEnabled) > 0 &&
                        otherInstances.Count > 0)
                    {
                        // Passing true posts WM_DESTROY rather than WM_CLOSE, and the call does
                        // not wait for the windows to go before the service start.
                        KillOtherInstances(otherInstances, true);
                        StartXCService(null);
                        return true;
                    }

                    // Service will be set to Manual and we need to kill other instances of this applet
                    if (svcOp == ServiceOperation.StopAndDisable&&
                        (svcMode & ServiceHelper.ServiceRunMode.RunningWithStartModeDisabled) > 0 &&
                        otherInstances.Count > 0)
                    {
                        // Other windows are closed but the service is not stopped on this path.
                        KillOtherInstances(otherInstances, false);
                        return false;
                    }

                    // Service will be set to Manual and we need to stop the service
                    if (svcOp == ServiceOperation.StopAndDisable &&
                        (svcMode & ServiceHelper.ServiceRunMode.RunningWithStartModeDisabled) > 0)
                    {
                        // Reports whether the stop was needed are suppressed by passing false;
                        // messages are dropped through StatusStub.
                        StopXCService(false, null);
                        return false;
                    }

                    // All other possibilities
                    KillOtherInstances(otherInstances, false);
                }
            }

            // Reached after the fall-through cases close other instances, and also when the mutex
            // was not obtained.
            return false;
        }

        public void Dispose()
        {
            // SuppressFinalize is safe because the finalizer only calls Dispose(false), which
            // releases nothing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~AppletModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns the shared connection, reconnecting when it is closed; null means every attempt
        /// failed, so callers must allow for it.
        /// </summary>
        [CanBeNull]
        private XCMiniDatabase Database
        {
            get
            {
                // The instance is created once and reused; ResetDatabase clears it so the next
                // access builds a new one.
                if (_database == null)
                    _database = new XCMiniDatabase();

                XCMiniDatabase db = _database;
                // Up to five connection attempts to the data path, one straight after another with
                // no delay; the first success ends the loop.
                if (!_database.IsConnected)
                {
                    db = null;
                    for (int i = 5; i > 0; --i)
                    {
                        string reason;
                        if (_database.Connect(Paths.DataPath, out reason))
                        {
                            db = _database;
                            break;
                        }
                    }
                }

                return db;
            }
        }
        /// <summary>
        /// Null whenever the database could not be connected.
        /// </summary>
        [CanBeNull]
        public Xm8State Xm8State => Database?.Xm8State;

        public void ResetDatabase()
        {
            // Closes the connection and forces the Database property to rebuild it on next use.
            _database.Disconnect();
            _database = null;
        }

        public bool DevMode { get; set; }

        /// <summary>
        /// Scans every process on the machine; the upper-cased process name must equal the resource
        /// value exactly.
        /// </summary>
        public bool IsJalterelRunning
        {
            get
            {
                bool found = false;
                foreach (Process p in Process.GetProcesses())
                {
                    if (p.ProcessName.ToUpper() == RS.XCMIL_APPLET_JALTEREL_EXE_NAME)
                    {
                        found = true;
                        break;
                    }
                }
                return found;
            }
        }

        /// <summary>
        /// Initialises the global search once with the current database state, then asks whether
        /// the local MIL data is present.
        /// </summary>
        public bool IsLocalMilDownloaded
        {
            get
            {
                if (!GlobalXCMILSearch.IsInitialized)
                    GlobalXCMILSearch.Initialize(Xm8State);
                return GlobalXCMILSearch.MILSearch.IsMILDownloaded;
            }
        }

        /// <summary>
        /// Reads the search options of the user with the most recent login and returns their
        /// local-MIL setting; defaults of a fresh options document apply when no user or no saved
        /// options exist.
        /// </summary>
        public bool UseLocalDatabase
        {
            get
            {
                XCSearchOptionsDoc searchOptions = new XCSearchOptionsDoc();
                // Xm8State is dereferenced directly, so this needs a connected database.
                ICoreTables coreTables = Xm8State.CoreTables;
                List<UserSelectionItem> users = coreTables.User.GetSelectionItems();
                if (users != null)
                {
                    UserRecord user = null;
                    string userCode = string.Empty;
                    foreach (UserSelectionItem item in users)
                    {
                        UserRecord curUser;
                        if (coreTables.User.Get(item.Code, out curUser))
                        {
                            // Strict greater-than keeps the first user on equal login times.
                            // Example: logins at ticks 100, 300, 300 select the second user.
                            if (user == null || curUser.LastLogin.Ticks > user.LastLogin.Ticks)
                            {
                                user = curUser;
                                userCode = item.Code;
                            }
                        }
                    }

                    XactDoc doc;
                    // Only a non-empty code from a user record that was actually read leads to a
                    // lookup of saved options.
                    if (userCode != string.Empty &&
                        Xm8State.CoreTables.UserData.Get(userCode, UserDataType.XactContentsSearchOptions, out doc) &&
                        doc != null)
                    {
                        searchOptions.CloneReferenceFrom(doc);
                    }
                }

                return searchOptions.UseLocalXCMIL;
            }
        }

        public bool MonitorIsOpen
        {
            // Write-only; each set goes over the IPC channel, which may reconnect first.
            set { XCSvcIpc.SetMonitorIsOpen(value); }
        }

        [NotNull]
        private XCServiceCommand XCSvcIpc
        {
            get
            {
                if (_xcService == null)
                {
                    // Callbacks are wired and subscribed only when the object is created;
                    // ReInitialize below reuses the same object and so keeps them.
                    _xcService = new XCServiceCommand
                    {
                        // These will be used by both threads
                        DownloadCompleteCallback = DownloadComplete,
                        ImportCompleteCallback = ImportComplete
                    };
                    _xcService.SubscribeToCallbacks();
                }

                if (!_xcService.IsClientConnected)
                    _xcService.ReInitialize();
                return _xcService;
            }
        }

        /// <summary>
        /// Closes and drops the channel; the next XCSvcIpc access would build and subscribe a new
        /// one.
        /// </summary>
        private void StopIPCCommunications()
        {
            if (_xcService != null)
            {
                _xcService.Close();
                _xcService = null;
            }
        }

        /// <summary>
        /// Example: service stopped with automatic start gives Disabled; service running and IPC
        /// reporting Importing gives Importing; running but IPC not connected also gives Disabled.
        /// </summary>
        public ServiceState GetServiceState()
        {
            ServiceHelper.ServiceRunMode runMode = _svcHelper.GetServiceRunMode();
            if (runMode == ServiceHelper.ServiceRunMode.NotInstalled)
                return ServiceState.NotInstalled;

            ServiceState retState = ServiceState.Disabled;
            // A stopped service with start enabled is reported as Disabled without contacting the
            // service.
            if ((runMode & ServiceHelper.ServiceRunMode.StoppedWithStartModeEnabled) > 0)
                return retState;

            XCServiceCommand xcSvc = XCSvcIpc;
            if (xcSvc.IsClientConnected)
            {
                // Any operational state other than the three listed counts as plain Running.
                switch (xcSvc.GetOperationalState())
                {
                    case XCServiceOperationalState.Downloading:
                        retState = ServiceState.Downloading;
                        break;
                    case XCServiceOperationalState.Importing:
                        retState = ServiceState.Importing;
                        break;
                    case XCServiceOperationalState.Paused:
                        retState = ServiceState.UpdatePaused;
                        break;
                    default:
                        retState = ServiceState.Running;
                        break;
                }
            }
            return retState;
        }

        public XCServiceOperationalState GetServiceOperationalState()
        {
            // Goes through XCSvcIpc, so a disconnected channel is reinitialised before the query.
            return XCSvcIpc.GetOperationalState();
        }

        public ServiceHelper.ServiceCommandResult SetServiceStartMode(bool isEnabled, [CanBeNull]StatusReport callBack)
        {
            // Null callbacks become StatusStub so the service helpers can always call it.
            if (callBack == null)
                callBack = StatusStub;

            // Disabling suppresses the not-running report by passing false.
            return isEnabled ? StartXCService(callBack) : StopXCService(false, callBack);
        }

        public bool DownloadNow([NotNull]StatusReport reportCallback, [NotNull]StatusReport diskFullCallback)
        {
            // The callbacks are kept even when the request fails, so DownloadComplete uses them
            // for the next completion either way.
            if (reportCallback == null)
                reportCallback = StatusStub;

            XCServiceCommand xcSvc = XCSvcIpc;
            _downloadStatusReportCallback = reportCallback;
            _downloadDiskFullCallback = diskFullCallback;
            if (xcSvc.IsClientConnected)
            {
                // True only when the channel is connected and the service accepted the request;
                // completion is reported later through DownloadComplete.
                if (xcSvc.DownloadNow())
                {
                    reportCallback(RS.XCMIL_APPLET_DOWNLOAD_INITIATED, MessageType.Info);
                    return true;
                }
            }

            // Both a disconnected channel and a refused request end here with a warning.
            reportCallback(RS.XCMIL_APPLET_DOWNLOAD_START_FAILED("XCDownload"),
                MessageType.Warning);
            return false;
        }

        /// <summary>
        /// Mirrors DownloadNow for an import from updatePath; the stored callbacks are used by
        /// ImportComplete.
        /// </summary>
        internal bool ImportNow([NotNull]string updatePath, [NotNull]StatusReport reportCallback, [NotNull]StatusReport diskFullCallback)
        {
            if (reportCallback == null)
                reportCallback = StatusStub;

            XCServiceCommand xcSvc = XCSvcIpc;
            _importStatusReportCallback = reportCallback;
            _importDiskFullCallback = diskFullCallback;
            if (xcSvc.IsClientConnected)
            {
                if (xcSvc.ImportNow(updatePath))
                {
                    reportCallback(RS.XCMIL_APPLET_IMPORT_INITIATED, MessageType.Info);
                    return true;
                }
            }

            reportCallback(RS.XCMIL_APPLET_IMPORT_START_FAILED("XCDownload"),
                MessageType.Warning);
            return false;
        }

        /// <summary>
        /// Asks the service to pause for the given minutes and starts a background monitor that
        /// reports when the pause ends; the texts chosen depend on whether an import is currently
        /// running.
        /// </summary>
        public void Pause(int minutes, [NotNull]StatusReport callback)
        {
            if (callback == null)
                callback = StatusStub;

            // Example: 15 minutes becomes a 15-minute TimeSpan sent to the service.
            _updatePauseDuration = new TimeSpan(0, minutes, 0);

            string downloadPaused = RS.XCMIL_APPLET_DOWNLOAD_PAUSED;
            string pausedFailed = RS.XCMIL_APPLET_DOWNLOAD_PAUSE_FAILED("XCDownload");
            if (GetServiceOperationalState() == XCServiceOperationalState.Importing)
            {
                downloadPaused = RS.XCMIL_APPLET_IMPORT_PAUSED;
                pausedFailed = RS.XCMIL_APPLET_IMPORT_PAUSE_FAILED;
            }

            XCServiceCommand xcSvc = XCSvcIpc;
            if (xcSvc.IsClientConnected)
            {
                // The state returned before the pause is kept so Resume can pick the import or
                // download failure text.
                _pausePreviousState = xcSvc.PauseUpdate(_updatePauseDuration);
                callback(downloadPaused, MessageType.Info);
                // The callback is passed as the work item's state and read back in
                // PauseMonitorThread.
                ThreadPool.QueueUserWorkItem(PauseMonitorThread, callback);
            }
            else
            {
                callback(pausedFailed, MessageType.Warning);
            }
        }

        /// <summary>
        /// Does nothing unless the service reports Paused; a successful resume is not reported here
        /// but by PauseMonitorThread once the paused state ends.
        /// </summary>
        public void Resume([NotNull]StatusReport callback)
        {
            if (callback == null)
                callback = StatusStub;

            string resumeFailed = RS.XCMIL_APPLET_DOWNLOAD_RESUME_FAILED("XCDownload");
            if (GetServiceOperationalState() != XCServiceOperationalState.Paused)
                return;

            if (_pausePreviousState == XCServiceOperationalState.Importing)
                resumeFailed = RS.XCMIL_APPLET_IMPORT_RESUME_FAILED;

            XCServiceCommand xcSvc = XCSvcIpc;
            // Short-circuit keeps ResumeUpdate from being called on a disconnected channel.
            if (!xcSvc.IsClientConnected || !xcSvc.ResumeUpdate())
                callback(resumeFailed, MessageType.Warning);
        }

        /// <summary>
        /// Enables and starts the service and turns the helper's result into one message; results
        /// not listed produce no message.
        /// </summary>
        public ServiceHelper.ServiceCommandResult StartXCService([NotNull]StatusReport callback)
        {
            if (callback == null)
                callback = StatusStub;

            string lastError;
            ServiceHelper.ServiceCommandResult result = _svcHelper.EnableService(true, false, 0, out lastError);
            switch (result)
            {
                case ServiceHelper.ServiceCommandResult.NotInstalled:
                    callback(RS.XCMIL_APPLET_XCSERVICE_NOT_INSTALLED("XCDownload"),
                        MessageType.Error);
                    break;
                case ServiceHelper.ServiceCommandResult.ServiceStarted:
                case ServiceHelper.ServiceCommandResult.StartNotNeeded:
                    callback(RS.XCMIL_APPLET_XCSERVICE_STARTED, MessageType.Info);
                    break;
                case ServiceHelper.ServiceCommandResult.StartTimedOut:
                    callback(RS.XCMIL_APPLET_XCSERVICE_START_WARNING, MessageType.Warning);
                    break;
                // Both start-mode results are reported with the same start-error warning.
                case ServiceHelper.ServiceCommandResult.StartupModeChangeFailed:
                case ServiceHelper.ServiceCommandResult.StartupModeChangeSuccess:
                    callback(RS.XCMIL_APPLET_XCSERVICE_START_ERROR, MessageType.Warning);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Disables and stops the service; reportNotRunning is passed through to the helper.
        /// </summary>
        public ServiceHelper.ServiceCommandResult StopXCService(bool reportNotRunning, [NotNull]StatusReport callback)
        {
            if (callback == null)
                callback = StatusStub;

            string lastError;
            ServiceHelper.ServiceCommandResult result = _svcHelper.DisableService(true, reportNotRunning, 0,
                out lastError);
            switch (result)
            {
                case ServiceHelper.ServiceCommandResult.NotInstalled:
                    callback(RS.XCMIL_APPLET_XCSERVICE_NOT_INSTALLED("XCDownload"),
                        MessageType.Error);
                    break;
                case ServiceHelper.ServiceCommandResult.ServiceStopped:
                    callback(RS.XCMIL_APPLET_XCSERVICE_STOPPED, MessageType.Info);
                    break;
                // A service that was already stopped is reported as an error with the not-running
                // text.
                case ServiceHelper.ServiceCommandResult.StopNotNeeded:
                    callback(RS.XCMIL_APPLET_XCSERVICE_NOT_RUNNING("XCDownload"),
                        MessageType.Error);
                    break;
                case ServiceHelper.ServiceCommandResult.StopTimedOut:
                    callback(RS.XCMIL_APPLET_XCSERVICE_STOP_WARNING, MessageType.Warning);
                    break;
                case ServiceHelper.ServiceCommandResult.StartupModeChangeFailed:
                case ServiceHelper.ServiceCommandResult.StartupModeChangeSuccess:
                    callback(RS.XCMIL_APPLET_XCSERVICE_START_ERROR, MessageType.Warning);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the window handles of every other top-level window titled exactly like the
        /// applet, leaving out this process's main window; an empty list means no other instance.
        /// </summary>
        [NotNull]
        public List<int> FindOtherInstances()
        {
            List<int> instanceHandles = new List<int>();
            IntPtr handle = Process.GetCurrentProcess().MainWindowHandle;
            EnumWindowsCallback enumCb =
                (int hwnd, int lParam) =>
                {
                    // Titles are read into a 1024-character buffer; a longer title is cut off and
                    // would not match.
                    StringBuilder sb = new StringBuilder(1024);
                    GetWindowText(hwnd, sb, sb.Capacity);
                    if (sb.ToString() == MainWindowTitle && hwnd != (int) handle)
                        instanceHandles.Add(hwnd);
                    // Returning true lets the enumeration visit every window.
                    return true;
                };
            EnumWindows(enumCb, 0);
            return instanceHandles;
        }

        /// <summary>
        /// Posts WM_DESTROY when destroy is true, otherwise WM_CLOSE, to each handle and returns
        /// how many were posted to, not how many actually closed.
        /// </summary>
        public int KillOtherInstances([NotNull]List<int> instanceHandles, bool destroy, bool wait = false)
        {
            int count = 0;
            if (instanceHandles != null && instanceHandles.Count > 0)
            {
                foreach(int h in instanceHandles)
                    PostMessage(new IntPtr(h), destroy ? Constants.WM_DESTROY : Constants.WM_CLOSE, 0, 0);
                count = instanceHandles.Count;
                // With wait set, windows are enumerated again and again until none with the applet
                // title is left.
                if (wait)
                {
                    List<int> instances;
                    do
                    {
                         instances = FindOtherInstances();
                    } while (instances.Count > 0);
                }
            }
            return count;
        }

        public int FindAndKillOtherInstances()
        {
            // Closes other instances politely with WM_CLOSE and does not wait.
            return KillOtherInstances(FindOtherInstances(), false);
        }

        /// <summary>
        /// Refuses with reason RS.IXRERIO_RUNNING while the main estimating process runs. When it
        /// succeeds, reason still holds that text.
        /// </summary>
        public bool RemoveDatbase(out string reason)
        {
            reason = RS.IXRERIO_RUNNING;
            bool removeComplete = false;
            if (!IsJalterelRunning)
            {
                // The global search is initialised on demand, as in IsLocalMilDownloaded.
                if (!GlobalXCMILSearch.IsInitialized)
                    GlobalXCMILSearch.Initialize(Xm8State);
                GlobalXCMILSearch.MILSearch.RemoveLocalXCMil();
                removeComplete = true;
            }
            return removeComplete;
        }

        /// <summary>
        /// Returns true when the path lives on another machine. A UNC path to a share on this
        /// machine is rewritten through ref to the share's local folder and then counts as local.
        /// </summary>
        public static bool IsNetworkPath(ref string path)
        {
            string root = Path.GetPathRoot(path);
            // Non-UNC roots go to IsLocal. Example: "C:\data" gives root "C:\", a fixed drive, so
            // the result is false; a mapped network drive gives true.
            if (root == null || root.Length <= 2 || root[0] != Path.DirectorySeparatorChar ||
                root[1] != Path.DirectorySeparatorChar)
                return !IsLocal(root);

            // Example: "\\srv\share\x" has root "\\srv\share", which splits into server and share;
            // any other count of parts returns false.
            var server = root.Substring(2).Split(Path.DirectorySeparatorChar);
            if (server.Length != 2)
                return false;

            // A remote host returns true without touching the path. For a local host the result is
            // true only when the share cannot be mapped to a folder.
            return !IsLocalHost(server[0]) || !ConvertLocalShareToFullPath(ref path);
        }

        /// <summary>
        /// Roots that are not exactly three characters, such as empty roots of relative paths,
        /// count as local; a drive letter found in no drive list counts as not local.
        /// </summary>
        private static bool IsLocal(string root)
        {
            if (root == null || root.Length != 3)
                return true;
            foreach (DriveInfo curDrive in DriveInfo.GetDrives())
            {
                if (string.Compare(root, curDrive.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    return curDrive.DriveType != DriveType.Network;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified machine name is the Local Host.
        /// UNC: \\machine-name\share\folder
        /// </summary>
        private static bool IsLocalHost(string hoseName)
        {
            //get host IPs
            IPAddress[] hostIps;
            try
            {
                hostIps = Dns.GetHostAddresses(hoseName);
            }
            catch (Exception) // Host not found defaults to using full path
            {
                return false;
            }
            //get local IPs
            IPAddress[] local = Dns.GetHostAddresses(Dns.GetHostName());

            // True when any resolved address is a loopback address or one of this machine's own
            // addresses.
            return hostIps.Any(hostAddress => IPAddress.IsLoopback(hostAddress) || 
                local.Contains(hostAddress));
        }

        /// <summary>
        /// Converts the local share to full path.
        /// UNC: \\machine-name\share\folder
        /// </summary>
        private static bool ConvertLocalShareToFullPath(ref string uncPath)
        {
            string[] items = uncPath.Split(Path.DirectorySeparatorChar);
            if (items.Length > 4 && string.IsNullOrEmpty(items[0]) && string.IsNullOrEmpty(items[1]))
            {
                using (ManagementClass localShare = new ManagementClass("Win32_Share"))
                {
                    ManagementObjectCollection theCollectionOfShares = localShare.GetInstances();
                    foreach (ManagementObject curShare in theCollectionOfShares)
                    {
                        // Share names are compared case-insensitively with the fourth part, the
                        // share name.
                        if (string.Compare((string) curShare["Name"], items[3], StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Trailing separators on the share's folder are trimmed so exactly one
                            // separator joins it to the rest.
                            StringBuilder convertedPath = new StringBuilder(((string) curShare["Path"] ?? string.Empty).TrimEnd(Path.DirectorySeparatorChar));
                            convertedPath.Append(Path.DirectorySeparatorChar);
                            for (int i = 4; i < items.Length; ++i)
                            {
                                convertedPath.Append(items[i]);
                                convertedPath.Append(Path.DirectorySeparatorChar);
                            }
                            // Removes the separator appended after the last part.
                            convertedPath.Length -= 1;
                            uncPath = convertedPath.ToString();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Default StatusReport that discards every message.
        /// </summary>
        private static void StatusStub([NotNull]string message, MessageType msgType)
        {
        }

        /// <summary>
        /// Runs on a pool thread. It polls until the service leaves the paused state or the channel
        /// drops, then reports either that the service is not responding or that the download
        /// resumed.
        /// </summary>
        private void PauseMonitorThread([CanBeNull]object obj)
        {
            XCServiceCommand xcSvc = XCSvcIpc;
            while (xcSvc.IsClientConnected && GetServiceOperationalState() == XCServiceOperationalState.Paused)
                Thread.Sleep(PAUSE_MONITOR_TIMEOUT);

            // The work-item state is the callback handed over by Pause; anything else falls back
            // to StatusStub.
            StatusReport statusReport = obj as StatusReport ?? StatusStub;
            if (!xcSvc.IsClientConnected)
            {
                statusReport(RS.XCMIL_APPLET_XCSERVICE_NOT_RESPONDING("XCDownload"),
                    MessageType.Warning);
                return;
            }

            statusReport(RS.XCMIL_APPLET_DOWNLOAD_RESUMED, MessageType.Info);
        }

        /// <summary>
        /// Called from the IPC channel when a download ends. It stays silent until DownloadNow has
        /// stored a report callback, and a full disk goes to the separate disk-full callback.
        /// </summary>
        private void DownloadComplete(bool success, XCMilUpdateMgr.UpdateResult result, string message)
        {
            if (_downloadStatusReportCallback != null)
            {
                if (success)
                    _downloadStatusReportCallback(RS.XCMIL_APPLET_DOWNLOAD_COMPLETED, MessageType.Info);
                else
                {
                    switch (result)
                    {
                        case XCMilUpdateMgr.UpdateResult.DiskFull:
                            _downloadDiskFullCallback(RS.XCMIL_APPLET_DISK_FULL_DOWNLOADING, MessageType.Error);
                            break;
                        case XCMilUpdateMgr.UpdateResult.NetworkUpdateInProgress:
                            _downloadStatusReportCallback(RS.XCMIL_APPLET_NETWORK_DOWNLOAD_IN_PROGRESS(message), 
                            MessageType.Error);
                            break;
                        default:
                            _downloadStatusReportCallback(RS.XCMIL_APPLET_DOWNLOAD_FAILURE(message),
                            MessageType.Error);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Import counterpart of DownloadComplete, using the callbacks stored by ImportNow.
        /// </summary>
        private void ImportComplete(bool success, XCMilUpdateMgr.UpdateResult result, string message)
        {
            if (_importStatusReportCallback != null)
            {
                if (success)
                    _importStatusReportCallback(RS.XCMIL_APPLET_IMPORT_COMPLETED, MessageType.Info);
                else
                {
                    switch (result)
                    {
                        case XCMilUpdateMgr.UpdateResult.DiskFull:
                            _importDiskFullCallback(RS.XCMIL_APPLET_DISK_FULL_IMPORTING, MessageType.Error);
                            break;
                        case XCMilUpdateMgr.UpdateResult.NetworkUpdateInProgress:
                            _importStatusReportCallback(
                                RS.XCMIL_APPLET_NETWORK_IMPORT_IN_PROGRESS(message),
                                MessageType.Error);
                            break;
                        default:
                            _importStatusReportCallback(RS.XCMIL_APPLET_IMPORT_FAILED(message), MessageType.Error);
                            break;
                    }
                }
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Set on the first Dispose so later calls do nothing.
        /// </summary>
        private bool _disposed;
        #endregion
        #region Private Members
        private XCServiceCommand _xcService;
        private XCMiniDatabase _database;
        /// <summary>
        /// Length of the last requested pause, set by Pause.
        /// </summary>
        private TimeSpan _updatePauseDuration;
        /// <summary>
        /// Set by DownloadNow and ImportNow and read by the completion callbacks, which the IPC
        /// channel invokes.
        /// </summary>
        private StatusReport _downloadStatusReportCallback;
        private StatusReport _downloadDiskFullCallback;
        private StatusReport _importStatusReportCallback;
        private StatusReport _importDiskFullCallback;
        private ServiceHelper _svcHelper;
        /// <summary>
        /// State the service reported before the last pause; Resume uses it to choose the failure
        /// text.
        /// </summary>
        private XCServiceOperationalState _pausePreviousState;
        #endregion

        /// <summary>
        /// Only the managed IPC channel is released, and only on an explicit Dispose, not from the
        /// finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
                if (disposing)
                {
                    StopIPCCommunications();
                }
            }
        }
    }

    /// <summary>
    /// Windows message codes posted by KillOtherInstances: WM_CLOSE asks a window to close,
    /// WM_DESTROY is the message a window receives when it is being destroyed.
    /// </summary>
    class Constants
    {
        public const int WM_CLOSE = 0x10;

        public const int WM_DESTROY = 0x2;
    }
}
