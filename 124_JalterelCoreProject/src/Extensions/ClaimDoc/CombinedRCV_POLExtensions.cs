/*
 * Copies a combined RCV proof-of-loss section from one ICombinedRCV_POL to another by direct
 * assignment of its eight fields.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICombinedRCV_POL extensions.
    /// </summary>
    public static class CombinedRCV_POLExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICombinedRCV_POL source, ICombinedRCV_POL dest)
        {
            dest.PartialProof = source.PartialProof;
            dest.PartialProofAmount = source.PartialProofAmount;
            dest.Changes = source.Changes;
            dest.OtherInterested = source.OtherInterested;
            // SuppClaimAmount is copied even when SuppClaim is false, and PartialProofAmount
            // likewise regardless of PartialProof, so flags and amounts arrive exactly as the
            // source holds them.
            dest.SuppClaim = source.SuppClaim;
            dest.SuppClaimAmount = source.SuppClaimAmount;
            dest.Comments = source.Comments;
            dest.FiledUnits = source.FiledUnits;
        }
    }
}
