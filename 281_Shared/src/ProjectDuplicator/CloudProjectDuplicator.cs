/*
 * Asks the project web API to duplicate a cloud project and turns the reply into a
 * DuplicateProjectData. On success the result carries a key built from the returned profile code,
 * project code and ID; on a NetworkTaskException it carries only the error message.
 */
using System;
using System.Threading.Tasks;

using Core.Interface.ITables;
using Core.Sys;
using Shared.Networking.Api;
using Shared.Data;
using Shared.Networking.Errors;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ProjectDuplicator
{
    public class CloudProjectDuplicator : IProjectDuplicator
    {
        public async Task<DuplicateProjectData> DuplicateProject(ProjectDuplicatorSettings settings, string newProjectName, string newProfileCode)
        {
            try
            {
                var api = NetworkApi.Resolve<IProjectApi>();
                // Only NetworkTaskException is turned into an error result; any other exception
                // from the call or the delay escapes to the caller.
                DuplicateCloudProjectResponse response = await api.Execute(projectApi => projectApi.DuplicateCloudProject(
                    settings.OriginalEstKey.ProjectID, newProjectName, newProfileCode, ""));
                await Task.Delay(1000);

                // EstKey is built with the shared global state instance, and ErrorMessage stays
                // null on this path.
                var data = new DuplicateProjectData()
                {
                    EstKey =
                        new Ixrerio.Interface.ITables.EstimateKeyPlus(GlobalXm8StateWrapper.Xm8State.Instance,
                                                                  response.ProfileCode, response.ProjectCode,
                                                                  response.ProjectId)
                };
                return data;
            }
            catch (NetworkTaskException e)
            {
                var data = new DuplicateProjectData()
                {
                    ErrorMessage = e.Message
                };
                return data;
            }
        }
    }
}
