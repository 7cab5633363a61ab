using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Foundation wall checkboxes. ReinforcedConcrete and ReinforcedConcreteShear are separate
    /// flags and may both be marked. OtherDesc goes with Other.
    /// </summary>
    public interface IFoundationWallsDoc
    {
        /// <summary>
        /// Retrieve whether the "Block" box is marked.
        /// </summary>
        bool Block { get; }

        /// <summary>
        /// Retrieve whether the "Brick" box is marked.
        /// </summary>
        bool Brick { get; }

        /// <summary>
        /// Retrieve whether the "Other" box is marked.
        /// </summary>
        bool Other { get; }
        
        /// <summary>
        /// Retrieve whether the "Reinforced Concrete" box is marked.
        /// </summary>
        bool ReinforcedConcrete { get; }
        
        /// <summary>
        /// Retrieve whether the "Reinforced Concrete Shear" box is marked.
        /// </summary>
        bool ReinforcedConcreteShear { get; }
        
        /// <summary>
        /// Retrieve whether the "Treated Plywood" box is marked.
        /// </summary>
        bool TreatedPlywood { get; }

        /// <summary>
        /// Retrieve the string representation of the "Other" text field.
        /// </summary>
        string OtherDesc { get; }
    }
}
