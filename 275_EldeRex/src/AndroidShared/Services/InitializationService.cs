using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using TinyMessenger;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Telephony;
using Android.Util;
using Firebase.Iid;
using Newtonsoft.Json;
using Shared.Cryptography;
using Core.Busi;
using Core.Interface.ITables;
using Core.Sys;
using Shared;
using Shared.Caching;
using Shared.Conversion;
using Shared.Data;
using Shared.Forms;
using Shared.Forms.Database;
using Shared.IoC;
using Shared.ItemSearch.SuperItems;
using Shared.ItemSearch.SuperItems.Network;
using Shared.Logging;
using Shared.Messages;
using Shared.Models;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Networking.Errors;
using Shared.Notifications;
using Shared.PriceListDownload;
using Shared.Project;
using Shared.SyncData;
using static Shared.SyncData.ProfileSyncTask;
using Shared.SyncQueue;
using Shared.SyncQueue.Estimate.QueueTasks;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using Shared.SyncQueue.Migration.V1;
using Shared.SyncQueue.Migration.V2;
using Shared.Util;
using Shared.Managers;
using Shared.Xm8Operations;
using System.IO.Abstractions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Services.Firebase;
using EldeRex.AndroidShared.Utilities;
using Xm8Operations;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist.Calculations;
using Shared.ItemSearch;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Ixrerio.Data.Forms;

namespace EldeRex.AndroidShared.Services
{
    /// <summary>
    /// Runs as a JobIntentService, so work is scheduled through the job scheduler; only the system
    /// holding the bind-job permission may bind it, and it is not exported to other apps.
    /// </summary>
    [Service(Exported = false, Permission = InitializationService.BindJobService)]
    public class InitializationService : Android.Support.V4.App.JobIntentService
	{
        /// <summary>
        /// Hides the base member of the same name so the attribute above can use a compile-time
        /// constant.
        /// </summary>
        private new const string BindJobService = "android.permission.BIND_JOB_SERVICE";
        /// <summary>
        /// Action of the local broadcast sent when start-up ends, whether it succeeded or failed;
        /// listeners should read InitializationServiceResult rather than assume success.
        /// </summary>
        internal const string InitializationServiceIntentActionDone = "InitializationServiceDone";
        internal const string InitializationServiceResult = "InitializationServiceResult";

        /// <summary>
        /// Static flag set for the length of OnHandleWork. It is not synchronized, and it is
        /// cleared only after the done broadcast has been sent.
        /// </summary>
        public static bool Running = false;
        public static void EnqueueWork(Context context, Intent work)
        {
            // Job id 0 must stay the same for every enqueue of this service, because the job
            // scheduler groups work by id.
            EnqueueWork(context, Java.Lang.Class.FromType(typeof(InitializationService)), 0, work);
        }

        /// <summary>
        /// This is async void, so the framework sees the work as finished at the first await; the
        /// estimate load and the done broadcast can run after that point.
        /// </summary>
        protected async override void OnHandleWork(Intent intent)
        {
            Running = true;

            var success = DoGlobalInit();

            // The estimate is opened only when global start-up succeeded and the intent carries a
            // non-empty key.
            EstimateKeyPlus projKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
            if (success && !projKey.IsNullOrEmpty())
            {
                await LoadEstimateAsync(projKey);
            }

            // Sent even on failure so that waiting screens are always released; the extra carries
            // the outcome.
            Intent intentDone = new Intent(InitializationServiceIntentActionDone);
            intentDone.PutExtra(InitializationServiceResult, success);
            Android.Support.V4.Content.LocalBroadcastManager.GetInstance(this).SendBroadcast(intentDone);

            Running = false;
        }

        private async Task LoadEstimateAsync(EstimateKeyPlus estKey)
        {
            // Clears the current project first so that CurrentProjectModel hands back a fresh
            // model for this key.
            ModelManager.RemoveCurrentProject();
            ProjectModel projModel = ModelManager.CurrentProjectModel;
            await projModel.LoadEstimateAsync(estKey.ProfileCode, estKey.ProjectName, estKey.ProjectID);
            projModel.InitContactsDataSource(Preferences.Instance);
            projModel.HasBeenOpened = true;
        }

