using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Enclosure flags of the general loss report. Both members are write-only.
    /// </summary>
    public interface IGREnclosuresDoc
    {
        /// <summary>
        /// Sets whether the claim has a statement of loss. 
        /// </summary>
        bool StatementOfLoss { set; }
        /// <summary>
        /// Sets the number of photos used inside of the claim. 
        /// </summary>
        int NumPhotos { set; }
    }
}
