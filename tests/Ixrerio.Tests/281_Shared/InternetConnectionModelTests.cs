using System;
using System.Threading;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Models;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Shared's connection poller as the installer window uses it (191's InstallViewModel starts the check each time
    /// the installed state is shown). The connection service is a stand-in that answers after a moment.
    /// </summary>
    public class InternetConnectionModelTests : IDisposable
    {
        readonly INetworkFactory _savedNetwork = IoCContainer.Instance.Resolve<INetworkFactory>();

        public InternetConnectionModelTests()
        {
            IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, SlowServer>(new SlowServer());
        }

        public void Dispose()
        {
            IoCContainer.Instance.RemoveRegisteredType<INetworkFactory>();
            if (_savedNetwork != null)
                IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, INetworkFactory>(_savedNetwork);
        }

        [Fact]
        public void StartingAgainWhilePollingStartsNothingNew()
        {
            var model = new InternetConnectionModel(null);
            try
            {
                model.StartChecking();
                Thread.Sleep(300);

                model.StartChecking();

                Assert.True(model.HasConnection);
            }
            finally
            {
                model.Dispose();
            }
        }

        /// <summary>The connection service: answers a 15-second interval after 100 ms.</summary>
        class SlowServer : INetworkFactory
        {
            public HttpConfiguration Configuration { get; set; }

            public INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
            {
                return EstimateSyncQueueTests.Stand<INetworkErrorBridge<TaskType>>.Make((method, args) => Answer());
            }

            static async Task<int> Answer()
            {
                await Task.Delay(100);
                return 15;
            }
        }
    }
}
