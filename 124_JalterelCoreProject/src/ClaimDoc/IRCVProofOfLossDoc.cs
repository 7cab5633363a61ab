/*
 * Adds loss type, prior visit, changes, full replacement and repair figures, depreciation,
 * deductibles, a day count, supplemental claim and state and county to the base proof of loss;
 * implementers supply both member sets.
 */
namespace Jalterel.Core.Project.ClaimDoc {

  public interface IRCVProofOfLossDoc : IProofOfLossDoc {
    string LossType { get; set; }
    
    bool VisitedBefore { get; set; }
    
    string OtherPerson { get; set; }
    
    string Changes { get; set; }
    
    double FullReplacementCost { get; set; }
    
    double RepairCost { get; set; }
    
    double Depreciation { get; set; }
    
    double Deductibles { get; set; }
    
    int NumberOfDays { get; set; }
    
    double SupplementalClaim { get; set; }
    
    string State { get; set; }
    
    string County { get; set; }
  }
}
