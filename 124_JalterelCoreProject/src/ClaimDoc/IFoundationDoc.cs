/*
 * A foundation description that groups read-only piers, piles, walls and other checklists with a
 * Description text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IFoundationDoc
    {
        string Description { get; set; }
        IFoundationOtherDoc Other { get; }
        IFoundationPiersDoc Piers { get; }
        IFoundationPilesDoc Piles { get; }
        IFoundationWallsDoc Walls { get; }
    }
}
