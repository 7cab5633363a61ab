using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Groups the four foundation sections of the preliminary report. Each section is its own
    /// interface with its own checkboxes.
    /// </summary>
    public interface IFoundationDoc
    {
        /// <summary>
        /// Retrieve a reference to a "Other" collection of data for the report. 
        /// </summary>
        IFoundationOtherDoc Other { get; }
        /// <summary>
        /// Retrieve a reference to a "Piers" collection of data for the report. 
        /// </summary>
        IFoundationPiersDoc Piers { get; }
        /// <summary>
        /// Retrieve a reference to a "Piles" collection of data for the report. 
        /// </summary>
        IFoundationPilesDoc Piles { get; }
        /// <summary>
        /// Retrieve a reference to a "Walls" collection of data for the report. 
        /// </summary>
        IFoundationWallsDoc Walls { get; }
    }
}