		/// <summary>
		/// Order matters. Logging is registered before the database connect so that the failure
		/// path can resolve IMobileLogger. The database connection sets Xm8State, and later steps
		/// read it. Network and queues are registered before anything that resolves INetworkState.
		/// Returns false and clears Xm8State when the database connection fails.
		/// </summary>
		private bool DoGlobalInit()
        {
            var prefs = Preferences.Instance;
            InitCulture(prefs);
            Calculate.DisableValidationAssertions = true;
            Core.Sys.XactDocs.CreateAttachmentOptions.ApplicationId = prefs.ApplicationIdentifier;
            ApplicationUtil.SetApplicationEnvironment(Preferences.Instance.BaseUrl);
            // Directories are created before any database or cache is opened inside them.
            CreateDirectories(prefs);
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            // Installed before any network object is created, so that every HTTPS request goes
            // through the pin check.
            InitCertificatePinning();
            InternetConnection.SetInternetConnectionForTesting(new InternetConnectionModel(Preferences.Instance));
            FactoryManager.PreferenceFactory = new PreferenceFactory();
            FactoryManager.NetworkConnectionStateFactory = new NetworkConnectionStateFactory();
            RegisterMobileLogging();
            DeleteOldCommonItemsDatabases();
            string errorMessage;
            bool isConnected = DatabaseInitializer.ConnectToDatabases(out errorMessage);
            if (!isConnected)
            {
                IMobileLogger logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                // Makes sure the logged exception never has an empty message.
                errorMessage = string.IsNullOrEmpty(errorMessage) ? "Database init failed for unknown reason." : errorMessage;
                Exception exception = new Exception(errorMessage);
                logger.LogException(ExceptionLevel.Unhandled, exception, null);
                // Clears the global state so that no later code works against a half-connected
                // database.
                GlobalXm8StateWrapper.Xm8State = null;
                return false;
            }
            Conversions.ConvertSyncedProfileCodesToBeInPreferencesIfNecessary(GlobalXm8StateWrapper.Xm8State, prefs);

            var tableOps = new Xm8SyncTableOperations(GlobalXm8StateWrapper.Xm8State);
            IoCContainer.Instance.RegisterAsSingleton<IXm8SyncTableOperations, IXm8SyncTableOperations>(tableOps);
            InitNetworkContainer(prefs);
            InitQueues();
            InitForms();
            RegisterPriceListItemImageCache();
            RegisterSuperItemRepository();
            IoCContainer.Instance.RegisterAsMultiInstance<Shared.Interfaces.IFileReader, Shared.Interfaces.IFileReader>(
                () => new Ixdalor.Helpers.FileReader()
            );
            IoCContainer.Instance.RegisterAsMultiInstance<Shared.SyncData.ISyncDataFile, SyncDataFile>(
                () => new SyncDataFile(prefs.SyncDataFilesDir)
            );
            PriceListDownloadManager.RegisterSingletonWithIoC();

#if false // 253's InspectionManagerFactory is not built (README) and nothing resolves IInspectionManagerFactory; 180's InspectionUtil builds the manager.
            IoCContainer.Instance.RegisterAsSingleton<RulesEngine.Interfaces.IInspectionManagerFactory, RulesEngine.Remote.Evaluation.InspectionManagerFactory>(
                new RulesEngine.Remote.Evaluation.InspectionManagerFactory()
            );
#endif
            
            DatabaseVacuum.VacuumItemSearch(prefs);
            
            InitPushNotifications();
            AddNotificationsReceivedWhileClosed(prefs);

            ReadAvailableOverridesFile();

            return true;
        }

        /// <summary>
        /// Installs the callback only when none is set yet, so calling this more than once never
        /// chains the validator twice. The flags are read lazily through lambdas, so a change to a
        /// preference takes effect on the next request.
        /// </summary>
        public static void InitCertificatePinning()
        {
            if (ServicePointManager.ServerCertificateValidationCallback == null)
            {
                CertificatePinningValidator.IsCertificatePinningEnabled = () => Preferences.Instance.IsCertificatePinningEnabled;
                CertificatePinningValidator.IsHTTPSProxyEnabled = () => Preferences.Instance.IsHTTPSProxyEnabled;
                ServicePointManager.ServerCertificateValidationCallback += CertificatePinningValidator.PinPublicKey;
            }
        }

        private static void InitForms()
        {
            RegisterFormTemplateLoader();
            RegisterFromTemplatesDatabase();
            FormUtils.CompatibilityNumberOverride = Preferences.Instance.FormsCompatibilityNumberOverride;
        }

