/*
 * A smaller appraisal view that shares the recap type, deductible and three loss text fields with
 * IAppraisalPlusDoc.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAppraisalRecapDoc
    {
        IAppraisalLossRecap LossRecap { get; }
        double Deductible { get; set; }
        string CauseOfLoss { get; set; }
        string Salvage { get; set; }
        string Exclusions { get; set; }
    }
}
