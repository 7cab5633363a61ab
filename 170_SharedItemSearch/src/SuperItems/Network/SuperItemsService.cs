/*
 * Resolves the price-list API from NetworkApi and runs its GetSuperItems call for the country
 * code, returning the task without awaiting it.
 */
using Shared.Networking.Api;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.Network
{
    public static class SuperItemsService
    {
        public static Task<Ixrerio.Data.NetworkingModels.SuperItems> DownloadSuperItemsTask(string countryCode)
        {
            return NetworkApi.Resolve<IPriceListApi>().Execute(api => api.GetSuperItems(countryCode));
        }
    }
}
