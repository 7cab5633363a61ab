/*
 * Checks the update API client against a local HttpListener standing in for the update service.
 * The client must send the running version as a query on /v2/DesktopUpdate and read the JSON
 * reply's target version, build number and mandatory flag into the result.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using TinyMessenger;
using Xunit;

namespace Ixrerio.Tests
{
    public class UpdateApiTests
    {
        [Fact]
        public async Task UpdateCheckAsksForTheRunningVersionAndReadsTheOfferedUpdate()
        {
            // Binding port 0 makes the system pick a free port. The listener is stopped at once so
            // HttpListener can take that port for the URL.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();

            // The update service's place in this test: answers one request with a version reply.
            var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            string asked = null;
            // Serves a single request: it records the path and query, then answers with a fixed
            // JSON version reply.
            var answer = server.GetContextAsync().ContinueWith(t =>
            {
                var context = t.Result;
                asked = context.Request.Url.PathAndQuery;
                var body = Encoding.UTF8.GetBytes("{\"TargetVersion\":\"28.2\",\"BuildNumber\":512,\"Mandatory\":true}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            // The messenger hub is registered and the network factory is pointed at the listener's
            // URL before the API is resolved.
            IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>(new TinyMessengerHub());
            NetworkFactoryInitializer.Initialize(new HttpConfiguration
            {
                BaseUrl = url,
                Logger = new NullMobileLogger(),
                ErrorMessageBuilder = new ErrorMessageBuilder()
            });

            try
            {
                var offered = await NetworkApi.Resolve<IUpdateApi>(url).Execute(api => api.GetVersion("28.1.7"));
                // Awaiting the server task ensures asked has been set before it is checked.
                await answer;

                Assert.Equal("/v2/DesktopUpdate?version=28.1.7", asked);
                Assert.Equal("28.2", offered.TargetVersion);
                Assert.Equal(512, offered.BuildNumber);
                Assert.True(offered.Mandatory);
            }
            finally
            {
                // Closed in finally so the listener lets go of the port even when an assert fails.
                server.Close();
            }
        }
    }
}
