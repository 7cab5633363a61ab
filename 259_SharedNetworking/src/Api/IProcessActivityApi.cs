using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// To manage Process Activity over Web service
    /// </summary>
    public interface IProcessActivityApi
    {
        /// <summary>
        /// To Create process activity over the Web Service
        /// </summary>
        /// <param name="request">Model Object which contains data to create PA</param>
        /// <param name="instanceId"></param>
        /// <returns>Returns Base Response</returns>
        [Post("/process/activity")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] ProcessActivityRequest request, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// To Delete Process Activity on the web server
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="process"></param>
        /// <param name="activity"></param>
        /// <param name="instanceId"></param>
        /// <returns>Returns Base Response</returns>
        [Delete("/process/activity")]
        Task<BaseResponse> Delete(bool byInstance, string process, string activity, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// To edit process activity on the web service
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="process"></param>
        /// <param name="activity"></param>
        /// <param name="request">Model Object which contains data to edit PA</param>
        /// <param name="instanceId"></param>
        /// <returns>Returns Base Response</returns>
        [Put("/process/activity")]
        Task<BaseResponse> Update(bool byInstance, string process, string activity,
            [Body(BodySerializationMethod.Default)] ProcessActivityRequest request, [Header("InstanceId")] int? instanceId = null);
    }
}
