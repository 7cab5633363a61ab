/*
 * A pile material checklist: concrete, steel and wood flags, an Other flag and an OtherDesc text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IFoundationPilesDoc
	{
        bool Concrete { get; set; }
        bool Steel { get; set; }
        bool Wood { get; set; }
        bool Other { get; set; }
        string OtherDesc { get; set; }
    }
}
