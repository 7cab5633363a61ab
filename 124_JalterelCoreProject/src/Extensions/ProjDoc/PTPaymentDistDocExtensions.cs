/*
 * Works on one payment distribution: its ACV share, found as amount minus deferred, and a field
 * copy that also copies the sub-distribution list.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentDistDocExtensions
    {
        /// <summary>
        /// Example: Amount 500 and Deferred 120 give 380.
        /// </summary>
        public static double GetACVAmount(this IPTPaymentDistDoc doc)
        {
            return doc.Amount - doc.Deferred;
        }

        public static void CopyTo(this IPTPaymentDistDoc source, IPTPaymentDistDoc dest)
        {
            source.PTPaymentSubDists.CopyTo(dest.PTPaymentSubDists);
            dest.CoverageID = source.CoverageID;
            dest.Amount = source.Amount;
            dest.Deferred = source.Deferred;
        }
    }
}
