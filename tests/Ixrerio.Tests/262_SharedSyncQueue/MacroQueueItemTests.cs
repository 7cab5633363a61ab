/*
 * Runs the macro sync task that the CRUD queue's Macro factory makes, with the container's
 * INetworkFactory replaced by a nested server class that keeps what a create sends and answers
 * with a chosen error code. Each test builds the task over a state backed by the _macros
 * dictionary, runs Process, and then checks either the bytes the server received or how the
 * dictionary changed. The constructor registers the server, and Dispose removes it and puts back
 * the factory that was registered before.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.IoC;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The sync of a user macro as the field app queues it (275's MacroDetailFragment: the CRUD queue's factory for
    /// macros makes the task from the program's state): the task reads the macro through Shared's
    /// Xm8MacroTableOperations from the state's Macro table and sends its document to the server's user-macro API.
    /// The state and the server are stand-ins.
    /// </summary>
    public class MacroQueueItemTests : System.IDisposable
    {
        /// <summary>
        /// Macro table rows keyed by macro code; the state made in MakeTask reads this dictionary
        /// and writes to it, so the rename test can check the keys here.
        /// </summary>
        readonly Dictionary<string, MacroDoc> _macros = new Dictionary<string, MacroDoc>
        {
            ["ROOF"] = new MacroDoc { Code = "ROOF", Desc = "Roof tear-off" },
        };
        readonly MacroServer _server = new MacroServer();
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the earlier
        /// registration before the server replaces it.
        /// </summary>
        readonly INetworkFactory _savedNetwork = IoCContainer.Instance.Resolve<INetworkFactory>();

        public MacroQueueItemTests()
        {
            // For the whole test, every resolve of INetworkFactory returns this one server.
            IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, MacroServer>(_server);
        }

        public void Dispose()
        {
            // Removed first so the earlier factory can be registered again; if there was none, no
            // factory stays registered.
            IoCContainer.Instance.RemoveRegisteredType<INetworkFactory>();
            if (_savedNetwork != null)
                IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, INetworkFactory>(_savedNetwork);
        }

        [Fact]
        public async Task CreatingAMacroSendsItsStoredDocument()
        {
            ICRUDQueueTask task = MakeTask(CRUDQueueOperation.Create);

            // Answer keeps its default of zero here, so the server answers without an error.
            Assert.Equal(BasicQueueResponse.Success, (await task.Process()).Response);

            var sent = new MacroDoc();
            // The bytes the server received must load back into a MacroDoc with the stored
            // description.
            Assert.True(sent.Load(_server.Created, false));
            Assert.Equal("Roof tear-off", sent.Desc);
        }

        [Fact]
        public async Task ANameTheServerHoldsAlreadyRenamesTheLocalMacro()
        {
            // The create is answered with DuplicateError, yet the task below still ends in
            // Success.
            _server.Answer = ErrorCode.DuplicateError;
            ICRUDQueueTask task = MakeTask(CRUDQueueOperation.Create);

            Assert.Equal(BasicQueueResponse.Success, (await task.Process()).Response);

            // The task takes a new name by appending _1: ROOF becomes ROOF_1, and its Identifier
            // follows.
            Assert.Equal("ROOF_1", task.Identifier);
            // The old key is gone and the same document now sits under the new key.
            Assert.False(_macros.ContainsKey("ROOF"));
            Assert.Equal("Roof tear-off", _macros["ROOF_1"].Desc);
        }

        ICRUDQueueTask MakeTask(CRUDQueueOperation op)
        {
            var state = Xm8MacroTableOperationsTests.StateFake.Make<IXm8State>(_macros);
            // Every task made here targets ROOF, the only macro in the dictionary.
            return new CRUDQueueAbstractFactory().GetFactory(CRUDQueueTaskType.Macro).Make("ROOF", op, state);
        }

        /// <summary>The server's user-macro API: keeps what a create sends and answers with the error code set.</summary>
        class MacroServer : INetworkFactory, IUserMacroApi
        {
            /// <summary>
            /// The last document passed to Create; null until a create arrives.
            /// </summary>
            public byte[] Created;
            public ErrorCode Answer;

            public HttpConfiguration Configuration { get; set; }

            public INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
            {
                // Each call on the bridge runs its first argument as a delegate, passing this
                // server as the API, so the task's requests land in Create, Update or Delete
                // below.
                return EstimateSyncQueueTests.Stand<INetworkErrorBridge<TaskType>>.Make((method, args) =>
                    ((System.Delegate)args[0]).DynamicInvoke(this));
            }

            public Task<BaseResponse> Create(byte[] macroDoc, int? instanceId)
            {
                Created = macroDoc;
                return Task.FromResult(Response());
            }

            public Task<BaseResponse> Delete(string macroName, int? instanceId) => Task.FromResult(Response());

            public Task<BaseResponse> Update(string macroName, byte[] macroDoc, int? instanceId) => Task.FromResult(Response());

            /// <summary>
            /// An error response carries the code and its name as the message; at zero, a plain
            /// BaseResponse is returned.
            /// </summary>
            BaseResponse Response() => Answer == 0 ? new BaseResponse() : new BaseResponse { ErrorCode = Answer, ErrorMessage = Answer.ToString() };
        }
    }
}
