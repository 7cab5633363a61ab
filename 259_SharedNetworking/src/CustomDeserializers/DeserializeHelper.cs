/*
 * Turns HTTP responses from Refit calls into typed results for several endpoints. Several
 * deserializers first reject non-success statuses through DeserializeExceptionHelper. They then
 * buffer the whole body into a byte array with ReadBytesFromResponseAsync, and either return those
 * bytes or parse them as UTF-8 JSON with DeserializeFromBytes. DeserializeWithHeaders fixes that
 * order for subclasses, which then read extra values such as a cookie from the response headers.
 * The help-file, sign-out and login-verification deserializers skip the status check and report
 * failure through their return value, while the price-list and project-notes deserializers turn a
 * JSON error body into a NetworkTaskException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Refit;
using Shared.Networking.Errors;

namespace Shared.Networking.CustomDeserializers
{
    public static class DeserializeExceptionHelper
    {
        /// <summary>
        /// Treats any status outside 200–299 as failure, not only 200, so a 204 passes; the failure
        /// is thrown as a Refit ApiException built from the original request, its method and the
        /// response, using default RefitSettings.
        /// </summary>
        public static async Task ThrowIfNot200OK(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                var method = response.RequestMessage.Method;
                throw await ApiException.Create(response.RequestMessage, method, response, new RefitSettings(), null).ConfigureAwait(false);
            }
        }
    }

    public static class DeserializeHelper
    {
        /// <summary>
        /// Buffers the whole response body into memory; an empty body gives a zero-length array
        /// rather than null, and if the content stream cannot be read nothing is copied and the
        /// array is also empty.
        /// </summary>
        public static async Task<byte[]> ReadBytesFromResponseAsync(HttpResponseMessage response)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Stream fromStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                {
                    if (fromStream.CanRead && ms.CanWrite)
                    {
                        const int bufferSize = 4096; // 4096 bytes at a time
                        await fromStream.CopyToAsync(ms, bufferSize).ConfigureAwait(false);
                    }
                }
                // ToArray copies only the bytes written, so the result length equals the body
                // length, not the stream's buffer capacity.
                return ms.ToArray();
            }

        }


        /// <summary>
        /// Returns the array itself when T is byte[], so raw downloads skip JSON; for any other T
        /// the bytes are decoded as UTF-8 and passed to Json.NET, so the bytes of "42" with T as
        /// int give 42, and malformed JSON raises a JsonException to the caller.
        /// </summary>
        public static T DeserializeFromBytes<T>(byte[] bytes)
        {

            if (typeof(T) == typeof(byte[]))
            {
                // The cast goes through object because C# does not allow a direct cast from byte[]
                // to an unconstrained T.
                return (T)(object)bytes;
            }
            else
            {
                return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
            }

        }

    }



    /// <summary>
    /// Template for deserializers that also need response headers: subclasses supply only
    /// FinishDeserialize, which receives the already parsed body.
    /// </summary>
    public abstract class DeserializeWithHeaders<T2> : ICustomDeserializer<T2>
    {
        public async Task<T2> Deserialize(HttpResponseMessage response)
        {
            // The status check comes first so an error body is never parsed as T2; the
            // ApiException leaves Deserialize before any bytes are read.
            await DeserializeExceptionHelper.ThrowIfNot200OK(response);
            var json = await DeserializeHelper.ReadBytesFromResponseAsync(response);

            var t2 = DeserializeHelper.DeserializeFromBytes<T2>(json);

            // Only the response headers are passed on, not the content headers.
            return FinishDeserialize(t2, response.Headers);
        }

        public abstract T2 FinishDeserialize(T2 t2, System.Net.Http.Headers.HttpResponseHeaders headers);
    }




    /// <summary>
    /// Never throws for a failed status; the caller inspects Success and Message instead.
    /// </summary>
    public class HelpFileDeserializer : ICustomDeserializer<Ixrerio.Data.NetworkingModels.HelpFileResponse>
    {
        public async Task<Ixrerio.Data.NetworkingModels.HelpFileResponse> Deserialize(HttpResponseMessage response)
        {
            Ixrerio.Data.NetworkingModels.HelpFileResponse helpResponse;

            if (response.IsSuccessStatusCode)
            {
                helpResponse = await GetSuccessResponse(response);
            }
            else
            {
                helpResponse = await GetFailResponse(response);
            }
            return helpResponse;
        }


        /// <summary>
        /// Success is set only when the body has at least one byte, so a 2xx response with an empty
        /// body still yields Success false with no Message.
        /// </summary>
        private async Task<Ixrerio.Data.NetworkingModels.HelpFileResponse> GetSuccessResponse(HttpResponseMessage response )
        {
            var helpFileResponse = new Ixrerio.Data.NetworkingModels.HelpFileResponse();

            helpFileResponse.Success = false;

            var bytes = await DeserializeHelper.ReadBytesFromResponseAsync(response);

            if (bytes != null && bytes.Length > 0)
            {
                helpFileResponse.Success = true;
                helpFileResponse.HelpFileBytes = bytes;

                if (response.Headers.Any())
                {
                    IEnumerable<string> headerValues;
                    // Only the first value of the timestamp header is kept; if the header is
                    // absent TimeStamp is not assigned.
                    if (response.Headers.TryGetValues("timestamp", out headerValues) == true)
                    {

                        helpFileResponse.TimeStamp = headerValues.ToList().FirstOrDefault();

                    }

                }
            }


            return helpFileResponse;
        }


        /// <summary>
        /// The raw error body text becomes the Message, with no attempt to parse it.
        /// </summary>
        private async Task<Ixrerio.Data.NetworkingModels.HelpFileResponse> GetFailResponse(HttpResponseMessage response)
        {
            var helpFileResponse = new Ixrerio.Data.NetworkingModels.HelpFileResponse();

            helpFileResponse.Success = false;
            helpFileResponse.Message = await response.Content.ReadAsStringAsync();

            return helpFileResponse;
        }


    }



    /// <summary>
    /// Adds the authentication cookie from Set-Cookie to the LoginResult already parsed by the base
    /// class.
    /// </summary>
    public class LoginResultDeserializer : DeserializeWithHeaders<Ixrerio.Data.NetworkingModels.LoginResult>
    {


        public override Ixrerio.Data.NetworkingModels.LoginResult FinishDeserialize(Ixrerio.Data.NetworkingModels.LoginResult t2, System.Net.Http.Headers.HttpResponseHeaders headers)
        {
            t2.AuthCookie = ParseCookie(headers);
            return t2;
        }


        /// <summary>
        /// Picks the first Set-Cookie value starting with .ASPXAUTH and splits it on both '=' and
        /// ';'; for ".ASPXAUTH=ABC123; path=/" the parts are ".ASPXAUTH", "ABC123", " path", "/",
        /// and the cookie gets name .ASPXAUTH and value ABC123.
        /// </summary>
        System.Net.Cookie ParseCookie(System.Net.Http.Headers.HttpResponseHeaders headers)
        {
            string[] ary = null;
            IEnumerable<string> values;
            if (headers.TryGetValues("Set-Cookie", out values))
            {
                ary = values.FirstOrDefault(x => x.TrimStart().StartsWith(".ASPXAUTH"))?.Split(new char[] { '=', ';' });
            }
            // No matching header, or a value with nothing after the name, gives a null cookie
            // instead of an exception.
            if (ary == null || ary.Length < 2)
                return null;
            return new System.Net.Cookie(ary[0].Trim(), ary[1].Trim());
        }
    }

    /// <summary>
    /// Returns the price list as raw bytes, but first checks whether a JSON body is really an error
    /// report from the service.
    /// </summary>
    public class PriceListDeserializer : ICustomDeserializer<Ixrerio.Data.NetworkingModels.PLResponse>
    {
        private const string JsonContentType = "application/json";
        public async Task<Ixrerio.Data.NetworkingModels.PLResponse> Deserialize(HttpResponseMessage response)
        {
            await DeserializeExceptionHelper.ThrowIfNot200OK(response);
            var bytes = await DeserializeHelper.ReadBytesFromResponseAsync(response);
            var pl = new Ixrerio.Data.NetworkingModels.PLResponse();

            pl.Success = false;

            if (bytes != null && bytes.Length > 0)
            {

                // The media type must equal application/json exactly; any other content type is
                // taken as binary price data without inspection.
                if (response.Content.Headers.ContentType.MediaType == PriceListDeserializer.JsonContentType)
                {
                    //parse a basic response object to see if the service returned an error message or an error code
                    //this is not ideal as we are trying to deserialize the content 2x, but the service is designed to return
                    //either a json object or binary stream, so we do not have an easy way right now to check the response type
                    //another approach would be to return HTTP errors and supply the data in the HTTP response
                    TryBaseResponseDeserialize(bytes);
                }

                // Reached only when TryBaseResponseDeserialize returns without throwing; the same
                // bytes are stored unchanged, whether they were JSON or binary.
                pl.PLBytes = bytes;
                pl.Success = true;
            }
            else
            {
                // A 2xx response with no body is reported through Message rather than thrown.
                pl.Message = Shared.Res.RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_HTTP_PARSE_ERROR;
            }


            return pl;

        }

        /// <summary>
        /// Any JSON body that parses to a non-null BaseResponse is treated as an error and thrown;
        /// only a parse failure or a null result lets the caller continue.
        /// </summary>
        private void TryBaseResponseDeserialize(byte[] bytes)
        {
            Ixrerio.Data.NetworkingModels.BaseResponse baseResponse;
            try
            {
                baseResponse = DeserializeHelper.DeserializeFromBytes<Ixrerio.Data.NetworkingModels.BaseResponse>(bytes);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                baseResponse = null; //not found is NOT an error for pricing information
            }

            if (baseResponse != null)
            {
                // Codes other than 602 and 1001 leave the type as Unknown; the message comes from
                // the error type, not from the response text.
                NetworkTaskException.ErrorType errorType = NetworkTaskException.ErrorType.Unknown;
                if ((int)baseResponse.ErrorCode == 602) //there's been a price list change
                {
                    errorType = NetworkTaskException.ErrorType.PriceListRequested;
                }
                if ((int)baseResponse.ErrorCode == 1001)
                {
                    errorType = NetworkTaskException.ErrorType.InvalidInput;
                }

                var message = NetworkTaskException.GetMessageForNetworkError(errorType, -1);
                throw new NetworkTaskException(errorType, message, null);
            }
        }



    }

    /// <summary>
    /// Generic form of the same check: a JSON error body is thrown, otherwise the bytes become T,
    /// so with T as byte[] the raw body is returned.
    /// </summary>
    public class ProjectNotesDeserializer<T> : ICustomDeserializer<T>
    {
        private const string JsonContentType = "application/json";
        public async Task<T> Deserialize(HttpResponseMessage response)
        {

            await DeserializeExceptionHelper.ThrowIfNot200OK(response);
            var bytes = await DeserializeHelper.ReadBytesFromResponseAsync(response);

            if (response.Content.Headers.ContentType.MediaType == ProjectNotesDeserializer<T>.JsonContentType)
            {
                //parse a basic response object to see if the service returned an error message or an error code
                //this is not ideal as we are trying to deserialize the content 2x, but the service is designed to return
                //either a json object or binary stream, so we do not have an easy way right now to check the response type
                //another approach would be to return HTTP errors and supply the data in the HTTP response
                TryBaseResponseDeserialize(bytes);
            }

            return DeserializeHelper.DeserializeFromBytes<T>(bytes);
        }


        private void TryBaseResponseDeserialize(byte[] bytes)
        {

            Ixrerio.Data.NetworkingModels.BaseResponse baseResponse;
            try
            {
                baseResponse = DeserializeHelper.DeserializeFromBytes<Ixrerio.Data.NetworkingModels.BaseResponse>(bytes);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                baseResponse = null;
            }

            if (baseResponse != null)
            {
                // The factory is resolved from the container on each error; if it has no
                // Configuration or no ErrorMessageBuilder, the call is skipped through the
                // null-conditional operators.
                var networkFactory = Shared.IoC.IoCContainer.Instance.Resolve<Shared.Networking.Bridge.INetworkFactory>();
                networkFactory.Configuration?.ErrorMessageBuilder?.BuildErrorMessage(baseResponse);

                NetworkTaskException.ErrorType err = NetworkTaskException.ErrorType.Unknown;

                // The error type is always Unknown here; the message is read from baseResponse
                // after BuildErrorMessage was called with it.
                throw new NetworkTaskException(err, baseResponse.ErrorMessage, null);
            }
        }


    }

    /// <summary>
    /// A 2xx status or a 401 Unauthorized both count as a successful sign-out, while a null
    /// response or any other status gives false.
    /// </summary>
    public class SignoutDeserializer : ICustomDeserializer<bool>
    {
        public Task<bool> Deserialize(HttpResponseMessage response)
        {
            // Task.Run wraps a synchronous check to fit the async interface; the body is never
            // read.
            return Task.Run(()=>{

                bool? success = response?.IsSuccessStatusCode;
                if(response != null && response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    success = true;
                }
                // Comparing the nullable with true turns a null response into false.
                return success == true;
            });
        }
    }
    /// <summary>
    /// Reads the body without a status check and returns true only when the text is "true" ignoring
    /// case under the current culture; "TRUE" passes, while "true\n" or a JSON-quoted string does
    /// not.
    /// </summary>
    public class VerifyLoginDeserializer : ICustomDeserializer<bool>
    {
        public async Task<bool> Deserialize(HttpResponseMessage response)
        {
            var bytes = await DeserializeHelper.ReadBytesFromResponseAsync(response);
            return Encoding.UTF8.GetString(bytes, 0, bytes.Length).Equals("true", StringComparison.CurrentCultureIgnoreCase);
        }
    }


}
