/*
 * Copies an appraisal-plus document: its scalar properties by direct assignment and its loss recap
 * through the nested copy.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> AppraisalPlusDoc helpers. </summary>
    public static class AppraisalPlusDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAppraisalPlusDoc source, IAppraisalPlusDoc dest)
        {
            dest.OkToPrint = source.OkToPrint;
            dest.Deductible = source.Deductible;
            // LossRecap is filled inside dest's existing object rather than reassigned, so
            // dest.LossRecap must already be present.
            source.LossRecap.CopyTo(dest.LossRecap);
            dest.Construction = source.Construction;
            dest.Occupancy = source.Occupancy;
            dest.CauseOfLoss = source.CauseOfLoss;
            dest.Salvage = source.Salvage;
            dest.Exclusions = source.Exclusions;
            dest.OtherInsurance = source.OtherInsurance;
        }
    }
}
