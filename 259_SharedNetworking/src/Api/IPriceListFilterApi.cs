using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to create/modify/delete a Price List Filter 
    /// </summary>
    public interface IPriceListFilterApi
    {
        /// <summary>
        /// Create a new Price List Filter 
        /// </summary>
        /// <param name="priceListFilterRequest"></param>
        /// <param name="instanceId"></param>
        [Post("/pricelistfilter")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] PriceListFilterRequest priceListFilterRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Delete an existing Price List Filter 
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="name"></param>
        /// <param name="instanceId">Instance id for authorization</param>
        [Delete("/pricelistfilter")]
        Task<BaseResponse> Delete(bool byInstance, string name, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Update an existing Price List Filter 
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="existingRecordName"></param>
        /// <param name="priceListFilterRequest"></param>
        /// <param name="instanceId"></param>
        [Put("/pricelistfilter")]
        Task<BaseResponse> Update(bool byInstance, string existingRecordName,
            [Body(BodySerializationMethod.Default)] PriceListFilterRequest priceListFilterRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
