/*
 * Captures an appraisal loss recap with two optional amounts, checkboxes for attached supporting
 * items, free text and two payment amounts.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAppraisalLossRecap
    {
        /// <summary>
        /// These two are nullable, so an unset value can be told apart from zero; the other amounts
        /// are plain doubles.
        /// </summary>
        double? ConsideringDeduct { get; set; }
        double? InsuredParticipation { get; set; }
        bool AdjustersEstimate { get; set; }
        bool Photos { get; set; }
        bool LossOfUseWksheet { get; set; }
        bool AdditionalEstimates { get; set; }
        bool ValuationWksheet { get; set; }
        bool ServiceInvoice { get; set; }
        bool Inventory { get; set; }
        bool ISOCS { get; set; }
        bool Diagram { get; set; }
        string Other { get; set; }
        double Initial { get; set; }
        double UponCompletion { get; set; }
        string To { get; set; }
        string Narrative { get; set; }
        bool SOL { get; set; }
    }
}
