using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Core.App.Database;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Model.UI;
using Core.MP.Presenter;
using Core.MP.Presenter.UI;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WPF;
using Core.UI.XactNet;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Security = Ixrerio.Busi.Security;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.App.FieldApp;
using Ixrerio.App.Helper;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.MP.XactNet.ViewModels;
using Ixrerio.UI;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.Global;

namespace Ixrerio.App.X
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : ISmartListSettingManager, IProvideSmartListSettingManager
    {
        private const int InstallProfileMethodId = 134;
        private const int LogPixelsX = 88;

        private static AppDatabase _database;
        private static JalterelWindow _jalterelWindow;
        [CanBeNull]
        private static XnetCommunicationViewModel _xnetCommunicationViewModel;
        [CanBeNull]
        private static XnetCommunicationViewLogic _xnetCommunicationViewLogic;
        [CanBeNull]
        private static EstimateManager _estimateManager;
        [CanBeNull]
        private static PriceListManager _plManager;
        private static IAdminDownloadHandler _adminDownloadHandler;

        #region Multi-threaded jit stuff
        /// <summary>
        /// Looked up by name because ProfileOptimization only exists on .NET 4.5 and later. On a
        /// plain 4.0 runtime this is null and multi-core JIT is skipped.
        /// </summary>
        private readonly Type systemRuntimeProfileOptimizationType = Type.GetType("System.Runtime.ProfileOptimization", false);

        private void DoMultiCoreJitStuff()
        {
            if (systemRuntimeProfileOptimizationType == null)
            {
                return;
            }
            // Both methods must take exactly one string. If either is missing, nothing is started.
            var setProfileRootMethod = systemRuntimeProfileOptimizationType.GetMethod("SetProfileRoot", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(string) }, null);
            var startProfileMethod = systemRuntimeProfileOptimizationType.GetMethod("StartProfile", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(string) }, null);
            if (setProfileRootMethod == null || startProfileMethod == null)
            {
                return;
            }
            try
            {
                var localApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var xFolder = Path.Combine(localApplicationData, "X");
                var profileDirectory = Path.Combine(xFolder, "ProfileOptimization");
                Directory.CreateDirectory(profileDirectory);
                setProfileRootMethod.Invoke(null, new object[] { profileDirectory });
                startProfileMethod.Invoke(null, new object[] { "Startup.profile" });
            }
            catch
            {
                // don't really care what the exception is
            }
        }
        #endregion

        /// <summary>
        /// Profiling starts first so the JIT profile covers the rest of startup. The old exit-code
        /// file is cleared before CanRun, so a blocked launch (-3) never leaves a stale code from
        /// an earlier run. A blocked launch returns before TryRun, so no exit-code file is written
        /// for it.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            DoMultiCoreJitStuff();

            ClearExitCode();

            if (!CanRun())
            {
                Environment.ExitCode = -3;
                return;
            }
            CleanupTelerikIssues();

            TryRun();
        }

        private void CleanupTelerikIssues()
        {
            if (!ApplicationData.Silent)
            {
#if false // Telerik's Windows8 palettes are not in the Telerik stand-in.
                Windows8Palette.Palette.Freeze();
                Windows8TouchPalette.Palette.Freeze();
#endif
                RtfEditorControl.SatisfyImports();
            }
        }

        private static XnetConnectResults GetXnetConnectResults()
        {
            var xnetConnectResults = new XnetConnectResults();
            xnetConnectResults.XnetConnectDelegates.XnetCommunicateExitedFunction = XactNetCommunicateExited;
            var soDelegates = xnetConnectResults.SmartObjectDelegates;
            soDelegates.AfterAcceptFunction = AfterAccept;
            soDelegates.AfterAcceptOneFunction = AfterAcceptOne;
            var connectionDelegates = xnetConnectResults.ConnectionDelegates;
            connectionDelegates.AfterConnectFunction = AfterConnect;
            connectionDelegates.NeedToShutdownFunction = NeedToShutdown;
            xnetConnectResults.XfrDelegates.RemoteServerIsPreviousVersionFunction = RemoteServerIsPreviousVersion;
            xnetConnectResults.XfrDelegates.GetXactNetClientFunction = GetXactNetClient;
            var dynProgDelegates = xnetConnectResults.DynamicProgressDelegates;
            dynProgDelegates.OpenDynamicProgressFunction = AppDatabase.OpenDynamicProgress;
            dynProgDelegates.CloseDynamicProgressFunction = AppDatabase.CloseDynamicProgress;

            xnetConnectResults.XfrDelegates.RemoteXm8StateFunction = _database == null ? null : _database.RemoteXm8StateFunction;

            return xnetConnectResults;
        }

        private static void XactNetCommunicateExited(IXm8State xm8State, XnetConnectResults xnetConnectResults)
        {
            Xact.XactNetCommunicateExited(xm8State, xnetConnectResults);
        }

        /// <summary>
        /// Shutdown checks come before prompting for small updates. A shutdown caused by the
        /// updates turns into a restart with empty arguments.
        /// </summary>
        private static void AfterAccept(SmartObjectResults soResults)
        {
            if (ApplicationData.Uninstalling)
            {
                return;
            }
            if (XactNetConnect.CheckForShutdown(null, soResults))
            {
                return;
            }
            Xact.AskAboutSmallUpdates(soResults);
            if (soResults != null && soResults.ShuttingDown)
            {
                ApplicationData.Restart = true;
                ApplicationData.RestartArgs = string.Empty;
            }
        }

        private static bool AfterAcceptOne(PostAcceptSmartObjectArgs args, out string reason)
        {
            return LaunchSpecial.PostAcceptSmartObject(args, out reason);
        }

        private static bool RemoteServerIsPreviousVersion()
        {
            if (_database == null)
            {
                return false;
            }
            return _database.RemoteServerIsPreviousVersion(_database.Xm8State, ControlCenterSingleton.Instance.XnetConnectResults.DynamicProgressDelegates);
        }

        private static Core.Busi.VelmeRo.IVelmeroClient GetXactNetClient()
        {
            return new XactnetClient(_database.Xm8State, ControlCenterSingleton.Instance.XnetConnectResults.XfrDelegates);
        }

        /// <summary>
        /// Each step is skipped once a shutdown is signalled. It checks again after accepting smart
        /// objects, because that step can start a shutdown.
        /// </summary>
        private static void AfterConnect(Core.Busi.VelmeRo.ConnectionResults connectionResults)
        {
            if (ApplicationData.Uninstalling)
            {
                return;
            }
            if (Core.UI.VelmeRo.BaseClient.CheckForShutdown(null, connectionResults))
            {
                return;
            }
            IXm8State xm8State = _database == null ? null : _database.Xm8State;
            if (xm8State == null)
            {
                return;
            }
            var controlCenterSingleton = ControlCenterSingleton.Instance;
            SmartObjectManager.AcceptSmartObjectsForceUI(xm8State, null, controlCenterSingleton.XnetConnectResults.XfrDelegates);
            if (Core.UI.VelmeRo.BaseClient.CheckForShutdown(null, controlCenterSingleton.XnetConnectResults.ConnectionResults))
            {
                return;
            }
            Xact.CheckForLicenseChanges(xm8State, controlCenterSingleton.XnetConnectResults);
            Xact.CheckForPendingUpdates(null, xm8State, controlCenterSingleton.XnetConnectResults);
        }

        /// <summary>
        /// The finally block always writes the exit code and calls ApplicationData.Exit, even after
        /// an exception. A restart request then relaunches instead of shutting down, so
        /// Current.Shutdown is skipped on that path.
        /// </summary>
        private static void TryRun()
        {
            try
            {
                BuildType.UtilityApplicationOverrideProduct(IniFile.GetBaseInstall(IniFile.GetBaseRegFilename()));
                string message;
                if (!ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, Environment.MachineName, out message))
                {
                    MessageBoxNew.SeriousErrorNoParent(message);
                    // Shutdown does not stop this thread, so return before DoRun after a failed
                    // SetApplicationInfo.
                    if (Current != null)
                    {
                        Current.Shutdown(-1);
                    }
                    return;
                }
                DoRun();
            }
            catch (Exception e)
            {
                MessageBoxNew.SeriousErrorNoParent(e.Message);
                Log.LogException(e);
            }
            finally
            {
                WriteExitCode();

                ApplicationData.Exit();

                if (ApplicationData.Restart)
                {
                    XWApplications.LaunchJalterel(ApplicationData.RestartArgs ?? string.Empty);
                }
                else if (Current != null)
                {
                    Current.Shutdown(Environment.ExitCode);
                }
            }
        }

        /// <summary>
        /// Execute the execution path of launch checks and other actions based on launch input.
        /// </summary>
        private static void DoRun()
        {
            // Shutdown(-1) after a failed Startup.CanRun only queues the shutdown, so DoRun
            // returns right after it.
            using (var qaStarter = new QaStarter())
            {
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.Name = "Fendanex - " + ApplicationData.GetApplicationForDisplay();

                string message;
                var allowRun = Core.Data.Startup.CanRun(out message);
                if (allowRun == false)
                {
                    MessageBoxNew.SeriousErrorNoParent(message);
                    Current.Shutdown(-1);
                    return;
                }

                ApplicationData.IsTerminalServices = System.Windows.SystemParameters.IsRemoteSession;

                var currentDomain = AppDomain.CurrentDomain;
                currentDomain.UnhandledException += UnhandledException;
                Current.DispatcherUnhandledException += ThreadException;
                var controlCenterSingleton = ControlCenterSingleton.Instance;
                controlCenterSingleton.GetXnetConnectResults += GetXnetConnectResults;
                controlCenterSingleton.GetAdminDownloadHandler += ObtainAdminDownloadHandler;
                controlCenterSingleton.GetEstimateManager += ObtainEstimateManager;
                controlCenterSingleton.GetPriceListManager += ObtainPriceListManager;
                controlCenterSingleton.GetXnetCommunication += ObtainXnetCommunication;
                // Both handler sets are hooked before AppInit, so unhandled exceptions and proxy
                // prompts during init are covered.
                Delegates.HookupDelegates(controlCenterSingleton.XnetConnectResults.SOResults.ConnectionResults.ShutdownInfo);
                HttpUtils.AuthenticateProxy += HttpUtils_AuthenticateProxy;

                var launchSpecial = new LaunchSpecial();
                if (!AppInit())
                {
                    return;
                }

                CheckDPI();
                CheckConfig(true, false);

                // this one must go after initing the db
                _database = new AppDatabase();
                bool done;

                launchSpecial.Run(_database, controlCenterSingleton.XnetConnectResults, out done);
                if (!done)
                {
                    SetExitCode(launchSpecial.Result);
                }
                else
                {
                    Security security;
                    bool shutdown;
                    var runControlCenter = Xact.Init(_database, controlCenterSingleton.XnetConnectResults, out security, out shutdown);

                    // A shutdown requested through the singleton maps to exit code 1. A shutdown
                    // from Xact.Init alone maps to 0.
                    if (controlCenterSingleton.ShuttingDown || shutdown)
                    {
                        SetExitCode(controlCenterSingleton.ShuttingDown ? 1 : 0);
                    }
                    else if (runControlCenter)
                    {
                        DebugMode.SetBuildTypeIfOverwritten();
                        SmartListPresenter.SaveSLSettings += SmartListModel_SaveSLSettings;
                        SmartListPresenter.RestoreSLSettings += SmartListModel_RestoreSLSettings;
                        EstData.SetGetResourceStream(EstGetResourceStream);
                        // With the Install parameter, the control center is not shown, but
                        // settings are still saved and deinit still runs.
                        if (!XwCommandLine.Contains(ParameterID.Install))
                        {
                            var parameter = new ControlCenterParameters(_database, security);
                            ShowCC(parameter);
                        }
                    }
                    else
                    {
                        DoRunInitFailed(launchSpecial);
                    }
                    SaveAndDeInit(ref security);
                }
                Delegates.UnhookDelegates();

                // Need to have this after the DeInit above so the dialog interface to the config file is no longer being used
                if (LaunchSpecial.Uninstalling && launchSpecial.Result != -1)
                {
                    // If the user specified a directory for the premium content admin downloads, they needed a shortcut to that location.
                    // We must delete  that shortcut now. 
                    string shortcutMessage;
                    NetworkTypicalForm.DeleteOptionalShortcut(out shortcutMessage);
                }

                if (launchSpecial.DeleteLocalDataDir != null)
                {
                    DeleteDirectoryIfNeeded(launchSpecial.DeleteLocalDataDir, launchSpecial.IsOnlyStandardVersion);
                }
                if (launchSpecial.DeleteDataDir != null)
                {
                    DeleteDirectoryIfNeeded(launchSpecial.DeleteDataDir, launchSpecial.IsOnlyStandardVersion);
                }

                // Reads _database without a null check. This relies on AppInit having succeeded
                // and _database having been assigned above.
                if (XWApplications.CheckForSmallUpdates())
                {
                    var db = _database.Xm8State.CoreTables.Shared;
                    // Prompts only when not silent and no read lock on "STE"/"LOG" is held.
                    var promptIfTypical = !ApplicationData.Silent && !db.SharedLocks.IsLocked("STE", "LOG", LockTypeEnum.Shared);
                    XWApplications.ApplySmallUpdates(promptIfTypical);
                }
            }
        }

        private static void DoRunInitFailed(LaunchSpecial launchSpecial)
        {
            // Only the single-instance path runs when this user lacks the install profile method.
            // Every path out of this method sets exit code 1 unless a code was already set.
            if (_database.Xm8Tables != null && _database.Xm8Tables.Core != null && !_database.Xm8Tables.Core.ProfileMethods.IsIDAllowed(InstallProfileMethodId))
            {
                //You can uninstall while the C/C is running but you cannot uninstall while mp (screenmate, messagereceiver, screenware, agent) are running.
                if (SingleInstance.IsFirstInstance() == false)
                {
                    //this is the uninstalling path.  if the jalterel cancels this, we don't want to continue on...
                    if (launchSpecial.IsLaunchSpecial)
                    {
                        MessageBoxNew.WarningNoParent("Jalterel is currently running.  Please exit before uninstalling.");
                        Current.Shutdown(-1);
                    }

                    if (Xact.ProcessCommandLine())
                    {
                        Xact.RunExternalCommand(_database.Xm8State);
                    }

                    //need to set the focus to the C/C
                    Xact.SetFocusToCC(_database.Xm8State);

                    Current.Shutdown(0);
                }
            }
            SetExitCode(1);  // init/login failed
        }

        /// <summary>
        /// Every failure is swallowed. For standard-only installs the common path found by
        /// Paths.GetCommonPath is removed first. Afterwards the parent folder is removed too, if it
        /// is the version folder and is now completely empty.
        /// </summary>
        private static void DeleteDirectoryIfNeeded([NotNull] string path, bool deleteCommonPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    string commonPath, remainder;
                    if (deleteCommonPath && Paths.GetCommonPath(path, out commonPath, out remainder) && !string.IsNullOrEmpty(commonPath))
                    {
                        TryDeleteDirectory(commonPath);
                    }

                    TryDeleteDirectory(path);

                    var parent = new DirectoryInfo(path).Parent;
                    if (parent != null && parent.Name == Paths.VersionDirName && parent.Exists && parent.GetFiles().Length == 0 &&
                        parent.GetDirectories().Length == 0)
                    {
                        TryDeleteDirectory(parent.FullName);
                    }
                }
            }
            catch
            {
                // don't freak out if unable to delete the data folder.
            }
        }

        /// <summary>
        /// Makes up to three attempts with one-second waits, so a locked folder can delay exit by
        /// about 3 s. A folder that does not exist still waits out all three tries, because the
        /// return happens only after a successful delete.
        /// </summary>
        private static void TryDeleteDirectory([NotNull] string directoryPath)
        {
            for (var i = 0; i < 3; i++)
            {
                try
                {
                    if (Directory.Exists(directoryPath))
                    {
                        Directory.Delete(directoryPath, true);
                        return;
                    }
                }
                catch
                {
                    // maybe couldn't delete... wait a bit and try again...
                }
                Thread.Sleep(1000);
            }
        }

        public static void DoEvents()
        {
        }

        private static void SaveAndDeInit(ref Security security)
        {
            string message;
            if (_database != null)
            {
                var xm8State = _database.Xm8State;
                if (xm8State != null)
                {
                    xm8State.Save(false, out message);
                }

                GlobalXm8Caches.SaveAll(_database.Xm8Tables, _database.RemoteXm8Tables, true, out message);

                var xm8Tables = _database.Xm8Tables;
                if (xm8Tables != null)
                {
                    XfrXactNet.DumpSmallUpdates(xm8Tables.Core);
                }
            }
            Xact.Deinit(_database, ref security);
        }

        private static Stream EstGetResourceStream(Uri uri)
        {
            var info = GetResourceStream(uri);
            if (info != null)
            {
                return info.Stream;
            }
            return null;
        }

        /// <summary>
        /// Shows the window repeatedly while ShowControlCenter asks for a retry, up to 30 times.
        /// After that it queues dispatcher shutdown and detaches the service providers from the
        /// singleton.
        /// </summary>
        private static void ShowCC(object parameter)
        {
            var ccParams = parameter as ControlCenterParameters;
            if (ccParams == null)
            {
                return;
            }

            for (var retry = 0; ccParams.Retry && retry < 30; retry++)
                ShowControlCenter(ccParams);

            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Normal);

            ControlCenterSingleton controlCenterSingleton = ControlCenterSingleton.Instance;
            controlCenterSingleton.GetAdminDownloadHandler -= ObtainAdminDownloadHandler;
            controlCenterSingleton.GetEstimateManager -= ObtainEstimateManager;
            controlCenterSingleton.GetPriceListManager -= ObtainPriceListManager;
            controlCenterSingleton.GetXnetCommunication -= ObtainXnetCommunication;
            controlCenterSingleton.GetXnetConnectResults -= GetXnetConnectResults;
            controlCenterSingleton.Clean();
            if (_xnetCommunicationViewLogic != null)
            {
                _xnetCommunicationViewLogic.DetatchEvents();
            }
        }

        private static IXnetCommunication ObtainXnetCommunication()
        {
            if (_xnetCommunicationViewModel == null)
            {
                _xnetCommunicationViewModel = new XnetCommunicationViewModel(_database, ControlCenterSingleton.Instance.XnetConnectResults, AppDatabase.OpenDynamicProgress, AppDatabase.CloseDynamicProgress);
            }
            if (_xnetCommunicationViewLogic == null)
            {
                _xnetCommunicationViewLogic = new XnetCommunicationViewLogic(_xnetCommunicationViewModel, Current.Dispatcher);
            }
            _xnetCommunicationViewLogic.Parent = _jalterelWindow;
            return _xnetCommunicationViewModel;
        }

        /// <summary>
        /// Created once and reused. The handler is attached to the current window, and culture and
        /// parent are refreshed on every request.
        /// </summary>
        private static IEstimateManager ObtainEstimateManager()
        {
            if (_estimateManager == null)
            {
                _estimateManager = new EstimateManager(_database.Xm8State, ControlCenterSingleton.Instance.XnetConnectResults, ObtainXnetCommunication);
                _jalterelWindow.PriceListsDeleted += _estimateManager.OnPriceListsDeleted;
            }
            _estimateManager.SetCulture(_database.Xm8State.CultureCode);
            _estimateManager.Parent = _jalterelWindow;
            return _estimateManager;
        }

        private static IPriceListManager ObtainPriceListManager()
        {
            if (_plManager == null)
            {
                _plManager = new PriceListManager(_database.Xm8State, ControlCenterSingleton.Instance.XfrDelegates);
            }
            _plManager.SetCulture(_database.Xm8State.CultureCode);
            _plManager.Parent = _jalterelWindow;
            return _plManager;
        }

        /// <summary>
        /// Retry is cleared first, so an exception other than cancellation leaves it false and the
        /// loop stops. PriceListsDeleted is moved from the old window to the new one, so a disposed
        /// window keeps no handler.
        /// </summary>
        private static void ShowControlCenter(ControlCenterParameters ccParams)
        {
            ccParams.Retry = false;

            JalterelWindowModel.PrepForCreation();
            if (_jalterelWindow != null && _estimateManager != null)
            {
                _jalterelWindow.PriceListsDeleted -= _estimateManager.OnPriceListsDeleted;
            }
            _jalterelWindow = new JalterelWindow();
            if (_estimateManager != null)
            {
                _estimateManager.Parent = _jalterelWindow;
                _jalterelWindow.PriceListsDeleted += _estimateManager.OnPriceListsDeleted;
            }
            if (_plManager != null)
            {
                _plManager.Parent = _jalterelWindow;
            }

            _database.Parent = _jalterelWindow;

            var model = new JalterelWindowModel(_database, ccParams.Security);
            var presenter = new JalterelWindowPresenter(model, ControlCenterSingleton.Instance.XfrDelegates);
            presenter.CheckConfig = CheckConfig;

            // _jalterelWindow might get disposed in _jalterelWindow.Initialize
            // keep track of that, and call dispose if that is the case
            try
            {
                _jalterelWindow.Initialize(presenter);

                // This early return skips the Closing hookup and the cleanup, and leaves Retry at
                // the value set from the model.
                if (ControlCenterSingleton.Instance.XfrDelegates.SOResults.ShuttingDown)
                    return;

                _jalterelWindow.Closing += JalterelWindowClosing;
                
                // Initialize may dispose the window. In that case cleanup runs and creation is
                // retried without showing it.
                if (_jalterelWindow.GetDisposed)
                {
                    ShowControlCenterCleanup();
                    ccParams.Retry = true;
                    return;
                }

                _jalterelWindow.ShowDialog();

                ShowControlCenterCleanup();
            }
            catch (OperationCanceledException)
            {
            }
            // A cancelled operation still reaches this line, so the model's Reset result (a restart
            // request) can reopen the window.
            ccParams.Retry = model.DialogResult == Result.Reset;
        }

        private static void JalterelWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _jalterelWindow._jalterelControl.CloseOpenTab();
        }

        /// <summary>
        /// Nulling the download handler makes ObtainAdminDownloadHandler build a fresh one with new
        /// subscriptions for the next window.
        /// </summary>
        private static void ShowControlCenterCleanup()
        {
            _jalterelWindow.Closing -= JalterelWindowClosing;
            if (_estimateManager != null)
            {
                _estimateManager.CleanUp();
            }
            if (_adminDownloadHandler != null)
            {
                ((AdminDownloadHandler)_adminDownloadHandler).ECSDownloadUpdate -= XfrXactNet.QueueUpAdminSmartObjsFunc;

                _adminDownloadHandler.Warning -= ShowWarning;
                _adminDownloadHandler.ShowProjectSLDialog -= ShowProjectSLDialog;
                _adminDownloadHandler = null;
            }

            ControlCenterSingleton.Instance.Clean();
        }

        private static IAdminDownloadHandler ObtainAdminDownloadHandler()
        {
            if (_adminDownloadHandler == null)
            {
                _adminDownloadHandler = new AdminDownloadHandler(_database.Xm8State, ControlCenterSingleton.Instance.XnetConnectResults);
                ((AdminDownloadHandler)_adminDownloadHandler).ECSDownloadUpdate += XfrXactNet.QueueUpAdminSmartObjsFunc;
                _adminDownloadHandler.Warning += ShowWarning;
                _adminDownloadHandler.ShowProjectSLDialog += ShowProjectSLDialog;
            }
            return _adminDownloadHandler;
        }

        private static void ShowWarning(string error)
        {
            MessageBoxNew.Warning(_jalterelWindow, error, null);
        }

        private static void ShowProjectSLDialog(IXm8State state, Action<IEnumerable<KeyValuePair<string, string>>> onComplete)
        {

            var smartListDialogModel = new ProjectSmartListDialogModel(state);
            var presenter = new ProjectSmartListDialogPresenter(smartListDialogModel);
            presenter.WindowClosedEvent += model => {
                var selectedRows = model.DialogResult == Result.OK ? new List<KeyValuePair<string, string>>(model.SelectedRows.Cast<ProjectSLRow>().Select(row => new KeyValuePair<string, string>(row.ProfileCode, row.Name))) : new List<KeyValuePair<string, string>>();
                
                SysAction.RunAction(onComplete, selectedRows);
            };

            var smartListDialog = new ProjectSmartListDialogView();
            smartListDialog.SetOwner(_jalterelWindow);
            smartListDialog.ShowDialog(presenter);
        }

        private static SmartListDoc SmartListModel_RestoreSLSettings(int smartListId)
        {
            SmartListDoc smartListDoc;
            if (_database.Xm8State.SmartListsDoc.GetFromID(smartListId, out smartListDoc))
            {
                return smartListDoc;
            }
            return null;
        }

        private static void SmartListModel_SaveSLSettings(SmartListDoc doc)
        {
            _database.Xm8State.SmartListsDoc.AddOrUpdate(doc);
        }

        /// <summary>
        /// The first non-zero code wins. Later calls cannot overwrite an earlier failure or
        /// shutdown code. The -3 from OnStartup is set directly and is not affected.
        /// </summary>
        private static void SetExitCode(int exitCode)
        {
            if (Environment.ExitCode == 0)
            {
                Environment.ExitCode = exitCode;
            }
        }

        /// <summary>
        /// Rejects a software folder that is missing or on a network drive. Otherwise the core path
        /// is prepended to PATH for this process only. A null software path skips all of this and
        /// succeeds.
        /// </summary>
        private static bool AppInit()
        {
            // hook up for background thread UI ops
            WaitIndicator.WaitImpl = new WaitIndicatorImpl();

            Language.RestoreLanguage();

            string softwarePath = Paths.GetSoftwarePath();
            if (softwarePath != null)
            {
                var dir = new DirectoryInfo(softwarePath);
                if (!dir.Exists)
                {
                    MessageBoxNew.SeriousErrorNoParent(Core.Data.Res.RS.CDB_DIR_NOT_EXIST(softwarePath));
                    Current.Shutdown(-1);
                    return false;
                }
                // Always true here, because an empty path fails the Exists check above.
                if (softwarePath.Length > 0)
                {
                    var drive = new DriveInfo(dir.Root.FullName);
                    if (drive.DriveType == DriveType.Network)
                    {
                        MessageBoxNew.SeriousErrorNoParent(Core.Data.Res.RS.XWAPP_NO_REMOTE_DRIVE(softwarePath));
                        Current.Shutdown(-1);
                        return false;
                    }
                }
                softwarePath = Paths.SoftwareCorePath;
                string newPath = string.Format("{0};{1}", softwarePath, Environment.GetEnvironmentVariable("PATH"));

                Environment.SetEnvironmentVariable("PATH", newPath);
            }
            return true;
        }

        private static void HttpUtils_AuthenticateProxy(ProxyServerEventArgs args)
        {
            var model = new ProxyAuthenticationModel();
            var presenter = new ProxyAuthenticationPresenter(model);
            var view = new ProxyAuthenticationView();
            view.ShowDialog(presenter);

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

        /// <summary>
        /// Keep track of the fact that there was an exception.
        /// </summary>
        private static void ThreadException(object sender, DispatcherUnhandledExceptionEventArgs dispatcherUnhandledExceptionEventArgs)
        {
            Exception(dispatcherUnhandledExceptionEventArgs.Exception);
        }

        /// <summary>
        /// Keep track of the fact that there was an exception.
        /// </summary>
        private static void UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception exception = null;
            if (args.ExceptionObject != null)
            {
                exception = (Exception)args.ExceptionObject;
            }
            Exception(exception);
        }

        /// <summary>
        /// Log the exception.
        /// </summary>
        /// <param name="e"></param>
        private static void Exception(Exception e)
        {
            // Cancellations and the no-license message are not logged. A null exception from
            // UnhandledException would throw on e.Message.
            if ((e is OperationCanceledException ||
                e.Message.Equals(Ixrerio.UI.DataTransfer.XfrEngine.NO_LICENSE_MESSAGE)))
            {
                return;
            }

            Log.LogException(e);
        }

        /// <summary>
        /// 88 is LOGPIXELSX, the horizontal DPI. The warning shows once per change, and only for a
        /// value other than 96, because LastDPI is updated first.
        /// </summary>
        private static void CheckDPI()
        {
            IntPtr screenDC = Core.Win32.User32.GetDC(IntPtr.Zero);
            int screenDPI = Core.Win32.Gdi32.GetDeviceCaps(screenDC, LogPixelsX);
            Core.Win32.User32.ReleaseDC(IntPtr.Zero, screenDC);

            if (screenDPI != Core.Sys.Registry.LastDPI)
            {
                Core.Sys.Registry.LastDPI = screenDPI;
                if (screenDPI != 96)
                {
                    MessageBoxNew.WarningNoParent(Core.Data.Res.RS.DPI_WARNING(screenDPI, (ApplicationData.IsXP ? Core.Data.Res.RS.DPI_XP : Core.Data.Res.RS.DPI_VISTA)));
                }
            }
        }

        private static void CheckConfig()
        {
            CheckConfig(false, true);
        }

        /// <summary>
        /// The startup call shows the check only while CheckConfig is enabled and offers "don't
        /// check again". The presenter's parameterless call always checks and reports success too.
        /// </summary>
        private static void CheckConfig(bool addDontShowAgain, bool userInit)
        {
            if (userInit || ApplicationData.CheckConfig)
            {
                List<string> recommendations;
                if (!ConfigCheck.CheckConfig(out recommendations, userInit))
                {
                    var blockMessage = new BlockMessage();
                    string dontCheckAgainText = addDontShowAgain ? Core.Data.Res.RS.DONT_PERFORM_CHECK_AGAIN : null;
                    blockMessage.SetData(Core.Data.Res.RS.IXRERIO_CONFIG_RECS, Core.Data.Res.RS.CONFIG_CHECK_DESC, recommendations, dontCheckAgainText, Core.Data.Res.RS.CLOSE);
                    blockMessage.ShowDialog();
                    if (blockMessage.DontCheckAgain)
                    {
                        ApplicationData.CheckConfig = false;
                    }
                }
                else if (userInit)
                {
                    MessageBoxNew.InfoNoParent(Core.Data.Res.RS.ALL_CONFIG_GOOD);
                }
            }
        }

        private static void WriteExitCode()
        {
            try
            {
                var file = ExitCodeFile;
                if (!string.IsNullOrEmpty(file))
                {
                    File.WriteAllText(file, string.Format("{0}", Environment.ExitCode));
                }
            }
            catch
            {
                // don't throw here.. the main code already branded the error code... this is just for research and could be loosing access etc...
            }
        }

        private static string ExitCodeFile
        {
            get
            {
                try
                {
                    string tempPath = System.Environment.GetEnvironmentVariable("temp");
                    if (!string.IsNullOrEmpty(tempPath) && Directory.Exists(tempPath))
                    {
                        tempPath = Path.Combine(tempPath, "Fendanex");
                        if (!Directory.Exists(tempPath))
                        {
                            Directory.CreateDirectory(tempPath);
                        }
                        return Path.Combine(tempPath, "Ixrerio_Exit_Code_x.txt");
                    }
                }
                catch
                {
                    // ignored
                }
                return null;
            }
        }

        private static void ClearExitCode()
        {
            try
            {
                var file = ExitCodeFile;
                if (!string.IsNullOrEmpty(file) && System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                }
            }
            catch
            {
                // ignored
            }
        }

        private static bool AlwaysRun()
        {
            List<string> launchModes;
            if (Core.Data.XwCommandLine.Parameters.TryGetValue(ParameterID.LaunchMode, out launchModes))
            {
                if (launchModes != null && launchModes.Count > 0)
                {
                    switch (launchModes[0].ToLower())
                    {
                        case "deliverer":
                        case "patcher":
                        case "smallupdate":
                            return true;
                        default:
                            // Do nothing
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Return value indicates whether the client can run (as opposed to being blocked due to update of some external dependency that creates an unstable state).
        /// </summary>
        private static bool CanRun()
        {
            if (AlwaysRun())
            {
                return true;
            }

            var fullFilename = GetBlockFilename();
            if (!File.Exists(fullFilename))
            {
                return true;
            }

            return CanRunBlockFileExists(fullFilename);
        }

        /// <summary>
        /// Reads the block file, one entry per line as "exe folder|process id|process name". A line
        /// for this exe's folder whose process id is still live under the same name blocks startup.
        /// Lines for this folder whose process is gone, whose id does not parse, or whose lookup
        /// throws are dropped. Lines for other folders, or without exactly three fields, are kept.
        /// Any I/O failure lets the client run.
        /// </summary>
        private static bool CanRunBlockFileExists(string fullFilename)
        {
            try
            {
                string exePath = ExecutingAssemblyPath;
                var contents = File.ReadAllLines(fullFilename);
                if (contents.Length == 0)
                {
                    // No reason for it to be empty
                    File.Delete(fullFilename);
                    return true;
                }

                var newContents = new List<string>();
                foreach (var s in contents)
                {
                    var entries = s.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    // The folder match ignores case. Empty fields are removed by the split, so a
                    // line like "path||name" has two entries and is kept untouched.
                    if (entries.Length == 3 && string.Compare(entries[0], exePath, true) == 0)
                    {
                        try
                        {
                            // It is for this exe
                            int processId;
                            if (int.TryParse(entries[1], out processId))
                            {
                                // GetProcessById throws for an id that is not running, and the
                                // catch then drops the line. The name comparison guards against
                                // the id having been reused by an unrelated process.
                                var process = System.Diagnostics.Process.GetProcessById(processId);
                                if (string.Compare(process.ProcessName, entries[2], true) == 0)
                                {
                                    // The process is still running
                                    ProcessRunning(process);
                                    // Returning here leaves the file as it was, so the blocking
                                    // line and every later line stay in place for the next launch.
                                    return false;
                                }

                                // The process is not running
                            }
                            // Else the data in the process ID field is invalid, just remove the line.  Continue...
                            continue;
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    // Keep the line
                    newContents.Add(s);
                }

                // The file is rewritten only when a line was dropped or all lines were kept. An
                // empty result deletes the file, so the next CanRun returns early on File.Exists.
                if (newContents.Count == 0)
                {
                    File.Delete(fullFilename);
                }
                else
                {
                    File.WriteAllLines(fullFilename, newContents.ToArray());
                }
            }
            catch
            {
                // If access is denied, we can't do much about it.  Just allow the client to run.
            }

            return true;
        }

        /// <summary>
        /// Overwrites x.log rather than appending, so it holds only the most recent blocked launch.
        /// </summary>
        private static void ProcessRunning(System.Diagnostics.Process process)
        {
            try
            {
                string tempPath = Path.Combine(Path.GetTempPath(), "Fendanex");
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                string filename = Path.Combine(tempPath, "x.log");
                var dateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string s = string.Format("{0}: Cannot launch x.exe while '{1}' (process id {2}) is running.", dateTime, process.ProcessName, process.Id);
                File.WriteAllText(filename, s);
            }
            catch
            {
                // Ignored
            }
        }

        private static string ExecutingAssemblyPath
        {
            get
            {
                var codeBase = typeof(App).Assembly.CodeBase.Replace("file:///", string.Empty).Replace("file://", @"//").Replace('/', '\\');
                var fileInfo = new System.IO.FileInfo(codeBase);
                return fileInfo.DirectoryName;
            }
        }

        /// <summary>
        /// Falls back to a bare "process.dat", which resolves against the current directory, when
        /// TEMP is unset, missing or its subfolder cannot be created.
        /// </summary>
        private static string GetBlockFilename()
        {
            // The call can happen before Bootstrap is able to create temp directory.
            string dir = null;
            try
            {
                string tempPath = System.Environment.GetEnvironmentVariable("temp");
                if (!string.IsNullOrEmpty(tempPath) && Directory.Exists(tempPath))
                {
                    dir = Path.Combine(tempPath, "Fendanex");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                }
            }
            catch
            {
                dir = null;
            }
            if (!string.IsNullOrEmpty(dir))
            {
                return Path.Combine(dir, "process.dat");
            }
            return "process.dat";
        }

        /// <summary>
        /// Ignored while uninstalling. The restart message appears once per ShutdownInfo, and the
        /// exit code still goes through SetExitCode.
        /// </summary>
        internal static void NeedToShutdown(ShutdownInfo shutdownInfo)
        {
            if (ApplicationData.Uninstalling)
            {
                return;
            }
            if (shutdownInfo.Restart)
            {
                if (!shutdownInfo.MessageShown)
                {
                    shutdownInfo.MessageShown = true;
                    MessageBoxNew.InfoNoParent(Ixrerio.Data.Res.RS.MAINWIN_NEED_RESTART_IXRERIO(ApplicationData.GetApplicationForDisplay()));
                }
                ApplicationData.Restart = true;
                ApplicationData.RestartArgs = string.Empty;
            }
            SetExitCode(shutdownInfo.GetShutdownExitCode());
        }

        public ISmartListSettingManager SmartListSettingManager
        {
            get { return this; }
        }


        public SmartListDoc LoadSLSettings(int smartListID)
        {
           return SmartListModel_RestoreSLSettings(smartListID);
        }

        public void SaveSLSettings(SmartListDoc smartListDoc)
        {
            SmartListModel_SaveSLSettings(smartListDoc);
        }

        /// <summary>
        /// Make sure ExitCode gets passed along as the application ExitCode.
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            e.ApplicationExitCode = Environment.ExitCode;
        }
    }
}
