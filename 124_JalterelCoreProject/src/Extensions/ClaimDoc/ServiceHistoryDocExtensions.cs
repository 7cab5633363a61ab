/*
 * Copies a service history record, including its loss amounts, report date and time, status and
 * tax ID.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class ServiceHistoryDocExtensions
    {
        public static void CopyTo(this IServiceHistoryDoc source, IServiceHistoryDoc dest)
        {
            dest.ACVLoss = source.ACVLoss;
            dest.DateReported = source.DateReported;
            dest.TimeReported = source.TimeReported;
            dest.RCVLoss = source.RCVLoss;
            // Reserve is filled through its own CopyTo rather than reassigned, so dest keeps its
            // Reserve object, which must already exist.
            source.Reserve.CopyTo(dest.Reserve);
            dest.Status = source.Status;
            dest.SupplementalClaim = source.SupplementalClaim;
            dest.TaxID = source.TaxID;
            dest.VisitedBefore = source.VisitedBefore;
        }
    }
}
