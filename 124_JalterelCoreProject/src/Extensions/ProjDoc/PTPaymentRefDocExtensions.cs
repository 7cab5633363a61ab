/*
 * Copies a payment reference's ID, amount and the two ARC fields from source to destination,
 * overwriting the existing values.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentRefDocExtensions
    {
        public static void CopyTo(this IPTPaymentRefDoc source, IPTPaymentRefDoc dest)
        {
            dest.refID = source.refID;
            dest.Amount = source.Amount;
            dest.ARCAdjustedBelowACV = source.ARCAdjustedBelowACV;
            dest.ARCAtLastPayment = source.ARCAtLastPayment;
        }
    }
}
