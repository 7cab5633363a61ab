/*
 * A foundation checklist for slab, wood posts and other kinds.
 */
namespace Jalterel.Core.Project.ClaimDoc
{ 
	public interface IFoundationOtherDoc
	{
        bool ConcreteSlab { get; set; }
        bool Other { get; set; }
        bool WoodPosts { get; set; }
    }
}
