/*
 * Copies a loss recap by delegating the commercial, homeowner and payment-option parts to their
 * own CopyTo and assigning the estimated RCV directly.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class LossRecapDocExtensions
    {
        public static void CopyTo(this ILossRecapDoc source, ILossRecapDoc dest)
        {
            source.CommercialInfo.CopyTo(dest.CommercialInfo);
            source.HomeownerInfo.CopyTo(dest.HomeownerInfo);
            source.PaymentOptions.CopyTo(dest.PaymentOptions);
            dest.EstRCV = source.EstRCV;
        }
    }
}
