/*
 * A pier material checklist with one flag per material, an Other flag and an OtherDesc text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IFoundationPiersDoc
    {
        bool Brick { get; set; }
        bool Other { get; set; }
        bool ReinforcedBlock { get; set; }
        bool ReinforcedConcrete { get; set; }
        bool UnreinforcedBlock { get; set; }
        string OtherDesc { get; set; }
    }
}
