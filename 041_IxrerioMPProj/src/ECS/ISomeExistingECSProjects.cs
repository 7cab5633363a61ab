/*
 * Adds a claim number to the existing ECS projects contract.
 */
namespace Ixrerio.MP.Proj.ECS
{
    public interface ISomeExistingECSProjects : IExistingECSProjects
    {
        string ClaimNumber { get; }
    }
}
