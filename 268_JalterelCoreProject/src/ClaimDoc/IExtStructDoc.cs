using Jalterel.Core.Pricelist;
namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Read-only view of the exterior structure checkboxes on the preliminary report. Several boxes
    /// may be marked at once, and Description carries text only when Other is marked.
    /// </summary>
    public interface IExtStructDoc
    {
        /// <summary>
        /// Retrieve the string representation of the "Other" text field.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Retrieve whether the "Brick Or Stone" box is marked.
        /// </summary>
        bool BrickOrStone { get; }
        /// <summary>
        /// Retrieve whether the "Concrete Block" box is marked.
        /// </summary>
        bool ConcreteBlock { get; }
        /// <summary>
        /// Retrieve whether the "Other" box is marked.
        /// </summary>
        bool Other { get; }
        /// <summary>
        /// Retrieve whether the "Reinforced Concrete" box is marked.
        /// </summary>
        bool ReinforcedConcrete { get; }
        /// <summary>
        /// Retrieve whether the "Steel and Glass" box is marked.
        /// </summary>
        bool SteelAndGlass { get; }
        /// <summary>
        /// Retrieve whether the "Wood Stud" box is marked.
        /// </summary>
        bool WoodStud { get; }
    }
}
