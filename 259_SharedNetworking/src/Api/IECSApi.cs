/*
 * Refit contract to create and update ECS estimates and to list ECS environments, with each call
 * sending instanceId under its alias.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using System.Collections.Generic;
using Core.Interface.ITables;
using Ixrerio.Data.NetworkingModels.ECS;

namespace Shared.Networking.Api
{
    [Preserve(AllMembers = true)]
    public interface IECSApi
    {
        /// <summary>
        /// Takes environmentName as a query argument, projects as the body argument and instanceId under its alias.
        /// </summary>
        [Put ("/api/ecssystem")]
        Task<ECSResponse> CreateECSEstimate (string environmentName, [Body] ECSRequest projects, [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId);

        /// <summary>
        /// environmentName is not in the route, so it goes into the query, while the project id
        /// string is serialized as the body.
        /// </summary>
        [Post ("/api/ecssystem")]
        Task<ProjectResponse> UpdateECSEstimate (string environmentName, [Body] string projectId, [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId);

        [Get ("/api/ecssystem/getall")]
        Task<Dictionary<string, string>> GetAllECSEnvironments ([AliasAs(NetworkConstants.Parameters.INSTANCEID)] int? instanceId);
    }
}
