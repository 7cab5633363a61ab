using Refit;
using System.Threading.Tasks;
using Ixrerio.Data;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to create/accept/update/delete a Pricing Task 
    /// </summary>
    public interface IPricingTaskApi
    {
        /// <summary>
        /// Use to handle a pricing task request. Choose action in request body.
        /// </summary>
        /// <param name="request">Pricing task request</param>
        /// <returns>Result of the given action.</returns>
        [Post("/pricingtask")]
        Task<PricingTaskRequestResults> ProcessRequest([Body(BodySerializationMethod.Default)] PricingTaskRequest request);
    }
}
