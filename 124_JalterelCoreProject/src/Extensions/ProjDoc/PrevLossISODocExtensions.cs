/*
 * Copies an ISO previous-loss record: the claim number by assignment, then insurer, insureds and
 * previous info into the destination's existing sub-objects, which must be non-null.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PrevLossISODocExtensions
    {

        public static void CopyTo(this IPrevLossISODoc source, IPrevLossISODoc dest)
        {
            dest.ClaimNumber = source.ClaimNumber;
            source.Insurer.CopyTo(dest.Insurer);
            source.Insureds.CopyTo(dest.Insureds);
            source.PreviousInfo.CopyTo(dest.PreviousInfo);
        }
    }
}
