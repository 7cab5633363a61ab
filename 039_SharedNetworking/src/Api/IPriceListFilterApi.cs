/*
 * Refit contract for create, delete and update of price list filters, each returning a
 * BaseResponse with an optional InstanceId header.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IPriceListFilterApi
    {

        [Post("/pricelistfilter")]
        Task<BaseResponse> Create([Body] PriceListFilterRequest priceListFilterRequest, [Header("InstanceId")] int? instanceId = null);

        [Delete("/pricelistfilter")]
        Task<BaseResponse> Delete(bool byInstance, string name, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// byInstance and existingRecordName, both sent as query values, pick the filter to
        /// replace, and the body supplies the new one.
        /// </summary>
        [Put("/pricelistfilter")]
        Task<BaseResponse> Update(bool byInstance, string existingRecordName, [Body] PriceListFilterRequest priceListFilterRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
