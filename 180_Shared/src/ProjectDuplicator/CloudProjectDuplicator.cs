/*
 * Duplicates a project on the server through the project API. It wraps either the new project id
 * or the network error message in a DuplicateProjectData.
 */
using iOS_Shared;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using System.Threading.Tasks;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ProjectDuplicator
{
    public class CloudProjectDuplicator : IProjectDuplicator
    {
        public async Task<DuplicateProjectData> DuplicateProject(ProjectDuplicatorSettings settings, string newProjectName, ProfileItem newProfile)
        {
            // Only NetworkTaskException is turned into an ErrorMessage result; any other exception
            // from the call reaches the caller.
            try
            {
                var response = await NetworkApi.Resolve<IProjectApi>()
                                               .Execute(api => api.DuplicateCloudProject(settings.OriginalProjectGuid, newProjectName, newProfile.ProfileCode));


                // Holds back the result for one second after the server call succeeds; the error
                // path returns without this wait.
                await Task.Delay(1000);

                return new DuplicateProjectData
                {
                    ProjectGUID = response.ProjectId,
                };
            }
            catch (NetworkTaskException e)
            {
                return new DuplicateProjectData
                {
                    ErrorMessage = e.Message
                };
            }
        }
    }
}
