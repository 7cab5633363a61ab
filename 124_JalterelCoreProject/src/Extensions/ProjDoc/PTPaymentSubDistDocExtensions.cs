/*
 * Helpers for a payment sub-distribution: its ACV amount is Amount minus Deferred, so 1000 and 200
 * give 800, and CopyTo copies its three values onto another.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentSubDistDocExtensions
    {
        public static double GetACVAmount(this IPTPaymentSubDistDoc doc)
        {
            return doc.Amount - doc.Deferred;
        }

        #region Copy

        public static void CopyTo(this IPTPaymentSubDistDoc source, IPTPaymentSubDistDoc dest)
        {
            dest.SubCoverageID = source.SubCoverageID;
            dest.Amount = source.Amount;
            dest.Deferred = source.Deferred;
        }

        #endregion
    }
}
