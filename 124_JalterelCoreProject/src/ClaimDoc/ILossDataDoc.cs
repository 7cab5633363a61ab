/*
 * Declares a flat set of read-write loss figures for a claim, all doubles except
 * CoinsuranceFormula, which holds text; the interface defines no calculation linking Total,
 * ACVClaim, RCVClaim or the other amounts.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface ILossDataDoc {
    double RCL { get; set; }

    double BettermentDepr { get; set; }

    double ACVLoss { get; set; }

    double NonRecDeprec { get; set; }

    double DeductApplied { get; set; }

    double InsCarried { get; set; }

    double RCVInsCarried { get; set; }

    double ACVInsCarried { get; set; }

    double AdjLossAmt { get; set; }

    double PotentialSupp { get; set; }

    double Total { get; set; }

    double ACVClaim { get; set; }

    double RCVClaim { get; set; }

    double ValACV { get; set; }

    double ValRCV { get; set; }

    double Salvage { get; set; }

    double DirectReplacement { get; set; }

    double PriorPayments { get; set; }

    double Coinsurance { get; set; }

    string CoinsuranceFormula { get; set; }

    double OverLimits { get; set; }
  }
}
