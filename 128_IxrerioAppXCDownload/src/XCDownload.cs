/*
 * Runs as a Windows service that keeps a local database current by downloading, or importing from
 * a file, through an update manager on a worker thread. OnStart registers command handlers with an
 * IPC object and queues ServiceRunThread. That thread first waits until the registry, the database
 * and the enabled setting allow it to run, then loops: choose a wait, sleep on an event, and act
 * on whatever state it wakes to. The field _runState is shared by the worker, the IPC handlers and
 * the stop path. Handlers move it to signalled, paused or aborting states, and the worker and the
 * progress callback react to it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

using Core.Data;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Db.Tables;


namespace Ixrerio.App.XCDownload
{
    public class XCDownload : ServiceBase
    {
        /// <summary>
        /// States of the worker loop and of the current update; several are set by command handlers
        /// on other threads and read back by the worker and the progress callback.
        /// </summary>
        enum ServiceRunState
        {
            Uninitialized,
            Starting,
            Running,
            SignalledForImport,
            Importing,
            SignalledForDownload,
            Downloading,
            Sleeping,
            Paused,
            Stopping,
            Stopped,
            Aborting
        }

        /// <summary>
        /// Used three ways: the retry delay of the startup loop, the longest time StartUpdate waits
        /// for the worker to take a signal, and the stop wait (60000 ms as an exe, half that as a
        /// service).
        /// </summary>
        private const int SERVICE_WAKE_TIMEOUT = 60000;
        /// <summary>
        /// 30000 * 60 * 4 = 7,200,000 ms, which is two hours.
        /// </summary>
        private const int DOWNLOAD_RECHECK_INTERVAL = 30000 * 60 * 4;  // 2 hours
        /// <summary>
        /// Poll slice in ms for the stop wait loop, and the extra time asked of the service manager
        /// on each pass.
        /// </summary>
        private const int SERVICE_SHUTDOWN_INTERVAL = 100;
        private const int SERVICE_WAKE_INTERVAL = 20;
        private const string SERVICE_NAME = "XCDownload";
        private const string EVENT_LOG_SOURCE = SERVICE_NAME;
        private const string EVENT_LOG_NAME = "Application";

        // Work hours are 8:00am to work end (5:00pm).  Weekdays only.
        private const int WORK_HOURS_START_HOUR = 8;
        /// <summary>
        /// Exclusive bound: from 17:00 on is outside work hours, so a work-hour pause ends exactly
        /// at 17:00.
        /// </summary>
        private const int WORK_HOURS_END_HOUR = 17;

        /// <summary>
        /// Written by the worker thread and by the IPC handlers; the stop loop and StartUpdate poll
        /// it to follow the worker's progress.
        /// </summary>
        [NotNull]
        private ServiceRunState _runState = ServiceRunState.Uninitialized;
        /// <summary>
        /// State restored by ResumeUpdate; PauseUpdate saves either Downloading or Importing here.
        /// </summary>
        private ServiceRunState _pausePreviousRunState = ServiceRunState.Uninitialized;

        /// <summary>
        /// True when started through StartExe; it makes the work event start signalled and lets
        /// StopExe act.
        /// </summary>
        private bool _isExe = false;
        /// <summary>
        /// Wakes the worker from its timed sleep; auto-reset, so each Set releases one wait.
        /// </summary>
        private AutoResetEvent _workTodo = null;
        private bool _isTraceSetup = false;

        /// <summary>
        /// Command channel whose handlers are the private methods set in OnStart; the worker also
        /// reports results back through it.
        /// </summary>
        private XCServiceCommandService _xm8IPC;

        /// <summary>
        /// Read by the progress callback; false means weekday work hours pause the update.
        /// </summary>
        private bool _allowWorkHourDownloads;
        /// <summary>
        /// Set by the MonitorIsOpen handler and passed to the update manager through
        /// ReturnMonitorIsActive.
        /// </summary>
        private bool _monitorIsActive;

        /// <summary>
        /// Set by StartImport before the worker is woken, and read by ImportSmartObject.
        /// </summary>
        private string _smartObjectImportPath;

        /// <summary>
        /// InitializeComponent sets ServiceName; the department name starts empty so the property
        /// is never null.
        /// </summary>
        public XCDownload()
        {
            InitializeComponent();
            CurrentDepartmentName = string.Empty;
        }

        /// <summary>
        /// Runs the service start path inside an ordinary process; StopExe does nothing unless this
        /// was called first.
        /// </summary>
        public void StartExe(string[] args)
        {
            _isExe = true;

            OnStart(args);
        }

        protected override void OnStart(string[] args)
        {
            // Registers the event log source on first run so the later WriteEntry calls have a
            // source.
            if (!EventLog.SourceExists(EVENT_LOG_SOURCE))
            {
                EventLog.CreateEventSource(EVENT_LOG_SOURCE, EVENT_LOG_NAME);
            }

            string reason;
            // On failure it logs error event 1 and returns with no worker thread and no command
            // channel, leaving the state Uninitialized.
            if (!ApplicationData.SetApplicationInfo(ApplicationEnum.XcDownload, Environment.MachineName, out reason))
            {
                string Message = String.Format("SetApplicationInfo failed: {0}, service not started", reason);
                EventLog.WriteEntry(EVENT_LOG_SOURCE, Message, EventLogEntryType.Error, 1);
                return;
            }

            _runState = ServiceRunState.Starting;

            if (string.IsNullOrEmpty(ServiceName))
            {
                ServiceName = SERVICE_NAME;
            }

            // Only "-l" is recognised; it turns on trace logging to a file, and any other argument
            // is ignored.
            if (args != null)
            {
                foreach (var arg in args)
                {
                    switch (arg)
                    {
                        case "-l":
                            TraceSetup();
                            break;
                    }
                }
            }

            // Signalled at once for an exe, so the worker's first sleep in the main loop returns
            // true and the first DownloadIfNeeded call gets redownloadExisting true; as a service
            // the first wait lasts its chosen interval and passes false.
            _workTodo = new AutoResetEvent(_isExe);

            // Set up IPC interface with service
            _xm8IPC = new XCServiceCommandService
            {
                DownloadNowHandler = StartDownload,
                ImportNowHandler = StartImport,
                MonitorIsOpenHandler = MonitorIsOpen,
                AbortHandler = AbortUpdate,
                PauseHandler = PauseUpdate,
                ResumeHandler = ResumeUpdate,
                GetStateHandler = GetOperationalState,
                GetUpdateInfoHandler = GetActivityInfo,
            };

            // The worker runs on a pool thread so OnStart can return to the service manager.
            ThreadPool.QueueUserWorkItem(ServiceRunThread);
        }

        /// <summary>
        /// Only acts when started by StartExe; waits up to 60000 ms for the worker to stop.
        /// </summary>
        public void StopExe()
        {
            if (_isExe)
            {
                OnStop(false, SERVICE_WAKE_TIMEOUT);
            }
        }

        /// <summary>
        /// A service stop starts with a limit of 30000 ms; the private overload shows how that
        /// limit behaves.
        /// </summary>
        protected override void OnStop()
        {
            OnStop(true, SERVICE_WAKE_TIMEOUT / 2);
        }

        /// <summary>
        /// Marks the state Stopping, wakes a sleeping worker, closes the command channel, then
        /// polls every 100 ms for the worker to reach Stopped. In service mode each pass asks for
        /// 100 ms more and adds it back to waitLimit, so the add and subtract cancel and the loop
        /// ends only at Stopped; as an exe, 60000 ms gives at most 600 passes.
        /// </summary>
        private void OnStop(bool isService, int waitLimit)
        {
            if (_runState != ServiceRunState.Stopped)
            {
                ServiceRunState previousState = _runState;
                _runState = ServiceRunState.Stopping;

                // Wake if sleeping
                if (previousState == ServiceRunState.Sleeping)
                {
                    _workTodo.Set();
                }
            }

            _xm8IPC.Close();
            while ((_runState != ServiceRunState.Stopped) && (waitLimit > 0))
            {
                if (isService)
                {
                    RequestAdditionalTime(SERVICE_SHUTDOWN_INTERVAL);  // Prevent win32 state from prematurely exiting
                    waitLimit += SERVICE_SHUTDOWN_INTERVAL;
                }
                Thread.Sleep(SERVICE_SHUTDOWN_INTERVAL);
                waitLimit -= SERVICE_SHUTDOWN_INTERVAL;
            }
        }

        /// <summary>
        /// These progress values are written by the progress callback and copied out by
        /// GetActivityInfo.
        /// </summary>
        [NotNull]
        public string CurrentDepartmentName { get; set; }

        public int PercentComplete { get; set; }

        public int DepartmentsCompleted { get; set; }

        public int TotalDepartments { get; set; }

        /// <summary>
        /// Runs in two phases: a startup loop that retries every 60 s until the registry is
        /// initialised, the database connects and updates are enabled, then the main loop. It sets
        /// Stopped on exit, which OnStop polls for.
        /// </summary>
        private void ServiceRunThread(object state)
        {
            // Wait to start (await KickAlive or Stop command)
            XceedLicenser.InitZipLicense();
            string reason = null;
            XCMilUpdateMgr.UpdateResult lastUpdateResult = XCMilUpdateMgr.UpdateResult.Uninitialized;
            bool initialized = false;

            // Zero only on the first pass, so the first check is immediate and later ones wait
            // 60000 ms.
            int initialWaitMs = 0;
            while (_runState != ServiceRunState.Stopping)
            {
                Thread.Sleep(initialWaitMs);
                initialWaitMs = SERVICE_WAKE_TIMEOUT;

                // Look until we should really be running
                if (!initialized)
                {
                    // Once registry initialisation succeeds it is not repeated, while the database
                    // and status checks run again on each pass.
                    if (!Registry.InitGlobalRegistryKey(out reason))
                    {
                        ReportError(string.Format("{0} registry initialization failed. Reason: {1}", ServiceName, reason), 2);
                        continue;
                    }
                    initialized = true;
                }

                XCMiniDatabase tempDatabase = new XCMiniDatabase();
                if (!tempDatabase.Connect(Paths.DataPath, out reason))
                {
                    ReportError(string.Format("{0} database connect failed. Reason: {1}", ServiceName, reason), 3);
                    continue;
                }

                // GetStatus seeds lastUpdateResult, which picks the first wait of the main loop.
                XCMilUpdateMgr downloadManager = new XCMilUpdateMgr(tempDatabase.Xm8Tables.CoreTables);
                lastUpdateResult = downloadManager.GetStatus();
                tempDatabase.Disconnect();

                // NotEnabled keeps the loop going with a warning every minute; any other status
                // starts the main loop.
                if (lastUpdateResult != XCMilUpdateMgr.UpdateResult.NotEnabled)
                {
                    _runState = ServiceRunState.Running;
                    break;
                }

                ReportError(string.Format("{0} shouldn't be running. Reason: XCOptions.DownloadLocalXCMIL is false", ServiceName), 4);
            }

            // Makes the first Complete or Uninitialized result check at once; after that those
            // results wait for the nightly window.
            bool retryImmediately = true;
            Random rand = new Random();

            while (_runState != ServiceRunState.Stopping)
            {
                int waitInterval;
                switch (lastUpdateResult)
                {
                    // No operation on the next run of the wait loop below
                    case XCMilUpdateMgr.UpdateResult.Uninitialized:  // Default
                    case XCMilUpdateMgr.UpdateResult.Complete:  // Have the latest?
                        if (retryImmediately)
                        {
                            waitInterval = 0;  // Check right away
                            retryImmediately = false;

                        }
                        else
                        {
                            // Example: at 22:00 checkTimeMs is 7,200,000; rand.Next(2160) gives 0
                            // to 2159, which times 5000 ms adds 0 to 10,795,000 ms, so the wait
                            // ends between midnight and about 02:59:55.
                            DateTime midnight = DateTime.Today;
                            int checkTimeMs = (int)(midnight.AddDays(1).Subtract(DateTime.Now).TotalMilliseconds);
                            waitInterval = checkTimeMs + 5000 * rand.Next(720*3);  // Wait until midnight plus a random delay of up to 3 hours.  Random to prevent concurrent download requests.
                        }
                        break;

                    // Command to service to start the database update
                    case XCMilUpdateMgr.UpdateResult.NotAvailable:
                    case XCMilUpdateMgr.UpdateResult.TooOld:
                        // The wake below downloads whenever the state is still Sleeping, so this
                        // pass waits 30 minutes (or until signalled) and then downloads;
                        // StartDownload carries into the next pass only if that pass does not
                        // replace lastUpdateResult.
                        lastUpdateResult = XCMilUpdateMgr.UpdateResult.StartDownload;
                        waitInterval = 30 * 60 * 1000;  // Wait 30 minutes before moving to sleep
                        break;
                        
                    // Start the database download
                    case XCMilUpdateMgr.UpdateResult.StartDownload:
                        waitInterval = 0;  // No wait
                        break;

                    // Shouldn't be here.  Try a longer sleep to be safe.
                    default:
                        waitInterval = DOWNLOAD_RECHECK_INTERVAL;  // Wait approx. 2 hours (this is "automatic" update) before checking for changes
                        break;
                }

                // StartUpdate and OnStop test for Sleeping before calling Set, so it must be set
                // before the wait.
                _runState = ServiceRunState.Sleeping;
                // True when woken by Set from a command and false on timeout; it is passed on as
                // redownloadExisting.
                bool isWorkSignal = _workTodo.WaitOne(waitInterval);
                switch (_runState)
                {
                    // Interrupted sleep if being signalled for download (overrides lastDownloadResult)
                    case ServiceRunState.SignalledForDownload:
                    // A timed-out sleep still in Sleeping runs a download too, with false passed
                    // to DownloadIfNeeded.
                    case ServiceRunState.Sleeping:
                        // StartUpdate's wait loop polls for Downloading to report that the signal
                        // was taken.
                        _runState = ServiceRunState.Downloading;

                        // Download database if needed
                        lastUpdateResult = DownloadIfNeeded(isWorkSignal, out reason);
                        // Complete counts as success for both download and import. Any
                        // other result is reported to the event log and to the control program.
                        if (lastUpdateResult != XCMilUpdateMgr.UpdateResult.Complete)
                        {
                            ReportError(string.Format("{0} Download failure. Reason: {1}", ServiceName, reason), 5);
                            _xm8IPC.DownloadComplete(false, lastUpdateResult, reason);
                        }
                        else
                        {
                            _xm8IPC.DownloadComplete(true, lastUpdateResult, "");
                        }
                        break;

                    // Interrupted sleep if being signalled to import a smart object
                    case ServiceRunState.SignalledForImport:
                        // StartUpdate's wait loop polls for Importing to report that the signal
                        // was taken.
                        _runState = ServiceRunState.Importing;

                        lastUpdateResult = ImportSmartObject(out reason);
                        if (lastUpdateResult != XCMilUpdateMgr.UpdateResult.Complete)
                        {
                            ReportError(string.Format("{0} Import failure. Reason: {1}", ServiceName, reason), 6);
                            _xm8IPC.ImportComplete(false, lastUpdateResult, reason);
                        }
                        else
                        {
                            _xm8IPC.ImportComplete(true, lastUpdateResult, "");
                        }
                        break;

                    // Nothing to do; the next pass chooses a new wait.
                    case ServiceRunState.Paused:
                        break;

                    case ServiceRunState.Stopping:
                        // Fall out of loop
                        break;
                }
            }

            // OnStop polls for this value.
            _runState = ServiceRunState.Stopped;
        }

        /// <summary>
        /// Warnings go to the Application log under the service's source; eventID tells the callers
        /// apart (2 to 6 in the worker).
        /// </summary>
        private static void ReportError(string errorMsg, int eventID)
        {
            EventLog.WriteEntry(EVENT_LOG_SOURCE, errorMsg, EventLogEntryType.Warning, eventID);
        }

        /// <summary>
        /// Opens its own database connection for the run, records whether work-hour downloads are
        /// allowed, and hands the progress and monitor callbacks to the update manager. A failed
        /// connect returns DatabaseFailure with the connect reason.
        /// </summary>
        private XCMilUpdateMgr.UpdateResult DownloadIfNeeded(bool redownloadExisting, out string reason)
        {
            // Create a distinct database access provider - database updates can interrupt production code
            XCMiniDatabase tempDatabase = new XCMiniDatabase();
            if (!tempDatabase.Connect(Paths.DataPath, out reason))
            {
                return XCMilUpdateMgr.UpdateResult.DatabaseFailure;
            }

            XCMilUpdateMgr downloadManager = new XCMilUpdateMgr(tempDatabase.Xm8Tables.CoreTables);
            // Read from the options on each download, so a change takes effect on the next run.
            _allowWorkHourDownloads = downloadManager.XCOptions.AllowWorkHoursDownload;
            XCMilUpdateMgr.UpdateResult result = downloadManager.DownloadLocalXCMIL(redownloadExisting, DownloadStateCheckCallback, ReturnMonitorIsActive, out reason);
            tempDatabase.Disconnect();

            return result;
        }

        /// <summary>
        /// Works like DownloadIfNeeded but imports from the path left by StartImport.
        /// </summary>
        private XCMilUpdateMgr.UpdateResult ImportSmartObject(out string reason)
        {
            // Create a distinct database access provider - database updates can interrupt production code
            XCMiniDatabase tempDatabase = new XCMiniDatabase();
            if (!tempDatabase.Connect(Paths.DataPath, out reason))
            {
                return XCMilUpdateMgr.UpdateResult.DatabaseFailure;
            }

            XCMilUpdateMgr downloadManager = new XCMilUpdateMgr(tempDatabase.Xm8Tables.CoreTables);
            _allowWorkHourDownloads = true;  // Always allow importing during work hours
            XCMilUpdateMgr.UpdateResult result = downloadManager.ImportLocalXCMIL(_smartObjectImportPath, DownloadStateCheckCallback, ReturnMonitorIsActive, out reason);
            tempDatabase.Disconnect();

            return result;
        }

        /// <summary>
        /// Passed to the update manager so it can ask during a run whether a monitor is open, as
        /// last reported through MonitorIsOpen.
        /// </summary>
        private bool ReturnMonitorIsActive()
        {
            return _monitorIsActive;
        }

        private void MonitorIsOpen(bool value)
        {
            _monitorIsActive = value;
        }

        /// <summary>
        /// IPC handler: true unless the worker was sleeping and did not reach Downloading within
        /// 60000 ms.
        /// </summary>
        private bool StartDownload()
        {
            return StartUpdate(ServiceRunState.SignalledForDownload, ServiceRunState.Downloading);
        }

        /// <summary>
        /// The path is stored before the signal so the worker reads the new value.
        /// </summary>
        private bool StartImport(string smartObjectPath)
        {
            _smartObjectImportPath = smartObjectPath;
            return StartUpdate(ServiceRunState.SignalledForImport, ServiceRunState.Importing);
        }

        /// <summary>
        /// Only a sleeping worker is signalled: the state is set to signalState, the event is set,
        /// and the state is polled every 20 ms for newState for up to 60000 ms (3000 slices), with
        /// a timeout returning false. A paused update is resumed instead, and any other state
        /// returns true with nothing done.
        /// </summary>
        private bool StartUpdate(ServiceRunState signalState, ServiceRunState newState)
        {
            const int WAIT_LOOP_SLICE_MS = 20;
            bool canDownload = true;

            if (_runState == ServiceRunState.Sleeping)
            {
                // Wait for Xm8DB import (wait loop is silly - service really will switch to new state right away)
                _runState = signalState;
                _workTodo.Set();
                int waitLimit = SERVICE_WAKE_TIMEOUT;
                while ((waitLimit > 0) && (_runState != newState))
                {
                    Thread.Sleep(WAIT_LOOP_SLICE_MS);
                    waitLimit -= WAIT_LOOP_SLICE_MS;
                }

                canDownload = (waitLimit > 0);
            }
            else if (_runState == ServiceRunState.Paused)
            {
                ResumeUpdate();
            }

            return canDownload;
        }

        private void AbortUpdate()
        {
            // Only a running or paused update is marked, and other states ignore the request. From
            // Paused, the callback's sleep loop exits on its next check still holding Run, and
            // Abort is returned on the following callback.
            if ((_runState == ServiceRunState.Downloading) || (_runState == ServiceRunState.Importing) || (_runState == ServiceRunState.Paused))
            {
                // The worker acts on this in DownloadStateCheckCallback, which returns Abort.
                _runState = ServiceRunState.Aborting;
            }
        }

        /// <summary>
        /// Pauses only a download or import; a non-zero duration also queues a timed resume, while
        /// zero leaves it paused until ResumeUpdate or StartUpdate. The result comes from the last
        /// saved state, so when nothing was paused it reflects an earlier pause, or Importing if
        /// none has occurred.
        /// </summary>
        private XCServiceOperationalState PauseUpdate(TimeSpan duration)
        {
            if ((_runState == ServiceRunState.Downloading) || (_runState == ServiceRunState.Importing))
            {
                _pausePreviousRunState = _runState;
                _runState = ServiceRunState.Paused;

                if (duration.Ticks != 0)
                {
                    ThreadPool.QueueUserWorkItem(PauseResumeThread, duration);
                }
            }

            return _pausePreviousRunState == ServiceRunState.Downloading ? XCServiceOperationalState.Downloading : XCServiceOperationalState.Importing;
        }

        /// <summary>
        /// Thread.Sleep takes an int of ms, so longer durations are slept in pieces of at most
        /// int.MaxValue (about 24.8 days); the final ResumeUpdate has no effect if the update was
        /// already resumed or aborted.
        /// </summary>
        private void PauseResumeThread([NotNull] object state)
        {
            TimeSpan duration = (TimeSpan)state;
            double sleepDurationRemaining = duration.TotalMilliseconds;
            while (sleepDurationRemaining > 0)
            {
                int sleepInterval = (sleepDurationRemaining > int.MaxValue) ? int.MaxValue : (int)sleepDurationRemaining;
                Thread.Sleep(sleepInterval);
                sleepDurationRemaining -= sleepInterval;
            }
            ResumeUpdate();
        }

        /// <summary>
        /// Returns true only when it restored a paused update to the saved Downloading or Importing
        /// state.
        /// </summary>
        private bool ResumeUpdate()
        {
            bool result = false;

            if (_runState == ServiceRunState.Paused)
            {
                _runState = _pausePreviousRunState;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Called by the update manager during a run. It records progress, pauses until 17:00 on a
        /// weekday work hour when work-hour downloads are off, blocks in 1 s steps while paused,
        /// and returns Run or Abort from the state.
        /// </summary>
        private UpdateProgressAction DownloadStateCheckCallback([CanBeNull] string departmentName, int percentComplete, int departmentsCompleted, int totalDepartments)
        {
            // Continue, etc. XCMiniDatabase connection
            UpdateProgressAction nextState = UpdateProgressAction.Run;

            // A null or empty name keeps the last name shown.
            if (!string.IsNullOrEmpty(departmentName))
            {
                CurrentDepartmentName = departmentName;
            }

            // -1 means the call has no progress figures, so all three counts are left unchanged.
            if (percentComplete != -1)
            {
                PercentComplete = percentComplete;
                DepartmentsCompleted = departmentsCompleted;
                TotalDepartments = totalDepartments;
            }

            if (!_allowWorkHourDownloads)
            {
                DateTime now = DateTime.Now;
               
                // Check for work hours
                if ((now.DayOfWeek >= DayOfWeek.Monday) && (now.DayOfWeek <= DayOfWeek.Friday) && (now.Hour >= WORK_HOURS_START_HOUR) && (now.Hour < WORK_HOURS_END_HOUR))
                {
                    DateTime endTime = new DateTime(now.Year, now.Month, now.Day, WORK_HOURS_END_HOUR, 0, 0);
                    TimeSpan deltaTime = endTime.Subtract(now);
                    PauseUpdate(deltaTime);  // Resuming after "end work day" is same as after pausing
                }
            }

            // Loops only while Paused, so a pause holds the update thread here until another
            // thread changes the state.
            do
            {
                // Continue, etc. operation on return to download
                switch (_runState)
                {
                    case ServiceRunState.Running:
                    case ServiceRunState.Importing:
                    case ServiceRunState.Downloading:
                    case ServiceRunState.Sleeping:
                        nextState = UpdateProgressAction.Run;
                        break;

                    // Throw to update database - forces rollback
                    case ServiceRunState.Aborting:
                        // Resetting to Running means the abort is returned only once.
                        nextState = UpdateProgressAction.Abort;
                        _runState = ServiceRunState.Running;
                        break;

                    // Wait for unpause signal
                    case ServiceRunState.Paused:
                        Thread.Sleep(1000);
                        break;

                    // Starting, Stopping, Stopped and the signalled states all abort, so a stop
                    // request ends a running update.
                    default:
                        nextState = UpdateProgressAction.Abort;
                        break;
                }
            } while (_runState == ServiceRunState.Paused);

            return nextState;
        }

        /// <summary>
        /// IPC handler that maps the internal states to the public ones; stopping and aborting
        /// report as Sleeping.
        /// </summary>
        private XCServiceOperationalState GetOperationalState()
        {
            XCServiceOperationalState result;

            switch (_runState)
            {
                case ServiceRunState.Starting:
                case ServiceRunState.Sleeping:
                case ServiceRunState.Stopping:
                case ServiceRunState.Stopped:
                case ServiceRunState.Aborting:
                    result = XCServiceOperationalState.Sleeping;
                    break;

                case ServiceRunState.Running:
                    result = XCServiceOperationalState.Running;
                    break;

                case ServiceRunState.SignalledForDownload:
                case ServiceRunState.Downloading:
                    result = XCServiceOperationalState.Downloading;
                    break;

                case ServiceRunState.SignalledForImport:
                case ServiceRunState.Importing:
                    result = XCServiceOperationalState.Importing;
                    break;

                case ServiceRunState.Paused:
                    result = XCServiceOperationalState.Paused;
                    break;

                default:
                    result = default(XCServiceOperationalState);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Always returns true; the values can be from an earlier run, since nothing here resets
        /// them between runs.
        /// </summary>
        private bool GetActivityInfo(out string departmentName, out int percentComplete, out int departmentsCompleted, out int totalDepartments)
        {
            departmentName = CurrentDepartmentName;
            percentComplete = PercentComplete;
            departmentsCompleted = DepartmentsCompleted;
            totalDepartments = TotalDepartments;

            return true;
        }

        #region Application Framework

        /// <summary>
        /// Adds a listener that writes to XCDownload.log in the temp folder and flushes after every
        /// write; the flag stops repeated -l arguments from adding a second listener.
        /// </summary>
        private void TraceSetup()
        {
            if (!_isTraceSetup)
            {
                string tracePath = string.Format(@"{0}\{1}.log", Paths.TempPath, SERVICE_NAME);
                TextWriterTraceListener traceListener = new TextWriterTraceListener(tracePath);
                Trace.Listeners.Add(traceListener);
                Trace.AutoFlush = true;

                _isTraceSetup = true;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // XCDownload
            //
            ServiceName = SERVICE_NAME;
        }

        #endregion
    }
}
