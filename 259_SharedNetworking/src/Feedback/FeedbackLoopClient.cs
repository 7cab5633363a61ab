/*
 * Sends object-recognition feedback in two steps. First, the file name, model output, confirmed
 * output and business unit are posted through the smart-services bridge, whose response carries a
 * pre-signed URL. Then the image bytes are PUT to that URL with a separate HttpClient. Failures
 * are logged, never thrown.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ModernHttpClient;
using Newtonsoft.Json.Linq;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Bridge;
using Shared.IoC;
using Shared.Logging;

namespace Shared.Networking.Feedback
{
    public class FeedbackLoopClient : IFeedbackLoopClient
    {
        private readonly string _prodBusinessUnit;

        private readonly string _testBusinessUnit;

        private readonly NativeMessageHandler _nativeMessageHandler;

        private readonly HttpClient _httpClient;

        private readonly INetworkErrorBridge<IFeedbackLoopAPI> _bridge;

        public FeedbackLoopClient(string prodBusinessUnit, string testBusinessUnit)
        {
            _prodBusinessUnit = prodBusinessUnit;
            _testBusinessUnit = testBusinessUnit;
            _nativeMessageHandler = new NativeMessageHandler { Timeout = TimeSpan.FromSeconds(45) };
            _httpClient = new HttpClient(_nativeMessageHandler);
            _bridge = NetworkApi.ResolveSmartServices();
        }

        public async Task ObjectRecognitionFeedback(string fileName, byte[] imageData,
            string modelOutput, string confirmedOutput, bool useProdBU = true)
        {
            // useProdBU picks which of the two business units given to the constructor is sent; it
            // defaults to the production one.
            var businessUnit = useProdBU ? _prodBusinessUnit : _testBusinessUnit;
            var data = new FeedbackRequestData
            {
                Filename = fileName,
                ConfirmedOutput = confirmedOutput,
                ModelOutput = modelOutput,
                BusinessUnit = businessUnit
            };

            try
            {
                // The PUT needs the URL returned here, so this call must come first; if it throws,
                // no image is sent.
                var response = await _bridge.Execute(api => api.ObjectRecognitionFeedbackLoop(data));
                using (var content = new ByteArrayContent(imageData))
                using (var responseMsg =
                    await _httpClient.PutAsync(response.PreSignedURL, content))
                {
                    // Only 200 counts as success; any other status, including other 2xx codes, is
                    // logged as an error but not thrown.
                    if (responseMsg.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        IoCContainer.Instance.Resolve<IMobileLogger>()
                            .Log(MessageLevel.Error,
                                MessageSensitivity.Unknown,
                                $"Feedback loop failed: {responseMsg.StatusCode}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the bridge or the PUT are logged and swallowed, so callers never
                // see a failure.
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ex);
            }
        }
    }
}
