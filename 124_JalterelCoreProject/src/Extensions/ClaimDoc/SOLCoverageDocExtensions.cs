/*
 * Copies the ACV and RCV amounts, their apply flags, coinsurance and prior payment from one
 * coverage record to another, overwriting dest's values.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class SOLCoverageDocExtensions
    {
        public static void CopyTo(this ISOLCoverageDoc source, ISOLCoverageDoc dest)
        {
            dest.ACV = source.ACV;
            dest.ApplyToACV = source.ApplyToACV;
            dest.ApplyToRCV = source.ApplyToRCV;
            dest.Coinsurance = source.Coinsurance;
            dest.PriorPayment = source.PriorPayment;
            dest.RCV = source.RCV;
        }
    }
}
