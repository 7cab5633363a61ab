/*
 * Copies the three fields of an additional-charges amount document, CovID, Amount and
 * AmountAtLastSupplement, onto an existing destination by plain assignment.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Project.ProjDoc;

    public static class PTAdditionalChargesAmtDocExtensions
    {
        public static void CopyTo(this IPTAdditionalChargesAmtDoc source, IPTAdditionalChargesAmtDoc dest)
        {
            dest.CovID = source.CovID;
            dest.Amount = source.Amount;
            dest.AmountAtLastSupplement = source.AmountAtLastSupplement;
        }
    }
}
