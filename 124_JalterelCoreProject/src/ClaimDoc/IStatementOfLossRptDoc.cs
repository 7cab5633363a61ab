/*
 * Exposes five get-only coverage sub-documents, one typed as the reduced ISOLCoverageDDoc, plus
 * amount, description and DueInsured values.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IStatementOfLossRptDoc {
    ISOLCoverageDoc A { get; }

    double Amount { get; set; }

    ISOLCoverageDoc B { get; }

    ISOLCoverageDoc C { get; }

    ISOLCoverageDDoc D { get; }

    string Description { get; set; }

    double DueInsured { get; set; }

    ISOLCoverageDoc Other { get; }
  }
}
