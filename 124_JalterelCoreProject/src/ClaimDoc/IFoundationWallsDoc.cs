/*
 * A foundation wall material checklist with seven independent flags, including Other, and an
 * OtherDesc text; several flags can be set together.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IFoundationWallsDoc
    {
        bool Block { get; set; }
        bool Brick { get; set; }
        bool Other { get; set; }
        bool ReinforcedConcrete { get; set; }
        bool ReinforcedConcreteShear { get; set; }
        bool UnreinforcedBlock { get; set; }
        bool TreatedPlywood { get; set; }
        string OtherDesc { get; set; }
    }
}
