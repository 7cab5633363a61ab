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
using TinyMessenger;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedNetworkingTests
    {
        [Fact]
        public void ErrorMessageBuilderTurnsTheServersErrorCodeIntoItsMessage()
        {
            var response = new BaseResponse { ErrorCode = ErrorCode.ProjectNotFound, ErrorParams = new object[] { "SMITH-01" } };

            new ErrorMessageBuilder().BuildErrorMessage(response);

            Assert.Equal(Shared.Res.RS.PROJECT_NOT_FOUND("SMITH-01"), response.ErrorMessage);
        }

        [Fact]
        public void ErrorMessageBuilderShowsAnUndeclaredCodeByItsNumber()
        {
            var response = new BaseResponse { ErrorCode = (ErrorCode)9999 };

            new ErrorMessageBuilder().BuildErrorMessage(response);

            Assert.Equal(Shared.Res.RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE("EMB:9999"), response.ErrorMessage);
        }

        [Fact]
        public async Task VerifyLoginDeserializerReadsTheBodyTrueAsSignedIn()
        {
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
            var failure = await Assert.ThrowsAsync<NetworkTaskException>(() => bridge.Execute(api => api.GetConnectionInterval()));

            Assert.Equal(NetworkTaskException.ErrorType.LostInternet, failure.Error);
        }
    }
}
