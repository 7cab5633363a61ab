using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// To manage Process over Web service
    /// </summary>
    public interface IProcessApi
    {
        /// <summary>
        /// To create a new process on the web server
        /// </summary>
        /// <param name="processRequest">Process  Model with required details</param>
        /// <param name="instanceId"></param>
        /// <returns>Returns Base Response</returns>
        [Post("/Process")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] ProcessRequest processRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// To delete process on web service
        /// </summary>
        /// <param name="processName"></param>
        /// <param name="byInstance"></param>
        /// <param name="instanceId"></param>
        /// <returns>Returns Base Response</returns>
        [Delete("/Process")]
        Task<BaseResponse> Delete(string processName, bool byInstance, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// To edit the process on the web service
        /// </summary>
        /// <param name="existingProcessName"></param>
        /// <param name="byInstance"></param>
        /// <param name="ProcessRequest"> Processes Model containing data of process to be editted</param>
        /// <param name="instanceId"></param>
        /// <returns>Returns Base Response</returns>
        [Put("/Process")]
        Task<BaseResponse> Update(string existingProcessName, bool byInstance,
            [Body(BodySerializationMethod.Default)] ProcessRequest ProcessRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
