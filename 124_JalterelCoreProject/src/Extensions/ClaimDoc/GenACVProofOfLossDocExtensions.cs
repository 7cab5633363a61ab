/*
 * Copies a general ACV proof-of-loss document. The shared IAcvProofOfLossDoc part is copied first,
 * then the ACV, depreciation, deductible and repair-cost parts, and finally the time of loss.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GenACVProofOfLossDocExtensions
    {
        public static void CopyTo(this IGenACVProofOfLossDoc source, IGenACVProofOfLossDoc dest)
        {
            (source as IAcvProofOfLossDoc).CopyTo(dest as IAcvProofOfLossDoc);
            // The preceding cast makes overload resolution pick the IAcvProofOfLossDoc CopyTo;
            // without it the call would bind back to this method and recurse.
            source.ACV.CopyTo(dest.ACV);
            source.Depreciation.CopyTo(dest.Depreciation);
            source.Deductible.CopyTo(dest.Deductible);
            source.RepairCost.CopyTo(dest.RepairCost);
            dest.TimeOfLoss = source.TimeOfLoss;
        }
    }
}
