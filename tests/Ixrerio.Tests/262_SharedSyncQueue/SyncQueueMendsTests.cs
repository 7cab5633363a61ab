/*
 * Covers two paths through the shared sync queue: a CRUD task's JSON payload written by
 * CRUDQueuePersistor and read back into a CRUDSyncQueue, and a QueueManager run cut short by
 * ClearQueue while its task has asked for a retry. Dependencies are built with Stand<T>.Make,
 * which routes each interface call to a lambda that branches on the method. The first test
 * registers a CRUD factory in the IoC container, and Dispose removes it and deletes the temporary
 * queue file.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core.Busi;
using Ixrerio.Interface.ITables;
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Managers;
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using Xunit;
using static Ixrerio.Tests.EstimateSyncQueueTests;

namespace Ixrerio.Tests
{
    /// <summary>The CRUD queue file and the queue run as QueueInitializer joins them; tasks, state and network are stand-ins.</summary>
    public class SyncQueueMendsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance gives each run its own queue database.
        /// </summary>
        readonly string _queueFile = Path.Combine(Path.GetTempPath(), "crud-" + Guid.NewGuid().ToString("N") + ".sqlite");

        /// <summary>A queued change whose payload holds quotes and a path comes back from the queue file as written.</summary>
        [Fact]
        public void AStoredCrudPayloadWithQuotesAndBackslashesLoadsAsWritten()
        {
            string loadedJson = null;
            var payload = new { Reason = "Roof \"hail\" damage, see C:\\claims\\roof.jpg" };
            // Load hands each stored row to the factory; the lambda keeps the fourth argument, the
            // payload JSON, and returns a payload-free task.
            IoCContainer.Instance.RegisterAsSingleton<ICRUDQueueAbstractFactory, ICRUDQueueAbstractFactory>(Stand<ICRUDQueueAbstractFactory>.Make((m, a) =>
                Stand<ICRUDQueueItemFactory>.Make((method, args) => { loadedJson = (string)args[3]; return new PayloadTask(null); })));
            // Every string preference reads as empty and every other kind as null.
            FactoryManager.PreferenceFactory = Stand<IPreferenceFactory>.Make((m, a) =>
                Stand<IPreferences>.Make((method, args) => method.ReturnType == typeof(string) ? string.Empty : null));
            IXm8State state = null;
            // ChangeUser succeeds with an empty out value, ConstructICopy returns this same state,
            // UserXid is 42 to match PayloadTask, and anything else returns null.
            state = Stand<IXm8State>.Make((method, args) =>
            {
                if (method.Name == "ChangeUser") { args[1] = string.Empty; return true; }
                return method.Name == "ConstructICopy" ? state : method.Name == "get_UserXid" ? (object)42L : null;
            });

            // The first persistor creates the table and writes the row, then is disposed so the
            // second opens the file afresh.
            using (var persistor = new CRUDQueuePersistor(_queueFile))
            {
                persistor.CreateTableIfNotExist();
                persistor.Insert(new PayloadTask(payload));
            }
            using (var persistor = new CRUDQueuePersistor(_queueFile))
                Assert.True(persistor.Load(new CRUDSyncQueue(), state));

            // The JSON must match exactly, escaped quotes and backslashes included.
            Assert.Equal(JsonConvert.SerializeObject(payload), loadedJson);
        }

        /// <summary>The server asks for a retry, and the user signs out (the queue is cleared) during the backoff wait.</summary>
        [Fact]
        public async Task ClearingTheQueueDuringARetryWaitEndsTheRunAtOnce()
        {
            // Completes on the task's first run, so the test knows the manager is inside its run.
            var processed = new TaskCompletionSource<bool>();
            var task = Stand<IGlobalQueueTask>.Make((method, args) =>
            {
                if (method.Name == "Process")
                {
                    processed.TrySetResult(true);
                    // Every run answers Retry, which sends the processor into its wait.
                    return Task.FromResult(new BasicQueueTaskResponse { Response = BasicQueueResponse.Retry });
                }
                return method.Name == "get_Identifier" ? "GUID-A" : null;
            });
            // Every bool query answers true, so the queue sees a usable connection.
            var network = Stand<INetworkState>.Make((method, args) => method.ReturnType == typeof(bool) ? (object)true : null);
            var queue = new GlobalQueue();
            queue.Insert(task);
            var manager = new QueueManager<IGlobalQueueTask>(queue, new BasicQueueProcessor<IGlobalQueueTask>(queue, new BasicQueueErrorBridge(), network), network);

            manager.StartQueueIfNeeded();
            await processed.Task;
            // Not awaited here; the next line races it against a timer.
            Task clear = manager.ClearQueue();

            // ClearQueue must finish within ten seconds; if the run waits out its retry instead,
            // the delay wins and the assertion fails.
            Assert.Same(clear, await Task.WhenAny(clear, Task.Delay(10000)));
        }

        public void Dispose()
        {
            IoCContainer.Instance.RemoveRegisteredType<ICRUDQueueAbstractFactory>();
            File.Delete(_queueFile);
        }

        /// <summary>
        /// The row written to the queue file; its fields are fixed, and UserXid 42 matches the
        /// state's get_UserXid answer.
        /// </summary>
        class PayloadTask : ICRUDQueueTask, ICRUDQueueTaskPayload
        {
            public PayloadTask(object payload) { Payload = payload; }
            public object Payload { get; }
            public string Identifier => "MACRO-1";
            public CRUDQueueOperation Op => CRUDQueueOperation.Update;
            public CRUDQueueTaskType Type => CRUDQueueTaskType.Macro;
            public int InstanceId => 3;
            public string UserCode => "ADJ";
            public long UserXid => 42;
            public Task<BasicQueueTaskResponse> Process() => null;
        }
    }
}
