using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Android.App;
using Core.Busi;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared;
using Shared.Data;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Config;
using Shared.Project;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using Shared.Xm8Operations;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Leaving an edited project (275's BaseEditProjectActivity.SaveAndSyncProjectToServer, which the drawer's "exit
    /// project" runs) with the estimate queue set up as the app's start-up sets it up: 281's DatabaseInitializer connects
    /// the app's databases in its data folder and InitializationService.InitQueues sets up 181's queues on its
    /// queues.sqlite. The device is offline, so queued tasks wait. The project is opened from its bytes
    /// (ProjectModel.LoadEstimate, a stored zip of its XACTDOC.XML): the estimate table cannot hand it back here, as the
    /// compressed document store is refused by the Xceed licence check.
    /// </summary>
    public class EditedProjectSyncQueueTests : IDisposable
    {
        readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EditedProjectSyncQueueTests-" + Guid.NewGuid().ToString("N"));
        readonly string _savedHostDir = ActivityHost.DataDirectory;
        readonly Ixrerio.Interface.ITables.IXm8State _savedState = GlobalXm8StateWrapper.Xm8State;
        readonly Core.Data.ApplicationEnum _savedApplication = Core.Data.ApplicationData.Application;
        readonly string _savedComputerName = Core.Data.ApplicationData.ComputerName;
        readonly Shared.Interfaces.IPreferenceFactory _savedPreferences = FactoryManager.PreferenceFactory;
        readonly Dictionary<Type, object> _savedSingles = new Dictionary<Type, object>(Registrations("_singleInstanceDictionary"));
        readonly Dictionary<Type, object> _savedMultis = new Dictionary<Type, object>(Registrations("_multiInstanceDictionary"));
        readonly Shared.SyncQueue.QueueInitializer _savedQueueInitializer = Shared.SyncQueue.QueueInitializer.Instance;
        int? _savedInstanceId;
        string _guid;

        [Fact]
        public void LeavingAnEditedProjectQueuesItsSyncAndSaveUnderItsGuid()
        {
            ProjectModel project = OpenProject();
            project.Notes = "Water stain in the hall";   // as NotesFragment.SaveData writes it

            new EditProjectActivity().SaveAndSyncProjectToServer();

            Assert.Equal(MobileUpdateAction.Update, project.EstimateData.EstimateDoc.Info.MobileUpdateAction);
            Assert.False(IoCContainer.Instance.Resolve<LockedProjects>().IsLocked(_guid));
            IEstimateQueueItem queued = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().QueuedItemsSnapshot.Single();
            Assert.Equal(_guid, queued.Identifier);
            var types = queued.Tasks.Select(t => t.Type).ToList();
            Assert.Equal(EstimateQueueTaskType.SyncProjectQueueTask, types.First());
            Assert.Equal(EstimateQueueTaskType.SaveProjectQueueTask, types.Last());
            IEstimateQueueItem stored = Stored().Single();
            Assert.Equal(_guid, stored.Identifier);
            Assert.Contains(EstimateQueueTaskType.SyncProjectQueueTask, stored.Tasks.Select(t => t.Type));
            Assert.Contains(EstimateQueueTaskType.SaveProjectQueueTask, stored.Tasks.Select(t => t.Type));
        }

        [Fact]
        public void LeavingTheProjectAgainBeforeTheQueueRanQueuesItOnce()
        {
            OpenProject();
            var activity = new EditProjectActivity();
            activity.SaveAndSyncProjectToServer();
            var first = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().QueuedItemsSnapshot.Single().Tasks.Select(t => t.Type).ToList();

            activity.SaveAndSyncProjectToServer();

            IEstimateQueueItem queued = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().QueuedItemsSnapshot.Single();
            Assert.Equal(first, queued.Tasks.Select(t => t.Type));
            var stored = Stored().Single().Tasks.Select(t => t.Type).ToList();
            Assert.Single(stored, EstimateQueueTaskType.SyncProjectQueueTask);
            Assert.Single(stored, EstimateQueueTaskType.SaveProjectQueueTask);
        }

        [Fact]
        public void AFailedUploadEndsItsRunSoTheRowTakesItsUploadAgain()
        {
            ProjectModel project = OpenProject(online: true);
            // The project closed, in the local list (its document is not stored: the upload's read of it fails, as on the host).
            IoCContainer.Instance.Resolve<LockedProjects>().Remove(_guid);
            Assert.True(new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State).SaveEstimate(project.EstimateData));
            ModelManager.LocalProjectListModel.RefreshList();
            var key = ((Shared.Models.EstimateProjectListDisplayItem)ModelManager.LocalProjectListModel.GetProjectForGUID(_guid)).ToKeyPlus();
            var ended = new System.Threading.ManualResetEventSlim();
            using (new EldeRex.ProjectLists.LocalProjects.LocalProjectListener())
            using (IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>().Subscribe<Shared.Messages.ProjectEndedMessage>(m => ended.Set()))
            {
                // The row's UPLOAD, as LocalProjectListFragment.PerformProjectUpload queues it.
                var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
                builder.ProjectGUID = _guid;
                builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, false);
                IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().Enqueue(builder.Build());

                Assert.True(ended.Wait(TimeSpan.FromSeconds(30)));
                Assert.False(ProjectsInProgress.IsInProgress(SelectedListTypeIndex.LocalList, key, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate));
            }
        }

        /// <summary>
        /// The start-up's steps the queue rests on (InitializationService.DoGlobalInit: messenger, logging, databases,
        /// network factory, queues), a logged-in user's instance, and a project open as the project list opens one
        /// (ProjectUtil.OpenProject locks it).
        /// </summary>
        ProjectModel OpenProject(bool online = false)
        {
            ActivityHost.DataDirectory = _dataPath;
            _savedInstanceId = Preferences.Instance.InstanceId;
            Preferences.Instance.InstanceId = 3;
            FactoryManager.PreferenceFactory = new PreferenceFactory();
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            IoCContainer.Instance.RegisterAsSingleton<IMobileLogger, NullMobileLogger>(new NullMobileLogger());
            GlobalXm8StateWrapper.Xm8State = null;
            string reason;
            Assert.True(DatabaseInitializer.ConnectToDatabases(out reason), reason);
            NetworkFactoryInitializer.Initialize(new HttpConfiguration { BaseUrl = "https://localhost/", Logger = IoCContainer.Instance.Resolve<IMobileLogger>() });
            IoCContainer.Instance.RegisterAsSingleton<INetworkState, Network>(new Network { Online = online });
            new InitializationService().InitQueues();

            var estimate = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State).CreateNewEstimate("00", "HALL-1");
            _guid = Guid.NewGuid().ToString();
            estimate.EstimateDoc.Info.ProjectGUID = _guid;
            byte[] xml;
            estimate.GetDOM().Write(out xml, false, true);
            var zipped = new MemoryStream();
            using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create, true))
            using (var entry = zip.CreateEntry("XACTDOC.XML", CompressionLevel.NoCompression).Open())
                entry.Write(xml, 0, xml.Length);

            ModelManager.RemoveCurrentProject();
            ProjectModel project = ModelManager.CurrentProjectModel;
            Assert.True(project.LoadEstimate(zipped.ToArray()));
            IoCContainer.Instance.Resolve<LockedProjects>().Add(_guid);
            return project;
        }

        /// <summary>The queue file's items, read back the way the queue loads them at start-up.</summary>
        List<IEstimateQueueItem> Stored()
        {
            var reloaded = new EstimateSyncQueue();
            using (var persistor = new EstimateQueuePersistor(Path.Combine(Preferences.Instance.DataDir, "queues.sqlite")))
                Assert.True(persistor.Load(reloaded, GlobalXm8StateWrapper.Xm8State));
            return reloaded.ToList();
        }

        static Dictionary<Type, object> Registrations(string field)
        {
            return (Dictionary<Type, object>)typeof(IoCContainer).GetField(field,
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(IoCContainer.Instance);
        }

        public void Dispose()
        {
            ModelManager.RemoveCurrentProject();
            foreach (var saved in new[] { Tuple.Create("_singleInstanceDictionary", _savedSingles), Tuple.Create("_multiInstanceDictionary", _savedMultis) })
            {
                var live = Registrations(saved.Item1);
                live.Clear();
                foreach (var pair in saved.Item2)
                    live.Add(pair.Key, pair.Value);
            }
            if (_savedInstanceId.HasValue)
                Preferences.Instance.InstanceId = _savedInstanceId.Value;
            FactoryManager.PreferenceFactory = _savedPreferences;
            // The queues' initializer is one for the process (InitQueues made it over this test's folder).
            typeof(Shared.SyncQueue.QueueInitializer).GetProperty("Instance").SetValue(null, _savedQueueInitializer);
            GlobalXm8StateWrapper.Xm8State = _savedState;
            string reason;
            Core.Data.ApplicationData.SetApplicationInfo(_savedApplication, _savedComputerName, out reason);
            ActivityHost.DataDirectory = _savedHostDir;
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>The device has no connection (the queue holds its tasks), or has one (to no server).</summary>
        class Network : INetworkState
        {
            public bool Online;
            public bool HasPreferredConnection { get { return Online; } set { } }
            public bool HasConnectionWithInterface(NetworkInterface networkInterface) => Online;
            public event Action ConnectionEstablished { add { } remove { } }
            public event Action ConnectionLost { add { } remove { } }
        }
    }
}
