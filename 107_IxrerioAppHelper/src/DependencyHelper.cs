using Shared.Networking.Api;

namespace Ixrerio.App.Helper
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows;
    using Core.Sys.Windows;
    using Core.UI;
    using Data;
    using Data.NetworkingModels;
    using Data.Res;
    using FieldApp;
    using Busi.Windows;
    using Busi.Windows.ECS;
    using MP.EWD.CompleteProject;
    using MP.Proj.ECS;
    using MP.Proj.Presenter;
    using MP.Proj.Presenter.Login;
    using MP.Proj.Queue;
    using MP.ControlCenter.Presenter;
    using MP.ControlCenter.Presenter.Preferences.Sketch;
    using MP.Proj.Data;
    using MP.Proj.Model;
    using MP.XactNet;
    using Newtonsoft.Json;
    using Shared.Interfaces;
    using Shared.IoC;
    using Shared.Logging;
    using Shared.Models;
    using Shared.SyncQueue.Interfaces.Estimate;
    using Shared.SyncQueue.Shared;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.MP.Global.Model;
    using Ixrerio.Rpt.DataParse.JalterelReports;
    using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess;
    using Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates;
    using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;
    using Ixrerio.Db.Inspection;
    using Ixrerio.Db.Inspection.Interfaces;
    using Ixrerio.Notifications;

    /// <summary>
    /// Registers the application's services in the IoC container at start-up.
    /// </summary>
    public static class DependencyHelper
    {
        private static bool _crudQueueInitialized;

        public static void RegisterAllTheThings(AppDatabase database)
        {
            // Order matters: the actions factory must be registered before the notification
            // converter, which resolves it.
            RegisterApplicationId();
            // The check runs on each construction, so it reflects the price lists present at that
            // moment.
            RegisterRegionalSettingsHelper(() => database.Xm8State.Xm8Tables.PriceList.Count(1) > 0);
            RegisterNotificationActionsFactory();
            RegisterNotificationPresenterConverter();
            RegisterIBuildEstimateQueueStrategies();
            RegisterLogger();
            RegisterJalterelReportsService();
            // The crud sync queue is registered later, when the login presenter calls this hook,
            // not during start-up.
            LoginPresenter.RegisterCrudQueueIfNecessary = RegisterCrudQueueIfNecessary;
            RegisterAdminDownloadHandler(database.Xm8State);
            RegisterECSWorkflowManager(database.Xm8State);
            RegisterQueueLoaderExceptionHandler();
            
        }

        /// <summary>
        /// The static flag ensures the queue and its object types are registered only once per
        /// process.
        /// </summary>
        private static void RegisterCrudQueueIfNecessary()
        {
            if (!_crudQueueInitialized)
            {
                RegisterDesktopCrudSyncQueue();
                DesktopCrudSyncQueue.RegisterCrudQueueObjects();
                _crudQueueInitialized = true;
            }
        }

        private static void RegisterQueueLoaderExceptionHandler()
        {
            var handler = new QueueLoaderExceptionLogger();
            IoCContainer.Instance
                .RegisterAsSingleton<
                    Shared.SyncQueue.Interfaces.Shared.IQueueLoaderExceptionHandler, QueueLoaderExceptionLogger>(handler);
        }

        private static void RegisterAdminDownloadHandler(Interface.ITables.IXm8State xm8State)
        {
            var container = IoCContainer.Instance;
            var ecsEstimateQueueGlue = new ECSEstimateQueueGlue(
                                        EstimateQueue.AddProjectToExcludeList,
                                        EstimateQueue.RemoveProjectFromExcludeList);
            
            // Each resolve gets a new handler that shares one queue glue object.
            container.RegisterAsMultiInstance<INewAdminDownloadHandler, NewAdminDownloadHandler>(() =>
                new NewAdminDownloadHandler(xm8State, ecsEstimateQueueGlue));

        }

        private static void RegisterECSWorkflowManager(Interface.ITables.IXm8State xm8State)
        {
#if false // 036 leaves ExistingECSProjectsDialog out (its presenter is Core.Sys.Windows'); the ECS workflow managers are not registered.
            var container = IoCContainer.Instance;
            container.RegisterAsMultiInstance<ECSWorkflowManager, ECSWorkflowManager>(() =>
            {
                
                var existingECSProjectsService = new ExistingECSProjectsService(NetworkApi.Resolve<VelroFenNetApi>(),
                    NetworkApi.Resolve<IProjectApi>());

                // Resolving here means RegisterAdminDownloadHandler must run before a workflow
                // manager is first resolved.
                var getRequestBeginningAdminDownloadTask = container.Resolve<INewAdminDownloadHandler>();
                
                // Unless we want to deal with ThreadTimeoutException, we need to run on main thread
                // The dialog is created on the UI thread asynchronously; the dialog factories wait
                // for that dispatch to run before reading the dialog.
                var dialogTask = Application.Current.Dispatcher.InvokeAsync(
                    () => new ExistingECSProjectsDialog());

                // Single and multi managers share the same handler, service and dialog instance.
                var singleECSManager =
                    new SingleECSWorkflowManager(
                        getRequestBeginningAdminDownloadTask,
                        existingECSProjectsService,
                        () => { dialogTask.Wait(); return dialogTask.Result; });

                var multiECSManager =
                    new MultiECSWorkflowManager(
                        getRequestBeginningAdminDownloadTask,
                        existingECSProjectsService,
                        () => { dialogTask.Wait(); return dialogTask.Result; });

                return new ECSWorkflowManager(singleECSManager, multiECSManager);
            });

#endif
        }


        private static void RegisterApplicationId()
        {
            Core.Sys.XactDocs.CreateAttachmentOptions.ApplicationId = DeviceSettings.Instance.ApplicationIdentifier;
        }

        private static void RegisterJalterelReportsService()
        {
#if false // 050 leaves JintHtmlService out; the Jalterel reports service is not registered.
            var container = IoCContainer.Instance;
            // A fresh reports service, PDF converter and file copier are built for every resolve.
            container.RegisterAsMultiInstance<JalterelReportsService, JalterelReportsService>(() =>
            {
                return new JalterelReportsService(
                    new WkhtmlToPdf(),
                    new JintHtmlService(container.Resolve<IHandlebarsCompiledTemplatesRepo>()),
                    new CopyToFileStream());
            });
#endif
        }

        private static void RegisterIBuildEstimateQueueStrategies()
        {
            var strategies = new TheFirstStrategyBuilder(
                (guid, instance, user) => EstimateQueue.EnqueueCompleteProjectTask(guid, instance, user),
                (guid, instance, user) => EstimateQueue.EnqueueSaveProjectTask(guid, instance, user),
                (guid, instance, user) => EstimateQueue.EnqueueSyncProjectTask(guid, instance, user),
                (guid, status, instance, user) => EstimateQueue.EnqueueSendToCloudTask(guid, (Ixrerio.Data.ProjDoc.ProjectStatus)System.Enum.Parse(typeof(Ixrerio.Data.ProjDoc.ProjectStatus), status.ToString()), instance, user),
                guid => EstimateQueue.HasQueueTaskType(guid, EstimateQueueTaskType.CompleteProjectQueueTask));
            IoCContainer.Instance.RegisterAsSingleton<IBuildEstimateQueueStrategies, TheFirstStrategyBuilder>(strategies);
        }

        private static void RegisterRegionalSettingsHelper(Func<bool> canSafelyConstructRegionalSettingsPresenter)
        {
            // When the check fails, the helper is given an error box saying a price list is
            // required.
            IoCContainer.Instance.RegisterAsMultiInstance<RegionalSettingsHelper, RegionalSettingsHelper>(() =>
                new RegionalSettingsHelper(
                    canSafelyConstructRegionalSettingsPresenter,
                    () => MessageBoxNew.Show(
                        MessageType.Error,
                        RS.PRICE_LIST_REQUIRED_TO_ACCESS,
                        null,
                        default(MessageBoxAutoId))));
        }

        private static void RegisterNotificationActionsFactory()
        {
            // The shared JSON deserializer is also passed to the presenter converter, so both read
            // notification bodies the same way.
            var actionsFactory = new ActionsFactory(
                BrowseToUrl,
                DeserializeNotificationBody,
                new CheckoutFromNotification(),
                new CloudProjectsListModel(),
                PatcherMessage.Instance);
            IoCContainer.Instance.RegisterAsSingleton<IActionsFactory, ActionsFactory>(actionsFactory);
        }

        private static void RegisterNotificationPresenterConverter()
        {
            var container = IoCContainer.Instance;
            var actionsFactory = container.Resolve<IActionsFactory>();
            var converter = new NotificationPresenterConverter(DeserializeNotificationBody, actionsFactory);
            container.RegisterAsSingleton<NotificationPresenterConverter, NotificationPresenterConverter>(converter);
        }

        private static void RegisterDesktopCrudSyncQueue()
        {
            IoCContainer.Instance.RegisterAsSingleton<DesktopCrudSyncQueue, DesktopCrudSyncQueue>(new
                DesktopCrudSyncQueue());
        }

        private static void RegisterLogger()
        {
            IoCContainer.Instance.RegisterAsSingleton<IMobileLogger, DesktopMobileLogger>(
                new DesktopMobileLogger());
        }

        private static IMessage DeserializeNotificationBody(string body)
        {
            // The custom converter decides the concrete message type, since an interface cannot be
            // created directly.
            return JsonConvert.DeserializeObject<IMessage>(body, new MessageJsonConverter());
        }

        private static void BrowseToUrl(string url)
        {
            // Only absolute http or https URLs are passed to Process.Start, so other schemes and
            // file paths never launch.
            if (!string.IsNullOrEmpty(url) &&
                Uri.TryCreate(url, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(url);
            }
        }

        private static void RegisterInspectionRulesDatabaseManager()
        {
            // The rules database file sits in the device data directory as InspectionRules.sqlite.
            string inspectionRulesDbFile = Path.Combine(DeviceSettings.Instance.DataDir, "InspectionRules.sqlite");
            IInspectionTableFactory factory = new InspectionTableFactory(inspectionRulesDbFile);
            InspectionRulesDatabaseManager manager = new InspectionRulesDatabaseManager(factory);
            IoCContainer.Instance.RegisterAsSingleton<InspectionRulesDatabaseManager, InspectionRulesDatabaseManager>(manager);
        }
    }
}
