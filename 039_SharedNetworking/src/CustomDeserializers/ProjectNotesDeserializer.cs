/*
 * Deserializes a Refit response body of any type T from raw bytes, after rejecting responses that
 * are not 200 OK. If the body is labelled JSON and also yields a BaseResponse, it is treated as a
 * server error. The configured ErrorMessageBuilder fills in its message, and a
 * NetworkTaskException of type Unknown is thrown instead of returning T.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Refit;
using Shared.IoC;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Res;
using Ixrerio.Data.NetworkingModels;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.Networking.CustomDeserializers
{
    public class ProjectNotesDeserializer<T> : ICustomDeserializer<T>
    {
        private const string JsonContentType = "application/json";

        public async Task<T> Deserialize(HttpResponseMessage response)
        {
            await DeserializeExceptionHelper.ThrowIfNot200OK(response);

            var bytes = await DeserializeHelper.ReadBytesFromResponseAsync(response);

            if (response.Content.Headers.ContentType.MediaType == JsonContentType) // json, try to decode for error message
            {
                TryBaseResponseDeserialize(bytes);
            }

            return DeserializeHelper.DeserializeFromBytes<T>(bytes);
        }

        private void TryBaseResponseDeserialize(byte[] bytes)
        {
            BaseResponse respObj = null;
            try
            {
                respObj = DeserializeHelper.DeserializeFromBytes<BaseResponse>(bytes);
            }
            catch (JsonException error) // probably is PL or WarehouseFileZip, which isn't a JsonContentType, but i didn't want to assume
            {
                respObj = null;
            }

            if (respObj != null)
            {
                var errortype = ErrorType.Unknown;
                // Resolving INetworkFactory relies on NetworkFactoryInitializer.Initialize having
                // run. With no configuration or builder, the thrown message is whatever
                // ErrorMessage the server sent.
                IoCContainer.Instance.Resolve<INetworkFactory>().Configuration?.ErrorMessageBuilder?.BuildErrorMessage(respObj);
                throw new NetworkTaskException(errortype, respObj.ErrorMessage);
            }
        }
    }
}
