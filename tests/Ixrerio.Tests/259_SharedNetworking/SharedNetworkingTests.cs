/*
 * Checks the shared networking layer: ErrorMessageBuilder turning server error codes into resource
 * strings, the login-check deserializer, and calls made through NetworkApi.Resolve and S3Client
 * against local endpoints. The endpoints are a closed port, a server that answers 401 every time,
 * and a server that hands out a download URL. Before calling, each network test registers a
 * TinyMessengerHub in IoCContainer and passes NetworkFactoryInitializer a configuration with the
 * base URL the call will use. FreeUrl supplies an unused loopback address for the HttpListener
 * servers.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Networking.CustomDeserializers;
using Shared.Networking.Errors;
using Shared.Networking.Message;
using Shared.Networking.S3;
using TinyMessenger;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedNetworkingTests
    {
        [Fact]
        public void ErrorMessageBuilderTurnsTheServersErrorCodeIntoItsMessage()
        {
            // ErrorParams fill the message's placeholder; the expected text is built from the same
            // resource method with the same argument.
            var response = new BaseResponse { ErrorCode = ErrorCode.ProjectNotFound, ErrorParams = new object[] { "SMITH-01" } };

            new ErrorMessageBuilder().BuildErrorMessage(response);

            Assert.Equal(Shared.Res.RS.PROJECT_NOT_FOUND("SMITH-01"), response.ErrorMessage);
        }

        [Fact]
        public void ErrorMessageBuilderShowsAnUndeclaredCodeByItsNumber()
        {
            // 9999 cast to ErrorCode matches no declared member, which drives the builder's
            // fallback branch.
            var response = new BaseResponse { ErrorCode = (ErrorCode)9999 };

            new ErrorMessageBuilder().BuildErrorMessage(response);

            // The fallback message carries the raw number behind an "EMB:" prefix.
            Assert.Equal(Shared.Res.RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE("EMB:9999"), response.ErrorMessage);
        }

        [Fact]
        public async Task VerifyLoginDeserializerReadsTheBodyTrueAsSignedIn()
        {
            // A body of just upper-case TRUE must still count as signed in.
            var reply = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("TRUE", Encoding.UTF8) };

            Assert.True(await new VerifyLoginDeserializer().Deserialize(reply));
        }

        [Fact]
        public async Task CallToAServerThatIsNotThereFailsAsLostInternet()
        {
            // A port that was free a moment ago: nothing listens there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>(new TinyMessengerHub());
            NetworkFactoryInitializer.Initialize(new HttpConfiguration
            {
                BaseUrl = "http://127.0.0.1:" + port,
                Logger = new NullMobileLogger(),
                ErrorMessageBuilder = new ErrorMessageBuilder()
            });

            var bridge = NetworkApi.Resolve<IConnectionApi>();
            // A refused connection must surface as NetworkTaskException of type LostInternet, not
            // as a raw socket or HTTP exception.
            var failure = await Assert.ThrowsAsync<NetworkTaskException>(() => bridge.Execute(api => api.GetConnectionInterval()));

            Assert.Equal(NetworkTaskException.ErrorType.LostInternet, failure.Error);
        }

        /// <summary>
        /// Ends the URL in a slash, which HttpListener prefixes require.
        /// </summary>
        private static string FreeUrl()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            return url;
        }

        /// <summary>Signs in again successfully each time it is asked, at most five times.</summary>
        private class SignsInAgain : IServerDeauthenticationHandler
        {
            /// <summary>
            /// Counts the calls so the test can see how often a new sign-in was requested; calls 1
            /// to 5 return true and any later call returns false.
            /// </summary>
            public int Calls;
            public Task<bool> HandleServerDeauthentication(ITinyMessengerHub messenger, ServerDeauthenticationMessage message) =>
                Task.FromResult(++Calls <= 5);
        }

        [Fact]
        public async Task AServerThatStillRefusesAfterANewSignInIsAskedOnceMoreOnly()
        {
            var url = FreeUrl();
            var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            var requests = 0;
            // The background loop answers every request with 401 and counts it; once server.Close
            // runs, GetContext throws one of the caught exceptions and the loop returns.
            _ = Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    requests++;
                    context.Response.StatusCode = 401;
                    context.Response.Close();
                }
            });
            var handler = new SignsInAgain();
            IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>(new TinyMessengerHub());
            NetworkFactoryInitializer.Initialize(new HttpConfiguration
            {
                BaseUrl = url,
                Logger = new NullMobileLogger(),
                ErrorMessageBuilder = new ErrorMessageBuilder(),
                ServerDeauthenticationHandler = handler
            });

            try
            {
                // Expected flow: first 401, handler called once and returns true, one retry,
                // second 401, then failure without a second handler call.
                var failure = await Assert.ThrowsAsync<NetworkTaskException>(() => NetworkApi.Resolve<IConnectionApi>().Execute(api => api.GetConnectionInterval()));

                Assert.Equal(NetworkTaskException.ErrorType.NotAuthorized, failure.Error);
                // The handler would allow up to five sign-ins, so one call and two requests show
                // the bridge itself limits the retry to one.
                Assert.Equal(1, handler.Calls);
                Assert.Equal(2, requests);
            }
            finally
            {
                // Closing in finally ends the background loop even when an assertion fails.
                server.Close();
            }
        }

        [Fact]
        public async Task ADownloadOverALongerFileLeavesOnlyTheNewContent()
        {
            var url = FreeUrl();
            var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // The attachment service's place: the signed URL first, then the file it points at.
            var serving = Task.Run(() =>
            {
                // Exactly two requests are served, told apart by path: first the JSON naming the
                // file URL, then the file itself.
                for (var i = 0; i < 2; i++)
                {
                    var context = server.GetContext();
                    var body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath.EndsWith("/photo.jpg")
                        ? "new photo"
                        : "{\"DownloadUrl\":\"" + url + "files/photo.jpg\",\"ErrorCode\":0}");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>(new TinyMessengerHub());
            NetworkFactoryInitializer.Initialize(new HttpConfiguration
            {
                BaseUrl = url,
                Logger = new NullMobileLogger(),
                ErrorMessageBuilder = new ErrorMessageBuilder()
            });
            var folder = Path.Combine(Path.GetTempPath(), "S3ClientTests-" + Guid.NewGuid().ToString("N"));
            var file = Path.Combine(folder, "photo.jpg");
            Directory.CreateDirectory(folder);
            // The old content is longer than "new photo", so a write that did not truncate would
            // leave old bytes at the end.
            File.WriteAllText(file, "an older and much longer photo");

            try
            {
                // The client first asks the server for DownloadUrl, then fetches that URL into
                // file over the existing copy.
                await new S3Client(new System.IO.Abstractions.FileSystem()).DownloadFileAsync(new S3AttachmentKey("app", "P-1", "photo.jpg"), file);
                // Awaiting the server task makes sure both requests were served before the file is
                // read.
                await serving;

                Assert.Equal("new photo", File.ReadAllText(file));
            }
            finally
            {
                server.Close();
                Directory.Delete(folder, true);
            }
        }
    }
}
