/*
 * An exterior structure checklist: one flag per construction material, an Other flag and a
 * Description text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IExtStructDoc
    {
        bool BrickOrStone { get; set; }
        bool ConcreteBlock { get; set; }
        string Description { get; set; }
        bool Other { get; set; }
        bool ReinforcedConcrete { get; set; }
        bool SteelAndGlass { get; set; }
        bool WoodStud { get; set; }
    }
}
