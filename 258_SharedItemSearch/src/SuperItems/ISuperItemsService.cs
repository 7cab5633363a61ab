/*
 * Contract that downloads the super items for a given country code.
 */
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
	public interface ISuperItemsService
	{
		Task<Ixrerio.Data.NetworkingModels.SuperItems> DownloadSuperItemsTask(string countryCode);
	}
}
