using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Recommendation section of the general loss report; it exposes only the amount type text.
    /// </summary>
    public interface IGLRecommendDoc
    {
        /// <summary>
        /// Retrieve a string representation of all amount types. 
        /// </summary>
        string AmountType { get; }
    }
}
