using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Pier material checkboxes. Unlike the exterior docs, the free text here is OtherDesc, not
    /// Description, so callers must not assume one name across sections.
    /// </summary>
    public interface IFoundationPiersDoc
    {
        /// <summary>
        /// Retrieve whether the "Brick" box is marked. 
        /// </summary>
        bool Brick { get; }

        /// <summary>
        /// Retrieve whether the "Other" box is marked. 
        /// </summary>
        bool Other { get; }

        /// <summary>
        /// Retrieve whether the "Reinforced Block" box is marked. 
        /// </summary>
        bool ReinforcedBlock { get; }

        /// <summary>
        /// Retrieve whether the "Reinforced Concrete" box is marked. 
        /// </summary>
        bool ReinforcedConcrete { get; }

        /// <summary>
        /// Retrieve whether the "Unreinforced Block" box is marked. 
        /// </summary>
        bool UnreinforcedBlock { get; }

        /// <summary>
        /// Retrieve the string representation of the "Other" text field. 
        /// </summary>
        string OtherDesc { get; }
    }
}
