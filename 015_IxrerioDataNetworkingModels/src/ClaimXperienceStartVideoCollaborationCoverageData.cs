/*
 * One policy coverage entry in the start-video-collaboration request: identifier, coverage name
 * and type, policy limit, deductible and applyTo string.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ClaimXperienceStartVideoCollaborationCoverageData
    {
        public int claimPolicyCoverageId { get; set; }
        public string coverage { get; set; }
        public string coverageType { get; set; }
        public double policyLimit { get; set; }
        public double deductible { get; set; }
        public string applyTo { get; set; }
    }
}
