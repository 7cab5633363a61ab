/*
 * Per-coverage amounts with apply flags; Coinsurance is an int while the amounts are doubles.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface ISOLCoverageDoc {
    double ACV { get; set; }
    
    bool ApplyToACV { get; set; }
    
    bool ApplyToRCV { get; set; }
    
    int Coinsurance { get; set; }
    
    double PriorPayment { get; set; }
    
    double RCV { get; set; }
  }
}