        /// <summary>
        /// Needs IMobileLogger to be registered already, which RegisterMobileLogging does. The
        /// 10-minute client timeout is an upper bound for long transfers, while each single request
        /// is limited to 45 seconds.
        /// </summary>
        private void InitNetworkContainer(Preferences prefs)
		{
			var commonHeaders = new CommonHeaders
			{
				CultureCode = prefs.CultureCode,
				DeviceId = prefs.InstallId,
                InstanceId = prefs.InstanceId,
			};
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			var config = new HttpConfiguration
			{
                BaseUrl = prefs.BaseUrl,
				CommonHeaders = commonHeaders,
				AuthCookie = prefs.AuthCookie,
				Logger = logger,
				HttpClientTimeout = TimeSpan.FromMinutes(10),
				HttpRequestTimeout = TimeSpan.FromSeconds(45),
				ErrorMessageBuilder = new ErrorMessageBuilder(),
				ShouldLogAllRequests = true,
                ServerDeauthenticationHandler = new AndroidServerDeauthenticationHandler()
			};
            NetworkConnectionState networkState = NetworkConnectionState.Instance;
            // Monitoring starts before the state is registered, so anything that resolves
            // INetworkState sees live values.
            networkState.BeginMonitoring();
            NetworkFactoryInitializer.Initialize(config);
            NetworkFactoryInitializer.InitializeS3(new CryptoFileSystem());
            IoCContainer.Instance.RegisterAsSingleton<INetworkState, NetworkConnectionState>(networkState);
#if false // 262's FormActionServiceCaller is out (its FormActionService is held by no part), as is FormActionQueueTask, its reader.
            var estimateCaller = new FormActionServiceCaller(MobileLoginUtil.GetFormsActionServiceBaseUrl(prefs.BaseUrl));
            IoCContainer.Instance.RegisterAsSingleton<FormActionServiceCaller, FormActionServiceCaller>(estimateCaller);
#endif
        }

        /// <summary>
        /// Must run after the database connect and after InitNetworkContainer, because it reads
        /// Xm8State and resolves INetworkState. The JSON files are the inputs to migrations into
        /// queues.sqlite.
        /// </summary>
        public void InitQueues()
        {
            var xm8EstimateOperations = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
            var lockedProjects = new LockedProjects(xm8EstimateOperations);
            IoCContainer.Instance.RegisterAsSingleton<LockedProjects, LockedProjects>(lockedProjects);

            int instance = GlobalXm8StateWrapper.Xm8State.Instance;
            string userCode = GlobalXm8StateWrapper.Xm8State.UserCode;
            long userXid = GlobalXm8StateWrapper.Xm8State.UserXid;
            var estimateQueueJsonPath = System.IO.Path.Combine(Preferences.Instance.DataDir, "syncQueue.json");
            var sqliteDbPath = System.IO.Path.Combine(Preferences.Instance.DataDir, "queues.sqlite");
            var estimateQueueMigration = new EstimateQueueMigrationV1(
                estimateQueueJsonPath,
                instance,
                userCode,
                userXid
            );

            var globalQueueJsonPath = System.IO.Path.Combine(Preferences.Instance.DataDir, "globalQueue.json");
            // The CRUD migration wraps the macro migration, and both it and the global queue
            // migration read globalQueue.json.
            var crudQueueMigration = new CRUDQueueMigrationV2(
                sqliteDbPath,
                new MacroQueueMigrationV1(
                    globalQueueJsonPath,
                    GlobalXm8StateWrapper.Xm8State
                )
            );
            var globalQueueMigration = new GlobalQueueMigrationV1(
                System.IO.Path.Combine(Preferences.Instance.DataDir, "globalQueue.json"),
                instance,
                userCode,
                userXid
            );

            var networkState = IoCContainer.Instance.Resolve<INetworkState>();
            // The initializer must be created before Instance is read just below.
            QueueInitializer.CreateQueueInitializer(sqliteDbPath, xm8EstimateOperations, networkState);
            QueueInitializer queueInitializer = QueueInitializer.Instance;
            queueInitializer.SetupEstimateQueue(
                estimateQueueMigration,
                lockedProjects,
                true
            );
            // Each time the CRUD queue finishes a pass, HandleCRUDQueueItemsFinishedProcessing
            // runs, which may start a profile-less data sync.
            queueInitializer.SetupCrudQueue(
                HandleCRUDQueueItemsFinishedProcessing,
                crudQueueMigration
            );
            queueInitializer.SetupGlobalQueue(
                globalQueueMigration
            );
        }

