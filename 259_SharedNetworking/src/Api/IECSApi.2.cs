using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.NetworkingModels.ECS;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Interface used to manage ECS Service
    /// </summary>
    public interface IECSApi
    {        
        /// <summary>
        /// Create Claim
        /// </summary>
        /// <param name="environmentName"></param>
        /// <param name="projects"></param>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        [Post("/ecs/claims/{environmentName}")]
        Task<ECSResponse> CreateECSEstimate([AliasAs("environmentName")] string environmentName, [Body(BodySerializationMethod.Default)] ECSRequest projects, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Update Claim
        /// </summary>
        /// <param name="environmentName"></param>
        /// <param name="projectId"></param>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        [Put("/ecs/{environmentName}/project/{projectId}/updateclaiminfo")]
        Task<ProjectResponse> UpdateECSEstimate(
            [AliasAs("environmentName")] string environmentName,
            [AliasAs("projectId")] string projectId, [Header("InstanceId")] int? instanceId = null);
        
        /// <summary>
        /// Gets All Claiming Service Environments
        /// </summary>
        /// <returns></returns>
        [Get("/ecs/urls")]
        Task<Dictionary<string, string>> GetAllECSEnvironments([Header("InstanceId")] int? instanceId = null);
    }
}
