/*
 * Service history with loss figures, a get-only reserve, status and tax ID. DateReported and
 * TimeReported are nullable, so null marks a report time never recorded.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface IServiceHistoryDoc {
    double ACVLoss { get; set; }

    DateTime? DateReported { get; set; }
    
    DateTime? TimeReported { get; set; }
    
    double RCVLoss { get; set; }

    IAmountsExDoc Reserve { get; }

    ServiceHistoryStatusEnum Status { get; set; }
    
    double SupplementalClaim { get; set; }

    string TaxID { get; set; }

    bool VisitedBefore { get; set; }
  }
}
