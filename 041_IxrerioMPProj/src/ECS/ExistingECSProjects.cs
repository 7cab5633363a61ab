/*
 * Three shapes for the result of an existing-project lookup: none found, found in the cloud, or
 * found as assignment choices. Callers test for ISomeExistingECSProjects to decide whether to show
 * a dialog instead of downloading.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.MP.Proj.ECS
{
    public class NoExistingECSProjects : IExistingECSProjects
    {
    }

    public class ExistingCloudProjects : ISomeExistingECSProjects
    {
        public IEnumerable<ServicesProject> CloudEstimates { get; }

        public ExistingCloudProjects(string claimNumber, IEnumerable<ServicesProject> cloudEstimates)
        {
            ClaimNumber = claimNumber;
            CloudEstimates = cloudEstimates;
        }

        public string ClaimNumber { get; }
    }

    public class ExistingProjectsOnXA : ISomeExistingECSProjects
    {
        public AssignmentChoicesResponse AssignmentChoicesResponse { get; }

        public ExistingProjectsOnXA(AssignmentChoicesResponse assignmentChoicesResponse)
        {
            AssignmentChoicesResponse = assignmentChoicesResponse;
        }

        /// <summary>
        /// This is read from the response on each access, so a claim number filled in later on the
        /// response shows up here.
        /// </summary>
        public string ClaimNumber => AssignmentChoicesResponse.ClaimNumber;
    }
}
