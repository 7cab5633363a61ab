/*
 * Copies an Xm8 previous-loss record: four scalar fields by assignment, then the coverage loss
 * info into the destination's existing object, which must be non-null.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PrevLossXm8DocExtensions
    {

        public static void CopyTo(this IPrevLossXm8Doc source, IPrevLossXm8Doc dest)
        {
            dest.ClaimNumber = source.ClaimNumber;
            dest.GrossEstimate = source.GrossEstimate;
            dest.DateOfLoss = source.DateOfLoss;
            dest.XAURL = source.XAURL;
            source.CoverageLossInfo.CopyTo(dest.CoverageLossInfo);
        }
    }
}
