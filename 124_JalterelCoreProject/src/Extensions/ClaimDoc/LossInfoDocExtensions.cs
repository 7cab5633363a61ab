/*
 * Copies the loss information section in place. Money parts such as ACV, claims, advances,
 * depreciation, estimated replacement cost, excess, loss, removal and salvage are filled by their
 * own CopyTo into dest's objects. Descriptive and referral fields are assigned directly.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class LossInfoDocExtensions
    {
        public static void CopyTo(this ILossInfoDoc source, ILossInfoDoc dest)
        {
            source.ACV.CopyTo(dest.ACV);
            source.ACVClaim.CopyTo(dest.ACVClaim);
            source.Advances.CopyTo(dest.Advances);
            dest.ALE = source.ALE;
            source.Depreciation.CopyTo(dest.Depreciation);
            dest.DescLossInfo = source.DescLossInfo;
            source.EstimatedReplacementCost.CopyTo(dest.EstimatedReplacementCost);
            source.Excess.CopyTo(dest.Excess);
            dest.FRV = source.FRV;
            source.Loss.CopyTo(dest.Loss);
            // The referral contact fields, ReferredBy, ReferredByPhone and ReferredByPhoneExt, are
            // copied as separate values and should be kept together when edited.
            dest.PoliceReported = source.PoliceReported;
            dest.ProbableAmountLoss = source.ProbableAmountLoss;
            source.RCVClaim.CopyTo(dest.RCVClaim);
            dest.ReceivedBy = source.ReceivedBy;
            source.RecoverableDepreciation.CopyTo(dest.RecoverableDepreciation);
            dest.ReferredBy = source.ReferredBy;
            dest.ReferredByPhone = source.ReferredByPhone;
            dest.ReferredByPhoneExt = source.ReferredByPhoneExt;
            source.Removal.CopyTo(dest.Removal);
            source.Salvage.CopyTo(dest.Salvage);
        }
    }
}
