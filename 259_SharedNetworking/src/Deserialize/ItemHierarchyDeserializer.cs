/*
 * Fetches the item hierarchy as raw bytes, throwing Refit's ApiException for non-success statuses
 * and a NetworkTaskException for an empty body.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;
using Shared.Networking.CustomDeserializers;
using Shared.Networking.Errors;
using Shared.Res;
namespace Shared.Networking.Deserialize
{
    public class ItemHierarchyDeserializer : ICustomDeserializer<byte[]>
    {
        public async Task<byte[]> Deserialize(HttpResponseMessage response)
        {
            await DeserializeExceptionHelper.ThrowIfNot200OK(response);

            var bytes = await DeserializeHelper.ReadBytesFromResponseAsync(response);
            // An empty 2xx body is treated as a connection error rather than returned as an empty
            // array.
            if (bytes == null || bytes.Length == 0)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, RS.CONNECTION_ERROR, null);
            }
            return bytes;

        }
    }

}
