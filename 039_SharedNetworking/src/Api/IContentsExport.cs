/*
 * Starts or cancels a contents export by posting the same body to two routes; the untyped Task
 * results mean no response data is read.
 */
using System.Net.Http;
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IContentsExport
    {
        [Post("/v2/ContentsExport")]
        Task ExportContentsItems([Body]ContentsExport contentsExport);
        
        [Post("/v2/ContentsExport/cancel")]
        Task ExportContentsItemsCancel([Body]ContentsExport contentsExport);
    }
}
