/*
 * Copies the coverage section of a GL report by direct assignment, including the amounts A to D,
 * the policy dates, forms, mortgagee and coinsurance flag.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GLCoverageDocExtensions
    {
        public static void CopyTo(this IGLCoverageDoc source, IGLCoverageDoc dest)
        {
            dest.A = source.A;
            dest.B = source.B;
            // BTouched, CTouched, DTouched and ToDateTouched are copied alongside their values, so
            // dest ends with the same touched state as source.
            dest.BTouched = source.BTouched;
            dest.C = source.C;
            dest.CoinsuranceApplies = source.CoinsuranceApplies;
            dest.CTouched = source.CTouched;
            dest.D = source.D;
            dest.DTouched = source.DTouched;
            dest.Forms = source.Forms;
            dest.FromDate = source.FromDate;
            dest.Mortgagee = source.Mortgagee;
            dest.ToDate = source.ToDate;
            dest.ToDateTouched = source.ToDateTouched;
        }
    }
}
