using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Core.Busi;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Project;
using Shared.SyncQueue;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Global;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using TinyMessenger;
using Xm8Operations;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate sync queue as the desktop program joins it (041's DesktopSyncQueueInitializer and EstimateQueue):
    /// the queue initializer sets the queue up on a SQLite queue file, the task builder makes the tasks, the queue
    /// manager queues them, and the network coming up starts the processing. The program state, the server and the
    /// network are stand-ins.
    /// </summary>
    public class EstimateSyncQueueTests : IDisposable
    {
        readonly string _queueFile = Path.Combine(Path.GetTempPath(), "queues-" + Guid.NewGuid().ToString("N") + ".sqlite");
        readonly List<string> _syncedProjects = new List<string>();

        readonly NetworkStandIn _network = new NetworkStandIn();
        IXm8State _state;
        IQueueManager<IEstimateQueueItem> _manager;

        [Fact]
        public async Task SyncTasksAreQueuedPersistedAndProcessedInOrder()
        {
            SetUpQueue();
            EnqueueSync("GUID-A");
            EnqueueSync("GUID-B");

            // Offline nothing runs; the queue file holds both projects' tasks, in the order queued.
            Assert.Empty(_syncedProjects);
            Assert.Equal(new[] { "GUID-A", "GUID-B" }, Stored());

            await ConnectAndDrain();

            Assert.Equal(new[] { "GUID-A", "GUID-B" }, _syncedProjects);
            Assert.Empty(_manager.QueuedItemsSnapshot);
            Assert.Empty(Stored());
        }

        [Fact]
        public async Task AProjectQueuedTwiceIsSyncedOnce()
        {
            SetUpQueue();
            EnqueueSync("GUID-A");
            EnqueueSync("GUID-A");

            Assert.Single(_manager.QueuedItemsSnapshot.Single().Tasks);
            Assert.Equal(new[] { "GUID-A" }, Stored());

            await ConnectAndDrain();

            Assert.Equal(new[] { "GUID-A" }, _syncedProjects);
        }

        /// <summary>The program starts again offline with a project left in the queue file, and the user signs
        /// out (275's LoginViewModel clears the queues) before the queue has ever run.</summary>
        [Fact]
        public async Task AQueueLoadedAtStartIsClearedBeforeItHasEverRun()
        {
            SetUpQueue();
            EnqueueSync("GUID-A");
            await _manager.QueueTask;

            SetUpQueue();
            Assert.Equal(new[] { "GUID-A" }, _manager.QueuedItemsSnapshot.Select(item => item.Identifier));

            await _manager.ClearQueue();

            Assert.Empty(_manager.QueuedItemsSnapshot);
        }

        /// <summary>A supplement checkout is kept in the global queue file until it runs; its reason, with quotes and
        /// a path, comes back from the file as written.</summary>
        [Fact]
        public void AQueuedSupplementCheckoutKeepsTheQuotesAndBackslashesOfItsReason()
        {
            const string reason = "Roof \"hail\" damage, see C:\\claims\\roof.jpg";
            var rebuilt = new List<SupplementCorrectionInfo>();
            IoCContainer.Instance.RegisterAsSingleton<IGlobalQueueItemFactory, IGlobalQueueItemFactory>(Stand<IGlobalQueueItemFactory>.Make((method, args) =>
            {
                rebuilt.Add((SupplementCorrectionInfo)args[3]);
                return new SuppCorrCheckoutQueueItem { Identifier = (string)args[0], UserXid = 42, InstanceId = 3 };
            }));
            var queued = new SuppCorrCheckoutQueueItem
            {
                Identifier = "GUID-A", ProfileCode = "PROFILE", UserXid = 42, InstanceId = 3, UserCode = "ADJ",
                SupplementCorrectionInfo = new SupplementCorrectionInfo { IsSupplement = true, Reason = reason }
            };
            var state = Stand<IXm8State>.Make((method, args) => method.Name == "get_UserXid" ? 42L : method.Name == "get_Instance" ? (object)3 : null);

            using (var persistor = new GlobalQueuePersistor(_queueFile))
            {
                persistor.CreateTableIfNotExist();
                persistor.Insert(queued);
            }
            using (var persistor = new GlobalQueuePersistor(_queueFile))
                Assert.True(persistor.Load(new GlobalQueue(), state));

            Assert.Equal(reason, rebuilt.Single().Reason);
        }

        void SetUpQueue()
        {
            _state = Stand<IXm8State>.Make((method, args) =>
            {
                switch (method.Name)
                {
                    case "ConstructICopy": return _state;
                    case "get_Instance": return 3;
                    case "get_UserCode": return "ADJ";
                    case "get_UserXid": return 42L;
                    case "ChangeUser": args[1] = string.Empty; return true;
                    default: return null;
                }
            });
            var estimateOps = Stand<IXm8EstimateOperations>.Make((method, args) =>
            {
                if (method.Name == "get_Xm8State") return _state;
                if (method.Name == "GetProfileAndProjectCodes") { args[1] = "PROFILE"; args[2] = "PROJ-" + args[0]; }
                return null;
            });
            IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>(new TinyMessengerHub());
            IoCContainer.Instance.RegisterAsSingleton<IMobileLogger, NullMobileLogger>(new NullMobileLogger());
            IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, ServerStandIn>(new ServerStandIn(_syncedProjects));
            FactoryManager.PreferenceFactory = new PreferencesStandIn();

            QueueInitializer.CreateQueueInitializer(_queueFile, estimateOps, _network);
            QueueInitializer.Instance.SetupEstimateQueue(null, new NoLockedProjects(), false);
            _manager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
        }

        /// <summary>The network comes up once the offline pass has ended (a start while a pass runs is dropped); the
        /// queue starts on another thread, so this waits until it has emptied.</summary>
        async Task ConnectAndDrain()
        {
            if (_manager.QueueTask != null)
                await _manager.QueueTask;
            _network.Connect();
            for (int i = 0; i < 200 && _manager.QueuedItemsSnapshot.Any(); i++)
                await Task.Delay(50);
            await _manager.QueueTask;
        }

        /// <summary>As 041's EstimateQueue.EnqueueSyncProjectTask.</summary>
        void EnqueueSync(string guid)
        {
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            builder.ProjectGUID = guid;
            builder.AddTask(EstimateQueueTaskType.SyncProjectQueueTask);
            _manager.Enqueue(builder.Build());
        }

        /// <summary>The projects whose tasks the queue file holds, read back the way the queue loads them.</summary>
        List<string> Stored()
        {
            var reloaded = new EstimateSyncQueue();
            using (var persistor = new EstimateQueuePersistor(_queueFile))
                persistor.Load(reloaded, _state);
            return reloaded.Select(item => item.Identifier).ToList();
        }

        public void Dispose()
        {
            File.Delete(_queueFile);
        }

        /// <summary>An interface answered by a handler: the method and its arguments (out values are set in them).</summary>
        internal class Stand<T> : RealProxy
        {
            readonly Func<MethodInfo, object[], object> _handler;

            Stand(Func<MethodInfo, object[], object> handler) : base(typeof(T)) { _handler = handler; }

            public static T Make(Func<MethodInfo, object[], object> handler) => (T)new Stand<T>(handler).GetTransparentProxy();

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                var args = call.Args;
                var result = _handler(method, args);
                if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                    result = Activator.CreateInstance(method.ReturnType);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>The server: answers every project-sync request without news and notes the project asked for.</summary>
        class ServerStandIn : INetworkFactory
        {
            readonly List<string> _synced;

            public ServerStandIn(List<string> synced) { _synced = synced; }

            public HttpConfiguration Configuration { get; set; }

            public INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
            {
                var api = Stand<TaskType>.Make((method, args) =>
                {
                    _synced.Add((string)args[0]);
                    return Task.FromResult(new ProjectResponse());
                });
                return Stand<INetworkErrorBridge<TaskType>>.Make((method, args) =>
                    ((Delegate)args[0]).DynamicInvoke(api));
            }
        }

        class NetworkStandIn : INetworkState
        {
            public bool HasPreferredConnection { get; set; }
            public bool HasConnectionWithInterface(NetworkInterface networkInterface) => HasPreferredConnection;
            public event Action ConnectionEstablished;
            public event Action ConnectionLost;

            public void Connect()
            {
                HasPreferredConnection = true;
                ConnectionEstablished?.Invoke();
            }
        }

        class NoLockedProjects : ILockedProjects
        {
            public bool IsLocked(string projectGuid) => false;
            public bool IsLocked(string profileCode, string projectCode) => false;
        }

        class PreferencesStandIn : IPreferenceFactory
        {
            public IPreferences Create() => Stand<IPreferences>.Make((method, args) => method.ReturnType == typeof(string) ? string.Empty : null);
        }
    }
}
