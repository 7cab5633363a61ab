/*
 * Declares only a prior payment amount, a reduced form of ISOLCoverageDoc.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface ISOLCoverageDDoc {
    double PriorPayment { get; set; }
  }
}
