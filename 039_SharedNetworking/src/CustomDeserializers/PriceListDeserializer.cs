/*
 * Reads a price-list download as raw bytes for Refit, after rejecting responses that are not 200
 * OK. A non-empty body is returned in PLResponse with Success set. An empty body returns Success
 * false with a parse-error message. A JSON body is first tried as a BaseResponse, and if that
 * yields an object it becomes a NetworkTaskException instead of price-list data.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Refit;
using Shared.Networking.Errors;
using Shared.Res;
using Ixrerio.Data.NetworkingModels;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.Networking.CustomDeserializers
{
    public class PriceListDeserializer : ICustomDeserializer<PLResponse>
    {
        private const string JsonContentType = "application/json";

        public async Task<PLResponse> Deserialize(HttpResponseMessage response)
        {
            await DeserializeExceptionHelper.ThrowIfNot200OK(response);

            var plBytes = await DeserializeHelper.ReadBytesFromResponseAsync(response);
            var plResponse = new PLResponse();

            plResponse.Success = false;

            if (plBytes != null && plBytes.Length > 0)
            {
                if (response.Content.Headers.ContentType.MediaType == JsonContentType) // json, try to decode for error message
                {
                    // Throws when the bytes give a BaseResponse, so a JSON body reaches the
                    // success path only if it fails to parse that way.
                    TryBaseResponseDeserialize(plBytes);
                }

                plResponse.PLBytes = plBytes;
                plResponse.Success = true;
            }
            else
            {
                plResponse.Message = RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_HTTP_PARSE_ERROR;
            }

            return plResponse;
        }

        private void TryBaseResponseDeserialize(byte[] bytes)
        {
            BaseResponse respObj;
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
                var type = ErrorType.Unknown;
                // Only PriceListRequested gets its own error type; every other server code becomes
                // Unknown. The message comes from the type, not from the response text.
                if (respObj.ErrorCode == ErrorCode.PriceListRequested)
                {
                    type = ErrorType.PriceListRequested;
                }

                var message = NetworkTaskException.GetMessageForNetworkError(type);

                throw new NetworkTaskException(type, message);
            }
        }
    }
}
