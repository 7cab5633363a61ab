/*
 * Copies every reconciliation field of one PCA recon doc onto another by plain property
 * assignment, overwriting the destination's values and leaving the source unchanged.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PCAReconDocExtensions
    {
        public static void CopyTo(this IPCAReconDoc source, IPCAReconDoc dest)
        {
            dest.TOLNum = source.TOLNum;
            dest.Recoverable = source.Recoverable;
            dest.Incurred = source.Incurred;
            dest.Allowed = source.Allowed;
            dest.Note = source.Note;
            dest.RCV = source.RCV;
            dest.Deprec = source.Deprec;
        }
    }
}