        private void InitPushNotifications()
        {
            ITinyMessengerHub messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            messageHub.Subscribe<AssignmentClosedMessage>(AssignmentClosedMessageReceived);

            NotificationChangesHandler notificationChangeHandler = new NotificationChangesHandler(messageHub);
            IoCContainer.Instance.RegisterAsSingleton<NotificationChangesHandler, NotificationChangesHandler>(
                notificationChangeHandler
            );

            var closedAssignHandler = new ClosedAssignmentNotificationHandler(GlobalXm8StateWrapper.Xm8State, messageHub);
            IoCContainer.Instance.RegisterAsSingleton<ClosedAssignmentNotificationHandler, ClosedAssignmentNotificationHandler>(
                closedAssignHandler
            );

            var channelHelper = new EldeRex.Notifications.NotificationChannelHelper();
            // Channels are created before any notification is posted, including the Play Services
            // error notification below.
            channelHelper.CreateNotificationChannels(this);

			if (IsGooglePlayServicesAvailable())
			{
				// Fallback only: normally the token arrives through the Firebase service, and this
				// path logs an error before reading the token directly.
				if (string.IsNullOrEmpty(Preferences.Instance.PushId))
				{
					var errMessage = $@"Firebase will handle getting a token(PushId) automatically in FirebaseInstanceIdService.
					If this message is ever reached, then something is wrong and should be investigated.";

					Log.Error(nameof(InitializationService), errMessage);
					Preferences.Instance.PushId = FirebaseInstanceId.Instance.Token;
				}

				XactFirebasePubSubTopics.SubscribeToTopics(new[] { "global" });
			}
		}

        private void AssignmentClosedMessageReceived(AssignmentClosedMessage message)
        {
            var reason = message.IsDueToCancellation ? Utilities.ProjectClosed.ProjectClosedReason.ProjectCanceled : Utilities.ProjectClosed.ProjectClosedReason.ProjectClosed;
            Preferences.Instance.AddProjectThatWasClosedExternally(message.Content, reason);
        }

