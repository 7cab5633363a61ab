/*
 * Copies an RCV proof of loss on top of the shared proof-of-loss copy, and derives the actual cash
 * value loss and claim, each floored at zero.
 */
using System;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class RCVProofOfLossDocExtensions
    {
        public static void CopyTo(this IRCVProofOfLossDoc source, IRCVProofOfLossDoc dest)
        {
            ((IProofOfLossDoc)source).CopyTo(dest);

            // The cast above selects the IProofOfLossDoc overload for the shared fields; without
            // it this method would call itself.
            dest.LossType = source.LossType;
            dest.VisitedBefore = source.VisitedBefore;
            dest.OtherPerson = source.OtherPerson;
            dest.Changes = source.Changes;
            dest.FullReplacementCost = source.FullReplacementCost;
            dest.RepairCost = source.RepairCost;
            dest.Depreciation = source.Depreciation;
            dest.Deductibles = source.Deductibles;
            dest.NumberOfDays = source.NumberOfDays;
            dest.SupplementalClaim = source.SupplementalClaim;
            dest.State = source.State;
            dest.County = source.County;
        }

        public static double GetAcvLoss(this IRCVProofOfLossDoc doc)
        {
            return Math.Max(doc.RepairCost - doc.Depreciation, 0.0);
        }

        /// <summary>
        /// Repair 12000, depreciation 3000 and deductibles 1000 give a loss of 9000 and a claim of
        /// 8000, and either result below zero becomes 0.
        /// </summary>
        public static double GetAcvClaim(this IRCVProofOfLossDoc doc)
        {
            return Math.Max(doc.GetAcvLoss() - doc.Deductibles, 0.0);
        }
    }
}
