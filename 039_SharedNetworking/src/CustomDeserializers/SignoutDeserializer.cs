using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Shared.Networking.CustomDeserializers
{
    // This will add more resilience for situations when server becomes unreachable & use would become stuck in the UI
    public class SignoutDeserializer : ICustomDeserializer<bool>
    {
        public Task<bool> Deserialize(HttpResponseMessage response)
        {
            return Task.Run(() => 
            {
                return response != null && (response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.Unauthorized);
            });
        }
    }
}
