/*
 * Appraisal form data with a print flag, a deductible, loss text fields and a read-only LossRecap
 * of the type IAppraisalRecapDoc also uses.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAppraisalPlusDoc
    {
        bool OkToPrint { get; set; }
        double Deductible { get; set; }
        IAppraisalLossRecap LossRecap { get; }
        string Construction { get; set; }
        string Occupancy { get; set; }
        string CauseOfLoss { get; set; }
        string Salvage { get; set; }
        string Exclusions { get; set; }
        string OtherInsurance { get; set; }
    }
}
