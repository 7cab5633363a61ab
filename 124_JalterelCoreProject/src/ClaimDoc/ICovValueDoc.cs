/*
 * One coverage's valuation chain, from RCV and ACV through loss, salvage and deductible to
 * ClaimPayable; each step is stored, not computed here.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICovValueDoc
    {
        double RCV { get; set; }
        double ACV { get; set; }
        double GrossLoss { get; set; }
        double Damage { get; set; }
        double Removal { get; set; }
        double TotalLoss { get; set; }
        double Salvage { get; set; }
        double Deductible { get; set; }
        double Excess { get; set; }
        double ClaimPayable { get; set; }
        double FromOtherCause { get; set; }
    }
}