        /// <summary>
        /// Returns true only on Success. An error the user can resolve additionally shows a system
        /// notification.
        /// </summary>
        private bool IsGooglePlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                string errorString = GoogleApiAvailability.Instance.GetErrorString(resultCode);
                Log.Info(nameof(InitializationService), errorString);
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    GoogleApiAvailability.Instance.ShowErrorNotification(this, new Android.Gms.Common.ConnectionResult(resultCode, null, errorString));
                }
            }
            return resultCode == Android.Gms.Common.ConnectionResult.Success;
        }

        /// <summary>
        /// This is async void and is not awaited by DoGlobalInit, so the download finishes after
        /// start-up has returned. Entries that fail to deserialize are skipped, and the stored list
        /// is cleared afterwards either way.
        /// </summary>
        private async void AddNotificationsReceivedWhileClosed(Preferences prefs)
            {
                var notificationModel = new NotificationModel(
                    GlobalXm8StateWrapper.Xm8State,
                    new NotificationQueueHandler(),
                    null
                );

                ICollection<string> data = prefs.NotificationsWhileClosed;
                if (data != null)
                {
                    var broadcastManager = Android.Support.V4.Content.LocalBroadcastManager.GetInstance(this);
                    foreach (string item in data)
                    {
                        try
                        {
                            var notificationRec = JsonConvert.DeserializeObject<NotificationRecord>(item);
                            if (notificationRec == null)
                            {
                                Log.Info(nameof(AddNotificationsReceivedWhileClosed), "Unable to deserialize notification");
                                continue;
                            }
                            notificationModel.RemoteNotificationRecieved(notificationRec);
                            // The "O" round-trip format keeps the full date and time in the
                            // broadcast extra.
                            broadcastManager.SendBroadcast(GetNotificationIntent(notificationRec.ID, notificationRec.Created.DateTime, "O"));
                        }
                        catch (JsonException)
                        {
                            Log.Info(nameof(AddNotificationsReceivedWhileClosed), "Unable to deserialize notification");
                        }
                    }

                    // Cleared after replay so that the same notifications are not processed again
                    // on the next start.
                    prefs.NotificationsWhileClosed = null;
                }
                try
                {
                    await notificationModel.DownloadRemoteNotificationsAsync();
                }
                catch (NetworkTaskException e)
                {
                    Log.Info(nameof(AddNotificationsReceivedWhileClosed), "Network error downloading notifications " + e.Message);
                }
            }

        private Intent GetNotificationIntent(string notificationId, DateTime createdDateTime, string format)
        {
            var notificationIntent = new Intent("PushNotificationArrival");
            notificationIntent.PutExtra("PushNotificationId", notificationId);
            notificationIntent.PutExtra("CreatedDateTime", createdDateTime.ToString(format));
            return notificationIntent;
		}

        private void InitCulture(Preferences prefs)
        {
            if (string.IsNullOrEmpty(prefs.CultureCode))
            {
                // With no saved culture the device default is used; the false flag differs from
                // the saved-culture path below.
                LocaleUtil.SetLocale(Java.Util.Locale.Default, false);
            }
            else
            {
                LocaleUtil.SetLocale(prefs.CultureCode, true);
            }
        }

        private void CreateDirectories(Preferences prefs)
        {
            Directory.CreateDirectory(prefs.DatabaseDir);
            Directory.CreateDirectory(prefs.RefSearchDir);
            Directory.CreateDirectory(prefs.ReportsDir);
            Directory.CreateDirectory(prefs.VoiceNotesDir);
            Directory.CreateDirectory(prefs.PriceListCodeDir);
            Directory.CreateDirectory(prefs.PriceListsDir);
            Directory.CreateDirectory(prefs.InboxDir);
            Directory.CreateDirectory(prefs.HelpDir);
        }

        private void RegisterMobileLogging()
        {
            var consoleLogger = new ConsoleLogger();
            var loggerComposite = new CompositeLogger(new IMobileLogger[]
            {
                new AnalyticsLogger(),
                consoleLogger
            });
            var sketchLogger = new SketchLocalLogger(loggerComposite);
            IoCContainer.Instance.RegisterAsSingleton<IMobileLogger, CompositeLogger>(loggerComposite);
            IoCContainer.Instance.RegisterAsSingleton<global::Sketch.Interface.ISketchLogger, SketchLocalLogger>(sketchLogger);

            AnalyticsWrapper.SharedInstance.Logger = consoleLogger;
        }

        private void ReadAvailableOverridesFile()
        {
            var overriddenValues = EldeRex.UserSettings.AvailableOverrides.AvailableOverridesUtil.ReadOverrides();

            if (overriddenValues != null)
            {
                Core.Interface.ITables.AvailableOverrides.SetOverrides(overriddenValues);
            }
        }

        /// <summary>
        /// Removes the legacy CommonItems file and folder. Any failure is logged at verbose level
        /// only and does not stop start-up.
        /// </summary>
        private void DeleteOldCommonItemsDatabases()
        {
            try
            {
                File.Delete(System.IO.Path.Combine(Preferences.Instance.DatabaseDir, "CommonItems.sqlite"));
                Directory.Delete(System.IO.Path.Combine(Preferences.Instance.DatabaseDir, "CommonItems"), true);
            }
            catch (Exception e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Debug, MessageSensitivity.None, e.Message);
            }
        }

        private static async Task HandleCRUDQueueItemsFinishedProcessing(bool didProcessItem)
        {
            if (didProcessItem)
            {
                await SyncUserProfileLessDataAsync();
            }
        }

        /// <summary>
        /// Skips the sync if one is already in progress. An InvalidOperationException during the
        /// sync is swallowed, so the queue callback never fails.
        /// </summary>
        private static async Task SyncUserProfileLessDataAsync()
        {
            if (SyncDataModel.IsSyncDataInProgress)
            {
                return;
            }

            try
            {
                await new SyncDataModel(
                    new Xm8SyncTableOperations(GlobalXm8StateWrapper.Xm8State),
                    Preferences.Instance
                ).SyncUserProfilelessDataAsync(progress: null);
            }
            catch (InvalidOperationException)
            {

            }
        }

        private static void RegisterPriceListItemImageCache()
        {
            var priceListItemImageCache = new PriceListItemImageCache(
                new FileSystem(),
                Path.Combine(Preferences.Instance.DataDir, "PriceListItemImageCache")
            );
            IoCContainer.Instance.RegisterAsSingleton<PriceListItemImageCache, PriceListItemImageCache>(
                priceListItemImageCache
            );
        }

        private static void RegisterSuperItemRepository()
        {
            var repo = new SuperItemRepository(
                Preferences.Instance.SuperItemsDir,
                new SuperItemsService()
            );
            IoCContainer.Instance.RegisterAsSingleton<ISuperItemRepository, SuperItemRepository>(
                repo
            );
        }

        private static void RegisterFormTemplateLoader()
        {
            var formTemplateloader = new FormTemplateLoader();
            IoCContainer.Instance.RegisterAsSingleton<IFormTemplateLoader, FormTemplateLoader>(
                formTemplateloader
            );
        }

        private static void RegisterFromTemplatesDatabase()
        {
            var database = FormTemplatesDatabase.Create(Preferences.Instance.JsonFormTemplatesDir);
            IoCContainer.Instance.RegisterAsSingleton<IFormTemplatesDatabase, FormTemplatesDatabase>(
                database
            );
        }
    }
}
