/*
 * Copies a combined ACV proof-of-loss section from one ICombinedACV_POL to another by direct
 * assignment of its eight fields.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICombinedACV_POL extensions.
    /// </summary>
    public static class CombinedACV_POLExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICombinedACV_POL source, ICombinedACV_POL dest)
        {
            dest.Building = source.Building;
            dest.Blanket = source.Blanket;
            // BlanketAmount and PartialProofAmount are copied whatever the Blanket and
            // PartialProof flags say, so an amount travels to dest even when its flag is off.
            dest.BlanketAmount = source.BlanketAmount;
            dest.PartialProof = source.PartialProof;
            dest.IncludeOtherStructure = source.IncludeOtherStructure;
            dest.AddlAmtInsurance = source.AddlAmtInsurance;
            dest.PartialProofAmount = source.PartialProofAmount;
            dest.Comments = source.Comments;
        }
    }
}
