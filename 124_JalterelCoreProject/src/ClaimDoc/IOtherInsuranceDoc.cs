/*
 * Describes another policy: company, policy and type text, a flood flag and two coverage amounts.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IOtherInsuranceDoc {
    string Company { get; set; }

    bool CoversFlood { get; set; }

    string Policy { get; set; }

    string Type { get; set; }

    double BldgCov { get; set; }

    double UPPCov { get; set; }
  }
}
