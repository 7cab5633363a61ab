/*
 * Copies an appraisal recap. The nested LossRecap is filled in place in dest, and then deductible,
 * cause of loss, salvage and exclusions are assigned directly.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> AppraisalRecapDoc helpers. </summary>
    public static class AppraisalRecapDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAppraisalRecapDoc source, IAppraisalRecapDoc dest)
        {
            source.LossRecap.CopyTo(dest.LossRecap);
            dest.Deductible = source.Deductible;
            dest.CauseOfLoss = source.CauseOfLoss;
            dest.Salvage = source.Salvage;
            dest.Exclusions = source.Exclusions;
        }
    }
}
