/*
 * Downloads a country's super items by resolving the IPriceListApi client and running its
 * GetSuperItems call as a task.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.Network
{
    public class SuperItemsService : ISuperItemsService
    {
        public Task<Ixrerio.Data.NetworkingModels.SuperItems> DownloadSuperItemsTask(string countryCode)
        {
            return NetworkApi.Resolve<IPriceListApi>().Execute(x => x.GetSuperItems(countryCode));
        }
    }
}
