/*
 * Overwrites twelve proof-of-loss fields on dest with source's values, including the partial-proof
 * amount and interests. The RCV proof-of-loss copy calls this first for the fields both share, and
 * fields not listed here keep dest's current values.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class ProofOfLossDocExtensionscs
    {
        public static void CopyTo(this IProofOfLossDoc source, IProofOfLossDoc dest)
        {
            dest.CauseOfLoss = source.CauseOfLoss;
            dest.Comments = source.Comments;
            dest.Disclaimer = source.Disclaimer;
            dest.InsuredAgainst = source.InsuredAgainst;
            dest.Filing = source.Filing;
            dest.AttachedSpecifications = source.AttachedSpecifications;
            dest.HasAdditionalInterest = source.HasAdditionalInterest;
            dest.Interests = source.Interests;
            dest.Occupancy = source.Occupancy;
            dest.PartialAmount = source.PartialAmount;
            dest.PartialProof = source.PartialProof;
            dest.ToWhom = source.ToWhom;
        }
    }
}
