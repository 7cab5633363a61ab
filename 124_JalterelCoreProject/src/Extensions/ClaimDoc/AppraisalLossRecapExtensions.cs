/*
 * Copies a loss recap onto an existing destination by assigning each listed property in turn. This
 * covers the estimate, photo, worksheet, invoice, inventory and diagram entries, the
 * ConsideringDeduct and InsuredParticipation values, Initial, UponCompletion and To, and the
 * narrative and SOL. No values are derived. Both appraisal document copies use this to fill their
 * nested LossRecap.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IAppraisalLossRecap helpers. </summary>
    public static class AppraisalLossRecapExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAppraisalLossRecap source, IAppraisalLossRecap dest)
        {
            dest.ConsideringDeduct = source.ConsideringDeduct;
            dest.InsuredParticipation = source.InsuredParticipation;
            dest.AdjustersEstimate = source.AdjustersEstimate;
            dest.Photos = source.Photos;
            dest.LossOfUseWksheet = source.LossOfUseWksheet;
            dest.AdditionalEstimates = source.AdditionalEstimates;
            dest.ValuationWksheet = source.ValuationWksheet;
            dest.ServiceInvoice = source.ServiceInvoice;
            dest.Inventory = source.Inventory;
            dest.ISOCS = source.ISOCS;
            dest.Diagram = source.Diagram;
            dest.Other = source.Other;
            dest.Initial = source.Initial;
            dest.UponCompletion = source.UponCompletion;
            dest.To = source.To;
            dest.Narrative = source.Narrative;
            dest.SOL = source.SOL;
        }
    }
}
