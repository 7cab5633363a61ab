/*
 * An exterior walls checklist: flags for each kind of siding or finish, Unfinished and Other
 * flags, and a Description text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IExtWallsDoc
    {
        string Description { get; set; }
        bool MetalSiding { get; set; }
        bool Other { get; set; }
        bool StoneBrickVeneer { get; set; }
        bool Stucco { get; set; }
        bool Unfinished { get; set; }
        bool VinylSiding { get; set; }
        bool WoodSiding { get; set; }
    }
}
