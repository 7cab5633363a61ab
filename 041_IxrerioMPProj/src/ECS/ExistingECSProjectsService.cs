/*
 * Looks for projects that already exist for a claim. It searches the cloud project list first and
 * the assignment choices second, and returns at the first source that has results. Assignment
 * choices whose status mentions a rejection are dropped before that test. Network failures in
 * either lookup become empty results, so a failed call falls through to the next source, or to
 * NoExistingECSProjects, rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.MP.Proj.ECS
{
    public class ExistingECSProjectsService
    {
        private readonly INetworkErrorBridge<VelroFenNetApi> _xactNetApiBridge;
        private readonly INetworkErrorBridge<IProjectApi> _projectApiBridge;

        public async Task<IExistingECSProjects> FindMatchingProjectsAsync(string profileCode, string claimNumber)
        {
            var existingProjectsInCloud = await FindExistingEstimatesInCloudAsync(claimNumber);
            // A non-empty cloud result wins, and the assignment-choice request is then never sent.
            if (existingProjectsInCloud.Any())
            {
                return new ExistingCloudProjects(claimNumber, existingProjectsInCloud);
            }

            var existingEstimatesInXA = await FindExistingEstimatesInXAAsync(profileCode, claimNumber);
            // This replaces ResultList on the response object itself, so the returned
            // ExistingProjectsOnXA carries only the remaining choices.
            RemoveRejectedAssigments(existingEstimatesInXA);
            if (existingEstimatesInXA.ResultList.Any())
            {
                // The caller's claim number is used only when the response carries none. That
                // keeps ExistingProjectsOnXA.ClaimNumber from being null.
                if (existingEstimatesInXA.ClaimNumber == null)
                {
                    existingEstimatesInXA.ClaimNumber = claimNumber;
                }
                
                return new ExistingProjectsOnXA(existingEstimatesInXA);
            }

            return new NoExistingECSProjects();
        }

        private void RemoveRejectedAssigments(AssignmentChoicesResponse assignmentChoicesResponse)
        {
            // The match ignores case and looks for a substring, so statuses such as "Rejected" or
            // "REJECT" are removed, along with any status that merely contains that text.
            assignmentChoicesResponse.ResultList = assignmentChoicesResponse.ResultList
                .Where(assignmentChoice =>
                    !assignmentChoice.AssignmentStatus.ToLowerInvariant().Contains("reject")).ToList();
        }

        public async Task<IEnumerable<ServicesProject>> FindExistingEstimatesInCloudAsync(string claimNumber)
        {
            try
            {
                // 259's IProjectApi has only the search form of GetProjects: the claim number goes as an exact search
                // string; this call's isRCVRequest: true, source: 7 and showAllVersions: true have no counterpart there.
                var getProjectsTask = _projectApiBridge.Execute(api =>
                    api.GetProjects(1, 10, false, claimNumber, 0, exactSearch: true));

                return (await getProjectsTask).ProjectList;
            }
            catch (NetworkTaskException)
            {
                // An empty sequence rather than an exception lets FindMatchingProjectsAsync go on
                // to the assignment-choice lookup.
                return Enumerable.Empty<ServicesProject>();
            }
        }

        public async Task<AssignmentChoicesResponse> FindExistingEstimatesInXAAsync(string profileCode,
            string claimNumber)
        {
            try
            {
                var requestTask = _xactNetApiBridge.Execute(
                    api => api.RequestAssignmentChoices(claimNumber, profileCode, false));

                return await requestTask;
            }
            catch (NetworkTaskException)
            {
                // A new, empty response stands for "no choices" when the request fails.
                return new AssignmentChoicesResponse();
            }
        }

        public ExistingECSProjectsService(INetworkErrorBridge<VelroFenNetApi> xactNetApiBridge,
            INetworkErrorBridge<IProjectApi> projectApiBridge)
        {
            _xactNetApiBridge = xactNetApiBridge;
            _projectApiBridge = projectApiBridge;
        }
    }
}
