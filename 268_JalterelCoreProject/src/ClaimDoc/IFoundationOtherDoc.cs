using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Foundation choices that fit none of the piers, piles or walls sections. This section has no
    /// free-text field.
    /// </summary>
    public interface IFoundationOtherDoc
    {
        /// <summary>
        /// Retrieve whether the "Concrete Slab" box is marked.
        /// </summary>
        bool ConcreteSlab { get; }

        /// <summary>
        /// Retrieve whether the "Wood Posts" box is marked.
        /// </summary>
        bool WoodPosts { get; }
    }
}
