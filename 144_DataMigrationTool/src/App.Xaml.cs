using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using DataMigrationTool.Data;
using DataMigrationTool.Model;
using DataMigrationTool.Presenter;
using DataMigrationTool.View;
using Gibraltar.Agent;
using Newtonsoft.Json;
using Shared.Data;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Util;
using Ixrerio.App.Helper;
using Ixrerio.Busi.ThirdParty;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Data;
using CreateAttachmentOptions = Core.Sys.XactDocs.CreateAttachmentOptions;
using MigFile = DataMigrationTool.Data.MigFile;
using Log = Gibraltar.Agent.Log;

namespace DataMigrationTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// One tray icon is shared for the whole process; it is disposed on window close and on
        /// shutdown.
        /// </summary>
        private static readonly NotifyIcon NotifyIcon = new NotifyIcon();
        /// <summary>
        /// How long a lock entry in the single-instance file stays valid after its last update; a
        /// newer entry from another user or computer blocks this one until it is older than this.
        /// </summary>
        private static readonly TimeSpan ExclusiveRightToMigrateInterval = new TimeSpan(0, 10, 0);

        private static MainWindow _window;
        private static SynchronizationContext _uiContext;
        private static MigrationParameters _parameters;

        /// <summary>
        /// These accessors fall back to empty, zero or false while no parameters have been loaded,
        /// so they are safe to read before SetMigrationParameters runs.
        /// </summary>
        internal static string Culture => _parameters?.Culture ?? "";
        internal static string DeviceId => _parameters?.DeviceId ?? "";
        internal static int InstanceId => _parameters?.InstanceId ?? 0;
        private static string InstanceName => _parameters?.InstanceName ?? "";
        internal static string UserCode => _parameters?.UserCode ?? "";

        internal static bool IsNetwork => _parameters?.IsNetwork ?? false;
        internal static bool IsUninstall => _parameters?.Uninstall ?? false;
        internal static bool WasJalterel28Installed => DbAccess28.WasJalterel28Installed;

        private const string DatabaseUtils = "DBU";
        private const string ApplicationName = "DataMigrationTool";

        private static bool _hasShownPopup;
        private static bool _fromSystem;
        private static bool _isShuttingDown;

        public App()
        {
            DispatcherUnhandledException += delegate (object sender, DispatcherUnhandledExceptionEventArgs e)
            {
                Log.RecordException(e.Exception, "Unhandled", true);
            };
        }

        /// <summary>
        /// Order matters here: the data path must be set before the single-instance check, the
        /// folders must exist before parameters are read or saved, and parameters must be loaded
        /// before files are moved or ShouldLaunch is evaluated.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            Log.StartSession();
            Core.Data.Log.LoupeLogger = new LoupeLogger();
            Core.Data.Log.LogToLoupe = true;

            base.OnStartup(e);

            _uiContext = SynchronizationContext.Current;

            lock (MigLock.DbAccessLock)
            {
                DbConnect.SetDataPathTo29();
                ApplicationData.SetApplicationInfo(ApplicationEnum.DataMigrationTool, SystemInformation.ComputerName, out string _);
            }

            // A second copy on the same machine exits at once, before any configuration files are
            // touched.
            if (!SingleInstance.IsFirstInstance())
            {
                ShutDownMigration();
                return;
            }

            if (!Directory.Exists(MigFile.ConfigurationLocal))
                Directory.CreateDirectory(MigFile.ConfigurationLocal);
            // On a local install the remote configuration path can equal the local one, so it is
            // only created when it differs and is missing.
            if (MigFile.ConfigurationRemote != null 
                && !MigFile.ConfigurationLocal.Equals(MigFile.ConfigurationRemote) && !Directory.Exists(MigFile.ConfigurationRemote))
                Directory.CreateDirectory(MigFile.ConfigurationRemote);
            SetMigrationParameters(e.Args);
            MoveConfigFilesToRemoteLocationIfNeeded();
            if (_isShuttingDown)
                return;

            if (ShouldLaunch())
            {
                SetupNetworkStuff();
                RunTrickler();
            }
            else
            {
                ShutDownMigration();
            }
        }

        private void RunTrickler()
        {
            // The older database is locked before projects are assigned, so nothing else changes
            // it mid-migration.
            Lock28DataBase();

            AppDomain.CurrentDomain.UnhandledException += UnhandledException;
            Current.DispatcherUnhandledException += ThreadException;

            // This is read once so the assignment, the tray icon and the initial show all agree,
            // even if the finished marker appears later.
            var hasProjectDataFinished = HasProjectDataFinished;
            if (!hasProjectDataFinished)
                MainModel.Instance.AutoAssignProjectsToInstance(_parameters.Profiles ?? new List<string>());

            _window = new MainWindow(new MainPresenter(MainModel.Instance, InstanceName));

            // Closing only shuts the app down once both project and user data are finished;
            // otherwise the process keeps running.
            _window.Closed += delegate
            {
                DisposeNotifyIcon();
                if (HasProjectDataFinished && HasUserDataFinished)
                    ShutDownMigration();
            };

            if (!hasProjectDataFinished)
                SetupNotifyIcon();

            // While projects are still queued the tool runs hidden in the tray unless ForceOpen is
            // set.
            if (hasProjectDataFinished || _parameters.ForceOpen)
                ShowWindow();
        }

        private static void SetupNetworkStuff()
        {
            // Every switch of the data path happens under this lock, because the 28 and 29 paths
            // share process state.
            lock (MigLock.DbAccessLock)
            {
                DbConnect.SetDataPathTo29();
                var xm8State = MainModel.Instance.Xm8State29;
                GlobalXm8StateWrapper.Xm8State = xm8State;
                TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
                xm8State.SetInstance(InstanceId);
#if false // 107's Xact holds no SetupDatabase, InitializeNetworkFactory or SetupInternetConnection (another version's; no part holds them).
                Xact.SetupDatabase();
                Xact.InitializeNetworkFactory();
#endif
                // The network factory that MainModel and the queue resolve, registered as 191's InstallViewModel does.
                var deviceSettings = DeviceSettings.Instance;
                NetworkFactoryInitializer.Initialize(new HttpConfiguration
                {
                    BaseUrl = deviceSettings.BaseUrl,
                    AuthCookie = deviceSettings.AuthCookie,
                    Logger = new DesktopMobileLogger(),
                    NetworkActivity = new NullNetworkActivity(),
                    HttpClientTimeout = TimeSpan.FromSeconds(90),
                    HttpRequestTimeout = TimeSpan.FromSeconds(90),
                    ErrorMessageBuilder = new ErrorMessageBuilder(),
                    GetIsForcedOffline = () => deviceSettings.IsForcedOffline
                });
                MainModel.Instance.UpdateCommonHeaders();
                xm8State.SetUserAndProfile(UserCode, "", out string _);
#if false // As above: 107's Xact holds no SetupInternetConnection.
                Xact.SetupInternetConnection(xm8State);
#endif
                CreateAttachmentOptions.ApplicationId = ApplicationName;
            }
        }

        private void SetupNotifyIcon()
        {
            var iconUri = new Uri("pack://application:,,,/DataMigrationTool;component/Resources/datamigrationtool.ico", UriKind.RelativeOrAbsolute);
            NotifyIcon.Icon = GetIconFromUri(iconUri);
            NotifyIcon.Text = $"{RS.JALTEREL} {RS.DATA_MIGRATION_TOOL}";
            NotifyIcon.Visible = true;
            NotifyIcon.DoubleClick += OnNotifyIconDoubleClick;
        }

        private static void DisposeNotifyIcon()
        {
            if (NotifyIcon != null)
            {
                NotifyIcon.DoubleClick -= OnNotifyIconDoubleClick;
                NotifyIcon.Dispose();
            }
        }

        private System.Drawing.Icon GetIconFromUri(Uri uri)
        {
            using (var stream = GetResourceStream(uri).Stream)
            {
                return new System.Drawing.Icon(stream);
            }
        }

        private static void OnNotifyIconDoubleClick(object sender, EventArgs args)
        {
            if (_window != null && !_window.IsVisible)
                ShowWindow();
        }

        /// <summary>
        /// Saved parameters take priority. On later runs a command-line argument may only change
        /// ForceOpen, HidePopup and Uninstall. A launch with -fromSystem never takes parameters
        /// from the arguments.
        /// </summary>
        private void SetMigrationParameters(string[] args)
        {
            _fromSystem = args.Contains("-fromSystem");

            if (File.Exists(MigFile.MigrationParametersPersonalPath))
            {
                if (LoadMigrationParametersFromFile())
                {
                    if (args.Length > 0 && !_fromSystem)
                    {
                        var newParams = MigrationParameters.FromArgumentString(args[0]);

                        if (newParams != null)
                        {
                            _parameters.ForceOpen = newParams.ForceOpen;
                            _parameters.HidePopup = newParams.HidePopup;
                            _parameters.Uninstall = newParams.Uninstall;
                        }
                    }

                    SetValuesFromParams();
                    return;
                }
            }

            // This is the first run with no usable saved file: parameters come from the argument,
            // the user code is resolved, and the result is persisted.
            if (args.Length > 0 && !_fromSystem)
            {
                _parameters = MigrationParameters.FromArgumentString(args[0]);
                if (_parameters != null)
                {
                    SetValuesFromParams();
                    SetUserCode();
                    SaveMigrationParametersToFile();
                    UpdateMigrationParametersWithNetworkParametersIfApplicable();
                }
            }
        }

        private bool LoadMigrationParametersFromFile()
        {
            if (File.Exists(MigFile.MigrationParametersPersonalPath))
            {
                // If the file deserializes to null, this returns false, so the caller falls back
                // to the arguments.
                _parameters = JsonConvert.DeserializeObject<MigrationParameters>(File.ReadAllText(MigFile.MigrationParametersPersonalPath));
                UpdateMigrationParametersWithNetworkParametersIfApplicable();
                return _parameters != null;
            }
            return false;
        }

        /// <summary>
        /// On a network install the shared remote file decides the instance and profiles, so every
        /// machine migrates into the same instance.
        /// </summary>
        private void UpdateMigrationParametersWithNetworkParametersIfApplicable()
        {
            if (_parameters != null && DbAccess28.WasJalterel28NetworkInstall() && File.Exists(MigFile.MigrationParametersRemotePath))
            {
                var networkParams = JsonConvert.DeserializeObject<MigrationParameters>(File.ReadAllText(MigFile.MigrationParametersRemotePath));
                _parameters.InstanceId = networkParams.InstanceId;
                _parameters.InstanceName = networkParams.InstanceName;
                _parameters.Profiles = networkParams.Profiles;
            }
        }

        private void SaveMigrationParametersToFile()
        {
            File.WriteAllText(MigFile.MigrationParametersPersonalPath, JsonConvert.SerializeObject(_parameters, Newtonsoft.Json.Formatting.Indented));
            // The remote copy is written only once; the first machine to save it fixes the shared
            // instance and profiles.
            if (DbAccess28.WasJalterel28NetworkInstall() && !File.Exists(MigFile.MigrationParametersRemotePath))
                File.WriteAllText(MigFile.MigrationParametersRemotePath, JsonConvert.SerializeObject(_parameters, Newtonsoft.Json.Formatting.Indented));
        }

        private void SetValuesFromParams()
        {
            SetHasShownPopup(_parameters.HidePopup);
            SetCulture(_parameters.Culture, _parameters.UiCulture);
        }

        private void SetHasShownPopup(bool hidePopup) => _hasShownPopup = hidePopup;

        private static void SetCulture(string culture, string uiCulture)
        {
            // An empty culture leaves both cultures unchanged, even if a UI culture is given.
            if (culture.IsNullOrEmpty())
                return;

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);

            if (uiCulture.IsNullOrEmpty())
                return;

            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(uiCulture);
        }

        /// <summary>
        /// The login is looked up in the 28 users first, then in the 29 users of the chosen
        /// instance. If neither matches, UserCode stays as loaded.
        /// </summary>
        private void SetUserCode()
        {
            if (IsUninstall)
                return;
            lock (MigLock.DbAccessLock)
            {
                var xidLogin = _parameters.XidLogin;

                DbConnect.SetDataPathTo28();
                //___________ try 28
                if (DbConnect.Xm8State28.CoreTables.User.GetRecs(out List<UserRecord> recs) && GetUserRecordFromList(xidLogin, recs, out UserRecord userRecord))
                {
                    _parameters.UserCode = userRecord.Code;
                    return;
                }

                //___________ finally try 29
                DbConnect.SetDataPathTo29();
                DbConnect.Xm8State29.SetInstance(_parameters.InstanceId);
                if (DbConnect.Xm8State29.CoreTables.User.GetRecs(out recs) && GetUserRecordFromList(xidLogin, recs, out userRecord))
                    _parameters.UserCode = userRecord.Code;
            }
        }
        /// <summary>
        /// Once project data is finished, the tool still opens when launched by hand, so the
        /// history can be viewed, but it stays closed on a -fromSystem launch.
        /// </summary>
        private static bool ShouldLaunch()
        {
            if (HasProjectDataFinished)
                return !_fromSystem;
            if (!WasJalterel28Installed && !File.Exists(MigFile.HistoryFilePath))
                return false;
            if (_parameters == null)
                return false;
            // An uninstall run launches only for a non-network install.
            if (_parameters.Uninstall)
                return !_parameters.IsNetwork;
            // A normal run needs a user, a non-negative instance id, an instance name and at least
            // one profile.
            return !_parameters.UserCode.IsNullOrEmpty() && _parameters.InstanceId > -1 && !_parameters.InstanceName.IsNullOrEmpty() 
                                                         && _parameters.Profiles != null && _parameters.Profiles.Count > 0;
        }

        /// <summary>
        /// This runs once per network install: local state files and folders are moved to the
        /// shared location, and after that the remote parameters file marks the move as done.
        /// </summary>
        static void MoveConfigFilesToRemoteLocationIfNeeded()
        {
            //__________ if the migration parameters are at the remote location, exit now
            if (File.Exists(MigFile.MigrationParametersRemotePath))
                return;

            //__________ if Jalterel 28 is not a network installation, exit now
            if (!DbAccess28.WasJalterel28NetworkInstall())
                return;

            //__________ if there is no single instance of migration file, exit now
            if (!File.Exists(MigFile.SingleInstanceOfMigrationFilePath))
                return;

            // This call may shut the app down if another machine holds the right; it then returns
            // false and nothing is moved.
            if (HaveExclusiveRightToMigrate())
            {
                try
                {
                    SysFile.SafeMoveFile(Path.Combine(MigFile.ConfigurationLocal, "history.dat"), MigFile.HistoryFilePath);
                    File.Copy(MigFile.MigrationParametersPersonalPath, MigFile.MigrationParametersRemotePath);
                    SysFile.SafeMoveFile(Path.Combine(MigFile.ConfigurationLocal, "userDataFinished.dat"), MigFile.UserDataBackupFinishedPath);
                    SysFile.SafeMoveFile(Path.Combine(MigFile.ConfigurationLocal, "estimateQueue.dat"), MigFile.EstimateQueueFilePath);
                    SysFile.SafeMoveFile(Path.Combine(MigFile.ConfigurationLocal, "MigrationHasFinished.dat"), MigFile.FinishedFilePath);

                    string userDataFolder = Path.Combine(Ixrerio.MP.Proj.Data.MigFile.DataPathMigrationLocal, "User Data");
                    if (Directory.Exists(userDataFolder))
                        Directory.Move(userDataFolder, MigFile.UserDataFolderPath);

                    string archiveFolder = Path.Combine(Ixrerio.MP.Proj.Data.MigFile.DataPathMigrationLocal, "Archived Projects");
                    if (Directory.Exists(archiveFolder))
                        Directory.Move(archiveFolder, MigFile.ArchiveProjectsFolderPath);

                    string archiveAttachmentsFolder = Path.Combine(Ixrerio.MP.Proj.Data.MigFile.DataPathMigrationLocal, "Archived Project Attachments");
                    if (Directory.Exists(archiveAttachmentsFolder))
                        Directory.Move(archiveAttachmentsFolder, MigFile.ArchiveProjectAttachmentsFolderPath);

                    SysFile.SafeDeleteFile(Path.Combine(MigFile.ConfigurationLocal, "total.dat"));
                    SysFile.SafeDeleteFile(Path.Combine(MigFile.ConfigurationLocal, "totalRedirectionPath.dat"));
                }
                catch (Exception ex)
                {
                    Core.Data.Log.WriteLog(LogLevel.Error, $"Couldn't move files over to remote location to continue migrating: {ex.Message}");
                    ShutDownMigration();
                }
            }
        }

        public static bool HaveExclusiveRightToMigrate()
        {
            // Uninstall skips the lock entirely and never writes the file.
            if (IsUninstall)
                return true;

            const int totalSplitSize = 4;
            const int userIndex = 0;
            const int computerNameIndex = 1;
            const int timeIndex = 2;

            //__________ if the Single Instance of Migration folder doesn't exist, then create it
            if (!Directory.Exists(MigFile.SingleInstanceOfMigrationFolderPath))
                Directory.CreateDirectory(MigFile.SingleInstanceOfMigrationFolderPath);

            //__________ read through the Single Instance of Migration file
            if (File.Exists(MigFile.SingleInstanceOfMigrationFilePath))
            {
                var lines = File.ReadAllLines(MigFile.SingleInstanceOfMigrationFilePath);

                // The file holds four lines: user, computer, UTC ticks and a readable note. Any
                // other line count is treated as no owner, and the file is overwritten.
                if (lines.Length == totalSplitSize)
                {
                    //__________ if the single instance file belongs to this user and this computer, update the file and return true
                    if (lines[userIndex].Trim() == UserCode && lines[computerNameIndex].Trim() == SystemInformation.ComputerName)
                    {
                        if (UpdateExclusiveRightToMigrateFile())
                            return true;

                        Core.Data.Log.WriteLog(LogLevel.Error, "Couldn't get the exlusive right to migrate.  Shutting down.");
                        ShutDownMigration();
                        return false;
                    }

                    //__________ if the single instance file belongs to another user, check the time file was last modified
                    //__________ if the last update is over the migration interval, change the file to this user and return true
                    if (long.TryParse(lines[timeIndex], out long ticks)
                        && new DateTime(ticks).Add(ExclusiveRightToMigrateInterval) < DateTime.Now.ToUniversalTime())
                    {
                        if (UpdateExclusiveRightToMigrateFile())
                            return true;
                    }
                    else
                    {
                        //__________ another instance of the tool has the migration right, shut this one down
                        Core.Data.Log.WriteLog(LogLevel.Error, "Couldn't get the exlusive right to migrate.  Shutting down.");
                        ShutDownMigration();
                        return false;
                    }
                }
            }

            //__________ update the file and return true
            if (UpdateExclusiveRightToMigrateFile())
            {   
                return true;
            }
            Core.Data.Log.WriteLog(LogLevel.Error, "Couldn't get the exlusive right to migrate.  Shutting down.");
            ShutDownMigration();
            return false;
        }

        /// <summary>
        /// Writes this machine's claim with fresh ticks; calling it again renews the ten-minute
        /// window.
        /// </summary>
        private static bool UpdateExclusiveRightToMigrateFile()
        {
            try
            {
                var newContent = $"{UserCode}{Environment.NewLine}" +
                                 $"{SystemInformation.ComputerName}{Environment.NewLine}" +
                                 $"{DateTime.Now.ToUniversalTime().Ticks}{Environment.NewLine}" +
                                 $"User: {UserCode} has exclusive right to migrate for {ExclusiveRightToMigrateInterval.Minutes} minutes from last project migrated (UTC): {DateTime.Now.ToUniversalTime()}";
                File.WriteAllText(MigFile.SingleInstanceOfMigrationFilePath, newContent);
            }
            catch (Exception ex)
            {
                Core.Data.Log.WriteLog(LogLevel.Warning, $"Error writing to Exclusive Right to Migrate file: ({ex.Message}) ");
                return false;
            }

            return true;
        }

        private static void ShutDownMigration()
        {
            _isShuttingDown = true;
            DisposeNotifyIcon();
            // Send marshals the shutdown onto the UI thread, so this can be called from worker
            // threads. _uiContext must already be captured in OnStartup.
            _uiContext.Send(x => Current.Shutdown(), null);
            Log.EndSession();
        }

        public static void ShutDownMigrationIfNotVisible()
        {
            // This needs _window, so it must only be called after RunTrickler has created the
            // window.
            if (!_window.IsVisible)
                ShutDownMigration();
        }

        private void Lock28DataBase()
        {
            if (!WasJalterel28Installed)
                return;

            //___________ lock 28, so nothing interferes
            lock (MigLock.DbAccessLock)
            {
                DbConnect.SetDataPathTo28();
                // Clears this tool's stale locks from earlier runs before it takes a database-wide
                // lock, so that lock does not expire during a migration.
                MainModel.Instance.Xm8State28.CoreTables.Locks.ClearMyLocks();
                // 232's ILocks.Lock takes no lifetime (another version's took TimeSpan.FromDays(999)): the lock has the
                // table's MaxLockTime.
                MainModel.Instance.Xm8State28.CoreTables.Locks.Lock(DatabaseUtils, "USE", LockTypeEnum.Exclusive, ApplicationName, out string[] lockMsg);
            }
        }

        private static void ShowWindow()
        {
            _window.Show();

            if (_hasShownPopup || HasProjectDataFinished)
                return;

            _hasShownPopup = true;
            _window.ShowPopupMessage();
        }

        private static bool GetUserRecordFromList(string xidLogin, List<UserRecord> recs, out UserRecord rec)
        {
            // The login match ignores case, and the first match wins. A null XidLogin on a record
            // or argument would throw.
            foreach (var record in recs.Where(r => r.XidLogin.ToUpper().Equals(xidLogin.ToUpper())))
            {
                rec = record;
                return true;
            }

            rec = null;
            return false;
        }

        public static bool HasProjectDataFinished => File.Exists(MigFile.FinishedFilePath);

        public static bool HasUserDataFinished => File.Exists(MigFile.UserDataBackupFinishedPath);

        private static void ThreadException(object sender, DispatcherUnhandledExceptionEventArgs dispatcherUnhandledExceptionEventArgs)
        {
            Exception(dispatcherUnhandledExceptionEventArgs.Exception);
        }

        private static void UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = null;
            if (args.ExceptionObject != null)
                e = (Exception)args.ExceptionObject;
            Exception(e);
        }

        private static void Exception(Exception e)
        {
            Core.Data.Log.LogException(e);
        }
    }
}
