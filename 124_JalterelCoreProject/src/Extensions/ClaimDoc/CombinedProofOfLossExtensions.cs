/*
 * Copies a combined proof of loss: shared fields first, then its own fields, then its ACV, RCV and
 * ICC sub-forms.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICombinedProofOfLoss extensions.
    /// </summary>
    public static class CombinedProofOfLossExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICombinedProofOfLoss source, ICombinedProofOfLoss dest)
        {
            // The cast makes this call bind to the IProofOfLossDoc overload; without it the call
            // would pick this same method again and recurse without end.
            source.CopyTo(dest as IProofOfLossDoc);
            dest.State = source.State;
            dest.County = source.County;
            dest.Notary = source.Notary;

            // The sub-forms are copied into dest's existing objects.
            source.ACVProofOfLoss.CopyTo(dest.ACVProofOfLoss);
            source.RCVProofOfLoss.CopyTo(dest.RCVProofOfLoss);
            source.ICCProofOfLoss.CopyTo(dest.ICCProofOfLoss);
        }
    }
}
